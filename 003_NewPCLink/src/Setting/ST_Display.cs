// Placeholder of the display settings page (date/time format, language, QC); its body belongs to a later issue.
using System;
using System.Windows.Forms;

namespace NewPCLink.Setting
{
    public class ST_Display : UserControl
    {
        /// <summary>Values are Lang.LangNo.</summary>
        public enum LanguageEnum { German = 2, Franch = 3 }

        internal void load() { throw new NotImplementedException(); }
        internal void reloadSize() { throw new NotImplementedException(); }
    }
}
