namespace PrideZa.ReportTools.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("PrideZa.ReportTools.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string AplyDefaultQuestion {
            get {
                return ResourceManager.GetString("AplyDefaultQuestion", resourceCulture);
            }
        }
        
        public static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ChangeAndEditCell {
            get {
                return ResourceManager.GetString("ChangeAndEditCell", resourceCulture);
            }
        }
        
        public static string ChangeAndEditCellBack {
            get {
                return ResourceManager.GetString("ChangeAndEditCellBack", resourceCulture);
            }
        }
        
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        public static string CollapseExpandChapter {
            get {
                return ResourceManager.GetString("CollapseExpandChapter", resourceCulture);
            }
        }
        
        public static string CopyCells {
            get {
                return ResourceManager.GetString("CopyCells", resourceCulture);
            }
        }
        
        public static string CtrlEnd {
            get {
                return ResourceManager.GetString("CtrlEnd", resourceCulture);
            }
        }
        
        public static string CtrlHome {
            get {
                return ResourceManager.GetString("CtrlHome", resourceCulture);
            }
        }
        
        public static string DefaultAplied {
            get {
                return ResourceManager.GetString("DefaultAplied", resourceCulture);
            }
        }
        
        public static string DeleteRows {
            get {
                return ResourceManager.GetString("DeleteRows", resourceCulture);
            }
        }
        
        public static string EditMode {
            get {
                return ResourceManager.GetString("EditMode", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string Escape {
            get {
                return ResourceManager.GetString("Escape", resourceCulture);
            }
        }
        
        public static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        public static string FormatError {
            get {
                return ResourceManager.GetString("FormatError", resourceCulture);
            }
        }
        
        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string InsertRowAfter {
            get {
                return ResourceManager.GetString("InsertRowAfter", resourceCulture);
            }
        }
        
        public static string InsertRows {
            get {
                return ResourceManager.GetString("InsertRows", resourceCulture);
            }
        }
        
        public static string InsertRowsBefore {
            get {
                return ResourceManager.GetString("InsertRowsBefore", resourceCulture);
            }
        }
        
        public static string Licence {
            get {
                return ResourceManager.GetString("Licence", resourceCulture);
            }
        }
        
        public static string LicNotFound {
            get {
                return ResourceManager.GetString("LicNotFound", resourceCulture);
            }
        }
        
        public static string LicNotFoundOrExpired {
            get {
                return ResourceManager.GetString("LicNotFoundOrExpired", resourceCulture);
            }
        }
        
        public static string MaxValueError {
            get {
                return ResourceManager.GetString("MaxValueError", resourceCulture);
            }
        }
        
        public static string MinValueError {
            get {
                return ResourceManager.GetString("MinValueError", resourceCulture);
            }
        }
        
        public static string MoveCell {
            get {
                return ResourceManager.GetString("MoveCell", resourceCulture);
            }
        }
        
        public static string NKDetected {
            get {
                return ResourceManager.GetString("NKDetected", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string Nonconformities {
            get {
                return ResourceManager.GetString("Nonconformities", resourceCulture);
            }
        }
        
        public static string NoNonconformities {
            get {
                return ResourceManager.GetString("NoNonconformities", resourceCulture);
            }
        }
        
        public static string NotOK {
            get {
                return ResourceManager.GetString("NotOK", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string OutOfRangeError {
            get {
                return ResourceManager.GetString("OutOfRangeError", resourceCulture);
            }
        }
        
        public static string PageNumberFormat {
            get {
                return ResourceManager.GetString("PageNumberFormat", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string PdfNotInstalled {
            get {
                return ResourceManager.GetString("PdfNotInstalled", resourceCulture);
            }
        }
        
        public static string Printed {
            get {
                return ResourceManager.GetString("Printed", resourceCulture);
            }
        }
        
        public static string ProjectName {
            get {
                return ResourceManager.GetString("ProjectName", resourceCulture);
            }
        }
        
        public static string ProjectNumber {
            get {
                return ResourceManager.GetString("ProjectNumber", resourceCulture);
            }
        }
        
        public static string ReportErrorMessage {
            get {
                return ResourceManager.GetString("ReportErrorMessage", resourceCulture);
            }
        }
        
        public static string ScrollTop {
            get {
                return ResourceManager.GetString("ScrollTop", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string StudentVersion {
            get {
                return ResourceManager.GetString("StudentVersion", resourceCulture);
            }
        }
        
        public static string TableExplanationExplanation {
            get {
                return ResourceManager.GetString("TableExplanationExplanation", resourceCulture);
            }
        }
        
        public static string TableExplanationSymbol {
            get {
                return ResourceManager.GetString("TableExplanationSymbol", resourceCulture);
            }
        }
        
        public static string TableNameExplanation {
            get {
                return ResourceManager.GetString("TableNameExplanation", resourceCulture);
            }
        }
        
        public static string TrialVersion {
            get {
                return ResourceManager.GetString("TrialVersion", resourceCulture);
            }
        }
        
        public static string TypeOfCheck {
            get {
                return ResourceManager.GetString("TypeOfCheck", resourceCulture);
            }
        }
        
        public static string UnitsDialogTitle {
            get {
                return ResourceManager.GetString("UnitsDialogTitle", resourceCulture);
            }
        }
        
        public static string ValidationError {
            get {
                return ResourceManager.GetString("ValidationError", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string ViewNotInRegionException {
            get {
                return ResourceManager.GetString("ViewNotInRegionException", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
