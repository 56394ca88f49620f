/*
 * Gives typed access to the add-in's configuration values through one shared, synchronized
 * instance. CommonAddinPath is per user and writable. The other three are application scoped and
 * read-only, and each falls back to the default in its attribute when the configuration holds no
 * value.
 */
namespace ValroLix.PublishingExplorer2.AddinController.Properties
{
    /// <summary>
    /// Settings of the add-in controller. CommonAddinPath is the user's folder of saved
    /// connections; the others are the defaults of a first start and of new templates.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The default is empty. A new value lasts past the session only once Save is called on the
        /// instance.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CommonAddinPath
        {
            get { return ((string)(this["CommonAddinPath"])); }
            set { this["CommonAddinPath"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PublishingExplorer")]
        public string DefaultCommonAddinFolder
        {
            get { return ((string)(this["DefaultCommonAddinFolder"])); }
        }

        /// <summary>
        /// Application-scoped values have no setter, so they come from the application's
        /// configuration or this default.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("utf-8")]
        public string DefaultCharset
        {
            get { return ((string)(this["DefaultCharset"])); }
        }

        /// <summary>
        /// The default text "1033" is converted to the property's decimal type, so it reads as
        /// 1033m.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1033")]
        public decimal DefaultLocale
        {
            get { return ((decimal)(this["DefaultLocale"])); }
        }
    }
}
