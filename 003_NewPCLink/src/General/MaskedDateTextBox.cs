// The masked date box ("00/00/0000"): DateValue shows a date in the user's date format (DateFormat "0" = MM/DD/YYYY,
// otherwise DD/MM/YYYY) and reads it back; IsValidDate accepts an empty box or a real date. MaskedTimeTextBox is the same for times.
using System;
using System.Globalization;
using System.Windows.Forms;
using NewPCLink.Properties;

namespace NewPCLink.General
{
    public class MaskedDateTextBox : MaskedTextBox
    {
        protected virtual string format()
        {
            return Settings.Default.DateFormat == "0" ? "MM/dd/yyyy" : "dd/MM/yyyy";
        }

        public DateTime? DateValue
        {
            get
            {
                DateTime dt;
                if (DateTime.TryParseExact(Text, format(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    return dt;
                return null;
            }
            set { Text = value.HasValue ? value.Value.ToString(format(), CultureInfo.InvariantCulture) : ""; }
        }

        public bool IsValidDate(MaskedTextBox dateTextBox)
        {
            string digits = dateTextBox.Text.Replace("/", "").Replace(".", "").Replace("-", "").Replace(":", "").Trim();
            if (digits == "")
                return true;
            DateTime dt;
            return DateTime.TryParseExact(dateTextBox.Text, format(), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
        }
    }
}
