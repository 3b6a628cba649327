// Placeholder of the page capture button; its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class G_Capture : UserControl
    {
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
