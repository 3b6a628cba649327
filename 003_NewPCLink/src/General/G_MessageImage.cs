// The envelope beside the user combo, with the current user's unread-message count in a red badge; Refresh reads the
// count again.
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class G_MessageImage : UserControl
    {
        private PictureBox pb_Envelope = new PictureBox();
        private Label lb_Count = new Label();
        private int _UnRead;

        public G_MessageImage()
        {
            pb_Envelope.Dock = DockStyle.Fill;
            pb_Envelope.BackColor = Color.Transparent;
            pb_Envelope.Cursor = Cursors.Hand;
            pb_Envelope.Paint += pb_Envelope_Paint;
            lb_Count.ForeColor = Color.White;
            lb_Count.BackColor = Color.Red;
            lb_Count.TextAlign = ContentAlignment.MiddleCenter;
            lb_Count.Cursor = Cursors.Hand;
            // The badge is added before the docked envelope, which puts it in front; reloadSize
            // also brings it to the front.
            Controls.Add(lb_Count);
            Controls.Add(pb_Envelope);
            reloadSize();
        }

        /// <summary>
        /// Counts the current user's unread messages in the database. With no user profile the
        /// count is 0 and the badge is hidden, and counts above 99 show "99+".
        /// </summary>
        public override void Refresh()
        {
            _UnRead = 0;
            if (MainForm._User_Profile != null)
                foreach (DataBase.MsgRecord m in MainForm._DBObj.getAllMsg(MainForm._User_Profile.UserNo))
                    if (!m.IsRead)
                        _UnRead++;
            lb_Count.Text = _UnRead > 99 ? "99+" : _UnRead.ToString();
            lb_Count.Visible = _UnRead > 0;
            base.Refresh();
        }

        public void reloadSize()
        {
            BackColor = Color.Transparent;
            // The badge is a square 20 units wide, scaled through getReSizeLength, with its right
            // edge 40 scaled units from the left. Its font is d/1.8 pixels.
            int d = Public_Function.getReSizeLength(20);
            lb_Count.Size = new Size(d, d);
            lb_Count.Location = new Point(Public_Function.getReSizeLength(40) - d, 0);
            lb_Count.Font = new Font(FontFamily.GenericSansSerif, d / 1.8f, FontStyle.Bold, GraphicsUnit.Pixel);
            lb_Count.BringToFront();
        }

        /// <summary>
        /// Draws the envelope from 10% to 80% of the width and 30% to 80% of the height, so a 40x40
        /// box gives a rectangle at (4,12) of 28x20. The flap runs from the top-left corner to the
        /// centre and up to the top-right corner.
        /// </summary>
        private void pb_Envelope_Paint(object sender, PaintEventArgs e)
        {
            int w = pb_Envelope.Width, h = pb_Envelope.Height;
            Rectangle r = new Rectangle(w / 10, h * 3 / 10, w * 7 / 10, h * 5 / 10);
            e.Graphics.FillRectangle(Brushes.White, r);
            using (Pen p = new Pen(SoftwareDefined.color_SysBlack, 2))
            {
                e.Graphics.DrawRectangle(p, r);
                e.Graphics.DrawLines(p, new[] { r.Location, new Point(r.X + r.Width / 2, r.Y + r.Height / 2), new Point(r.Right, r.Y) });
            }
        }
    }
}
