namespace SyneLin.TeklaLink.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("SyneLin.TeklaLink.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string DoneMsg {
            get {
                return ResourceManager.GetString("DoneMsg", resourceCulture);
            }
        }
        
        public static string ExportFinished {
            get {
                return ResourceManager.GetString("ExportFinished", resourceCulture);
            }
        }
        
        public static string InvalidPointMsg {
            get {
                return ResourceManager.GetString("InvalidPointMsg", resourceCulture);
            }
        }
        
        public static string NoMemberSelected {
            get {
                return ResourceManager.GetString("NoMemberSelected", resourceCulture);
            }
        }
        
        public static string NoPointSelected {
            get {
                return ResourceManager.GetString("NoPointSelected", resourceCulture);
            }
        }
        
        public static string NoSelectedBeamMsg {
            get {
                return ResourceManager.GetString("NoSelectedBeamMsg", resourceCulture);
            }
        }
        
        public static string PickAttachedParts {
            get {
                return ResourceManager.GetString("PickAttachedParts", resourceCulture);
            }
        }
        
        public static string PickConnectionMembers {
            get {
                return ResourceManager.GetString("PickConnectionMembers", resourceCulture);
            }
        }
        
        public static string PickConnectionPoint {
            get {
                return ResourceManager.GetString("PickConnectionPoint", resourceCulture);
            }
        }
        
        public static string SelectBeamsMsg {
            get {
                return ResourceManager.GetString("SelectBeamsMsg", resourceCulture);
            }
        }
        
        public static string SelectConnPointMsg {
            get {
                return ResourceManager.GetString("SelectConnPointMsg", resourceCulture);
            }
        }
        
        public static string SelectPartsMsg {
            get {
                return ResourceManager.GetString("SelectPartsMsg", resourceCulture);
            }
        }
    }
}
