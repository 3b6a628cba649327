// Placeholder of the hand-drawn drop-down (items are text/key pairs); drawing and drop-down belong to a later issue.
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

        private List<string[]> _Items = new List<string[]>();
        private string _SelectKey;
        private Color _DropdownColor;
        private int _ItemHeight;
        private ContentAlignment _TextAlign;

        public void addItem(string text, string key) { _Items.Add(new string[] { text, key }); }
        public void Clear_All_Item() { _Items.Clear(); }
        public void setSelect(string key) { _SelectKey = key; }
        public void setFont(Font font) { Font = font; }
        public void setText_Color(Color color) { ForeColor = color; }
        public void setBackground_Color(Color color) { BackColor = color; }
        public void setBackgroundImage(Image img) { BackgroundImage = img; }
        public void setDropdown_backgroundColor(Color color) { _DropdownColor = color; }
        public void Custom_Item_Height(int height) { _ItemHeight = height; }
        public void setTextAlign(ContentAlignment align) { _TextAlign = align; }
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
