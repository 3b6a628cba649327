// Placeholder (new-log category header, a later issue): only what L_NewLog_P calls.
using System;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_NewLog_P_Tab : UserControl
    {
        internal enum TabEnum { Food, Exercise, Medication, Injection, HbA1c }

        internal L_NewLog_P_Tab(TabEnum tab)
        {
        }

        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
