namespace SyneLin.DRDesign.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("SyneLin.DRDesign.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string CombiRuleCoeffSeparator {
            get {
                return ResourceManager.GetString("CombiRuleCoeffSeparator", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string lcType_Combination {
            get {
                return ResourceManager.GetString("lcType_Combination", resourceCulture);
            }
        }
        
        public static string lcType_Load {
            get {
                return ResourceManager.GetString("lcType_Load", resourceCulture);
            }
        }
        
        public static string lcType_Reaction {
            get {
                return ResourceManager.GetString("lcType_Reaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The strings the DR design's data give their new objects as names.
        /// </summary>
        public static class ResourcesString {
            
            public static string Reinforcement {
                get {
                    return ResourceManager.GetString("Reinforcement", resourceCulture);
                }
            }
            
            public static string StdBarString {
                get {
                    return ResourceManager.GetString("StdBarString", resourceCulture);
                }
            }
        }
    }
}
