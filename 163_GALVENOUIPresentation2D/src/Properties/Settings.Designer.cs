namespace GALVENO.UI.Presentation2D.Properties
{


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-2")]
        public int OutlineThickness
        {
            get
            {
                return ((int)(this["OutlineThickness"]));
            }
            set
            {
                this["OutlineThickness"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFF0F0F0")]
        public global::System.Windows.Media.Color CssColor
        {
            get
            {
                return ((global::System.Windows.Media.Color)(this["CssColor"]));
            }
            set
            {
                this["CssColor"] = value;
            }
        }


        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int DimensionSymbol
        {
            get
            {
                return ((int)(this["DimensionSymbol"]));
            }
            set
            {
                this["DimensionSymbol"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.004")]
        public double HeightTextResult
        {
            get
            {
                return ((double)(this["HeightTextResult"]));
            }
            set
            {
                this["HeightTextResult"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.004")]
        public double HeightTextCss
        {
            get
            {
                return ((double)(this["HeightTextCss"]));
            }
            set
            {
                this["HeightTextCss"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF800000")]
        public global::System.Windows.Media.Color IntDiagramColor
        {
            get
            {
                return ((global::System.Windows.Media.Color)(this["IntDiagramColor"]));
            }
            set
            {
                this["IntDiagramColor"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFB8B8B8")]
        public global::System.Windows.Media.Color CssColorSecondStage
        {
            get
            {
                return ((global::System.Windows.Media.Color)(this["CssColorSecondStage"]));
            }
            set
            {
                this["CssColorSecondStage"] = value;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFAFAD2")]
        public global::System.Windows.Media.Color CssColorSteel
        {
            get
            {
                return ((global::System.Windows.Media.Color)(this["CssColorSteel"]));
            }
            set
            {
                this["CssColorSteel"] = value;
            }
        }
    }
}
