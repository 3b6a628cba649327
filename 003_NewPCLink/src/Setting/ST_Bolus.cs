// Placeholder of the bolus settings page; its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.Setting
{
    public class ST_Bolus : UserControl
    {
        internal delegate void changePage_Event();
        internal event changePage_Event ToLogBolus;

        internal void unit_change() { throw new NotImplementedException(); }
        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
