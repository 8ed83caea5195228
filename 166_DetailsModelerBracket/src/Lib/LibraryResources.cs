namespace DetailsModeler.Bracket.Lib {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LibraryResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LibraryResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("DetailsModeler.Bracket.Lib.LibraryResources", typeof(LibraryResources).Assembly);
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
        
        public static string AnnexTableTT_Code {
            get {
                return ResourceManager.GetString("AnnexTableTT_Code", resourceCulture);
            }
        }
        
        public static string AnnexTableTT_Equation {
            get {
                return ResourceManager.GetString("AnnexTableTT_Equation", resourceCulture);
            }
        }
        
        public static string UI_Anchoring_AnchorageDetailType {
            get {
                return ResourceManager.GetString("UI_Anchoring_AnchorageDetailType", resourceCulture);
            }
        }
        
        public static string UI_Anchoring_AnchorageDetailTypeTT {
            get {
                return ResourceManager.GetString("UI_Anchoring_AnchorageDetailTypeTT", resourceCulture);
            }
        }
        
        public static string UI_Anchoring_AnchorageDetailType_SideCurved {
            get {
                return ResourceManager.GetString("UI_Anchoring_AnchorageDetailType_SideCurved", resourceCulture);
            }
        }
        
        public static string UI_Anchoring_AnchorageDetailType_Straight {
            get {
                return ResourceManager.GetString("UI_Anchoring_AnchorageDetailType_Straight", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_BracketTypeDetailing {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_BracketTypeDetailing", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_BracketTypeDetailingTT {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_BracketTypeDetailingTT", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_BracketTypeDetailing_Rectangular {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_BracketTypeDetailing_Rectangular", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_BracketTypeDetailing_Trapezoidal {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_BracketTypeDetailing_Trapezoidal", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_BracketTypeDetailing_Triangular {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_BracketTypeDetailing_Triangular", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_SATMethod {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_SATMethod", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_SATMethodTT {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_SATMethodTT", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_SATMethod_BracketInventory {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_SATMethod_BracketInventory", resourceCulture);
            }
        }
        
        public static string UI_TieSideBrackets_SATMethod_UserDefinedBrackets {
            get {
                return ResourceManager.GetString("UI_TieSideBrackets_SATMethod_UserDefinedBrackets", resourceCulture);
            }
        }
    }
}
