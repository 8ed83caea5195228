/*
 * Serves localized strings for the presentation layer by key lookup. The ResourceManager property
 * builds a KeyResourceManager once, on first read, for the
 * "GALVENO.ServiceOnePresentation.Properties.Resources" base name in this assembly, and each
 * string property then calls GetString with its own key and the shared resourceCulture. The nested
 * SteelService class repeats the pattern with its own cached manager and base name but passes the
 * same outer resourceCulture, so setting Culture affects both sets of strings. No setup call is
 * needed before reading a string, because the first read creates the manager.
 */
using System.Globalization;
using System.Resources;
namespace GALVENO.ServiceOnePresentation.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resources {
        /// <summary>
        /// Cached manager, null until the ResourceManager getter first runs; after that every
        /// string property in the outer class goes through this one instance.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture handed to every GetString call here and in SteelService; while it stays null,
        /// the manager receives null and picks the culture itself.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// The constructor is internal and empty; every member is static, so callers use the class
        /// without creating an instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        /// <summary>
        /// Lazily creates the manager on first access and returns the same instance on each later
        /// read; the base name string must match the embedded resource name, or lookups fail to
        /// find the table.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    // KeyResourceManager is assigned to a ResourceManager variable, so it is a
                    // ResourceManager subtype and inherits the GetString lookups used below.
                    System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("GALVENO.ServiceOnePresentation.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        /// Setting this changes the result of every later string read in both classes, since none
        /// of them caches a looked-up string.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        /// Each property below passes a key that is the same text as the property name; renaming
        /// one requires renaming the key and the resource entry together, or the lookup stops
        /// matching.
        /// </summary>
        internal static string BOMSetupTitle {
            get {
                return ResourceManager.GetString("BOMSetupTitle", resourceCulture);
            }
        }
        /// <summary>
        /// SteelSetupControl uses this text as the title of the steel code values page, and
        /// BOMSetupTitle as the title of the bill-of-material page.
        /// </summary>
        internal static string Chapter {
            get {
                return ResourceManager.GetString("Chapter", resourceCulture);
            }
        }
        internal static string ChapterGeneral {
            get {
                return ResourceManager.GetString("ChapterGeneral", resourceCulture);
            }
        }
        internal static string FSBearingColumns {
            get {
                return ResourceManager.GetString("FSBearingColumns", resourceCulture);
            }
        }
        /// <summary>
        /// The key is "FSBeraingPaving" exactly as written, so the resource entry must carry the
        /// same spelling.
        /// </summary>
        internal static string FSBeraingPaving {
            get {
                return ResourceManager.GetString("FSBeraingPaving", resourceCulture);
            }
        }
        internal static string FSPrimary {
            get {
                return ResourceManager.GetString("FSPrimary", resourceCulture);
            }
        }
        internal static string FSSecondary {
            get {
                return ResourceManager.GetString("FSSecondary", resourceCulture);
            }
        }
        /// <summary>
        /// SteelDataPropVM.ProjectDescription appends this text between a non-empty project
        /// description and the project UID.
        /// </summary>
        internal static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        internal static string IFBeams {
            get {
                return ResourceManager.GetString("IFBeams", resourceCulture);
            }
        }
        internal static string IFPrimary {
            get {
                return ResourceManager.GetString("IFPrimary", resourceCulture);
            }
        }
        internal static string IFSecondary {
            get {
                return ResourceManager.GetString("IFSecondary", resourceCulture);
            }
        }
        internal static string IFTrainRail {
            get {
                return ResourceManager.GetString("IFTrainRail", resourceCulture);
            }
        }
        internal static string RSFreq {
            get {
                return ResourceManager.GetString("RSFreq", resourceCulture);
            }
        }
        internal static string RSGirders {
            get {
                return ResourceManager.GetString("RSGirders", resourceCulture);
            }
        }
        internal static string RSPurlins {
            get {
                return ResourceManager.GetString("RSPurlins", resourceCulture);
            }
        }
        internal static string SteelSetupTitle {
            get {
                return ResourceManager.GetString("SteelSetupTitle", resourceCulture);
            }
        }
        internal static string Walls {
            get {
                return ResourceManager.GetString("Walls", resourceCulture);
            }
        }

        /// <summary>
        /// The steel service's string table (the design groups' member kinds, as 142's
        /// MemberTypeDGConverter reads them). Its .resx is not in the tree, so a missing entry
        /// comes back as its key.
        /// </summary>
        internal static class SteelService {
            /// <summary>
            /// Separate cache from resourceMan, so the steel strings come from their own table even
            /// though both managers load from the same assembly.
            /// </summary>
            private static System.Resources.ResourceManager steelServiceMan;
            internal static System.Resources.ResourceManager ResourceManager {
                get {
                    if (steelServiceMan == null) {
                        // The base name ends in "SteelService" instead of "Resources", which
                        // selects a different embedded table; the assembly is found through the
                        // outer Resources type.
                        steelServiceMan = new global::PrideZa.Translation.KeyResourceManager("GALVENO.ServiceOnePresentation.Properties.SteelService", typeof(Resources).Assembly);
                    }
                    return steelServiceMan;
                }
            }
            /// <summary>
            /// Each MemberTypeDG_ property reads the outer resourceCulture, so Resources.Culture
            /// governs these strings as well.
            /// </summary>
            internal static string MemberTypeDG_Values {
                get {
                    return ResourceManager.GetString("MemberTypeDG_Values", resourceCulture);
                }
            }
            internal static string MemberTypeDG_Columns {
                get {
                    return ResourceManager.GetString("MemberTypeDG_Columns", resourceCulture);
                }
            }
            internal static string MemberTypeDG_PurlinBeams {
                get {
                    return ResourceManager.GetString("MemberTypeDG_PurlinBeams", resourceCulture);
                }
            }
            internal static string MemberTypeDG_CrosswallPurlinBeams {
                get {
                    return ResourceManager.GetString("MemberTypeDG_CrosswallPurlinBeams", resourceCulture);
                }
            }
            internal static string MemberTypeDG_SidewallPurlinBeams {
                get {
                    return ResourceManager.GetString("MemberTypeDG_SidewallPurlinBeams", resourceCulture);
                }
            }
            internal static string MemberTypeDG_GableColumns {
                get {
                    return ResourceManager.GetString("MemberTypeDG_GableColumns", resourceCulture);
                }
            }
            internal static string MemberTypeDG_GableColumnsMTBeams {
                get {
                    return ResourceManager.GetString("MemberTypeDG_GableColumnsMTBeams", resourceCulture);
                }
            }
            internal static string MemberTypeDG_HelpForGableColumns {
                get {
                    return ResourceManager.GetString("MemberTypeDG_HelpForGableColumns", resourceCulture);
                }
            }
            internal static string MemberTypeDG_CraneBeams {
                get {
                    return ResourceManager.GetString("MemberTypeDG_CraneBeams", resourceCulture);
                }
            }
            internal static string MemberTypeDG_FlangeBracings {
                get {
                    return ResourceManager.GetString("MemberTypeDG_FlangeBracings", resourceCulture);
                }
            }
            internal static string MemberTypeDG_EavesBeams {
                get {
                    return ResourceManager.GetString("MemberTypeDG_EavesBeams", resourceCulture);
                }
            }
            internal static string MemberTypeDG_GirtBeams {
                get {
                    return ResourceManager.GetString("MemberTypeDG_GirtBeams", resourceCulture);
                }
            }
            internal static string MemberTypeDG_PurlinBeamsCEEC {
                get {
                    return ResourceManager.GetString("MemberTypeDG_PurlinBeamsCEEC", resourceCulture);
                }
            }
        }
    }
}
