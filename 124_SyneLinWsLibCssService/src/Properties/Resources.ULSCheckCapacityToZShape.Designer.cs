namespace SyneLin.WsLibCssService.Properties {
    internal partial class Resources {

        
        internal static string ULSCheckCapacity {
            get {
                return ResourceManager.GetString("ULSCheckCapacity", resourceCulture);
            }
        }
        
        internal static string ULSCheckDetailing {
            get {
                return ResourceManager.GetString("ULSCheckDetailing", resourceCulture);
            }
        }
        
        internal static string ULSCheckIntegration {
            get {
                return ResourceManager.GetString("ULSCheckIntegration", resourceCulture);
            }
        }
        
        internal static string ULSCheckShear {
            get {
                return ResourceManager.GetString("ULSCheckShear", resourceCulture);
            }
        }
        
        internal static string ULSCheckTorsion {
            get {
                return ResourceManager.GetString("ULSCheckTorsion", resourceCulture);
            }
        }
        
        internal static string UncorrectDim {
            get {
                return ResourceManager.GetString("UncorrectDim", resourceCulture);
            }
        }
        
        internal static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        internal static string UserInput {
            get {
                return ResourceManager.GetString("UserInput", resourceCulture);
            }
        }
        
        internal static string UShape {
            get {
                return ResourceManager.GetString("UShape", resourceCulture);
            }
        }
        
        internal static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        internal static string ValueInRange {
            get {
                return ResourceManager.GetString("ValueInRange", resourceCulture);
            }
        }
        
        internal static string ValueNonZero {
            get {
                return ResourceManager.GetString("ValueNonZero", resourceCulture);
            }
        }
        
        internal static string ValueQreaterOrEqToZero {
            get {
                return ResourceManager.GetString("ValueQreaterOrEqToZero", resourceCulture);
            }
        }

        internal static string VerticalLegLength {
            get {
                return ResourceManager.GetString("VerticalLegLength", resourceCulture);
            }
        }
        
        internal static string Vertices {
            get {
                return ResourceManager.GetString("Vertices", resourceCulture);
            }
        }
        
        internal static string WallThickness {
            get {
                return ResourceManager.GetString("WallThickness", resourceCulture);
            }
        }
        
        internal static string washer {
            get {
                return ResourceManager.GetString("washer", resourceCulture);
            }
        }
        
        internal static string WasherDiameterLesser {
            get {
                return ResourceManager.GetString("WasherDiameterLesser", resourceCulture);
            }
        }
        
        internal static string Web {
            get {
                return ResourceManager.GetString("Web", resourceCulture);
            }
        }
        
        internal static string WebFoldDeep {
            get {
                return ResourceManager.GetString("WebFoldDeep", resourceCulture);
            }
        }
        
        internal static string WebHaunch {
            get {
                return ResourceManager.GetString("WebHaunch", resourceCulture);
            }
        }
        
        internal static string WebSpace {
            get {
                return ResourceManager.GetString("WebSpace", resourceCulture);
            }
        }
        
        internal static string WebThickness {
            get {
                return ResourceManager.GetString("WebThickness", resourceCulture);
            }
        }
        
        internal static string WeldedBox {
            get {
                return ResourceManager.GetString("WeldedBox", resourceCulture);
            }
        }
        
        internal static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }

        internal static string WriteReinfSectionToFileFilter {
            get {
                return ResourceManager.GetString("WriteReinfSectionToFileFilter", resourceCulture);
            }
        }
        
        internal static string WriteReinfSectionToFileTitle {
            get {
                return ResourceManager.GetString("WriteReinfSectionToFileTitle", resourceCulture);
            }
        }
        
        internal static string ZShape {
            get {
                return ResourceManager.GetString("ZShape", resourceCulture);
            }
        }
    }
}
