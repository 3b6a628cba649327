// An icon and a text on a background tile (the date and time cells of the edit page); the second image pair shows
// while the pointer is over the tile.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_image_label : UserControl
    {
        private PictureBox pb_Icon = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Transparent };
        private Label lb_Text = new Label { AutoSize = false, BackColor = Color.Transparent };
        private Bitmap _bg, _icon, _bg2, _icon2;

        public L_image_label()
        {
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(pb_Icon);
            Controls.Add(lb_Text);
            foreach (Control c in new Control[] { this, pb_Icon, lb_Text })
            {
                c.MouseEnter += (s, e) => show(_bg2, _icon2);
                c.MouseLeave += (s, e) => show(_bg, _icon);
            }
        }

        internal void setUI(Bitmap bg, Bitmap icon, string text, Bitmap bg2, Bitmap icon2)
        {
            // 32-bit copies: libgdiplus loses the whole paint of a 24-bit background shown at its own size (README).
            _bg = new Bitmap(bg); _icon = icon; _bg2 = bg2 == bg ? _bg : new Bitmap(bg2); _icon2 = icon2;
            lb_Text.Text = text;
            show(_bg, icon);
            reloadSize();
        }

        internal void setTextAlign(ContentAlignment align)
        {
            lb_Text.TextAlign = align;
        }

        internal void reloadSize()
        {
            int h = ClientSize.Height;
            pb_Icon.Bounds = new Rectangle(h / 5, h / 5, h * 3 / 5, h * 3 / 5);
            lb_Text.Bounds = new Rectangle(h, 0, Math.Max(0, ClientSize.Width - h), h);
            lb_Text.Font = Font;
        }

        private void show(Bitmap bg, Bitmap icon)
        {
            BackgroundImage = bg;
            pb_Icon.Image = icon;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            reloadSize();
        }
    }
}
