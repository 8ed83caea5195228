namespace SyneLin.Services.DataProvider.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("SyneLin.Services.DataProvider.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string AbsoluteValueDeflection {
            get {
                return ResourceManager.GetString("AbsoluteValueDeflection", resourceCulture);
            }
        }
        
        public static string AbsoluteValueDeflectionTT {
            get {
                return ResourceManager.GetString("AbsoluteValueDeflectionTT", resourceCulture);
            }
        }
        
        public static string BillOfMaterial {
            get {
                return ResourceManager.GetString("BillOfMaterial", resourceCulture);
            }
        }
        
        public static string Chapter {
            get {
                return ResourceManager.GetString("Chapter", resourceCulture);
            }
        }
        
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        public static string CheckLimitDeflectionValue {
            get {
                return ResourceManager.GetString("CheckLimitDeflectionValue", resourceCulture);
            }
        }
        
        public static string CheckLimitDeflectionValueTT {
            get {
                return ResourceManager.GetString("CheckLimitDeflectionValueTT", resourceCulture);
            }
        }
        
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        public static string DirectionOfImperfection {
            get {
                return ResourceManager.GetString("DirectionOfImperfection", resourceCulture);
            }
        }
        
        public static string DirectionOfImperfectionTT {
            get {
                return ResourceManager.GetString("DirectionOfImperfectionTT", resourceCulture);
            }
        }
        
        public static string DirectionOfImperfection_BiggerSlend {
            get {
                return ResourceManager.GetString("DirectionOfImperfection_BiggerSlend", resourceCulture);
            }
        }
        
        public static string DirectionOfImperfection_MomentRes {
            get {
                return ResourceManager.GetString("DirectionOfImperfection_MomentRes", resourceCulture);
            }
        }
        
        public static string Duct {
            get {
                return ResourceManager.GetString("Duct", resourceCulture);
            }
        }
        
        public static string ExposureClass {
            get {
                return ResourceManager.GetString("ExposureClass", resourceCulture);
            }
        }
        
        public static string GeneralChapter {
            get {
                return ResourceManager.GetString("GeneralChapter", resourceCulture);
            }
        }
        
        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        public static string InterpolationCurve {
            get {
                return ResourceManager.GetString("InterpolationCurve", resourceCulture);
            }
        }
        
        public static string InterpolationCurveParabolic {
            get {
                return ResourceManager.GetString("InterpolationCurveParabolic", resourceCulture);
            }
        }
        
        public static string InterpolationCurveSin {
            get {
                return ResourceManager.GetString("InterpolationCurveSin", resourceCulture);
            }
        }
        
        public static string InterpolationCurveTT {
            get {
                return ResourceManager.GetString("InterpolationCurveTT", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthAustriaChapterCol1 {
            get {
                return ResourceManager.GetString("LimitCrackWidthAustriaChapterCol1", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthAustriaChapterCol1Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthAustriaChapterCol1Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthAustriaChapterCol2 {
            get {
                return ResourceManager.GetString("LimitCrackWidthAustriaChapterCol2", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthAustriaChapterCol2Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthAustriaChapterCol2Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthAustriaChapterCol3 {
            get {
                return ResourceManager.GetString("LimitCrackWidthAustriaChapterCol3", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthAustriaChapterCol3Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthAustriaChapterCol3Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterDescr {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterDescr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPosttensPrestressPL1 {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPosttensPrestressPL1", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPosttensPrestressPL1Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPosttensPrestressPL1Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPosttensPrestressPL2 {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPosttensPrestressPL2", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPosttensPrestressPL2Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPosttensPrestressPL2Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPreTensPrestress {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPreTensPrestress", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPrestress {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPrestress", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPrestressCZ {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPrestressCZ", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPrestressDescr {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPrestressDescr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPrestressDescrCZ {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPrestressDescrCZ", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterPretensPrestressDescr {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterPretensPrestressDescr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthChapterReinf {
            get {
                return ResourceManager.GetString("LimitCrackWidthChapterReinf", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthDutchC1Chapter {
            get {
                return ResourceManager.GetString("LimitCrackWidthDutchC1Chapter", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthDutchC1ChapterDescr {
            get {
                return ResourceManager.GetString("LimitCrackWidthDutchC1ChapterDescr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthDutchC2Chapter {
            get {
                return ResourceManager.GetString("LimitCrackWidthDutchC2Chapter", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthDutchC2ChapterDescr {
            get {
                return ResourceManager.GetString("LimitCrackWidthDutchC2ChapterDescr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthDutchC3Chapter {
            get {
                return ResourceManager.GetString("LimitCrackWidthDutchC3Chapter", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthDutchC3ChapterDescr {
            get {
                return ResourceManager.GetString("LimitCrackWidthDutchC3ChapterDescr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol1 {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol1", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol1Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol1Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol2 {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol2", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol2Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol2Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol3 {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol3", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol3Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol3Descr", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol4 {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol4", resourceCulture);
            }
        }
        
        public static string LimitCrackWidthGermanChapterCol4Descr {
            get {
                return ResourceManager.GetString("LimitCrackWidthGermanChapterCol4Descr", resourceCulture);
            }
        }
        
        public static string LimitDecompressionChapterPosttensPrestressPL1 {
            get {
                return ResourceManager.GetString("LimitDecompressionChapterPosttensPrestressPL1", resourceCulture);
            }
        }
        
        public static string LimitDecompressionChapterPreTensPrestress {
            get {
                return ResourceManager.GetString("LimitDecompressionChapterPreTensPrestress", resourceCulture);
            }
        }
        
        public static string LimitDecompressionChapterPrestress {
            get {
                return ResourceManager.GetString("LimitDecompressionChapterPrestress", resourceCulture);
            }
        }
        
        public static string LimitDecompressionChapterPrestressDescr {
            get {
                return ResourceManager.GetString("LimitDecompressionChapterPrestressDescr", resourceCulture);
            }
        }
        
        public static string LimitDecompressionGermanChapterCol2 {
            get {
                return ResourceManager.GetString("LimitDecompressionGermanChapterCol2", resourceCulture);
            }
        }
        
        public static string LimitDecompressionGermanChapterCol3 {
            get {
                return ResourceManager.GetString("LimitDecompressionGermanChapterCol3", resourceCulture);
            }
        }
        
        public static string LimitDecompressionGermanChapterCol4 {
            get {
                return ResourceManager.GetString("LimitDecompressionGermanChapterCol4", resourceCulture);
            }
        }
        
        public static string LimitDeflection {
            get {
                return ResourceManager.GetString("LimitDeflection", resourceCulture);
            }
        }
        
        public static string LimitDeflection2 {
            get {
                return ResourceManager.GetString("LimitDeflection2", resourceCulture);
            }
        }
        
        public static string LimitDeflection2TT {
            get {
                return ResourceManager.GetString("LimitDeflection2TT", resourceCulture);
            }
        }
        
        public static string LimitDeflectionTT {
            get {
                return ResourceManager.GetString("LimitDeflectionTT", resourceCulture);
            }
        }
        
        public static string MaxLengthZone {
            get {
                return ResourceManager.GetString("MaxLengthZone", resourceCulture);
            }
        }
        
        public static string MaxLengthZoneTT {
            get {
                return ResourceManager.GetString("MaxLengthZoneTT", resourceCulture);
            }
        }
        
        public static string Multiple {
            get {
                return ResourceManager.GetString("Multiple", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NumOfStrands {
            get {
                return ResourceManager.GetString("NumOfStrands", resourceCulture);
            }
        }
        
        public static string PrestressingReinforcement {
            get {
                return ResourceManager.GetString("PrestressingReinforcement", resourceCulture);
            }
        }
        
        public static string Tendon {
            get {
                return ResourceManager.GetString("Tendon", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
    }
}
