namespace SyneLin.WsBase.Properties {
    /// <summary>
    /// The user's settings that the suite's programs share (WsApp's store): the language of the
    /// texts, the projects folder, the default unit system, the favourite cross-sections, the
    /// connection editor's palette and the 3D scene's settings. They are kept in the user's settings file; CallUpgrade asks a new
    /// version to take over the previous version's values once.
    /// </summary>
    public sealed class SharedAppSettings : global::System.Configuration.ApplicationSettingsBase {

        private static SharedAppSettings defaultInstance = ((SharedAppSettings)
                global::System.Configuration.ApplicationSettingsBase.Synchronized(new SharedAppSettings()));

        public static SharedAppSettings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("True")]
        public bool CallUpgrade {
            get => ((bool)(this[nameof(CallUpgrade)]));
            set => this[nameof(CallUpgrade)] = value;
        }

        /// <summary>The culture name of the texts ("cs-CZ"); empty keeps the system's.</summary>
        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("")]
        public string UILanguage {
            get => ((string)(this[nameof(UILanguage)]));
            set => this[nameof(UILanguage)] = value;
        }

        /// <summary>The folder of the user's projects; empty until the first start sets it.</summary>
        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("")]
        public string ProjectsDir {
            get => ((string)(this[nameof(ProjectsDir)]));
            set => this[nameof(ProjectsDir)] = value;
        }

        /// <summary>The name of the unit system (CI.Units.EUnitSystem) new projects start with.</summary>
        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("")]
        public string DefaultUnitSystem {
            get => ((string)(this[nameof(DefaultUnitSystem)]));
            set => this[nameof(DefaultUnitSystem)] = value;
        }

        /// <summary>The favourite cross-sections as XML, one css element a group.</summary>
        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("<favorites><css name=\"default\" /></favorites>")]
        public string FavoritesCrossSections {
            get => ((string)(this[nameof(FavoritesCrossSections)]));
            set => this[nameof(FavoritesCrossSections)] = value;
        }

        /// <summary>The connection editor's palette as XML; empty until the user saves one.</summary>
        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("")]
        public string SteelPaletteSettings {
            get => ((string)(this[nameof(SteelPaletteSettings)]));
            set => this[nameof(SteelPaletteSettings)] = value;
        }

        /// <summary>The 3D scene's settings (GALVENO.Services.Common.Setup.Scene3DSetup) as XML; empty until the user saves them.</summary>
        [global::System.Configuration.UserScopedSetting(), global::System.Configuration.DefaultSettingValue("")]
        public string Scene3DSetup {
            get => ((string)(this[nameof(Scene3DSetup)]));
            set => this[nameof(Scene3DSetup)] = value;
        }

        /// <summary>The connection editor's default palette as XML: the palette's own defaults.</summary>
        [global::System.Configuration.ApplicationScopedSetting(), global::System.Configuration.DefaultSettingValue("<PaletteSettingData />")]
        public string SteelPaletteSettingsDefault => ((string)(this[nameof(SteelPaletteSettingsDefault)]));
    }
}
