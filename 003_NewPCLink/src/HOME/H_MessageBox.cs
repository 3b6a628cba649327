// Modal message box: the message and an OK button.
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.HOME
{
    public class H_MessageBox : G_OverrideForm
    {
        protected readonly Button b_OK;

        public H_MessageBox(string sMSG)
        {
            // Using one colour for both the background and TransparencyKey makes the form's own
            // surface see-through, so only the white label and the white OK button show on screen.
            BackColor = TransparencyKey = Color.FromArgb(255, 255, 253);
            ClientSize = new Size(535, 300);
            StartPosition = FormStartPosition.CenterParent;
            TopMost = true;
            Label lb_Message = new Label { Text = sMSG, Font = new Font("Arial", 18), TextAlign = ContentAlignment.MiddleCenter, Location = new Point(20, 30), Size = new Size(495, 160), BackColor = Color.White };
            // DialogResult OK makes a click on this button close the box when it is shown with
            // ShowDialog, and AcceptButton below makes Enter do the same.
            b_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 210), Size = new Size(150, 50), BackColor = Color.White };
            Controls.Add(lb_Message);
            Controls.Add(b_OK);
            AcceptButton = b_OK;
        }
    }
}
