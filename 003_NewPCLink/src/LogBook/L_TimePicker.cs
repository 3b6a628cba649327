// The time picker of a new-log entry: OK hands the chosen time on (event SelectTime) and closes.
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.LogBook
{
    /// <summary>
    /// Shows only hours and minutes, so the date part of the returned value is the one passed in.
    /// </summary>
    public class L_TimePicker : Form
    {
        internal delegate void SelectTime_Event(DateTime dt);
        internal event SelectTime_Event SelectTime;

        internal L_TimePicker(DateTime time)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            // ShowUpDown gives a spinner instead of a calendar drop-down.
            DateTimePicker dtp_Time = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true, Value = time, Location = new Point(10, 10), Width = 150, Font = SoftwareDefined.font_L_16 };
            Button b_OK = new Button { Text = "OK", Location = new Point(10, 60), Size = new Size(150, 36) };
            b_OK.Click += (s, e) =>
            {
                // With no subscriber nothing is handed on, and the window closes either way.
                // Closing the window from its title bar raises no SelectTime.
                if (SelectTime != null) SelectTime(dtp_Time.Value);
                Close();
            };
            Controls.Add(dtp_Time);
            Controls.Add(b_OK);
            ClientSize = new Size(170, 106);
        }
    }
}
