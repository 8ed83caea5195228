namespace CI.Common.Properties {
    /// <summary>
    /// CI.Common's user settings. The programs' start reads CallUpgrade: a new version takes over
    /// the previous version's values once, then clears it.
    /// </summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)
                global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings()));

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("True")]
        public bool CallUpgrade {
            get => ((bool)(this[nameof(CallUpgrade)]));
            set => this[nameof(CallUpgrade)] = value;
        }
    }
}
