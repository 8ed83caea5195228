namespace GALVENO.UI.Concrete.ServicePoint.Properties
{
    /// <summary>
    ///    Represents the WPF application settings or storage class.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        #region Public Constructors

        #region Ctor
        public Settings()
        {
        }
        #endregion Ctor

        #endregion

        #region Properties

        #region Default
        /// <summary>
        ///    Gets the IDE-independent singleton settings instance of the Settings class. 
        /// </summary>
        public static Settings Default { get { return defaultInstance; }}
        #endregion Default


        #region ShapeTemplates
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<ShapeTemplates>\r\n  <BeamRectangle>\r\n    <B>0.3</B>\r\n    <H>0.5</H>\r\n  </BeamRectangle>\r\n  <BeamShapeT>\r\n    <B>0.45</B>\r\n    <H>0.6</H>\r\n    <Tf>0.16</Tf>\r\n    <Tw>0.2</Tw>\r\n  </BeamShapeT>\r\n  <BeamShapeI>\r\n    <Bt>0.45</Bt>\r\n    <Bb>0.45</Bb>\r\n    <H>0.8</H>\r\n    <Tft>0.18</Tft>\r\n    <Tfb>0.18</Tfb>\r\n    <Tw>0.16</Tw>\r\n  </BeamShapeI>\r\n  <BeamShapeLr>\r\n    <B>0.45</B>\r\n    <H>0.6</H>\r\n    <Tf>0.18</Tf>\r\n    <Tw>0.16</Tw>\r\n  </BeamShapeLr>\r\n  <BeamShapeLl>\r\n    <B>0.45</B>\r\n    <H>0.6</H>\r\n    <Tf>0.18</Tf>\r\n    <Tw>0.16</Tw>\r\n  </BeamShapeLl>\r\n  <BeamShapeTrev>\r\n    <B>0.45</B>\r\n    <H>0.6</H>\r\n    <Tf>0.16</Tf>\r\n    <Tw>0.2</Tw>\r\n  </BeamShapeTrev>\r\n  <ColumnRectangle>\r\n    <B>0.3</B>\r\n    <H>0.5</H>\r\n  </ColumnRectangle>\r\n  <ColumnShapeO>\r\n    <D>0.5</D>\r\n  </ColumnShapeO>\r\n  <SlabRectangle>\r\n    <B>1</B>\r\n    <H>0.2</H>\r\n  </SlabRectangle>\r\n</ShapeTemplates>")]
        public string ShapeTemplates {
            get {
                return ((string)(this["ShapeTemplates"]));
            }
            set {
                this["ShapeTemplates"] = value;
            }
        }
        #endregion ShapeTemplates

        #region AutohideWindows
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutohideWindows {
            get {
                return ((bool)(this["AutohideWindows"]));
            }
            set {
                this["AutohideWindows"] = value;
            }
        }
        #endregion AutohideWindows

        #region CssFilter
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CssFilter {
            get {
                return ((bool)(this["CssFilter"]));
            }
            set {
                this["CssFilter"] = value;
            }
        }
        #endregion CssFilter

        #region AutoSaveSetting
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::CI.Common.AutoSaveSetting AutoSaveSetting {
            get {
                return ((global::CI.Common.AutoSaveSetting)(this["AutoSaveSetting"]));
            }
            set {
                this["AutoSaveSetting"] = value;
            }
        }
        #endregion AutoSaveSetting

        #region UiLanguage
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UiLanguage {
            get {
                return ((string)(this["UiLanguage"]));
            }
            set {
                this["UiLanguage"] = value;
            }
        }
        #endregion UiLanguage

        #region UserWantsDefaultLayer
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UserWantsDefaultLayer {
            get {
                return ((bool)(this["UserWantsDefaultLayer"]));
            }
            set {
                this["UserWantsDefaultLayer"] = value;
            }
        }
        #endregion UserWantsDefaultLayer

        #region UseSystemDecimalSeparator
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseSystemDecimalSeparator {
            get {
                return ((bool)(this["UseSystemDecimalSeparator"]));
            }
            set {
                this["UseSystemDecimalSeparator"] = value;
            }
        }
        #endregion UseSystemDecimalSeparator

        #region UserDecimalSeparator
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserDecimalSeparator {
            get {
                return ((string)(this["UserDecimalSeparator"]));
            }
            set {
                this["UserDecimalSeparator"] = value;
            }
        }
        #endregion UserDecimalSeparator

        #region AutoColapsExpanders
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoColapsExpanders {
            get {
                return ((bool)(this["AutoColapsExpanders"]));
            }
            set {
                this["AutoColapsExpanders"] = value;
            }
        }
        #endregion AutoColapsExpanders

        #region AppLayout
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppLayout {
            get {
                return ((string)(this["AppLayout"]));
            }
            set {
                this["AppLayout"] = value;
            }
        }
        #endregion AppLayout

        #region AppLayoutDefault
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppLayoutDefault {
            get {
                return ((string)(this["AppLayoutDefault"]));
            }
            set {
                this["AppLayoutDefault"] = value;
            }
        }
        #endregion AppLayoutDefault

        #endregion Properties

        #region Variables
                private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        #endregion Variables

        #region Methods

        #region SettingChangingEventHandler
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
        {
        }
        #endregion SettingChangingEventHandler

        #region SettingsSavingEventHandler
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion SettingsSavingEventHandler

        #endregion Methods
    }
}
