// The reference-value window of the edit page: every reference row of the record's parameter, opened by the info
// icon (L_Edit.pictureBoxInfo_Click, below).
using System;
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.SettingServer.DYN.Data
{
    /// <summary>
    /// Lists the matching reference rows in one auto-sized label above an OK button, then fits the
    /// window to both.
    /// </summary>
    public class L_Form_ReferenceValue : Form
    {
        public L_Form_ReferenceValue(int iParameterType)
        {
            Text = MainForm.rm.GetString("L_Reference_value");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Label lb_Text = new Label { AutoSize = true, Font = SoftwareDefined.font_L_16, Location = new Point(20, 20), MaximumSize = new Size(700, 0) };
            // A row matches when its meter type is "0" and its parameter type equals the parameter
            // number in hex, so 26 matches "1A". Each match adds a line "title content"; with no
            // match the label stays empty.
            foreach (DataBase.stReferenceValue item in MainForm._stReferenceValue)
                if (item.sMeterType == "0" && item.sPara1Type == iParameterType.ToString("X").ToUpper())
                    lb_Text.Text += item.sTitle + " " + item.sContent + Environment.NewLine;
            Button b_OK = new Button { Text = "OK", AutoSize = true, Font = SoftwareDefined.font_L_16 };
            b_OK.Click += (s, e) => Close();
            Controls.Add(lb_Text);
            Controls.Add(b_OK);
            // Placed after the label is filled, so Bottom reflects its grown height; MaximumSize
            // wraps lines at 700 px.
            b_OK.Location = new Point(20, lb_Text.Bottom + 20);
            ClientSize = new Size(Math.Max(lb_Text.Right, b_OK.Right) + 20, b_OK.Bottom + 20);
        }
    }
}

namespace NewPCLink.LogBook
{
    public partial class L_Edit
    {
        private void pictureBoxInfo_Click(object sender, EventArgs e)
        {
            // Each click builds a new window and shows it modally.
            form_ReferenceValue = new SettingServer.DYN.Data.L_Form_ReferenceValue(edit_data.iParameterType);
            form_ReferenceValue.ShowDialog();
        }
    }
}
