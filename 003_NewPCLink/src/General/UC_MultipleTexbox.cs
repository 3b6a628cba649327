// Placeholder of the styled text box with an error mark; its body belongs to a later issue.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class UC_MultipleTexbox : UserControl
    {
        public enum eImputType { NumericalAnddecimal }

        public string getValue() { throw new NotImplementedException(); }
        public void setValue(string value) { throw new NotImplementedException(); }
        public void SetError(bool bError, string msg) { throw new NotImplementedException(); }
        public void SetFont(Font font, Color color) { throw new NotImplementedException(); }
        public void setForeColor(Color color) { throw new NotImplementedException(); }
        public void SetBackColor(Color color) { throw new NotImplementedException(); }
        public void SetPadding(int left, int top, int right, int bottom) { throw new NotImplementedException(); }
        public void SetImage(Image img) { throw new NotImplementedException(); }
        public void SetMaxLength(int length) { throw new NotImplementedException(); }
        public void setType(eImputType type) { throw new NotImplementedException(); }
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
