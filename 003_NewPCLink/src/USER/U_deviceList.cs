// The list of the user's meters on the profile page: one row a meter (name, serial number, date and time of its last download).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.USER
{
    public class U_deviceList : UserControl
    {
        private ListView lv_Device = new ListView();

        public U_deviceList()
        {
            Size = new Size(505, 432);
            lv_Device.View = View.Details;
            lv_Device.HeaderStyle = ColumnHeaderStyle.None;
            lv_Device.FullRowSelect = true;
            lv_Device.BorderStyle = BorderStyle.None;
            lv_Device.Dock = DockStyle.Fill;
            lv_Device.Columns.Add("");
            lv_Device.Columns.Add("");
            Controls.Add(lv_Device);
            reloadSize();
        }

        /// <summary>
        /// Rows are {MeterName, "(SN:serial)", mDate, mTime}; a null list (no meters) empties the list.
        /// </summary>
        public void setDeviceList(List<string[]> list)
        {
            lv_Device.Items.Clear();
            if (list == null)
                return;
            foreach (string[] meter in list)
                lv_Device.Items.Add(new ListViewItem(new[] { meter[0] + " " + meter[1], meter[2] + " " + meter[3] }));
        }

        public void reloadSize()
        {
            lv_Device.Font = Public_Function.getReFont(SoftwareDefined.font_L_14);
            lv_Device.Columns[0].Width = Public_Function.getReSizeLength(330);
            lv_Device.Columns[1].Width = Public_Function.getReSizeLength(172);
        }
    }
}
