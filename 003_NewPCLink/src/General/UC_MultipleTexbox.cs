// The styled text box of the settings and logbook pages: a borderless text box inset by a padding on a coloured or image
// background; an error draws a red frame and tells its message as a tip; NumericalAnddecimal takes digits and one decimal separator.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class UC_MultipleTexbox : UserControl
    {
        public enum eImputType { NumericalAnddecimal }

        private TextBox _TextBox = new TextBox();
        private ToolTip _Tip = new ToolTip();
        /// <summary>
        /// reloadSize scales from this font and _BasePadding rather than from the current Font and
        /// Padding, so repeated calls start from the same design values.
        /// </summary>
        private Font _BaseFont;
        private Padding _BasePadding;
        /// <summary>
        /// Null means no filter: TextBox_KeyPress lets every key through until setType is called.
        /// </summary>
        private eImputType? _Type;
        private bool _Error;

        public UC_MultipleTexbox()
        {
            _TextBox.BorderStyle = BorderStyle.None;
            _TextBox.KeyPress += TextBox_KeyPress;
            Controls.Add(_TextBox);
            // Until SetFont is called, reloadSize scales the control's own default font and
            // applies it to the inner box.
            _BaseFont = Font;
        }

        public string getValue() { return _TextBox.Text; }
        public void setValue(string value) { _TextBox.Text = value; }

        public void SetError(bool bError, string msg)
        {
            _Error = bError;
            // The tip goes on both the inner box and the control, so it also shows over the
            // padding; a null text removes it.
            _Tip.SetToolTip(_TextBox, bError ? msg : null);
            _Tip.SetToolTip(this, bError ? msg : null);
            Invalidate();
        }

        public void SetFont(Font font, Color color)
        {
            _BaseFont = font;
            _TextBox.Font = font;
            _TextBox.ForeColor = color;
            layoutBox();
        }

        public void setForeColor(Color color) { _TextBox.ForeColor = color; }

        public void SetBackColor(Color color)
        {
            BackColor = color;
            _TextBox.BackColor = color;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            // The unscaled padding is stored as the base for reloadSize and is applied as it is
            // until the next rescale.
            _BasePadding = Padding = new Padding(left, top, right, bottom);
            layoutBox();
        }

        public void SetImage(Image img)
        {
            BackgroundImage = img;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        public void SetMaxLength(int length) { _TextBox.MaxLength = length; }
        public void setType(eImputType type) { _Type = type; }

        /// <summary>
        /// Rescales the font and the padding with MainForm.dRatioBase; the owner sets the size.
        /// </summary>
        public void reloadSize()
        {
            _TextBox.Font = Public_Function.getReFont(_BaseFont);
            Padding = new Padding(Public_Function.getReSizeLength(_BasePadding.Left), Public_Function.getReSizeLength(_BasePadding.Top),
                Public_Function.getReSizeLength(_BasePadding.Right), Public_Function.getReSizeLength(_BasePadding.Bottom));
            layoutBox();
        }

        private void layoutBox()
        {
            // Example: Width 200, Padding.Left 10, Padding.Right 0 gives width 200 - 10 - 3 = 187;
            // Math.Max(1, …) keeps the width positive when the control is narrower than its
            // padding.
            _TextBox.Location = new Point(Padding.Left, Padding.Top);
            // The right edge keeps room for the error frame.
            _TextBox.Width = Math.Max(1, Width - Padding.Left - Math.Max(Padding.Right, 3));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The inner box's width follows the control's width, so a resize needs a fresh layout.
            layoutBox();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The 2-pixel frame lies within the outer pixels of the control, the margin that
            // layoutBox keeps free on the right.
            if (_Error)
                using (Pen p = new Pen(Color.Red, 2))
                    e.Graphics.DrawRectangle(p, 1, 1, Width - 2, Height - 2);
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace, and digits, always pass.
            if (_Type != eImputType.NumericalAnddecimal || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                return;
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Handled = true drops the key. In a culture whose separator is ",", a "," passes only
            // while the text has none, and "." is always dropped.
            e.Handled = !(e.KeyChar.ToString() == sep && !_TextBox.Text.Contains(sep));
        }
    }
}
