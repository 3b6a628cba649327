/*
 * Holds the program's stored options as one shared ApplicationSettingsBase instance: each property
 * reads and writes the base indexer under its own name, and the DefaultSettingValue text is what a
 * property returns until a value has been stored. The logbook, for one, keeps its chosen period
 * and query range here and calls Save after a change. The two query dates carry no default and
 * make one up on read instead, giving the last seven days up to today.
 */
using System;
using System.Configuration;

namespace NewPCLink.Properties
{
    // User and application settings (GlucoCheck.exe.config / user.config); written by hand since no settings generator runs here.
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One synchronized instance, shared by every caller of Settings.Default.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        // Mono saves the settings never assigned as empty values: assign each one before saving.
        public Settings()
        {
            // UpdateBaseUrl is left out because it is application-scoped and has no setter; every
            // other property is written back with its own current value, defaults included.
            SettingsSaving += (s, e) => { foreach (SettingsProperty p in Properties) if (p.Name != "UpdateBaseUrl") this[p.Name] = this[p.Name]; };
        }

        // Base address of the update server; the company name and file names are appended to it.
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.vendor-downloads.example/download/pclink/MyLink/")]
        public string UpdateBaseUrl { get { return (string)this["UpdateBaseUrl"]; } }
        /// <summary>
        /// The number of the current user, passed to the database queries such as the logbook's
        /// earliest and latest record lookup.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("-1")]
        public int UserNo { get { return (int)this["UserNo"]; } set { this["UserNo"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int LangNo { get { return (int)this["LangNo"]; } set { this["LangNo"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Msg_ID { get { return (int)this["Msg_ID"]; } set { this["Msg_ID"] = value; } }
        /// <summary>
        /// Read and written only as a number here; this class attaches no other meaning to it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("6")]
        public int DBVersion { get { return (int)this["DBVersion"]; } set { this["DBVersion"] = value; } }
        /// <summary>
        /// Date and time formats are stored as text, with "0" as the default code.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public string DateFormat { get { return (string)this["DateFormat"]; } set { this["DateFormat"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public string TimeFormat { get { return (string)this["TimeFormat"]; } set { this["TimeFormat"] = value; } }
        /// <summary>
        /// The Active flags are stored as booleans; reading one that has not been stored returns
        /// its default, e.g. True only for ActiveCloud and ActiveBG.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveQC { get { return (bool)this["ActiveQC"]; } set { this["ActiveQC"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveBolus { get { return (bool)this["ActiveBolus"]; } set { this["ActiveBolus"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveImport { get { return (bool)this["ActiveImport"]; } set { this["ActiveImport"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ActiveCloud { get { return (bool)this["ActiveCloud"]; } set { this["ActiveCloud"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ActiveBG { get { return (bool)this["ActiveBG"]; } set { this["ActiveBG"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveKET { get { return (bool)this["ActiveKET"]; } set { this["ActiveKET"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveCHOL { get { return (bool)this["ActiveCHOL"]; } set { this["ActiveCHOL"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveTG { get { return (bool)this["ActiveTG"]; } set { this["ActiveTG"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveUA { get { return (bool)this["ActiveUA"]; } set { this["ActiveUA"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveLAC { get { return (bool)this["ActiveLAC"]; } set { this["ActiveLAC"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveA1C { get { return (bool)this["ActiveA1C"]; } set { this["ActiveA1C"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveD_Carbs { get { return (bool)this["ActiveD_Carbs"]; } set { this["ActiveD_Carbs"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveD_Exercise { get { return (bool)this["ActiveD_Exercise"]; } set { this["ActiveD_Exercise"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveD_Medicine { get { return (bool)this["ActiveD_Medicine"]; } set { this["ActiveD_Medicine"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ActiveD_Injection { get { return (bool)this["ActiveD_Injection"]; } set { this["ActiveD_Injection"] = value; } }
        /// <summary>
        /// All BG filter flags default to True, so until one is cleared no reading is filtered out
        /// by this setting.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool BGFilter_Gen { get { return (bool)this["BGFilter_Gen"]; } set { this["BGFilter_Gen"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool BGFilter_AC { get { return (bool)this["BGFilter_AC"]; } set { this["BGFilter_AC"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool BGFilter_PC { get { return (bool)this["BGFilter_PC"]; } set { this["BGFilter_PC"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool BGFilter_Fasting { get { return (bool)this["BGFilter_Fasting"]; } set { this["BGFilter_Fasting"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool BGFilter_Exercise { get { return (bool)this["BGFilter_Exercise"]; } set { this["BGFilter_Exercise"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool BGFilter_Bedtime { get { return (bool)this["BGFilter_Bedtime"]; } set { this["BGFilter_Bedtime"] = value; } }
        /// <summary>
        /// Each unit is stored as a byte code; the defaults differ, 1 for KET_Unit and LAC_Unit and
        /// 0 for the rest.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte BG_Unit { get { return (byte)this["BG_Unit"]; } set { this["BG_Unit"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public byte KET_Unit { get { return (byte)this["KET_Unit"]; } set { this["KET_Unit"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte CHOL_Unit { get { return (byte)this["CHOL_Unit"]; } set { this["CHOL_Unit"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte TG_Unit { get { return (byte)this["TG_Unit"]; } set { this["TG_Unit"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte UA_Unit { get { return (byte)this["UA_Unit"]; } set { this["UA_Unit"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public byte LAC_Unit { get { return (byte)this["LAC_Unit"]; } set { this["LAC_Unit"] = value; } }
        /// <summary>
        /// The index of the logbook's period, 0 to 5 as offered in its list and cast to
        /// DatePeriedEnum when read; set from the chosen item's text.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte DatePeriod { get { return (byte)this["DatePeriod"]; } set { this["DatePeriod"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public byte ChartType { get { return (byte)this["ChartType"]; } set { this["ChartType"] = value; } }
        /// <summary>
        /// With nothing stored, the value is missing or DateTime.MinValue, so the start falls back
        /// to six days before today: on day 10 of a month it reads day 4, a seven-day range with
        /// QueryEndDay.
        /// </summary>
        [UserScopedSetting]
        public DateTime QueryFromDay { get { return this["QueryFromDay"] is DateTime d && d != DateTime.MinValue ? d : DateTime.Today.AddDays(-6); } set { this["QueryFromDay"] = value; } }
        /// <summary>
        /// Falls back to today on the same terms; the fallback is computed on each read and only
        /// becomes stored when the property is assigned or written back on save.
        /// </summary>
        [UserScopedSetting]
        public DateTime QueryEndDay { get { return this["QueryEndDay"] is DateTime d && d != DateTime.MinValue ? d : DateTime.Today; } set { this["QueryEndDay"] = value; } }
    }
}
