// Modal yes/no question box: OK closes with DialogResult.OK, Cancel with DialogResult.Cancel.
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.HOME;

namespace NewPCLink.General
{
    public class G_Ask_MessageBox : H_MessageBox
    {
        public G_Ask_MessageBox(string sMSG) : base(sMSG)
        {
            // OK moves right to make room for Cancel on the left, at the same height.
            b_OK.Location = new Point(290, 210);
            Button b_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(95, 210), Size = new Size(150, 50), BackColor = Color.White };
            Controls.Add(b_Cancel);
            // Escape triggers Cancel, which closes the box with DialogResult.Cancel.
            CancelButton = b_Cancel;
        }
    }
}
