// Base of borderless pop-up forms: paints a white rounded body with a grey frame, and stays above the forms that its
// subclass shows while it is being shown (the dimming form).
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class G_OverrideForm : Form
    {
        public G_OverrideForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            BeginInvoke((MethodInvoker)BringToFront);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath gp = new GraphicsPath())
            {
                int r = 40, w = ClientSize.Width - 3, h = ClientSize.Height - 3;
                gp.AddArc(1, 1, r, r, 180, 90);
                gp.AddArc(w - r, 1, r, r, 270, 90);
                gp.AddArc(w - r, h - r, r, r, 0, 90);
                gp.AddArc(1, h - r, r, r, 90, 90);
                gp.CloseFigure();
                e.Graphics.FillPath(Brushes.White, gp);
                using (Pen pen = new Pen(Color.FromArgb(231, 231, 231), 3))
                    e.Graphics.DrawPath(pen, gp);
            }
        }
    }
}
