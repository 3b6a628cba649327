// The hand-drawn drop-down: a bar that shows the selected item over its background image and, while open, the list of
// (text, key) items below it. Choosing an item raises select; setSelect only shows the item.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class UC_Combobox2 : UserControl
    {
        public delegate void Select_Event(string key);
        public event Select_Event select;

        /// <summary>
        /// Each entry is {text, key}. Keys are matched with string equality, so with duplicate keys
        /// the bar shows the first match while the open list highlights every match.
        /// </summary>
        private List<string[]> _Items = new List<string[]>();
        /// <summary>
        /// Null until setSelect or a pick; while no item has this key, the bar shows empty text.
        /// </summary>
        private string _SelectKey;
        private Color _DropdownColor = Color.LightGray;
        private int _ItemHeight;
        private ContentAlignment _TextAlign = ContentAlignment.MiddleLeft;
        private Image _Image;
        private Font _BaseFont;
        /// <summary>
        /// Empty until reloadSize runs; until then barSize falls back to the current Width and to
        /// the custom item height, or Height if none is set.
        /// </summary>
        private Size _BarSize;
        private bool _Open;

        public UC_Combobox2()
        {
            DoubleBuffered = true;
            // The unscaled font is kept so that each reloadSize scales from it instead of
            // compounding on an already scaled Font.
            _BaseFont = Font;
        }

        public void addItem(string text, string key) { _Items.Add(new string[] { text, key }); Invalidate(); }
        public void Clear_All_Item() { _Items.Clear(); close(); }
        public void setSelect(string key) { _SelectKey = key; Invalidate(); }
        public void setFont(Font font) { _BaseFont = Font = font; }
        public void setText_Color(Color color) { ForeColor = color; Invalidate(); }
        public void setBackground_Color(Color color) { BackColor = color; }
        public void setBackgroundImage(Image img) { _Image = img; Invalidate(); }
        public void setDropdown_backgroundColor(Color color) { _DropdownColor = color; }
        public void Custom_Item_Height(int height) { _ItemHeight = height; }
        public void setTextAlign(ContentAlignment align) { _TextAlign = align; Invalidate(); }

        /// <summary>
        /// Rescales with MainForm.dRatioBase: the bar takes its background image's size, and the control folds up to the bar.
        /// </summary>
        public void reloadSize()
        {
            // The design size comes from the image, else from the UI_info in Tag, else from the
            // current Size; a custom item height replaces the height only when there is no image.
            Size design = _Image != null ? _Image.Size : (Tag is UI_info ? ((UI_info)Tag).getSize() : Size);
            if (_Image == null && _ItemHeight > 0)
                design.Height = _ItemHeight;
            _BarSize = Public_Function.getReSize(design);
            Font = Public_Function.getReFont(_BaseFont);
            close();
        }

        private Size barSize()
        {
            return _BarSize.IsEmpty ? new Size(Width, _ItemHeight > 0 ? _ItemHeight : Height) : _BarSize;
        }

        private int itemHeight()
        {
            // A custom height is scaled here; otherwise rows take the bar's height, which is
            // already scaled.
            return _ItemHeight > 0 ? Public_Function.getReSizeLength(_ItemHeight) : barSize().Height;
        }

        private void close()
        {
            _Open = false;
            // Shrinking back to the bar is what hides the list, since rows are painted inside the
            // control's own area.
            Size = barSize();
            Invalidate();
        }

        private string selectedText()
        {
            string[] item = _Items.Find(i => i[1] == _SelectKey);
            return item == null ? "" : item[0];
        }

        private TextFormatFlags textFlags()
        {
            TextFormatFlags f = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (_TextAlign == ContentAlignment.MiddleCenter || _TextAlign == ContentAlignment.TopCenter || _TextAlign == ContentAlignment.BottomCenter)
                f |= TextFormatFlags.HorizontalCenter;
            else if (_TextAlign == ContentAlignment.MiddleRight || _TextAlign == ContentAlignment.TopRight || _TextAlign == ContentAlignment.BottomRight)
                f |= TextFormatFlags.Right;
            return f;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Size bar = barSize();
            Rectangle rBar = new Rectangle(Point.Empty, bar);
            if (_Image != null)
                e.Graphics.DrawImage(_Image, rBar);
            // With a 200×40 bar, pad is 10 and the text box spans x 10 to 180, leaving 20 px at
            // the right.
            int pad = bar.Height / 4;
            // The right part of the bar holds the image's arrow.
            TextRenderer.DrawText(e.Graphics, selectedText(), Font, new Rectangle(pad, 0, bar.Width - pad - bar.Height / 2, bar.Height), ForeColor, textFlags());
            if (!_Open)
                return;
            int h = itemHeight();
            using (Pen border = new Pen(_DropdownColor))
            {
                for (int i = 0; i < _Items.Count; i++)
                {
                    // Rows stack under the bar: with a 40 px bar and 30 px rows, row 2 starts at y
                    // 100. The -1 keeps each row's border inside the row.
                    Rectangle r = new Rectangle(0, bar.Height + i * h, bar.Width - 1, h - 1);
                    e.Graphics.FillRectangle(_Items[i][1] == _SelectKey ? Brushes.Gainsboro : Brushes.White, r);
                    e.Graphics.DrawRectangle(border, r);
                    TextRenderer.DrawText(e.Graphics, _Items[i][0], Font, new Rectangle(pad, r.Y, bar.Width - 2 * pad, h), Color.Black, textFlags());
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Size bar = barSize();
            if (!_Open)
            {
                if (_Items.Count == 0)
                    return;
                _Open = true;
                // The control grows to cover every row, is brought in front of its siblings so the
                // list isn't hidden, and takes focus so that OnLostFocus can close it.
                Size = new Size(bar.Width, bar.Height + _Items.Count * itemHeight());
                BringToFront();
                Focus();
                Invalidate();
                return;
            }
            // Measured with the bar taken before close changes Size; a click on the bar gives -1
            // and only closes the list. Example: bar 40, rows 30, Y 105 gives (105 - 40) / 30 = 2.
            int index = e.Y < bar.Height ? -1 : (e.Y - bar.Height) / itemHeight();
            close();
            if (index >= 0 && index < _Items.Count)
            {
                _SelectKey = _Items[index][1];
                // Raised after close, and also when the same key is chosen again.
                select?.Invoke(_SelectKey);
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Losing focus closes the list without changing the selection.
            if (_Open)
                close();
        }
    }
}
