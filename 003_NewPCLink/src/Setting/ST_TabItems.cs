// Placeholder of a settings tab button in the left column; its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.Setting
{
    internal class ST_TabItems : UserControl
    {
        internal enum Tabtarget { Target, Display, Bolus, Manual, About, TeleHealth }
        internal delegate void DelegateClick(bool isActive);
        internal event DelegateClick TabChange;

        internal ST_TabItems(Tabtarget target, bool isActive)
        {
        }

        internal void SetActivate() { throw new NotImplementedException(); }
        internal void SetUnActivate() { throw new NotImplementedException(); }
        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
