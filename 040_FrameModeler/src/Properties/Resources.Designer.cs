namespace FrameModeler.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("FrameModeler.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string BeamIsShort {
            get {
                return ResourceManager.GetString("BeamIsShort", resourceCulture);
            }
        }
        
        public static string BeamWizardDialogTitle {
            get {
                return ResourceManager.GetString("BeamWizardDialogTitle", resourceCulture);
            }
        }
        
        public static string ColumnWizardDialogTitle {
            get {
                return ResourceManager.GetString("ColumnWizardDialogTitle", resourceCulture);
            }
        }
        
        public static string ErrorMsg {
            get {
                return ResourceManager.GetString("ErrorMsg", resourceCulture);
            }
        }
        
        public static string FrameBlockDXF {
            get {
                return ResourceManager.GetString("FrameBlockDXF", resourceCulture);
            }
        }
        
        public static string FrameDataFromIOMProgress {
            get {
                return ResourceManager.GetString("FrameDataFromIOMProgress", resourceCulture);
            }
        }
        
        public static string InsertSpan {
            get {
                return ResourceManager.GetString("InsertSpan", resourceCulture);
            }
        }
        
        public static string RcsComplet {
            get {
                return ResourceManager.GetString("RcsComplet", resourceCulture);
            }
        }
        
        public static string RcsFile {
            get {
                return ResourceManager.GetString("RcsFile", resourceCulture);
            }
        }
        
        public static string RcsStart {
            get {
                return ResourceManager.GetString("RcsStart", resourceCulture);
            }
        }
        
        public static string RuningIdeaServiceFailed {
            get {
                return ResourceManager.GetString("RuningIdeaServiceFailed", resourceCulture);
            }
        }
    }
}
