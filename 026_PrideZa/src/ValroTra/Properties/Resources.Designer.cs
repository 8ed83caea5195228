namespace ValroTra.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("ValroTra.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string AffectedItems {
            get {
                return ResourceManager.GetString("AffectedItems", resourceCulture);
            }
        }
        
        public static string AnalyzedMembers {
            get {
                return ResourceManager.GetString("AnalyzedMembers", resourceCulture);
            }
        }
        
        public static string ChangedCrossSections {
            get {
                return ResourceManager.GetString("ChangedCrossSections", resourceCulture);
            }
        }
        
        public static string CheckOff {
            get {
                return ResourceManager.GetString("CheckOff", resourceCulture);
            }
        }
        
        public static string ConcreteNode {
            get {
                return ResourceManager.GetString("ConcreteNode", resourceCulture);
            }
        }
        
        public static string ConnectionPoints {
            get {
                return ResourceManager.GetString("ConnectionPoints", resourceCulture);
            }
        }
        
        public static string ContactAdministrator {
            get {
                return ResourceManager.GetString("ContactAdministrator", resourceCulture);
            }
        }
        
        public static string Deleted {
            get {
                return ResourceManager.GetString("Deleted", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GeometryError {
            get {
                return ResourceManager.GetString("GeometryError", resourceCulture);
            }
        }
        
        public static string GeometrySyncIssueMessage {
            get {
                return ResourceManager.GetString("GeometrySyncIssueMessage", resourceCulture);
            }
        }
        
        public static string GeometrySyncIssueTitle {
            get {
                return ResourceManager.GetString("GeometrySyncIssueTitle", resourceCulture);
            }
        }
        
        public static string Haunch {
            get {
                return ResourceManager.GetString("Haunch", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string Negative {
            get {
                return ResourceManager.GetString("Negative", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string NoWriteAccess {
            get {
                return ResourceManager.GetString("NoWriteAccess", resourceCulture);
            }
        }
        
        public static string ProjectSaved {
            get {
                return ResourceManager.GetString("ProjectSaved", resourceCulture);
            }
        }
        
        public static string Stiffener {
            get {
                return ResourceManager.GetString("Stiffener", resourceCulture);
            }
        }
    }
}
