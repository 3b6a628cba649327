// Placeholder of the message area host (list, detail, manage); its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.HOME
{
    public class H_MsgMain : UserControl
    {
        public delegate void LoadUnRead_Event();
        public event LoadUnRead_Event LoadUnRead;

        public void loadControls() { throw new NotImplementedException(); }
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
