namespace App.Licensing.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("App.Licensing.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string FeatureSelectionLockedToolTip {
            get {
                return ResourceManager.GetString("FeatureSelectionLockedToolTip", resourceCulture);
            }
        }
        
        public static string FeaturesLoadingFailed {
            get {
                return ResourceManager.GetString("FeaturesLoadingFailed", resourceCulture);
            }
        }
        
        public static string FeaturesUnauthorized {
            get {
                return ResourceManager.GetString("FeaturesUnauthorized", resourceCulture);
            }
        }
        
        public static string NoFeatureSelected {
            get {
                return ResourceManager.GetString("NoFeatureSelected", resourceCulture);
            }
        }
        
        public static string PasswordIsEmpty {
            get {
                return ResourceManager.GetString("PasswordIsEmpty", resourceCulture);
            }
        }
        
        public static string PasswordIsTooShort {
            get {
                return ResourceManager.GetString("PasswordIsTooShort", resourceCulture);
            }
        }
        
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        public static string ReleaseSeat {
            get {
                return ResourceManager.GetString("ReleaseSeat", resourceCulture);
            }
        }
        
        public static string ReleaseSeatToolTip {
            get {
                return ResourceManager.GetString("ReleaseSeatToolTip", resourceCulture);
            }
        }
        
        public static string ReserveSeat {
            get {
                return ResourceManager.GetString("ReserveSeat", resourceCulture);
            }
        }
        
        public static string ReserveSeatToolTip {
            get {
                return ResourceManager.GetString("ReserveSeatToolTip", resourceCulture);
            }
        }
        
        public static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        
        public static string SignInInfo {
            get {
                return ResourceManager.GetString("SignInInfo", resourceCulture);
            }
        }
        
        public static string SignInToolTip {
            get {
                return ResourceManager.GetString("SignInToolTip", resourceCulture);
            }
        }
        
        public static string SignOut {
            get {
                return ResourceManager.GetString("SignOut", resourceCulture);
            }
        }
        
        public static string SignOutFailedRunningProcesses {
            get {
                return ResourceManager.GetString("SignOutFailedRunningProcesses", resourceCulture);
            }
        }
        
        public static string SignOutToolTip {
            get {
                return ResourceManager.GetString("SignOutToolTip", resourceCulture);
            }
        }
        
        public static string SignedIn {
            get {
                return ResourceManager.GetString("SignedIn", resourceCulture);
            }
        }
        
        public static string UserNameIsEmpty {
            get {
                return ResourceManager.GetString("UserNameIsEmpty", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
