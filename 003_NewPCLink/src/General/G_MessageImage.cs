// Placeholder of the envelope icon with the unread-message count; its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class G_MessageImage : UserControl
    {
        public void reloadSize() { throw new NotImplementedException(); }
    }
}
