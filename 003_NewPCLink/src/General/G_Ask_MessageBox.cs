// Modal yes/no question box: OK closes with DialogResult.OK, Cancel with DialogResult.Cancel.
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class G_Ask_MessageBox : G_OverrideForm
    {
        public G_Ask_MessageBox(string sMSG)
        {
            BackColor = TransparencyKey = Color.FromArgb(255, 255, 253);
            ClientSize = new Size(535, 300);
            StartPosition = FormStartPosition.CenterParent;
            TopMost = true;
            Label lb_Message = new Label { Text = sMSG, Font = new Font("Arial", 18), TextAlign = ContentAlignment.MiddleCenter, Location = new Point(20, 30), Size = new Size(495, 160), BackColor = Color.White };
            Button b_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, 210), Size = new Size(150, 50), BackColor = Color.White };
            Button b_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(95, 210), Size = new Size(150, 50), BackColor = Color.White };
            Controls.AddRange(new Control[] { lb_Message, b_OK, b_Cancel });
            AcceptButton = b_OK;
            CancelButton = b_Cancel;
        }
    }
}
