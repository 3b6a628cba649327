// A title with two exclusive options (date or time format); getValue/setValue: true = the left option.
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.USER
{
    /// <summary>
    /// Two-option switch; the selected option is shown by its back colour, not by a checkbox.
    /// </summary>
    public class U_Format : UserControl
    {
        private Label lb_Title = new Label();
        private Label lb_Left = new Label();
        private Label lb_Right = new Label();
        /// <summary>
        /// The left option is selected until setValue is called.
        /// </summary>
        private bool _Left = true;

        public U_Format()
        {
            Size = new Size(711, 206);
            foreach (Label lb in new[] { lb_Title, lb_Left, lb_Right })
            {
                lb.TextAlign = ContentAlignment.MiddleCenter;
                Controls.Add(lb);
            }
            // The title is left-aligned; the loop above centred all three labels.
            lb_Title.TextAlign = ContentAlignment.MiddleLeft;
            lb_Left.Cursor = lb_Right.Cursor = Cursors.Hand;
            lb_Left.Click += (s, e) => setValue(true);
            lb_Right.Click += (s, e) => setValue(false);
            Tag = new UI_info(this);
            reloadSize();
        }

        private static void setLabel(Label lb, string text, Font font, Color color)
        {
            lb.Text = text;
            lb.Font = font;
            lb.ForeColor = color;
            // Tag keeps the unscaled font so each reloadSize scales from the design font and
            // scaling does not build up over repeated calls.
            lb.Tag = font;
        }

        public void setTitle(string text, Font font, Color color) { setLabel(lb_Title, text, font, color); }
        public void setLeft(string text, Font font, Color color) { setLabel(lb_Left, text, font, color); }
        public void setRight(string text, Font font, Color color) { setLabel(lb_Right, text, font, color); }
        /// <summary>
        /// Hiding the right option does not change the value; setValue(false) can still select it.
        /// </summary>
        public void VisibleRight(bool bVisible) { lb_Right.Visible = bVisible; }

        public void setValue(bool bLeft)
        {
            _Left = bLeft;
            // The selected option takes the marker colour and the other turns gray.
            lb_Left.BackColor = bLeft ? SoftwareDefined.color_Marker_BackColor_odd : Color.Gray;
            lb_Right.BackColor = bLeft ? Color.Gray : SoftwareDefined.color_Marker_BackColor_odd;
        }

        public bool getValue() { return _Left; }

        /// <summary>
        /// Lays the title and the two options out at the design size scaled by MainForm.dRatioBase.
        /// </summary>
        public void reloadSize()
        {
            lb_Title.Bounds = new Rectangle(Point.Empty, Public_Function.getReSize(new Size(711, 80)));
            lb_Left.Bounds = new Rectangle(Public_Function.getReLocation(new Point(0, 100)), Public_Function.getReSize(new Size(345, 90)));
            lb_Right.Bounds = new Rectangle(Public_Function.getReLocation(new Point(366, 100)), Public_Function.getReSize(new Size(345, 90)));
            foreach (Label lb in new[] { lb_Title, lb_Left, lb_Right })
                if (lb.Tag is Font)
                    lb.Font = Public_Function.getReFont((Font)lb.Tag);
            // The value is applied again so the option colours match _Left after a relayout.
            setValue(_Left);
        }
    }
}
