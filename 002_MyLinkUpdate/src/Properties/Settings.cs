using System.Configuration;

namespace MyLink_Update.Properties
{
    // Application settings (SolleNor_Update.exe.config); written by hand since no settings generator runs here.
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        // Base address of the update server; the company name and file names are appended to it.
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.updates.example/download/pclink/MyLink/")]
        public string UpdateBaseUrl
        {
            get { return (string)this["UpdateBaseUrl"]; }
        }
    }
}
