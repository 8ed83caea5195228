namespace SyneLin.DRDesignPresenter.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("SyneLin.DRDesignPresenter.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string BOffsBeginBlockName {
            get {
                return ResourceManager.GetString("BOffsBeginBlockName", resourceCulture);
            }
        }
        
        public static string Divider {
            get {
                return ResourceManager.GetString("Divider", resourceCulture);
            }
        }
        
        public static string DividerForce {
            get {
                return ResourceManager.GetString("DividerForce", resourceCulture);
            }
        }
        
        public static string DividerSign {
            get {
                return ResourceManager.GetString("DividerSign", resourceCulture);
            }
        }
        
        public static string DividerTendonTensionForce {
            get {
                return ResourceManager.GetString("DividerTendonTensionForce", resourceCulture);
            }
        }
        
        public static string EOffsEndBlockName {
            get {
                return ResourceManager.GetString("EOffsEndBlockName", resourceCulture);
            }
        }
        
        public static string Integral {
            get {
                return ResourceManager.GetString("Integral", resourceCulture);
            }
        }
        
        public static string LabelWithUnitFormat {
            get {
                return ResourceManager.GetString("LabelWithUnitFormat", resourceCulture);
            }
        }
        
        public static string LegendStressFormat {
            get {
                return ResourceManager.GetString("LegendStressFormat", resourceCulture);
            }
        }
        
        public static string LegendStressUnit {
            get {
                return ResourceManager.GetString("LegendStressUnit", resourceCulture);
            }
        }
        
        public static string MaxForce {
            get {
                return ResourceManager.GetString("MaxForce", resourceCulture);
            }
        }
        
        public static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        public static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }
        
        public static string NOT_SUPPORT_LOCATION {
            get {
                return ResourceManager.GetString("NOT_SUPPORT_LOCATION", resourceCulture);
            }
        }
        
        public static string Strains2D_eps1 {
            get {
                return ResourceManager.GetString("Strains2D_eps1", resourceCulture);
            }
        }
        
        public static string Strains2D_eps2 {
            get {
                return ResourceManager.GetString("Strains2D_eps2", resourceCulture);
            }
        }
        
        public static string Strains2D_eps2Eq {
            get {
                return ResourceManager.GetString("Strains2D_eps2Eq", resourceCulture);
            }
        }
        
        public static string Strains2D_epsEq {
            get {
                return ResourceManager.GetString("Strains2D_epsEq", resourceCulture);
            }
        }
        
        public static string Strains2D_epsx {
            get {
                return ResourceManager.GetString("Strains2D_epsx", resourceCulture);
            }
        }
        
        public static string Strains2D_epsxy {
            get {
                return ResourceManager.GetString("Strains2D_epsxy", resourceCulture);
            }
        }
        
        public static string Strains2D_epsy {
            get {
                return ResourceManager.GetString("Strains2D_epsy", resourceCulture);
            }
        }
        
        public static string Strains2D_genericUnit {
            get {
                return ResourceManager.GetString("Strains2D_genericUnit", resourceCulture);
            }
        }
        
        public static string Strains2D_kc {
            get {
                return ResourceManager.GetString("Strains2D_kc", resourceCulture);
            }
        }
        
        public static string Strains2D_notSupported {
            get {
                return ResourceManager.GetString("Strains2D_notSupported", resourceCulture);
            }
        }
        
        public static string Strains2D_rfe {
            get {
                return ResourceManager.GetString("Strains2D_rfe", resourceCulture);
            }
        }
        
        public static string Strains2D_rft {
            get {
                return ResourceManager.GetString("Strains2D_rft", resourceCulture);
            }
        }
        
        public static string ToleranceBondStrength {
            get {
                return ResourceManager.GetString("ToleranceBondStrength", resourceCulture);
            }
        }
        
        public static string X {
            get {
                return ResourceManager.GetString("X", resourceCulture);
            }
        }
        
        public static string X_1 {
            get {
                return ResourceManager.GetString("X_1", resourceCulture);
            }
        }
    }
}
