namespace License.Gui.Properties
{
    /// <summary>
    /// The licence part's settings.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The licence web service's password, encrypted. Empty: the password is not part of this
        /// code base.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string eLPW
        {
            get { return (string)this["eLPW"]; }
        }
    }
}
