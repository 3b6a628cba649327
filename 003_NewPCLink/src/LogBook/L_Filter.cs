// Placeholder (parameter filter dialog, a later issue): only what StatisticsMain calls.
using System;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_Filter : Form
    {
        internal L_Filter(bool logbook)
        {
        }

        internal void setValue() { throw new NotImplementedException(); }
    }
}
