namespace SyneLin.WsBase.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("SyneLin.WsBase.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BetaVersion {
            get {
                return ResourceManager.GetString("BetaVersion", resourceCulture);
            }
        }
        
        public static string Calc {
            get {
                return ResourceManager.GetString("Calc", resourceCulture);
            }
        }
        
        public static string Calc_tooltip {
            get {
                return ResourceManager.GetString("Calc_tooltip", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string Close_tooltip {
            get {
                return ResourceManager.GetString("Close_tooltip", resourceCulture);
            }
        }
        
        public static string CompatibilityWarning {
            get {
                return ResourceManager.GetString("CompatibilityWarning", resourceCulture);
            }
        }
        
        public static string Data_tab {
            get {
                return ResourceManager.GetString("Data_tab", resourceCulture);
            }
        }
        
        public static string ErrInputValue {
            get {
                return ResourceManager.GetString("ErrInputValue", resourceCulture);
            }
        }
        
        public static string ErrorNewerProjectVersionMsg {
            get {
                return ResourceManager.GetString("ErrorNewerProjectVersionMsg", resourceCulture);
            }
        }
        
        public static string ExportToIdea {
            get {
                return ResourceManager.GetString("ExportToIdea", resourceCulture);
            }
        }
        
        public static string ExportToIdea_tooltip {
            get {
                return ResourceManager.GetString("ExportToIdea_tooltip", resourceCulture);
            }
        }
        
        public static string FailedProjFormat {
            get {
                return ResourceManager.GetString("FailedProjFormat", resourceCulture);
            }
        }
        
        public static string FileErrMsg {
            get {
                return ResourceManager.GetString("FileErrMsg", resourceCulture);
            }
        }
        
        public static string GoReport {
            get {
                return ResourceManager.GetString("GoReport", resourceCulture);
            }
        }
        
        public static string GoReportTT {
            get {
                return ResourceManager.GetString("GoReportTT", resourceCulture);
            }
        }
        
        public static string InvalidVerData {
            get {
                return ResourceManager.GetString("InvalidVerData", resourceCulture);
            }
        }
        
        public static string LoadPrjData {
            get {
                return ResourceManager.GetString("LoadPrjData", resourceCulture);
            }
        }
        
        public static string ModelerFileAll {
            get {
                return ResourceManager.GetString("ModelerFileAll", resourceCulture);
            }
        }
        
        public static string ModelerFileBin {
            get {
                return ResourceManager.GetString("ModelerFileBin", resourceCulture);
            }
        }
        
        public static string MsgTitleCloseData {
            get {
                return ResourceManager.GetString("MsgTitleCloseData", resourceCulture);
            }
        }
        
        public static string MsgTitleError {
            get {
                return ResourceManager.GetString("MsgTitleError", resourceCulture);
            }
        }
        
        public static string MsgTitleNewData {
            get {
                return ResourceManager.GetString("MsgTitleNewData", resourceCulture);
            }
        }
        
        public static string MsgTitleReadData {
            get {
                return ResourceManager.GetString("MsgTitleReadData", resourceCulture);
            }
        }
        
        public static string MsgTitleWriteData {
            get {
                return ResourceManager.GetString("MsgTitleWriteData", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string New_tooltip {
            get {
                return ResourceManager.GetString("New_tooltip", resourceCulture);
            }
        }
        
        public static string NonameFile {
            get {
                return ResourceManager.GetString("NonameFile", resourceCulture);
            }
        }
        
        public static string NoSymbol {
            get {
                return ResourceManager.GetString("NoSymbol", resourceCulture);
            }
        }
        
        public static string NotSetVersion {
            get {
                return ResourceManager.GetString("NotSetVersion", resourceCulture);
            }
        }
        
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string OpenFileError {
            get {
                return ResourceManager.GetString("OpenFileError", resourceCulture);
            }
        }
        
        public static string Open_tooltip {
            get {
                return ResourceManager.GetString("Open_tooltip", resourceCulture);
            }
        }
        
        public static string OpeningProjectFormatMsg {
            get {
                return ResourceManager.GetString("OpeningProjectFormatMsg", resourceCulture);
            }
        }
        
        public static string PreferencesControl_CustomerLogo {
            get {
                return ResourceManager.GetString("PreferencesControl_CustomerLogo", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Language {
            get {
                return ResourceManager.GetString("PreferencesControl_Language", resourceCulture);
            }
        }
        
        public static string PreferencesControl_UnitSystem {
            get {
                return ResourceManager.GetString("PreferencesControl_UnitSystem", resourceCulture);
            }
        }
        
        public static string PreferencesDlgTite {
            get {
                return ResourceManager.GetString("PreferencesDlgTite", resourceCulture);
            }
        }
        
        public static string ProjectData_Author {
            get {
                return ResourceManager.GetString("ProjectData_Author", resourceCulture);
            }
        }
        
        public static string ProjectData_Date {
            get {
                return ResourceManager.GetString("ProjectData_Date", resourceCulture);
            }
        }
        
        public static string ProjectData_Description {
            get {
                return ResourceManager.GetString("ProjectData_Description", resourceCulture);
            }
        }
        
        public static string ProjectData_Name {
            get {
                return ResourceManager.GetString("ProjectData_Name", resourceCulture);
            }
        }
        
        public static string ProjectData_Number {
            get {
                return ResourceManager.GetString("ProjectData_Number", resourceCulture);
            }
        }
        
        public static string Projects {
            get {
                return ResourceManager.GetString("Projects", resourceCulture);
            }
        }
        
        public static string QueryNewData {
            get {
                return ResourceManager.GetString("QueryNewData", resourceCulture);
            }
        }
        
        public static string QuerySaveData {
            get {
                return ResourceManager.GetString("QuerySaveData", resourceCulture);
            }
        }
        
        public static string QuerySaveDlg {
            get {
                return ResourceManager.GetString("QuerySaveDlg", resourceCulture);
            }
        }
        
        public static string Redo {
            get {
                return ResourceManager.GetString("Redo", resourceCulture);
            }
        }
        
        public static string RedoTT {
            get {
                return ResourceManager.GetString("RedoTT", resourceCulture);
            }
        }
        
        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        public static string ReportSetup {
            get {
                return ResourceManager.GetString("ReportSetup", resourceCulture);
            }
        }
        
        public static string ReportSetupTT {
            get {
                return ResourceManager.GetString("ReportSetupTT", resourceCulture);
            }
        }
        
        public static string ReportTT {
            get {
                return ResourceManager.GetString("ReportTT", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string Save_tooltip {
            get {
                return ResourceManager.GetString("Save_tooltip", resourceCulture);
            }
        }
        
        public static string StudentVersion {
            get {
                return ResourceManager.GetString("StudentVersion", resourceCulture);
            }
        }
        
        public static string TimeOutExceptionMsg {
            get {
                return ResourceManager.GetString("TimeOutExceptionMsg", resourceCulture);
            }
        }
        
        public static string TrialVersion {
            get {
                return ResourceManager.GetString("TrialVersion", resourceCulture);
            }
        }
        
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }
        
        public static string UndoTT {
            get {
                return ResourceManager.GetString("UndoTT", resourceCulture);
            }
        }
        
        public static string WarningH {
            get {
                return ResourceManager.GetString("WarningH", resourceCulture);
            }
        }
        
        public static string WSDataSave {
            get {
                return ResourceManager.GetString("WSDataSave", resourceCulture);
            }
        }
    }
}
