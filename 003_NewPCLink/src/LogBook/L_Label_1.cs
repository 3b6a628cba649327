// A coloured cell of the edit page, rounded on its left, its right or neither side, that holds labels (side by side)
// or an image (centred).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// Each setUI call clears the previous children, stores the colour, arc side and image, and
    /// resizes the control. OnPaint then fills the shape and centres the image.
    /// </summary>
    public class L_Label_1 : UserControl
    {
        internal enum UI_Arc { Left, Right, no }

        private Color _back = Color.Transparent;
        private UI_Arc _arc = UI_Arc.no;
        private Bitmap _img;

        public L_Label_1()
        {
            BackColor = Color.Transparent;
            DoubleBuffered = true;
        }

        internal void setUI(Color back, Size size, Label lbl, UI_Arc arc)
        {
            setUI(back, size, new List<Label>() { lbl }, arc);
        }

        /// <summary>
        /// The labels share the width equally and are placed left to right. With width 301 and two
        /// labels, each gets 150 px and 1 px stays bare. An empty list adds no label and never
        /// divides.
        /// </summary>
        internal void setUI(Color back, Size size, List<Label> lbls, UI_Arc arc)
        {
            set(back, size, arc, null);
            int x = 0;
            foreach (Label l in lbls)
            {
                l.AutoSize = false;
                l.BackColor = back;
                l.Bounds = new Rectangle(x, 0, size.Width / lbls.Count, size.Height);
                x += size.Width / lbls.Count;
                Controls.Add(l);
            }
        }

        internal void setUI(Color back, Size size, Bitmap img, UI_Arc arc)
        {
            set(back, size, arc, img);
        }

        private void set(Color back, Size size, UI_Arc arc, Bitmap img)
        {
            // Disposing a child removes it from Controls, so this loop empties it.
            while (Controls.Count > 0)
                Controls[0].Dispose();
            _back = back; _arc = arc; _img = img;
            Size = size;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            // The arc diameter equals the height, kept at least 1 so the arc never has zero size.
            int d = Math.Max(1, r.Height);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = new GraphicsPath())
            using (Brush brush = new SolidBrush(_back))
            {
                if (_arc == UI_Arc.Left)
                {
                    // Draws a left half circle (90 to 270 degrees) plus a rectangle starting from
                    // its centre. At height 40, the rectangle starts at x 20.
                    path.AddArc(r.X, r.Y, d, d, 90, 180);
                    path.AddRectangle(new Rectangle(r.X + d / 2, r.Y, r.Width - d / 2, r.Height));
                }
                else if (_arc == UI_Arc.Right)
                {
                    path.AddRectangle(new Rectangle(r.X, r.Y, r.Width - d / 2, r.Height));
                    // The rectangle stops at about the arc centre, and the right half circle (270
                    // to 450 degrees) ends 1 px inside the right edge.
                    path.AddArc(r.Right - d - 1, r.Y, d, d, 270, 180);
                }
                else
                    path.AddRectangle(r);
                e.Graphics.FillPath(brush, path);
            }
            // The image is drawn at its own size, centred. An image larger than the cell gets
            // negative offsets and is clipped.
            if (_img != null)
                e.Graphics.DrawImage(_img, (r.Width - _img.Width) / 2, (r.Height - _img.Height) / 2, _img.Width, _img.Height);
        }
    }
}
