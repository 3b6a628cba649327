// Custom range: from / to pickers and an OK button. OK stores the range (changeRange); a range whose end is
// before its start is refused with the date message and the page reloads the stored range (Reply).
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.Statistics
{
    public class uc_QueryDateCustom : UserControl
    {
        internal delegate void Reply_Event();
        /// <summary>
        /// Raised only after a refused range, once the error dialog has closed.
        /// </summary>
        internal event Reply_Event Reply;
        internal delegate void DelegateChangeRange();
        internal event DelegateChangeRange changeRange;

        internal DateTimePicker dtp_From = new DateTimePicker { Format = DateTimePickerFormat.Short };
        internal DateTimePicker dtp_End = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private Label l_To = new Label { Text = "~", TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.White };
        internal Button b_OK = new Button { Text = "OK", BackColor = Color.White };

        public uc_QueryDateCustom()
        {
            this.BackColor = SoftwareDefined.color_SysBlack;
            b_OK.Click += b_OK_Click;
            this.Controls.AddRange(new Control[] { dtp_From, l_To, dtp_End, b_OK });
            this.Size = new Size(480, 49);
            reloadSize();
        }

        private void b_OK_Click(object sender, EventArgs e)
        {
            // Only the dates are compared, so an end on the same day as the start is accepted as a
            // one-day range.
            if (dtp_End.Value.Date < dtp_From.Value.Date)
            {
                G_Tick_MessageBox gTick = new G_Tick_MessageBox(MainForm.rm.GetString("H_DateError"), false, 1, false);
                // The dialog is modal, so Reply fires after it closes; the settings are not
                // touched on this path.
                gTick.ShowDialog();
                if (Reply != null) Reply();
                return;
            }
            // Times are dropped, so the stored range runs from midnight to midnight.
            Properties.Settings.Default.QueryFromDay = dtp_From.Value.Date;
            Properties.Settings.Default.QueryEndDay = dtp_End.Value.Date;
            Properties.Settings.Default.Save();
            // Raised only after the new range has been saved.
            if (changeRange != null) changeRange();
        }

        internal void changeDateRange()
        {
            // The pickers are loaded from the saved range, which also undoes any picks that were
            // not confirmed.
            dtp_From.Value = Properties.Settings.Default.QueryFromDay;
            dtp_End.Value = Properties.Settings.Default.QueryEndDay;
        }

        internal void reloadSize()
        {
            int w = this.Width, h = this.Height, gap = Public_Function.getReSizeLength(10);
            // At a ratio of 1 with a width of 480: pick = (480 − 70 − 40) / 2 − 10 = 175, so From
            // covers 10–185, "~" 185–215, End 215–390 and OK 400–470.
            int ok = Public_Function.getReSizeLength(70), pick = (w - ok - 4 * gap) / 2 - gap;
            Font f = Public_Function.getReFont(SoftwareDefined.font_R_14);
            dtp_From.Font = dtp_End.Font = b_OK.Font = l_To.Font = f;
            // The pickers are centred vertically; End copies From's Top.
            dtp_From.Location = new Point(gap, (h - dtp_From.Height) / 2);
            dtp_From.Width = pick;
            l_To.Bounds = new Rectangle(dtp_From.Right, 0, 3 * gap, h);
            dtp_End.Location = new Point(l_To.Right, dtp_From.Top);
            dtp_End.Width = pick;
            b_OK.Bounds = new Rectangle(w - ok - gap, gap / 2, ok, h - gap);
        }
    }
}
