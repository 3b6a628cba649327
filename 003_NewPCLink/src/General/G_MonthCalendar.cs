// Modal date picker: a single day (SelectDateTime) or a from/to range (selectRange), confirmed with OK.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class G_MonthCalendar : Form
    {
        public delegate void SelectDateTime_Event(DateTime dt);
        public delegate void DelegateSelectRange(SelectionRange mRange);
        public event SelectDateTime_Event SelectDateTime;
        public event DelegateSelectRange selectRange;

        /// <summary>
        /// bRange decides the layout: true shows both pickers and stretches OK across them; false
        /// hides dtp_End, whose value is then never read.
        /// </summary>
        public G_MonthCalendar(DateTime dtFrom, DateTime dtEnd, bool bRange)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            DateTimePicker dtp_From = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = dtFrom, Location = new Point(10, 10), Width = 150 };
            DateTimePicker dtp_End = new DateTimePicker { Format = DateTimePickerFormat.Short, Value = dtEnd, Location = new Point(170, 10), Width = 150, Visible = bRange };
            Button b_OK = new Button { Text = "OK", Location = new Point(10, 50), Size = new Size(bRange ? 310 : 150, 30) };
            b_OK.Click += (s, e) =>
            {
                // Each mode raises only its own event, and only when that event has a subscriber;
                // the handler runs before Close, while the dialog is still open.
                if (bRange) { if (selectRange != null) selectRange(new SelectionRange(dtp_From.Value, dtp_End.Value)); }
                else if (SelectDateTime != null) SelectDateTime(dtp_From.Value);
                Close();
            };
            Controls.AddRange(new Control[] { dtp_From, dtp_End, b_OK });
            // The client area is sized from the button's far corner plus a 10 px margin: Right 320
            // and Bottom 80 give 330×90 in range mode, and the single-day layout gives 170×90.
            ClientSize = new Size(b_OK.Right + 10, b_OK.Bottom + 10);
        }
    }
}
