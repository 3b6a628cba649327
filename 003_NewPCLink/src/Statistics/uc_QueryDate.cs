// Shows the stored query range; the step arrows are a later issue (placeholder members throw).
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.Statistics
{
    public class uc_QueryDate : UserControl
    {
        internal delegate void DelegateChangeRange();
        internal event DelegateChangeRange changeRange;

        private Label l_Range = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public uc_QueryDate()
        {
            this.Controls.Add(l_Range);
        }

        internal void changeDateRange()
        {
            l_Range.Text = Public_Function.getDateTrans(Properties.Settings.Default.QueryFromDay) + " ~ " + Public_Function.getDateTrans(Properties.Settings.Default.QueryEndDay);
        }

        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
