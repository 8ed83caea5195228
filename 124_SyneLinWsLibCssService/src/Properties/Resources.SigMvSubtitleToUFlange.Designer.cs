namespace SyneLin.WsLibCssService.Properties {
    internal partial class Resources {
        
        internal static string SigMvSubtitle {
            get {
                return ResourceManager.GetString("SigMvSubtitle", resourceCulture);
            }
        }
        
        internal static string SigNSubtitle {
            get {
                return ResourceManager.GetString("SigNSubtitle", resourceCulture);
            }
        }
        
        internal static string SigOSubtitle {
            get {
                return ResourceManager.GetString("SigOSubtitle", resourceCulture);
            }
        }
        
        internal static string SimpleRolled {
            get {
                return ResourceManager.GetString("SimpleRolled", resourceCulture);
            }
        }
        
        internal static string SlabOnTrapezoidSheet {
            get {
                return ResourceManager.GetString("SlabOnTrapezoidSheet", resourceCulture);
            }
        }
        
        internal static string SlabOnTrapezoidSheetNeg {
            get {
                return ResourceManager.GetString("SlabOnTrapezoidSheetNeg", resourceCulture);
            }
        }
        
        internal static string SLSBrittleFailure {
            get {
                return ResourceManager.GetString("SLSBrittleFailure", resourceCulture);
            }
        }
        
        internal static string SLSCrackWidth {
            get {
                return ResourceManager.GetString("SLSCrackWidth", resourceCulture);
            }
        }
        
        internal static string SLSDeflection {
            get {
                return ResourceManager.GetString("SLSDeflection", resourceCulture);
            }
        }
        
        internal static string SLSFlexuralSlenderness {
            get {
                return ResourceManager.GetString("SLSFlexuralSlenderness", resourceCulture);
            }
        }
        
        internal static string SLSStressLimitation {
            get {
                return ResourceManager.GetString("SLSStressLimitation", resourceCulture);
            }
        }
        
        internal static string SmallDepth {
            get {
                return ResourceManager.GetString("SmallDepth", resourceCulture);
            }
        }
        
        internal static string SmallHeight {
            get {
                return ResourceManager.GetString("SmallHeight", resourceCulture);
            }
        }
        
        internal static string SmallLip {
            get {
                return ResourceManager.GetString("SmallLip", resourceCulture);
            }
        }
        
        internal static string SmallRadius {
            get {
                return ResourceManager.GetString("SmallRadius", resourceCulture);
            }
        }
        
        internal static string SmallWidth {
            get {
                return ResourceManager.GetString("SmallWidth", resourceCulture);
            }
        }
        
        internal static string SShape {
            get {
                return ResourceManager.GetString("SShape", resourceCulture);
            }
        }
        
        internal static string Steel {
            get {
                return ResourceManager.GetString("Steel", resourceCulture);
            }
        }
        
        internal static string SteelMaterial {
            get {
                return ResourceManager.GetString("SteelMaterial", resourceCulture);
            }
        }
        
        internal static string StirrupNotFound {
            get {
                return ResourceManager.GetString("StirrupNotFound", resourceCulture);
            }
        }
        
        internal static string StrengthFub {
            get {
                return ResourceManager.GetString("StrengthFub", resourceCulture);
            }
        }
        
        internal static string StrengthFyb {
            get {
                return ResourceManager.GetString("StrengthFyb", resourceCulture);
            }
        }
        
        internal static string StrengthPbb {
            get {
                return ResourceManager.GetString("StrengthPbb", resourceCulture);
            }
        }
        
        internal static string StrengthPs {
            get {
                return ResourceManager.GetString("StrengthPs", resourceCulture);
            }
        }
        
        internal static string StrengthPt {
            get {
                return ResourceManager.GetString("StrengthPt", resourceCulture);
            }
        }
        
        internal static string StrengthUb {
            get {
                return ResourceManager.GetString("StrengthUb", resourceCulture);
            }
        }
        
        internal static string StrengthYb {
            get {
                return ResourceManager.GetString("StrengthYb", resourceCulture);
            }
        }
        
        internal static string StressPointTypePoint {
            get {
                return ResourceManager.GetString("StressPointTypePoint", resourceCulture);
            }
        }
        
        internal static string StressPointTypeSection {
            get {
                return ResourceManager.GetString("StressPointTypeSection", resourceCulture);
            }
        }
        
        internal static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        internal static string SystemSingularity {
            get {
                return ResourceManager.GetString("SystemSingularity", resourceCulture);
            }
        }
        
        internal static string TauMxSubtitle {
            get {
                return ResourceManager.GetString("TauMxSubtitle", resourceCulture);
            }
        }
        
        internal static string TauOSubtitle {
            get {
                return ResourceManager.GetString("TauOSubtitle", resourceCulture);
            }
        }
        
        internal static string TauuMxSubtitle {
            get {
                return ResourceManager.GetString("TauuMxSubtitle", resourceCulture);
            }
        }
        
        internal static string TauuOSubtitle {
            get {
                return ResourceManager.GetString("TauuOSubtitle", resourceCulture);
            }
        }
        
        internal static string TauuVuSubtitle {
            get {
                return ResourceManager.GetString("TauuVuSubtitle", resourceCulture);
            }
        }
        
        internal static string TauuVvSubtitle {
            get {
                return ResourceManager.GetString("TauuVvSubtitle", resourceCulture);
            }
        }
        
        internal static string TauvMxSubtitle {
            get {
                return ResourceManager.GetString("TauvMxSubtitle", resourceCulture);
            }
        }
        
        internal static string TauvOSubtitle {
            get {
                return ResourceManager.GetString("TauvOSubtitle", resourceCulture);
            }
        }
        
        internal static string TauVuSubtitle {
            get {
                return ResourceManager.GetString("TauVuSubtitle", resourceCulture);
            }
        }
        
        internal static string TauVvSubtitle {
            get {
                return ResourceManager.GetString("TauVvSubtitle", resourceCulture);
            }
        }
        
        internal static string TauvVuSubtitle {
            get {
                return ResourceManager.GetString("TauvVuSubtitle", resourceCulture);
            }
        }
        
        internal static string TauvVvSubtitle {
            get {
                return ResourceManager.GetString("TauvVvSubtitle", resourceCulture);
            }
        }
        
        internal static string TensStressArea {
            get {
                return ResourceManager.GetString("TensStressArea", resourceCulture);
            }
        }
        
        internal static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        internal static string ThicknessBottom {
            get {
                return ResourceManager.GetString("ThicknessBottom", resourceCulture);
            }
        }
        
        internal static string ThicknessLeft {
            get {
                return ResourceManager.GetString("ThicknessLeft", resourceCulture);
            }
        }
        
        internal static string ThicknessRight {
            get {
                return ResourceManager.GetString("ThicknessRight", resourceCulture);
            }
        }
        
        internal static string ThicknessTop {
            get {
                return ResourceManager.GetString("ThicknessTop", resourceCulture);
            }
        }
        
        internal static string ThinWalledShape {
            get {
                return ResourceManager.GetString("ThinWalledShape", resourceCulture);
            }
        }
        
        internal static string Timber {
            get {
                return ResourceManager.GetString("Timber", resourceCulture);
            }
        }
        
        internal static string TimberRectangle {
            get {
                return ResourceManager.GetString("TimberRectangle", resourceCulture);
            }
        }
        
        internal static string TooBigRadius {
            get {
                return ResourceManager.GetString("TooBigRadius", resourceCulture);
            }
        }
        
        internal static string TopFlangeHaunch {
            get {
                return ResourceManager.GetString("TopFlangeHaunch", resourceCulture);
            }
        }
        
        internal static string TopFlangeThickness {
            get {
                return ResourceManager.GetString("TopFlangeThickness", resourceCulture);
            }
        }
        
        internal static string TopFlangeWidth {
            get {
                return ResourceManager.GetString("TopFlangeWidth", resourceCulture);
            }
        }
        
        internal static string TopWidth {
            get {
                return ResourceManager.GetString("TopWidth", resourceCulture);
            }
        }
        
        internal static string TotalSlabHeight {
            get {
                return ResourceManager.GetString("TotalSlabHeight", resourceCulture);
            }
        }
        
        internal static string TotalSlabWidth {
            get {
                return ResourceManager.GetString("TotalSlabWidth", resourceCulture);
            }
        }
        
        internal static string TrapezoidalShape {
            get {
                return ResourceManager.GetString("TrapezoidalShape", resourceCulture);
            }
        }
        
        internal static string TrapezoidSheetHeight {
            get {
                return ResourceManager.GetString("TrapezoidSheetHeight", resourceCulture);
            }
        }
        
        internal static string TrapezoidSheetWidth {
            get {
                return ResourceManager.GetString("TrapezoidSheetWidth", resourceCulture);
            }
        }
        
        internal static string TrapezoidSheetWidthMinor {
            get {
                return ResourceManager.GetString("TrapezoidSheetWidthMinor", resourceCulture);
            }
        }
        
        internal static string TrapezoidSheetWidthMinorTot {
            get {
                return ResourceManager.GetString("TrapezoidSheetWidthMinorTot", resourceCulture);
            }
        }
        
        internal static string TShape {
            get {
                return ResourceManager.GetString("TShape", resourceCulture);
            }
        }
        
        internal static string TShaperev {
            get {
                return ResourceManager.GetString("TShaperev", resourceCulture);
            }
        }
        
        internal static string TTShape {
            get {
                return ResourceManager.GetString("TTShape", resourceCulture);
            }
        }
        
        internal static string Tube {
            get {
                return ResourceManager.GetString("Tube", resourceCulture);
            }
        }
        
        internal static string TwTT {
            get {
                return ResourceManager.GetString("TwTT", resourceCulture);
            }
        }
        
        internal static string type {
            get {
                return ResourceManager.GetString("type", resourceCulture);
            }
        }
        
        internal static string UFlange {
            get {
                return ResourceManager.GetString("UFlange", resourceCulture);
            }
        }
    }
}
