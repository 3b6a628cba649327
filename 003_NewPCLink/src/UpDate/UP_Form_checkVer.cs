/*
 * Builds a fixed-size dialog with a message label and two localized buttons. A caller sets the
 * text through setVersion before showing it, then reads the DialogResult that the pressed button
 * leaves on the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NewPCLink.UpDate
{
    /// <summary>
    /// Asks whether to update to the server's version: Yes closes with DialogResult.Yes, No with DialogResult.No.
    /// </summary>
    public class UP_Form_checkVer : Form
    {
        private readonly Label lb_Message = new Label();

        public UP_Form_checkVer()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            BackColor = Color.White;
            ClientSize = new Size(460, 170);
            Text = Application.ProductName;
            lb_Message.SetBounds(20, 20, 420, 80);
            lb_Message.Font = new Font("Arial", 12);
            Button yes = new Button { Text = MainForm.rm.GetString("AU_Yes"), DialogResult = DialogResult.Yes, Bounds = new Rectangle(110, 115, 110, 36) };
            Button no = new Button { Text = MainForm.rm.GetString("AU_No"), DialogResult = DialogResult.No, Bounds = new Rectangle(240, 115, 110, 36) };
            Controls.AddRange(new Control[] { lb_Message, yes, no });
            // Enter presses Yes and Esc presses No, so the keyboard gives the same two results as
            // the buttons.
            AcceptButton = yes;
            CancelButton = no;
        }

        public void setVersion(string currentVersion, string newVersion)
        {
            // The resource text receives the new version as {0} and the current one as {1};
            // string.Format throws a FormatException if that text holds a placeholder numbered 2
            // or higher.
            lb_Message.Text = string.Format(MainForm.rm.GetString("AU_NewVersion"), newVersion, currentVersion);
        }
    }
}
