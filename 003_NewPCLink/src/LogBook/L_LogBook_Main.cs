// Placeholder (the logbook page is a later issue): only what MainForm calls.
using System;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_LogBook_Main : UserControl
    {
        internal delegate void go2BolusSetup_Event();
        internal event go2BolusSetup_Event go2BolusSetup;

        internal void loadControls()
        {
            throw new NotImplementedException();
        }

        // MainForm rescales every page at start-up; this page has no controls yet.
        internal void reloadSize()
        {
        }
    }
}
