// Placeholder (note dialog, a later issue): only what L_NewLog_P_Item calls.
using System;
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_Commments_Messagebox : Form
    {
        internal delegate void Comment_Event(string sNote);
        internal event Comment_Event Comment;

        internal string setNote { private get; set; }

        internal void SetTextLength(int length) { throw new NotImplementedException(); }

        internal void SetValue() { throw new NotImplementedException(); }
    }
}
