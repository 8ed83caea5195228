namespace GALVENO.StructuralModelPresenterGUI.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9" +
        ".0.0")]
    internal sealed partial class UncoiledViewPresentationSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static UncoiledViewPresentationSettings defaultInstance = ((UncoiledViewPresentationSettings)(Synchronized(new UncoiledViewPresentationSettings())));
        
        public static UncoiledViewPresentationSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double ScaleFactorXY {
            get {
                return ((double)(this["ScaleFactorXY"]));
            }
            set {
                this["ScaleFactorXY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double ScaleFactorXZ {
            get {
                return ((double)(this["ScaleFactorXZ"]));
            }
            set {
                this["ScaleFactorXZ"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ViewXY {
            get {
                return ((bool)(this["ViewXY"]));
            }
            set {
                this["ViewXY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ViewXZ {
            get {
                return ((bool)(this["ViewXZ"]));
            }
            set {
                this["ViewXZ"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DimensionLines {
            get {
                return ((bool)(this["DimensionLines"]));
            }
            set {
                this["DimensionLines"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TendonPointsLabel {
            get {
                return ((bool)(this["TendonPointsLabel"]));
            }
            set {
                this["TendonPointsLabel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MemberNumber {
            get {
                return ((bool)(this["MemberNumber"]));
            }
            set {
                this["MemberNumber"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BeamAxis {
            get {
                return ((bool)(this["BeamAxis"]));
            }
            set {
                this["BeamAxis"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public double TxtHeightHeader {
            get {
                return ((double)(this["TxtHeightHeader"]));
            }
            set {
                this["TxtHeightHeader"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public double TxtHeightDim {
            get {
                return ((double)(this["TxtHeightDim"]));
            }
            set {
                this["TxtHeightDim"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TxtSizeByDevice {
            get {
                return ((bool)(this["TxtSizeByDevice"]));
            }
            set {
                this["TxtSizeByDevice"] = value;
            }
        }
    }
}
