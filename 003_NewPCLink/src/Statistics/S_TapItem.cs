// Placeholder (trend / standard-day tab, a later issue): only what StatisticsMain calls.
using System;
using System.Windows.Forms;

namespace NewPCLink.Statistics
{
    public class S_TapItem : UserControl
    {
        internal enum TapEnum { TapL, TapR }

        internal delegate void DelegateClick(bool isActive);
        internal event DelegateClick TabChange;

        internal S_TapItem(TapEnum tap, bool isActive)
        {
        }

        internal void SetActive() { throw new NotImplementedException(); }

        internal void SetUnActive() { throw new NotImplementedException(); }

        internal void changeContent() { throw new NotImplementedException(); }

        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
