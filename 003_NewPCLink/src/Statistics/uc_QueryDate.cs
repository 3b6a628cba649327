// Shows the stored query range "from ~ to"; the arrows step a preset period back or forward.
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.Statistics
{
    public class uc_QueryDate : UserControl
    {
        internal delegate void DelegateChangeRange();
        /// <summary>
        /// Raised after each step, once the label has been updated.
        /// </summary>
        internal event DelegateChangeRange changeRange;

        private Label l_Range = new Label { TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White };
        internal Label l_Previous = new Label { Text = "<", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White, Cursor = Cursors.Hand };
        internal Label l_Next = new Label { Text = ">", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White, Cursor = Cursors.Hand };

        public uc_QueryDate()
        {
            this.BackColor = SoftwareDefined.color_SysBlack;
            l_Previous.Click += (s, e) => step(SoftwareDefined.QueryActionEnum.Previous);
            l_Next.Click += (s, e) => step(SoftwareDefined.QueryActionEnum.Next);
            this.Controls.Add(l_Previous);
            this.Controls.Add(l_Range);
            this.Controls.Add(l_Next);
            // The size is set before reloadSize because the layout reads Width and Height.
            this.Size = new Size(480, 49);
            reloadSize();
        }

        private void step(SoftwareDefined.QueryActionEnum action)
        {
            // changeDateRange then reads the range back from the settings, so the label shows
            // whatever this call left in QueryFromDay and QueryEndDay.
            Public_Function.getActionFromDate(action);
            changeDateRange();
            if (changeRange != null) changeRange();
        }

        internal void changeDateRange()
        {
            l_Range.Text = Public_Function.getDateTrans(Properties.Settings.Default.QueryFromDay) + " ~ " + Public_Function.getDateTrans(Properties.Settings.Default.QueryEndDay);
            // Only the preset periods (7 days to 3 months) step; "all" always spans every record.
            l_Previous.Visible = l_Next.Visible = Properties.Settings.Default.DatePeriod < (byte)NewMSChart.Define.DatePeriedEnum.Custom;
        }

        internal void reloadSize()
        {
            int h = this.Height, arrow = Public_Function.getReSizeLength(50);
            l_Previous.Bounds = new Rectangle(0, 0, arrow, h);
            // At a ratio of 1 the arrows are 50 wide: with a width of 480 the range label covers x
            // 50–430 and the next arrow starts at 430.
            l_Range.Bounds = new Rectangle(arrow, 0, this.Width - 2 * arrow, h);
            l_Next.Bounds = new Rectangle(this.Width - arrow, 0, arrow, h);
            l_Range.Font = Public_Function.getReFont(SoftwareDefined.font_L_18);
            l_Previous.Font = l_Next.Font = Public_Function.getReFont(SoftwareDefined.font_B_18);
        }
    }
}
