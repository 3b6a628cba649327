using System;
using System.Windows.Forms;

namespace NewPCLink.General
{
    /// <summary>
    /// The updater's tick/warning message box with the main program's constructors: line count as a number or as
    /// AutoHide, and bAutoClose to close it by itself after SoftwareDefined's waiting time.
    /// </summary>
    public class G_Tick_MessageBox : MyLink_Update.G_Tick_MessageBox
    {
        public enum AutoHide { True_1 = 1, False_2 = 2 }

        public G_Tick_MessageBox(string sMSG, bool bType, int Line, bool bAutoClose) : base(sMSG, bType, Line)
        {
            if (bAutoClose)
            {
                Timer timer = new Timer { Interval = bType ? SoftwareDefined.MessageBox_waitingTime_true : SoftwareDefined.MessageBox_waitingTime_false };
                timer.Tick += (s, e) => { timer.Stop(); Close(); };
                Shown += (s, e) => timer.Start();
            }
        }

        public G_Tick_MessageBox(string sMSG, bool bType, AutoHide Line, bool bAutoClose) : this(sMSG, bType, (int)Line, bAutoClose)
        {
        }
    }
}
