namespace SyneLin.WsResources.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("SyneLin.WsResources.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string AnnexCodeAustria {
            get {
                return ResourceManager.GetString("AnnexCodeAustria", resourceCulture);
            }
        }
        
        public static string AnnexCodeBelgium {
            get {
                return ResourceManager.GetString("AnnexCodeBelgium", resourceCulture);
            }
        }
        
        public static string AnnexCodeBritish {
            get {
                return ResourceManager.GetString("AnnexCodeBritish", resourceCulture);
            }
        }
        
        public static string AnnexCodeCzech {
            get {
                return ResourceManager.GetString("AnnexCodeCzech", resourceCulture);
            }
        }
        
        public static string AnnexCodeDutch {
            get {
                return ResourceManager.GetString("AnnexCodeDutch", resourceCulture);
            }
        }
        
        public static string AnnexCodeGermany {
            get {
                return ResourceManager.GetString("AnnexCodeGermany", resourceCulture);
            }
        }
        
        public static string AnnexCodePoland {
            get {
                return ResourceManager.GetString("AnnexCodePoland", resourceCulture);
            }
        }
        
        public static string AnnexCodeSingapore {
            get {
                return ResourceManager.GetString("AnnexCodeSingapore", resourceCulture);
            }
        }
        
        public static string AnnexCodeSlovak {
            get {
                return ResourceManager.GetString("AnnexCodeSlovak", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1 {
            get {
                return ResourceManager.GetString("EN_1992_1_1", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_BS {
            get {
                return ResourceManager.GetString("EN_1992_1_1_BS", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_CSN {
            get {
                return ResourceManager.GetString("EN_1992_1_1_CSN", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_DIN {
            get {
                return ResourceManager.GetString("EN_1992_1_1_DIN", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_NBN {
            get {
                return ResourceManager.GetString("EN_1992_1_1_NBN", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_NEN {
            get {
                return ResourceManager.GetString("EN_1992_1_1_NEN", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_ONORM {
            get {
                return ResourceManager.GetString("EN_1992_1_1_ONORM", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_PN {
            get {
                return ResourceManager.GetString("EN_1992_1_1_PN", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_SS {
            get {
                return ResourceManager.GetString("EN_1992_1_1_SS", resourceCulture);
            }
        }
        
        public static string EN_1992_1_1_STN {
            get {
                return ResourceManager.GetString("EN_1992_1_1_STN", resourceCulture);
            }
        }
        
        public static string EN_1992_2 {
            get {
                return ResourceManager.GetString("EN_1992_2", resourceCulture);
            }
        }
        
        public static string EN_1992_2_CSN {
            get {
                return ResourceManager.GetString("EN_1992_2_CSN", resourceCulture);
            }
        }
        
        public static string EN_1992_2_DIN {
            get {
                return ResourceManager.GetString("EN_1992_2_DIN", resourceCulture);
            }
        }
        
        public static string EN_1992_2_NBN {
            get {
                return ResourceManager.GetString("EN_1992_2_NBN", resourceCulture);
            }
        }
        
        public static string EN_1992_2_NEN {
            get {
                return ResourceManager.GetString("EN_1992_2_NEN", resourceCulture);
            }
        }
        
        public static string EN_1992_2_ONORM {
            get {
                return ResourceManager.GetString("EN_1992_2_ONORM", resourceCulture);
            }
        }
        
        public static string EN_1992_2_STN {
            get {
                return ResourceManager.GetString("EN_1992_2_STN", resourceCulture);
            }
        }
        
        public static string EN_1992_3 {
            get {
                return ResourceManager.GetString("EN_1992_3", resourceCulture);
            }
        }
        
        public static string EN_1992_3_CSN {
            get {
                return ResourceManager.GetString("EN_1992_3_CSN", resourceCulture);
            }
        }
        
        public static string EN_1992_3_STN {
            get {
                return ResourceManager.GetString("EN_1992_3_STN", resourceCulture);
            }
        }
    }
}
