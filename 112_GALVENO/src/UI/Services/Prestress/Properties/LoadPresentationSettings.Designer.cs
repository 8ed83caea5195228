namespace GALVENO.UI.Services.Prestress.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class LoadPresentationSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static LoadPresentationSettings defaultInstance = ((LoadPresentationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new LoadPresentationSettings())));
        
        public static LoadPresentationSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public byte OpacityLoad {
            get {
                return ((byte)(this["OpacityLoad"]));
            }
            set {
                this["OpacityLoad"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public byte OpacityEquivalentLoad {
            get {
                return ((byte)(this["OpacityEquivalentLoad"]));
            }
            set {
                this["OpacityEquivalentLoad"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public byte OpacityResultLoad {
            get {
                return ((byte)(this["OpacityResultLoad"]));
            }
            set {
                this["OpacityResultLoad"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public double TxtHeight {
            get {
                return ((double)(this["TxtHeight"]));
            }
            set {
                this["TxtHeight"] = value;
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
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoTxt {
            get {
                return ((bool)(this["AutoTxt"]));
            }
            set {
                this["AutoTxt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF0000FF, 1, 1, True, Continuous")]
        public global::GALVENO.UI.Common.PenPresentation PenEquivalentLoad {
            get {
                return ((global::GALVENO.UI.Common.PenPresentation)(this["PenEquivalentLoad"]));
            }
            set {
                this["PenEquivalentLoad"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFF0000, 1, 1, True, Continuous")]
        public global::GALVENO.UI.Common.PenPresentation PenResultLoad {
            get {
                return ((global::GALVENO.UI.Common.PenPresentation)(this["PenResultLoad"]));
            }
            set {
                this["PenResultLoad"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF00FF00, 1, 1, True, Continuous")]
        public global::GALVENO.UI.Common.PenPresentation PenLoad {
            get {
                return ((global::GALVENO.UI.Common.PenPresentation)(this["PenLoad"]));
            }
            set {
                this["PenLoad"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double Scale {
            get {
                return ((double)(this["Scale"]));
            }
            set {
                this["Scale"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double InterpolationWeight {
            get {
                return ((double)(this["InterpolationWeight"]));
            }
            set {
                this["InterpolationWeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ByViewPlane")]
        public global::GALVENO.UI.Services.Prestress.Settings.LoadPlacement Placement {
            get {
                return ((global::GALVENO.UI.Services.Prestress.Settings.LoadPlacement)(this["Placement"]));
            }
            set {
                this["Placement"] = value;
            }
        }
    }
}
