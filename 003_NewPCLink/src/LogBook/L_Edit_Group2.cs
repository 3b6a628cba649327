// The note box of the edit page (L_Edit).
using System.Windows.Forms;

namespace NewPCLink.LogBook
{
    public class L_Edit_Group2 : UserControl
    {
        public enum whoUse { Record }

        /// <summary>
        /// The multiline note box fills the whole control.
        /// </summary>
        private TextBox tb_Note = new TextBox { Multiline = true, Dock = DockStyle.Fill };

        public L_Edit_Group2(whoUse who)
        {
            this.Controls.Add(tb_Note);
        }

        /// <summary>
        /// Limits typing only; setValue can still put in longer text.
        /// </summary>
        internal void MaxLength(int length) { tb_Note.MaxLength = length; }

        internal string getValue() { return tb_Note.Text; }

        internal void setValue(string note) { tb_Note.Text = note; }
    }
}
