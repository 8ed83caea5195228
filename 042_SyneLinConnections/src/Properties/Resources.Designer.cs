namespace SyneLin.Connections.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("SyneLin.Connections.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string Anchors {
            get {
                return ResourceManager.GetString("Anchors", resourceCulture);
            }
        }
        
        public static string BeamSegment {
            get {
                return ResourceManager.GetString("BeamSegment", resourceCulture);
            }
        }
        
        public static string CmdName_AddedMemberHeader {
            get {
                return ResourceManager.GetString("CmdName_AddedMemberHeader", resourceCulture);
            }
        }
        
        public static string CmdName_BasePlateHeader {
            get {
                return ResourceManager.GetString("CmdName_BasePlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_CleatHeader {
            get {
                return ResourceManager.GetString("CmdName_CleatHeader", resourceCulture);
            }
        }
        
        public static string CmdName_CutPlate {
            get {
                return ResourceManager.GetString("CmdName_CutPlate", resourceCulture);
            }
        }
        
        public static string CmdName_EndPlateHeader {
            get {
                return ResourceManager.GetString("CmdName_EndPlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_EndPlateOnFlangesBeamEndPlateHeader {
            get {
                return ResourceManager.GetString("CmdName_EndPlateOnFlangesBeamEndPlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_EndPlateOnFlangesHeader {
            get {
                return ResourceManager.GetString("CmdName_EndPlateOnFlangesHeader", resourceCulture);
            }
        }
        
        public static string CmdName_FastenerGrid {
            get {
                return ResourceManager.GetString("CmdName_FastenerGrid", resourceCulture);
            }
        }
        
        public static string CmdName_FinPlate {
            get {
                return ResourceManager.GetString("CmdName_FinPlate", resourceCulture);
            }
        }
        
        public static string CmdName_GeneralPlateHeader {
            get {
                return ResourceManager.GetString("CmdName_GeneralPlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_GussetPlateHeader {
            get {
                return ResourceManager.GetString("CmdName_GussetPlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_OpeningHeader {
            get {
                return ResourceManager.GetString("CmdName_OpeningHeader", resourceCulture);
            }
        }
        
        public static string CmdName_Plate2Plate {
            get {
                return ResourceManager.GetString("CmdName_Plate2Plate", resourceCulture);
            }
        }
        
        public static string CmdName_RibHeader {
            get {
                return ResourceManager.GetString("CmdName_RibHeader", resourceCulture);
            }
        }
        
        public static string CmdName_Splice {
            get {
                return ResourceManager.GetString("CmdName_Splice", resourceCulture);
            }
        }
        
        public static string CmdName_StiffenerHeader {
            get {
                return ResourceManager.GetString("CmdName_StiffenerHeader", resourceCulture);
            }
        }
        
        public static string CmdName_StiffenerTT {
            get {
                return ResourceManager.GetString("CmdName_StiffenerTT", resourceCulture);
            }
        }
        
        public static string CmdName_Stub {
            get {
                return ResourceManager.GetString("CmdName_Stub", resourceCulture);
            }
        }
        
        public static string CmdName_TimberConnectingPlateHeader {
            get {
                return ResourceManager.GetString("CmdName_TimberConnectingPlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_TimberGussetPlateHeader {
            get {
                return ResourceManager.GetString("CmdName_TimberGussetPlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_TonguePlateHeader {
            get {
                return ResourceManager.GetString("CmdName_TonguePlateHeader", resourceCulture);
            }
        }
        
        public static string CmdName_Weld {
            get {
                return ResourceManager.GetString("CmdName_Weld", resourceCulture);
            }
        }
        
        public static string CmdName_WidenersHeader {
            get {
                return ResourceManager.GetString("CmdName_WidenersHeader", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_TT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_TT", resourceCulture);
            }
        }
        
        public static string Cmd_CutBeamByBeam_Name {
            get {
                return ResourceManager.GetString("Cmd_CutBeamByBeam_Name", resourceCulture);
            }
        }
        
        public static string Cmd_CutBeamByBeam_TT {
            get {
                return ResourceManager.GetString("Cmd_CutBeamByBeam_TT", resourceCulture);
            }
        }
        
        public static string Cmd_CutBeam_Name {
            get {
                return ResourceManager.GetString("Cmd_CutBeam_Name", resourceCulture);
            }
        }
        
        public static string Cmd_CutBeam_TT {
            get {
                return ResourceManager.GetString("Cmd_CutBeam_TT", resourceCulture);
            }
        }
        
        public static string Friction {
            get {
                return ResourceManager.GetString("Friction", resourceCulture);
            }
        }
        
        public static string ItemOrientHorizontal {
            get {
                return ResourceManager.GetString("ItemOrientHorizontal", resourceCulture);
            }
        }
        
        public static string ItemOrientPerp {
            get {
                return ResourceManager.GetString("ItemOrientPerp", resourceCulture);
            }
        }
        
        public static string ItemOrientVertical {
            get {
                return ResourceManager.GetString("ItemOrientVertical", resourceCulture);
            }
        }
        
        public static string Plate {
            get {
                return ResourceManager.GetString("Plate", resourceCulture);
            }
        }
        
        public static string ShearIron {
            get {
                return ResourceManager.GetString("ShearIron", resourceCulture);
            }
        }
        
        public static string StiffeningMember {
            get {
                return ResourceManager.GetString("StiffeningMember", resourceCulture);
            }
        }
    }
}
