// Placeholder of the title with two exclusive options (true = left); its body belongs to a later issue.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.USER
{
    public class U_Format : UserControl
    {
        public void setTitle(string text, Font font, Color color) { throw new NotImplementedException(); }
        public void setLeft(string text, Font font, Color color) { throw new NotImplementedException(); }
        public void setRight(string text, Font font, Color color) { throw new NotImplementedException(); }
        public void VisibleRight(bool bVisible) { throw new NotImplementedException(); }
        public void setValue(bool bLeft) { throw new NotImplementedException(); }
        public bool getValue() { throw new NotImplementedException(); }
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
