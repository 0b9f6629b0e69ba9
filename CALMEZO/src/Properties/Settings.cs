namespace CALMEZO.Properties
{
    /// <summary>
    /// ConnectionString names the data folder that holds the SMS history; Program.cs replaces it
    /// in memory for S and R starts. SmsGatewayUrl is the SMS gateway's send address. The
    /// defaults stand in App.config.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValue("Provider=VFPOLEDB.1;Data Source=.")]
        public string ConnectionString
        {
            get { return (string)this["ConnectionString"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("http://localhost:8089/send")]
        public string SmsGatewayUrl
        {
            get { return (string)this["SmsGatewayUrl"]; }
        }
    }
}
