// Placeholder (time picker dialog, a later issue): only what L_NewLog_P_Item calls.
using System;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_TimePicker : Form
    {
        internal delegate void SelectTime_Event(DateTime dt);
        internal event SelectTime_Event SelectTime;

        internal L_TimePicker(DateTime time)
        {
        }
    }
}
