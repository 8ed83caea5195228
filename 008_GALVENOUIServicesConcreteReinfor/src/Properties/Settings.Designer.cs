namespace GALVENO.UI.Services.Concrete.ReinforcedSection.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        public Settings() {
        }

        private static Settings defaultInstance = ((Settings)
                global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings()));

        public static Settings Default => defaultInstance;

        [global::System.Diagnostics.DebuggerNonUserCode(),
         global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF800000")]
        public global::System.Windows.Media.Color ReinfBarColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(ReinfBarColor)]));
            set => this[nameof(ReinfBarColor)] = value;
        }

        [global::System.Diagnostics.DebuggerNonUserCode(),
         global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF696969")]
        public global::System.Windows.Media.Color StirrupColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StirrupColor)]));
            set => this[nameof(StirrupColor)] = value;
        }

        [global::System.Configuration.UserScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.DefaultSettingValueAttribute("#FF0000CD")]
        public global::System.Windows.Media.Color TendonColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(TendonColor)]));
            set => this[nameof(TendonColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FFA9A9A9"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color TransverseBarColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(TransverseBarColor)]));
            set => this[nameof(TransverseBarColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FF7B68EE"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainConcrColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainConcrColor)]));
            set => this[nameof(StressStrainConcrColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FFA52A2A"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainReinfColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainReinfColor)]));
            set => this[nameof(StressStrainReinfColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FFFF4500"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color YieldConcrColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(YieldConcrColor)]));
            set => this[nameof(YieldConcrColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FFFF4500"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color YieldReinfColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(YieldReinfColor)]));
            set => this[nameof(YieldReinfColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FF0000CD"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainTendonColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainTendonColor)]));
            set => this[nameof(StressStrainTendonColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFA500"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainConcrInitColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainConcrInitColor)]));
            set => this[nameof(StressStrainConcrInitColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FF9ACD32"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainConcrTotalColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainConcrTotalColor)]));
            set => this[nameof(StressStrainConcrTotalColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FFFF8C00"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainTendonInitColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainTendonInitColor)]));
            set => this[nameof(StressStrainTendonInitColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FF006400"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainTendonTotalColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainTendonTotalColor)]));
            set => this[nameof(StressStrainTendonTotalColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FFD2691E"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainReinfInitColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainReinfInitColor)]));
            set => this[nameof(StressStrainReinfInitColor)] = value;
        }

        [global::System.Configuration.DefaultSettingValueAttribute("#FF6B8E23"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Windows.Media.Color StressStrainReinfTotalColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(StressStrainReinfTotalColor)]));
            set => this[nameof(StressStrainReinfTotalColor)] = value;
        }

        [global::System.Configuration.UserScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(),
         global::System.Configuration.DefaultSettingValueAttribute("#FF0000FF")]
        public global::System.Windows.Media.Color TendonPreColor {
            get => ((global::System.Windows.Media.Color)(this[nameof(TendonPreColor)]));
            set => this[nameof(TendonPreColor)] = value;
        }
    }
}
