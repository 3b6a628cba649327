// The masked time box ("00:00"): a MaskedDateTextBox for times in the user's time format (TimeFormat "0" = 24 h,
// otherwise 12 h with the AM/PM box beside it).
using NewPCLink.Properties;

namespace NewPCLink.General
{
    public class MaskedTimeTextBox : MaskedDateTextBox
    {
        protected override string format()
        {
            return Settings.Default.TimeFormat == "0" ? "HH:mm" : "hh:mm";
        }
    }
}
