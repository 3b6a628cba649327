// The note dialog of a new-log entry: OK hands the note on (event Comment) and closes.
using System.Drawing;
using System.Windows.Forms;
using NewPCLink.General;

namespace NewPCLink.LogBook
{
    public class L_Commments_Messagebox : Form
    {
        internal delegate void Comment_Event(string sNote);
        internal event Comment_Event Comment;

        /// <summary>
        /// Write-only from outside; the note reaches the box only when SetValue is called after it
        /// is set.
        /// </summary>
        internal string setNote { private get; set; }

        private TextBox tb_Note = new TextBox { Multiline = true, Location = new Point(20, 20), Size = new Size(500, 150) };

        public L_Commments_Messagebox()
        {
            Text = MainForm.rm.GetString("L_Comments");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            tb_Note.Font = SoftwareDefined.font_L_16;
            Button b_OK = new Button { Text = "OK", Location = new Point(20, 190), Size = new Size(500, 40), Font = SoftwareDefined.font_L_16 };
            b_OK.Click += (s, e) =>
            {
                // The note is passed on before the form closes. With no subscriber, the text is
                // dropped and the form still closes.
                if (Comment != null) Comment(tb_Note.Text);
                Close();
            };
            Controls.Add(tb_Note);
            Controls.Add(b_OK);
            ClientSize = new Size(540, 250);
        }

        /// <summary>
        /// Caps what the user can type; text put in by SetValue is not cut to this length.
        /// </summary>
        internal void SetTextLength(int length) { tb_Note.MaxLength = length; }

        internal void SetValue() { tb_Note.Text = setNote; }
    }
}
