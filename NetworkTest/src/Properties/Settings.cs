/*
 * Gives typed access to the program's configuration through ApplicationSettingsBase. Each property
 * reads, and for user scope also writes, its value through the base indexer under its own name.
 * The attribute's text is used when no stored value exists, and it is converted to the property's
 * type. User-scoped values persist per user once Save is called. Application-scoped values have no
 * setter and come only from the application's config file.
 */
using System.Configuration;

namespace NetworkTest.Properties
{
    /// <summary>
    /// The program's settings: the proxy server (user scope, saved by Save()) and the hosts the
    /// tests reach (application scope, set in NetworkTest.exe.config to test against other hosts).
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so that calls from several threads are serialized.
        /// Every caller of Default shares that wrapper, so a value set in one place is seen
        /// everywhere.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The default text "False" is converted to a bool, so UseProxyServer is false until the
        /// user checks the box and the settings are saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseProxyServer
        {
            get { return (bool)this["UseProxyServer"]; }
            set { this["UseProxyServer"] = value; }
        }

        /// <summary>
        /// An empty default means no proxy address or port until the user enters one; MainWindow
        /// stores these as trimmed text and does not parse the port.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyServerAddress
        {
            get { return (string)this["ProxyServerAddress"]; }
            set { this["ProxyServerAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyServerPort
        {
            get { return (string)this["ProxyServerPort"]; }
            set { this["ProxyServerPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyServerUserName
        {
            get { return (string)this["ProxyServerUserName"]; }
            set { this["ProxyServerUserName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyServerDomain
        {
            get { return (string)this["ProxyServerDomain"]; }
            set { this["ProxyServerDomain"] = value; }
        }

        /// <summary>
        /// The application-scoped hosts below have no setter, so code cannot change them at run
        /// time; testing against other hosts means editing the config file.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("time.fenmetecnetwork.com")]
        public string TimeServerAddress
        {
            get { return (string)this["TimeServerAddress"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("services.fenmetecnetwork.com")]
        public string ServicesServerAddress
        {
            get { return (string)this["ServicesServerAddress"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("bsnm.s3.amazonaws.com")]
        public string StorageServerAddress
        {
            get { return (string)this["StorageServerAddress"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("fileservices.fenmetecnetwork.com")]
        public string FileServicesServerAddress
        {
            get { return (string)this["FileServicesServerAddress"]; }
        }

        /// <summary>
        /// Unlike the host names above, this is a complete URL, scheme and path included.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://bsnm.s3.amazonaws.com/public/BrightAuthorCompatibility.xml")]
        public string CompatibilityURL
        {
            get { return (string)this["CompatibilityURL"]; }
        }
    }
}
