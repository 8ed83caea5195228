namespace ConModeler.Report.HtmlReport.Resources.CodeReferences {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SNIP {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SNIP() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.SNIP", typeof(SNIP).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Anchor_InteractionConcrete {
            get {
                return ResourceManager.GetString("Anchor_InteractionConcrete", resourceCulture);
            }
        }

        internal static string Anchor_Pryout {
            get {
                return ResourceManager.GetString("Anchor_Pryout", resourceCulture);
            }
        }

        internal static string Anchor_Pullout {
            get {
                return ResourceManager.GetString("Anchor_Pullout", resourceCulture);
            }
        }

        internal static string Anchor_ShearBreakout {
            get {
                return ResourceManager.GetString("Anchor_ShearBreakout", resourceCulture);
            }
        }

        internal static string Anchor_Shear_LeverArm {
            get {
                return ResourceManager.GetString("Anchor_Shear_LeverArm", resourceCulture);
            }
        }

        internal static string Anchor_Tension {
            get {
                return ResourceManager.GetString("Anchor_Tension", resourceCulture);
            }
        }

        internal static string Anchor_TensionBreakout {
            get {
                return ResourceManager.GetString("Anchor_TensionBreakout", resourceCulture);
            }
        }

        internal static string BoltShear {
            get {
                return ResourceManager.GetString("BoltShear", resourceCulture);
            }
        }

        internal static string WeldBaseMetal {
            get {
                return ResourceManager.GetString("WeldBaseMetal", resourceCulture);
            }
        }

        internal static string WeldRes {
            get {
                return ResourceManager.GetString("WeldRes", resourceCulture);
            }
        }
    }
}
