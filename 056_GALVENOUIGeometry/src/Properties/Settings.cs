namespace GALVENO.UI.Geometry.Properties {
    /// <summary>
    /// The user's drawing settings of the reinforced section's items (the distance of their
    /// dimension lines), kept in the user's local settings; the default is DimensionPresenterSetup's.
    /// </summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)
                global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings()));

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("0.05")]
        public double DistDimLines {
            get => ((double)(this[nameof(DistDimLines)]));
            set => this[nameof(DistDimLines)] = value;
        }
    }
}
