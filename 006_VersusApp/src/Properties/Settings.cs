namespace VersusApp.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The most recently used files, as the MRU service writes them.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Xml.Linq.XElement XmlMRU
        {
            get { return (global::System.Xml.Linq.XElement)this["XmlMRU"]; }
            set { this["XmlMRU"] = value; }
        }
    }
}
