// Placeholder of the masked date box; its parsing and check belong to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.General
{
    public class MaskedDateTextBox : MaskedTextBox
    {
        public DateTime? DateValue { get; set; }

        public bool IsValidDate(MaskedTextBox dateTextBox) { throw new NotImplementedException(); }
    }
}
