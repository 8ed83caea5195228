namespace SyneLin.WsLibCssService.Properties {
    
    
    internal partial class Resources {
        
        internal static string ElongationTT {
            get {
                return ResourceManager.GetString("ElongationTT", resourceCulture);
            }
        }
        
        internal static string ErrCantBeGreater {
            get {
                return ResourceManager.GetString("ErrCantBeGreater", resourceCulture);
            }
        }
        
        internal static string ErrFybGreaterThanfub {
            get {
                return ResourceManager.GetString("ErrFybGreaterThanfub", resourceCulture);
            }
        }
        
        internal static string ExtDiameter {
            get {
                return ResourceManager.GetString("ExtDiameter", resourceCulture);
            }
        }
        
        internal static string ExtDiamLesser_Nut {
            get {
                return ResourceManager.GetString("ExtDiamLesser_Nut", resourceCulture);
            }
        }
        
        internal static string ExtDiamLesser_Washer {
            get {
                return ResourceManager.GetString("ExtDiamLesser_Washer", resourceCulture);
            }
        }
        
        internal static string Fatigue {
            get {
                return ResourceManager.GetString("Fatigue", resourceCulture);
            }
        }
        
        internal static string Flange {
            get {
                return ResourceManager.GetString("Flange", resourceCulture);
            }
        }
        
        internal static string FlangeTaper {
            get {
                return ResourceManager.GetString("FlangeTaper", resourceCulture);
            }
        }
        
        internal static string FlangeThickness {
            get {
                return ResourceManager.GetString("FlangeThickness", resourceCulture);
            }
        }
        
        internal static string FoldRadius {
            get {
                return ResourceManager.GetString("FoldRadius", resourceCulture);
            }
        }
        
        internal static string GammaVOFu {
            get {
                return ResourceManager.GetString("GammaVOFu", resourceCulture);
            }
        }
        
        internal static string GammaVOFy {
            get {
                return ResourceManager.GetString("GammaVOFy", resourceCulture);
            }
        }
        
        internal static string GammaVOUs {
            get {
                return ResourceManager.GetString("GammaVOUs", resourceCulture);
            }
        }
        
        internal static string GammaVOYs {
            get {
                return ResourceManager.GetString("GammaVOYs", resourceCulture);
            }
        }
        
        internal static string GcssHeader {
            get {
                return ResourceManager.GetString("GcssHeader", resourceCulture);
            }
        }
        
        internal static string GcssShape {
            get {
                return ResourceManager.GetString("GcssShape", resourceCulture);
            }
        }
        
        internal static string GcssShapeTT {
            get {
                return ResourceManager.GetString("GcssShapeTT", resourceCulture);
            }
        }
        
        internal static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        internal static string GeneralRegionShape {
            get {
                return ResourceManager.GetString("GeneralRegionShape", resourceCulture);
            }
        }
        
        internal static string Geometry {
            get {
                return ResourceManager.GetString("Geometry", resourceCulture);
            }
        }
        
        internal static string GrossArea {
            get {
                return ResourceManager.GetString("GrossArea", resourceCulture);
            }
        }
        
        internal static string HeadDiam {
            get {
                return ResourceManager.GetString("HeadDiam", resourceCulture);
            }
        }
        
        internal static string HeadDiamLesser {
            get {
                return ResourceManager.GetString("HeadDiamLesser", resourceCulture);
            }
        }
        
        internal static string HeadHeight {
            get {
                return ResourceManager.GetString("HeadHeight", resourceCulture);
            }
        }
        
        internal static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        internal static string HeightError {
            get {
                return ResourceManager.GetString("HeightError", resourceCulture);
            }
        }
        
        internal static string HorizontalLegLength {
            get {
                return ResourceManager.GetString("HorizontalLegLength", resourceCulture);
            }
        }
        
        internal static string IDistance {
            get {
                return ResourceManager.GetString("IDistance", resourceCulture);
            }
        }
        
        internal static string InnDiameter {
            get {
                return ResourceManager.GetString("InnDiameter", resourceCulture);
            }
        }
        
        internal static string InnerRadius {
            get {
                return ResourceManager.GetString("InnerRadius", resourceCulture);
            }
        }
        
        internal static string InputPointPolyIntersectEdgesName {
            get {
                return ResourceManager.GetString("InputPointPolyIntersectEdgesName", resourceCulture);
            }
        }
        
        internal static string InputPointPolyOpeningVertName {
            get {
                return ResourceManager.GetString("InputPointPolyOpeningVertName", resourceCulture);
            }
        }
        
        internal static string InputPointPolyVertName {
            get {
                return ResourceManager.GetString("InputPointPolyVertName", resourceCulture);
            }
        }
        
        internal static string InvalidCssProperties {
            get {
                return ResourceManager.GetString("InvalidCssProperties", resourceCulture);
            }
        }
        
        internal static string IsGreaterThan {
            get {
                return ResourceManager.GetString("IsGreaterThan", resourceCulture);
            }
        }
        
        internal static string IShape {
            get {
                return ResourceManager.GetString("IShape", resourceCulture);
            }
        }
        
        internal static string IShapewithhaunch {
            get {
                return ResourceManager.GetString("IShapewithhaunch", resourceCulture);
            }
        }
        
        internal static string IwnTT {
            get {
                return ResourceManager.GetString("IwnTT", resourceCulture);
            }
        }
        
        internal static string IwTT {
            get {
                return ResourceManager.GetString("IwTT", resourceCulture);
            }
        }
        
        internal static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        internal static string LeftDeckThickness {
            get {
                return ResourceManager.GetString("LeftDeckThickness", resourceCulture);
            }
        }
        
        internal static string LinksNotFound {
            get {
                return ResourceManager.GetString("LinksNotFound", resourceCulture);
            }
        }
        
        internal static string Lip {
            get {
                return ResourceManager.GetString("Lip", resourceCulture);
            }
        }
        
        internal static string Lip2 {
            get {
                return ResourceManager.GetString("Lip2", resourceCulture);
            }
        }
        
        internal static string Lip2Angle {
            get {
                return ResourceManager.GetString("Lip2Angle", resourceCulture);
            }
        }
        
        internal static string Lip2AngleTT {
            get {
                return ResourceManager.GetString("Lip2AngleTT", resourceCulture);
            }
        }
        
        internal static string LShape {
            get {
                return ResourceManager.GetString("LShape", resourceCulture);
            }
        }
        
        internal static string LShaperev {
            get {
                return ResourceManager.GetString("LShaperev", resourceCulture);
            }
        }
        
        internal static string LTBParameters {
            get {
                return ResourceManager.GetString("LTBParameters", resourceCulture);
            }
        }
        
        internal static string MasterComp {
            get {
                return ResourceManager.GetString("MasterComp", resourceCulture);
            }
        }
        
        internal static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        internal static string MaxCssDimension {
            get {
                return ResourceManager.GetString("MaxCssDimension", resourceCulture);
            }
        }
        
        internal static string MaxElementsCountWarning {
            get {
                return ResourceManager.GetString("MaxElementsCountWarning", resourceCulture);
            }
        }
        
        internal static string MaxThicknessTube {
            get {
                return ResourceManager.GetString("MaxThicknessTube", resourceCulture);
            }
        }
        
        internal static string MeshNotExists {
            get {
                return ResourceManager.GetString("MeshNotExists", resourceCulture);
            }
        }
        
        internal static string MeshTopologyProblem {
            get {
                return ResourceManager.GetString("MeshTopologyProblem", resourceCulture);
            }
        }
        
        internal static string MidWebHeight {
            get {
                return ResourceManager.GetString("MidWebHeight", resourceCulture);
            }
        }
        
        internal static string MinBarDiameter {
            get {
                return ResourceManager.GetString("MinBarDiameter", resourceCulture);
            }
        }
        
        internal static string MinCssDimension {
            get {
                return ResourceManager.GetString("MinCssDimension", resourceCulture);
            }
        }
        
        internal static string MinCssDimensionPar {
            get {
                return ResourceManager.GetString("MinCssDimensionPar", resourceCulture);
            }
        }
        
        internal static string MinStirrupDistance {
            get {
                return ResourceManager.GetString("MinStirrupDistance", resourceCulture);
            }
        }
        
        internal static string MinThickness {
            get {
                return ResourceManager.GetString("MinThickness", resourceCulture);
            }
        }
        
        internal static string MinValueOfParameter {
            get {
                return ResourceManager.GetString("MinValueOfParameter", resourceCulture);
            }
        }
        
        internal static string MinVertices {
            get {
                return ResourceManager.GetString("MinVertices", resourceCulture);
            }
        }
        
        internal static string Mirror {
            get {
                return ResourceManager.GetString("Mirror", resourceCulture);
            }
        }
        
        internal static string MirrorTT {
            get {
                return ResourceManager.GetString("MirrorTT", resourceCulture);
            }
        }
        
        internal static string NegativeOrZero {
            get {
                return ResourceManager.GetString("NegativeOrZero", resourceCulture);
            }
        }
        
        internal static string NegativeValue {
            get {
                return ResourceManager.GetString("NegativeValue", resourceCulture);
            }
        }
        
        internal static string nm {
            get {
                return ResourceManager.GetString("nm", resourceCulture);
            }
        }
        
        internal static string NoCssComponent {
            get {
                return ResourceManager.GetString("NoCssComponent", resourceCulture);
            }
        }
    }
}
