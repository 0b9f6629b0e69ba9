/*
 * Exposes the two connection strings through one shared, synchronized settings instance. Each
 * getter reads its value by name through the settings indexer, so a value written there with that
 * same name is what later reads return.
 */
namespace QualaVan.Properties
{
    /// <summary>
    /// The connection strings of the firm's data folders. SetDBPath replaces both in memory at
    /// each DB-mode start; the defaults stand in App.config.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its indexer can be read and written from several
        /// threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Applies until SetDBPath writes the parent of the working directory here.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValue("Provider=VFPOLEDB.1;Data Source=..")]
        public string ConnectionStringPharma5
        {
            // The key string must equal the property name.
            get { return (string)this["ConnectionStringPharma5"]; }
        }

        /// <summary>
        /// Applies until SetDBPath writes the firm's data folder here. An unknown software type
        /// leaves it unchanged.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValue("Provider=VFPOLEDB.1;Data Source=.")]
        public string ConnectionStringData
        {
            get { return (string)this["ConnectionStringData"]; }
        }
    }
}
