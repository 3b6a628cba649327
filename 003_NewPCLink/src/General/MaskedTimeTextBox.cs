// Placeholder of the masked time box; its parsing and check belong to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class MaskedTimeTextBox : MaskedTextBox
    {
        public DateTime? DateValue { get; set; }

        public bool IsValidDate(MaskedTextBox dateTextBox) { throw new NotImplementedException(); }
    }
}
