using System.Configuration;

namespace LanteFen.Fund.Properties
{
    /// <summary>
    /// The user's own settings: the account shown and the chosen skin, kept by Save.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // Mono's provider saves a setting that was read but never set as empty: UserID is only
        // read, so it is set to itself first.
        public override void Save()
        {
            UserID = UserID;
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("guest")]
        public string UserID
        {
            get { return (string)this["UserID"]; }
            set { this["UserID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CurrentSkin
        {
            get { return (string)this["CurrentSkin"]; }
            set { this["CurrentSkin"] = value; }
        }
    }
}
