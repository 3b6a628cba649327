// Placeholder of the TeleHealth (cloud upload) page; its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.Setting
{
    public class ST_TeleHealth : UserControl
    {
        internal void load() { throw new NotImplementedException(); }
        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
