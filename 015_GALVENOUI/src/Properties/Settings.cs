namespace GALVENO.UI.Properties {
    /// <summary>
    /// The user's drawing settings of GALVENO.UI (dimension lines of the section drawings), kept
    /// in the user's local settings; the defaults are those DimensionPresenterSetup uses without them.
    /// </summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)
                global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings()));

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("0.005")]
        public double HeightTextDimension {
            get => ((double)(this[nameof(HeightTextDimension)]));
            set => this[nameof(HeightTextDimension)] = value;
        }

        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("0.05")]
        public double DistDimLines {
            get => ((double)(this[nameof(DistDimLines)]));
            set => this[nameof(DistDimLines)] = value;
        }

        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("True")]
        public bool DistDimLinesAuto {
            get => ((bool)(this[nameof(DistDimLinesAuto)]));
            set => this[nameof(DistDimLinesAuto)] = value;
        }

        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("True")]
        public bool FixedTextHeightForDimension {
            get => ((bool)(this[nameof(FixedTextHeightForDimension)]));
            set => this[nameof(FixedTextHeightForDimension)] = value;
        }
    }
}
