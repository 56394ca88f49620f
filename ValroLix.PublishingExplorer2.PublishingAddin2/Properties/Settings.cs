/*
 * Typed settings read through one shared instance: two application-scoped strings that code can
 * only read, and one user-scoped flag that can also be written.
 */
namespace ValroLix.PublishingExplorer2.PublishingAddin2.Properties
{
    /// <summary>
    /// Settings of the add-in. ToolWindowName and UserControlGuid are the caption and the position
    /// GUID of the tool window; BlockCommands is the user's "Block commands" choice.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that its indexer can be used from several threads;
        /// the cast is needed because Synchronized returns the base type.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Publishing Explorer")]
        public string ToolWindowName
        {
            // The indexer gives the value from the configuration file, or the attribute's default
            // when the file sets none.
            get { return ((string)(this["ToolWindowName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{B2D5D43F-8779-47DC-8C41-2072C47D0460}")]
        public string UserControlGuid
        {
            get { return ((string)(this["UserControlGuid"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BlockCommands
        {
            get { return ((bool)(this["BlockCommands"])); }
            // A new value is kept in memory only, until Save is called on Default.
            set { this["BlockCommands"] = value; }
        }
    }
}
