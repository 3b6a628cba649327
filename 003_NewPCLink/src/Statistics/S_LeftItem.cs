// Placeholder (one tile of the left tab strip, a later issue): only what S_LeftTaps calls.
using System;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.Statistics
{
    public class S_LeftItem : UserControl
    {
        public delegate void DelegateChange(SoftwareDefined.LeftTapEnum item);
        public event DelegateChange ClickItem;

        internal S_LeftItem(SoftwareDefined.LeftTapEnum item)
        {
        }

        internal int ControlsHeight { get { throw new NotImplementedException(); } }

        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
