namespace GALVENO.UI.Concrete.ServicePoint.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("GALVENO.UI.Concrete.ServicePoint.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string Accidental {
            get {
                return ResourceManager.GetString("Accidental", resourceCulture);
            }
        }
        
        public static string AccidentalToolTip {
            get {
                return ResourceManager.GetString("AccidentalToolTip", resourceCulture);
            }
        }
        
        public static string ActionStages {
            get {
                return ResourceManager.GetString("ActionStages", resourceCulture);
            }
        }
        
        public static string AdmissibleMaterialPart1 {
            get {
                return ResourceManager.GetString("AdmissibleMaterialPart1", resourceCulture);
            }
        }
        
        public static string AdmissibleMaterialPart2 {
            get {
                return ResourceManager.GetString("AdmissibleMaterialPart2", resourceCulture);
            }
        }
        
        public static string Age {
            get {
                return ResourceManager.GetString("Age", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AllSides {
            get {
                return ResourceManager.GetString("AllSides", resourceCulture);
            }
        }
        
        public static string AllTemplates {
            get {
                return ResourceManager.GetString("AllTemplates", resourceCulture);
            }
        }
        
        public static string ApDescr {
            get {
                return ResourceManager.GetString("ApDescr", resourceCulture);
            }
        }
        
        public static string AppSettingsDialogTitle {
            get {
                return ResourceManager.GetString("AppSettingsDialogTitle", resourceCulture);
            }
        }
        
        public static string AsDescr {
            get {
                return ResourceManager.GetString("AsDescr", resourceCulture);
            }
        }
        
        public static string AssumptionsLongReinf1 {
            get {
                return ResourceManager.GetString("AssumptionsLongReinf1", resourceCulture);
            }
        }
        
        public static string AssumptionsLongReinf2 {
            get {
                return ResourceManager.GetString("AssumptionsLongReinf2", resourceCulture);
            }
        }
        
        public static string AssumptionsShearReinf1 {
            get {
                return ResourceManager.GetString("AssumptionsShearReinf1", resourceCulture);
            }
        }
        
        public static string AxialCover {
            get {
                return ResourceManager.GetString("AxialCover", resourceCulture);
            }
        }
        
        public static string AxialDistLayer {
            get {
                return ResourceManager.GetString("AxialDistLayer", resourceCulture);
            }
        }
        
        public static string AxialLayerOnPrevious {
            get {
                return ResourceManager.GetString("AxialLayerOnPrevious", resourceCulture);
            }
        }
        
        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }
        
        public static string BarsCover {
            get {
                return ResourceManager.GetString("BarsCover", resourceCulture);
            }
        }
        
        public static string BaseFatigueCombi {
            get {
                return ResourceManager.GetString("BaseFatigueCombi", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Beam {
            get {
                object obj = ResourceManager.GetObject("Beam", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string BeamSlabText {
            get {
                return ResourceManager.GetString("BeamSlabText", resourceCulture);
            }
        }
        
        public static string BeamSpan {
            get {
                return ResourceManager.GetString("BeamSpan", resourceCulture);
            }
        }
        
        public static string BeamText {
            get {
                return ResourceManager.GetString("BeamText", resourceCulture);
            }
        }
        
        public static string Bearing {
            get {
                return ResourceManager.GetString("Bearing", resourceCulture);
            }
        }
        
        public static string Before {
            get {
                return ResourceManager.GetString("Before", resourceCulture);
            }
        }
        
        public static string Begin {
            get {
                return ResourceManager.GetString("Begin", resourceCulture);
            }
        }
        
        public static string BeginPoint {
            get {
                return ResourceManager.GetString("BeginPoint", resourceCulture);
            }
        }
        
        public static string Behind {
            get {
                return ResourceManager.GetString("Behind", resourceCulture);
            }
        }
        
        public static string BendingMomentYaxis {
            get {
                return ResourceManager.GetString("BendingMomentYaxis", resourceCulture);
            }
        }
        
        public static string BendingMomentZaxis {
            get {
                return ResourceManager.GetString("BendingMomentZaxis", resourceCulture);
            }
        }
        
        public static string BiaxialBending {
            get {
                return ResourceManager.GetString("BiaxialBending", resourceCulture);
            }
        }
        
        public static string BracingSystem {
            get {
                return ResourceManager.GetString("BracingSystem", resourceCulture);
            }
        }
        
        public static string BriefSummaryExtremes {
            get {
                return ResourceManager.GetString("BriefSummaryExtremes", resourceCulture);
            }
        }
        
        public static string BriefSummarySections {
            get {
                return ResourceManager.GetString("BriefSummarySections", resourceCulture);
            }
        }
        
        public static string BrittleFailureCheck {
            get {
                return ResourceManager.GetString("BrittleFailureCheck", resourceCulture);
            }
        }
        
        public static string ByCss {
            get {
                return ResourceManager.GetString("ByCss", resourceCulture);
            }
        }
        
        public static string ByUser {
            get {
                return ResourceManager.GetString("ByUser", resourceCulture);
            }
        }
        
        public static string CA {
            get {
                return ResourceManager.GetString("CA", resourceCulture);
            }
        }
        
        public static string CalcRunningMsg {
            get {
                return ResourceManager.GetString("CalcRunningMsg", resourceCulture);
            }
        }
        
        public static string Calculated {
            get {
                return ResourceManager.GetString("Calculated", resourceCulture);
            }
        }
        
        public static string CalculatedFromFEM {
            get {
                return ResourceManager.GetString("CalculatedFromFEM", resourceCulture);
            }
        }
        
        public static string CalculatedFromSupport {
            get {
                return ResourceManager.GetString("CalculatedFromSupport", resourceCulture);
            }
        }
        
        public static string Calculation {
            get {
                return ResourceManager.GetString("Calculation", resourceCulture);
            }
        }
        
        public static string CalculationCancelled {
            get {
                return ResourceManager.GetString("CalculationCancelled", resourceCulture);
            }
        }
        
        public static string CalculationDuration {
            get {
                return ResourceManager.GetString("CalculationDuration", resourceCulture);
            }
        }
        
        public static string CalculationNotDone {
            get {
                return ResourceManager.GetString("CalculationNotDone", resourceCulture);
            }
        }
        
        public static string Cantilever {
            get {
                return ResourceManager.GetString("Cantilever", resourceCulture);
            }
        }
        
        public static string CapacityCheck {
            get {
                return ResourceManager.GetString("CapacityCheck", resourceCulture);
            }
        }
        
        public static string Chapter {
            get {
                return ResourceManager.GetString("Chapter", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionConcreteCover {
            get {
                return ResourceManager.GetString("ChapterDescriptionConcreteCover", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionCrackWidth {
            get {
                return ResourceManager.GetString("ChapterDescriptionCrackWidth", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionCreepAndShrinkage {
            get {
                return ResourceManager.GetString("ChapterDescriptionCreepAndShrinkage", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionCrossSectionCharacteristics {
            get {
                return ResourceManager.GetString("ChapterDescriptionCrossSectionCharacteristics", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionFatigue {
            get {
                return ResourceManager.GetString("ChapterDescriptionFatigue", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionLinearStress {
            get {
                return ResourceManager.GetString("ChapterDescriptionLinearStress", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionMNKappaDiagram {
            get {
                return ResourceManager.GetString("ChapterDescriptionMNKappaDiagram", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionStateOfCrossSection {
            get {
                return ResourceManager.GetString("ChapterDescriptionStateOfCrossSection", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionStiffness {
            get {
                return ResourceManager.GetString("ChapterDescriptionStiffness", resourceCulture);
            }
        }
        
        public static string ChapterDescriptionStressLimitation {
            get {
                return ResourceManager.GetString("ChapterDescriptionStressLimitation", resourceCulture);
            }
        }
        
        public static string ChapterGeneral {
            get {
                return ResourceManager.GetString("ChapterGeneral", resourceCulture);
            }
        }
        
        public static string Characteristic {
            get {
                return ResourceManager.GetString("Characteristic", resourceCulture);
            }
        }
        
        public static string CharacteristicToolTip {
            get {
                return ResourceManager.GetString("CharacteristicToolTip", resourceCulture);
            }
        }
        
        public static string ChartCrossSection {
            get {
                return ResourceManager.GetString("ChartCrossSection", resourceCulture);
            }
        }
        
        public static string CheckAge {
            get {
                return ResourceManager.GetString("CheckAge", resourceCulture);
            }
        }
        
        public static string CheckAngle {
            get {
                return ResourceManager.GetString("CheckAngle", resourceCulture);
            }
        }
        
        public static string CheckMaxHeightCompressionZone {
            get {
                return ResourceManager.GetString("CheckMaxHeightCompressionZone", resourceCulture);
            }
        }
        
        public static string CheckMaxHeightCompressionZoneDescr {
            get {
                return ResourceManager.GetString("CheckMaxHeightCompressionZoneDescr", resourceCulture);
            }
        }
        
        public static string CheckValue {
            get {
                return ResourceManager.GetString("CheckValue", resourceCulture);
            }
        }
        
        public static string CNA {
            get {
                return ResourceManager.GetString("CNA", resourceCulture);
            }
        }
        
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        public static string ColumnSpan {
            get {
                return ResourceManager.GetString("ColumnSpan", resourceCulture);
            }
        }
        
        public static string ColumnText {
            get {
                return ResourceManager.GetString("ColumnText", resourceCulture);
            }
        }
        
        public static string Combination {
            get {
                return ResourceManager.GetString("Combination", resourceCulture);
            }
        }
        
        public static string Combination_Type {
            get {
                return ResourceManager.GetString("Combination_Type", resourceCulture);
            }
        }
        
        public static string Component {
            get {
                return ResourceManager.GetString("Component", resourceCulture);
            }
        }
        
        public static string ComponentType {
            get {
                return ResourceManager.GetString("ComponentType", resourceCulture);
            }
        }
        
        public static string Compressed {
            get {
                return ResourceManager.GetString("Compressed", resourceCulture);
            }
        }
        
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        public static string ConcreteComponent {
            get {
                return ResourceManager.GetString("ConcreteComponent", resourceCulture);
            }
        }
        
        public static string ConcreteFiber {
            get {
                return ResourceManager.GetString("ConcreteFiber", resourceCulture);
            }
        }
        
        public static string ConcreteFibre {
            get {
                return ResourceManager.GetString("ConcreteFibre", resourceCulture);
            }
        }
        
        public static string ConcreteGradeVsExposureClass {
            get {
                return ResourceManager.GetString("ConcreteGradeVsExposureClass", resourceCulture);
            }
        }
        
        public static string ConcreteIndex {
            get {
                return ResourceManager.GetString("ConcreteIndex", resourceCulture);
            }
        }
        
        public static string ConcretePhase {
            get {
                return ResourceManager.GetString("ConcretePhase", resourceCulture);
            }
        }
        
        public static string ConcreteSetup {
            get {
                return ResourceManager.GetString("ConcreteSetup", resourceCulture);
            }
        }
        
        public static string ConcreteStructDir {
            get {
                return ResourceManager.GetString("ConcreteStructDir", resourceCulture);
            }
        }
        
        public static string ConstantCurvatureDistribution {
            get {
                return ResourceManager.GetString("ConstantCurvatureDistribution", resourceCulture);
            }
        }
        
        public static string ConstantDistributionMoment {
            get {
                return ResourceManager.GetString("ConstantDistributionMoment", resourceCulture);
            }
        }
        
        public static string ConstructionStages {
            get {
                return ResourceManager.GetString("ConstructionStages", resourceCulture);
            }
        }
        
        public static string ContentTable {
            get {
                return ResourceManager.GetString("ContentTable", resourceCulture);
            }
        }
        
        public static string Continuous {
            get {
                return ResourceManager.GetString("Continuous", resourceCulture);
            }
        }
        
        public static string Converor_DL {
            get {
                return ResourceManager.GetString("Converor_DL", resourceCulture);
            }
        }
        
        public static string Converor_DS {
            get {
                return ResourceManager.GetString("Converor_DS", resourceCulture);
            }
        }
        
        public static string Converor_TP {
            get {
                return ResourceManager.GetString("Converor_TP", resourceCulture);
            }
        }
        
        public static string Convertor_Acc {
            get {
                return ResourceManager.GetString("Convertor_Acc", resourceCulture);
            }
        }
        
        public static string Convertor_Char {
            get {
                return ResourceManager.GetString("Convertor_Char", resourceCulture);
            }
        }
        
        public static string Convertor_Char_inf {
            get {
                return ResourceManager.GetString("Convertor_Char_inf", resourceCulture);
            }
        }
        
        public static string Convertor_Char_sup {
            get {
                return ResourceManager.GetString("Convertor_Char_sup", resourceCulture);
            }
        }
        
        public static string Convertor_CW_CA {
            get {
                return ResourceManager.GetString("Convertor_CW_CA", resourceCulture);
            }
        }
        
        public static string Convertor_CW_CNA {
            get {
                return ResourceManager.GetString("Convertor_CW_CNA", resourceCulture);
            }
        }
        
        public static string Convertor_Fat {
            get {
                return ResourceManager.GetString("Convertor_Fat", resourceCulture);
            }
        }
        
        public static string Convertor_FatCyclic {
            get {
                return ResourceManager.GetString("Convertor_FatCyclic", resourceCulture);
            }
        }
        
        public static string Convertor_Fire {
            get {
                return ResourceManager.GetString("Convertor_Fire", resourceCulture);
            }
        }
        
        public static string Convertor_Freq {
            get {
                return ResourceManager.GetString("Convertor_Freq", resourceCulture);
            }
        }
        
        public static string Convertor_Freq_inf {
            get {
                return ResourceManager.GetString("Convertor_Freq_inf", resourceCulture);
            }
        }
        
        public static string Convertor_Freq_sup {
            get {
                return ResourceManager.GetString("Convertor_Freq_sup", resourceCulture);
            }
        }
        
        public static string Convertor_Fun {
            get {
                return ResourceManager.GetString("Convertor_Fun", resourceCulture);
            }
        }
        
        public static string Convertor_Quasi {
            get {
                return ResourceManager.GetString("Convertor_Quasi", resourceCulture);
            }
        }
        
        public static string Convertor_Quasi_inf {
            get {
                return ResourceManager.GetString("Convertor_Quasi_inf", resourceCulture);
            }
        }
        
        public static string Convertor_Quasi_sup {
            get {
                return ResourceManager.GetString("Convertor_Quasi_sup", resourceCulture);
            }
        }
        
        public static string CornerBars {
            get {
                return ResourceManager.GetString("CornerBars", resourceCulture);
            }
        }
        
        public static string CoverAllEdges {
            get {
                return ResourceManager.GetString("CoverAllEdges", resourceCulture);
            }
        }
        
        public static string CoverFromLayer {
            get {
                return ResourceManager.GetString("CoverFromLayer", resourceCulture);
            }
        }
        
        public static string CoverLeftEdge {
            get {
                return ResourceManager.GetString("CoverLeftEdge", resourceCulture);
            }
        }
        
        public static string CoverLowerEdge {
            get {
                return ResourceManager.GetString("CoverLowerEdge", resourceCulture);
            }
        }
        
        public static string CoverRestEdges {
            get {
                return ResourceManager.GetString("CoverRestEdges", resourceCulture);
            }
        }
        
        public static string CoverRightEdge {
            get {
                return ResourceManager.GetString("CoverRightEdge", resourceCulture);
            }
        }
        
        public static string CoverUniform {
            get {
                return ResourceManager.GetString("CoverUniform", resourceCulture);
            }
        }
        
        public static string CoverUpperEdge {
            get {
                return ResourceManager.GetString("CoverUpperEdge", resourceCulture);
            }
        }
        
        public static string Cracked {
            get {
                return ResourceManager.GetString("Cracked", resourceCulture);
            }
        }
        
        public static string CrackRequirementsHigh {
            get {
                return ResourceManager.GetString("CrackRequirementsHigh", resourceCulture);
            }
        }
        
        public static string CrackRequirementsIncreased {
            get {
                return ResourceManager.GetString("CrackRequirementsIncreased", resourceCulture);
            }
        }
        
        public static string CrackRequirementsNormal {
            get {
                return ResourceManager.GetString("CrackRequirementsNormal", resourceCulture);
            }
        }
        
        public static string CrackWidth_CA {
            get {
                return ResourceManager.GetString("CrackWidth_CA", resourceCulture);
            }
        }
        
        public static string CrackWidth_CNA {
            get {
                return ResourceManager.GetString("CrackWidth_CNA", resourceCulture);
            }
        }
        
        public static string CrackWidth_CW {
            get {
                return ResourceManager.GetString("CrackWidth_CW", resourceCulture);
            }
        }
        
        public static string CrackWidth_DL {
            get {
                return ResourceManager.GetString("CrackWidth_DL", resourceCulture);
            }
        }
        
        public static string CrackWidth_DS {
            get {
                return ResourceManager.GetString("CrackWidth_DS", resourceCulture);
            }
        }
        
        public static string CrackWidth_TP {
            get {
                return ResourceManager.GetString("CrackWidth_TP", resourceCulture);
            }
        }
        
        public static string CrackWidth_TPMP {
            get {
                return ResourceManager.GetString("CrackWidth_TPMP", resourceCulture);
            }
        }
        
        public static string CrackWidth_TPPP {
            get {
                return ResourceManager.GetString("CrackWidth_TPPP", resourceCulture);
            }
        }
        
        public static string CrackWidthApeffExplanation {
            get {
                return ResourceManager.GetString("CrackWidthApeffExplanation", resourceCulture);
            }
        }
        
        public static string CrackWidthCheck {
            get {
                return ResourceManager.GetString("CrackWidthCheck", resourceCulture);
            }
        }
        
        public static string CrackWidthEC2HeaderSummaryLong {
            get {
                return ResourceManager.GetString("CrackWidthEC2HeaderSummaryLong", resourceCulture);
            }
        }
        
        public static string CrackWidthEC2HeaderSummaryShort {
            get {
                return ResourceManager.GetString("CrackWidthEC2HeaderSummaryShort", resourceCulture);
            }
        }
        
        public static string CrackWidthEC2Intermediate {
            get {
                return ResourceManager.GetString("CrackWidthEC2Intermediate", resourceCulture);
            }
        }
        
        public static string CrackWidthEC2IntermediateLong {
            get {
                return ResourceManager.GetString("CrackWidthEC2IntermediateLong", resourceCulture);
            }
        }
        
        public static string CrackWidthEC2IntermediateShort {
            get {
                return ResourceManager.GetString("CrackWidthEC2IntermediateShort", resourceCulture);
            }
        }
        
        public static string CrackWidthIncrement {
            get {
                return ResourceManager.GetString("CrackWidthIncrement", resourceCulture);
            }
        }
        
        public static string CrackWidthInit {
            get {
                return ResourceManager.GetString("CrackWidthInit", resourceCulture);
            }
        }
        
        public static string CrackWidthLimitStressIncrementDecompressionState {
            get {
                return ResourceManager.GetString("CrackWidthLimitStressIncrementDecompressionState", resourceCulture);
            }
        }
        
        public static string CrackWidthStressIncrementDecompressionState {
            get {
                return ResourceManager.GetString("CrackWidthStressIncrementDecompressionState", resourceCulture);
            }
        }
        
        public static string CrackWidthTot {
            get {
                return ResourceManager.GetString("CrackWidthTot", resourceCulture);
            }
        }
        
        public static string CreateNewCrossSection {
            get {
                return ResourceManager.GetString("CreateNewCrossSection", resourceCulture);
            }
        }
        
        public static string CreateNewCrossSectionTitle {
            get {
                return ResourceManager.GetString("CreateNewCrossSectionTitle", resourceCulture);
            }
        }
        
        public static string CreepAutomatic {
            get {
                return ResourceManager.GetString("CreepAutomatic", resourceCulture);
            }
        }
        
        public static string CreepCoefficientCalculatedPrestressToolTip {
            get {
                return ResourceManager.GetString("CreepCoefficientCalculatedPrestressToolTip", resourceCulture);
            }
        }
        
        public static string CreepCoefficientCalculatedToolTip {
            get {
                return ResourceManager.GetString("CreepCoefficientCalculatedToolTip", resourceCulture);
            }
        }
        
        public static string CreepCoefficientSIACalculatedToolTip {
            get {
                return ResourceManager.GetString("CreepCoefficientSIACalculatedToolTip", resourceCulture);
            }
        }
        
        public static string CreepCoefficientUserPrestressToolTip {
            get {
                return ResourceManager.GetString("CreepCoefficientUserPrestressToolTip", resourceCulture);
            }
        }
        
        public static string CreepCoefficientUserToolTip {
            get {
                return ResourceManager.GetString("CreepCoefficientUserToolTip", resourceCulture);
            }
        }
        
        public static string CreepInput {
            get {
                return ResourceManager.GetString("CreepInput", resourceCulture);
            }
        }
        
        public static string CriticalExtreme {
            get {
                return ResourceManager.GetString("CriticalExtreme", resourceCulture);
            }
        }
        
        public static string CriticalLoad {
            get {
                return ResourceManager.GetString("CriticalLoad", resourceCulture);
            }
        }
        
        public static string CssPhase {
            get {
                return ResourceManager.GetString("CssPhase", resourceCulture);
            }
        }
        
        public static string CssPointStirrupType {
            get {
                return ResourceManager.GetString("CssPointStirrupType", resourceCulture);
            }
        }
        
        public static string CssVertex {
            get {
                return ResourceManager.GetString("CssVertex", resourceCulture);
            }
        }
        
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        public static string CurrentReinfSection {
            get {
                return ResourceManager.GetString("CurrentReinfSection", resourceCulture);
            }
        }
        
        public static string CurvatureDueShrinkagetedCrackedCss {
            get {
                return ResourceManager.GetString("CurvatureDueShrinkagetedCrackedCss", resourceCulture);
            }
        }
        
        public static string CurvatureDueShrinkagetedUncrackedCss {
            get {
                return ResourceManager.GetString("CurvatureDueShrinkagetedUncrackedCss", resourceCulture);
            }
        }
        
        public static string CyclicLoad {
            get {
                return ResourceManager.GetString("CyclicLoad", resourceCulture);
            }
        }
        
        public static string DeepBeam {
            get {
                return ResourceManager.GetString("DeepBeam", resourceCulture);
            }
        }
        
        public static string DefaultEffShape {
            get {
                return ResourceManager.GetString("DefaultEffShape", resourceCulture);
            }
        }
        
        public static string DefaultEffShapeFromBar {
            get {
                return ResourceManager.GetString("DefaultEffShapeFromBar", resourceCulture);
            }
        }
        
        public static string DefaultEffShapeFromBarTT {
            get {
                return ResourceManager.GetString("DefaultEffShapeFromBarTT", resourceCulture);
            }
        }
        
        public static string DeleteAllReinf {
            get {
                return ResourceManager.GetString("DeleteAllReinf", resourceCulture);
            }
        }
        
        public static string DeleteAllReinfTitle {
            get {
                return ResourceManager.GetString("DeleteAllReinfTitle", resourceCulture);
            }
        }
        
        public static string DeleteAllTendonAndDuct {
            get {
                return ResourceManager.GetString("DeleteAllTendonAndDuct", resourceCulture);
            }
        }
        
        public static string DeleteAllTendonAndDuctTitle {
            get {
                return ResourceManager.GetString("DeleteAllTendonAndDuctTitle", resourceCulture);
            }
        }
        
        public static string DeleteExtremeQuestion {
            get {
                return ResourceManager.GetString("DeleteExtremeQuestion", resourceCulture);
            }
        }
        
        public static string DeleteSectionQuestion {
            get {
                return ResourceManager.GetString("DeleteSectionQuestion", resourceCulture);
            }
        }
        
        public static string DeleteSelCut {
            get {
                return ResourceManager.GetString("DeleteSelCut", resourceCulture);
            }
        }
        
        public static string DeleteSelCutTitle {
            get {
                return ResourceManager.GetString("DeleteSelCutTitle", resourceCulture);
            }
        }
        
        public static string DeleteSelectedExtremeTitle {
            get {
                return ResourceManager.GetString("DeleteSelectedExtremeTitle", resourceCulture);
            }
        }
        
        public static string DeleteSelectedSectionTitle {
            get {
                return ResourceManager.GetString("DeleteSelectedSectionTitle", resourceCulture);
            }
        }
        
        public static string DeleteSelLongReinfLayer {
            get {
                return ResourceManager.GetString("DeleteSelLongReinfLayer", resourceCulture);
            }
        }
        
        public static string DeleteSelLongReinfLayerTitle {
            get {
                return ResourceManager.GetString("DeleteSelLongReinfLayerTitle", resourceCulture);
            }
        }
        
        public static string DeleteSelLoopedBar {
            get {
                return ResourceManager.GetString("DeleteSelLoopedBar", resourceCulture);
            }
        }
        
        public static string DeleteSelLoopedBarTitle {
            get {
                return ResourceManager.GetString("DeleteSelLoopedBarTitle", resourceCulture);
            }
        }
        
        public static string DeleteSelOpening {
            get {
                return ResourceManager.GetString("DeleteSelOpening", resourceCulture);
            }
        }
        
        public static string DeleteSelOpeningTip {
            get {
                return ResourceManager.GetString("DeleteSelOpeningTip", resourceCulture);
            }
        }
        
        public static string DeleteSelStirrup {
            get {
                return ResourceManager.GetString("DeleteSelStirrup", resourceCulture);
            }
        }
        
        public static string DeleteSelStirrupTitle {
            get {
                return ResourceManager.GetString("DeleteSelStirrupTitle", resourceCulture);
            }
        }
        
        public static string DeleteSelTendon {
            get {
                return ResourceManager.GetString("DeleteSelTendon", resourceCulture);
            }
        }
        
        public static string DeleteSelTendonDuct {
            get {
                return ResourceManager.GetString("DeleteSelTendonDuct", resourceCulture);
            }
        }
        
        public static string DeleteSelTendonDuctTitle {
            get {
                return ResourceManager.GetString("DeleteSelTendonDuctTitle", resourceCulture);
            }
        }
        
        public static string DeleteSelTendonTitle {
            get {
                return ResourceManager.GetString("DeleteSelTendonTitle", resourceCulture);
            }
        }
        
        public static string DeleteTime {
            get {
                return ResourceManager.GetString("DeleteTime", resourceCulture);
            }
        }
        
        public static string DeleteTimeTitle {
            get {
                return ResourceManager.GetString("DeleteTimeTitle", resourceCulture);
            }
        }
        
        public static string DeleteUnusedMemberQuestion {
            get {
                return ResourceManager.GetString("DeleteUnusedMemberQuestion", resourceCulture);
            }
        }
        
        public static string DeleteUnusedMemberTitle {
            get {
                return ResourceManager.GetString("DeleteUnusedMemberTitle", resourceCulture);
            }
        }
        
        public static string DeleteUnusedReinfSectQuestion {
            get {
                return ResourceManager.GetString("DeleteUnusedReinfSectQuestion", resourceCulture);
            }
        }
        
        public static string DeleteUnusedReinfSectTitle {
            get {
                return ResourceManager.GetString("DeleteUnusedReinfSectTitle", resourceCulture);
            }
        }
        
        public static string DemoCrossSection {
            get {
                return ResourceManager.GetString("DemoCrossSection", resourceCulture);
            }
        }
        
        public static string DemoCrossSectionTitle {
            get {
                return ResourceManager.GetString("DemoCrossSectionTitle", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DesignAssumptions {
            get {
                return ResourceManager.GetString("DesignAssumptions", resourceCulture);
            }
        }
        
        public static string DesignMember {
            get {
                return ResourceManager.GetString("DesignMember", resourceCulture);
            }
        }
        
        public static string DesignNonconformity {
            get {
                return ResourceManager.GetString("DesignNonconformity", resourceCulture);
            }
        }
        
        public static string DesignWorkingLife {
            get {
                return ResourceManager.GetString("DesignWorkingLife", resourceCulture);
            }
        }
        
        public static string DetailingCheck {
            get {
                return ResourceManager.GetString("DetailingCheck", resourceCulture);
            }
        }
        
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        public static string DiametersInLoweLlayer {
            get {
                return ResourceManager.GetString("DiametersInLoweLlayer", resourceCulture);
            }
        }
        
        public static string DiametersInUpperLayer {
            get {
                return ResourceManager.GetString("DiametersInUpperLayer", resourceCulture);
            }
        }
        
        public static string DirectionY {
            get {
                return ResourceManager.GetString("DirectionY", resourceCulture);
            }
        }
        
        public static string DirectionZ {
            get {
                return ResourceManager.GetString("DirectionZ", resourceCulture);
            }
        }
        
        public static string DocumentOutOfMemory {
            get {
                return ResourceManager.GetString("DocumentOutOfMemory", resourceCulture);
            }
        }
        
        public static string Edge {
            get {
                return ResourceManager.GetString("Edge", resourceCulture);
            }
        }
        
        public static string EdgeIntersection {
            get {
                return ResourceManager.GetString("EdgeIntersection", resourceCulture);
            }
        }
        
        public static string EffectsOfPrestressing {
            get {
                return ResourceManager.GetString("EffectsOfPrestressing", resourceCulture);
            }
        }
        
        public static string ElevationZ {
            get {
                return ResourceManager.GetString("ElevationZ", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        public static string EndBarSelection {
            get {
                return ResourceManager.GetString("EndBarSelection", resourceCulture);
            }
        }
        
        public static string EndBarSelectionTT {
            get {
                return ResourceManager.GetString("EndBarSelectionTT", resourceCulture);
            }
        }
        
        public static string Equations {
            get {
                return ResourceManager.GetString("Equations", resourceCulture);
            }
        }
        
        public static string EstimationPrestressingLosses {
            get {
                return ResourceManager.GetString("EstimationPrestressingLosses", resourceCulture);
            }
        }
        
        public static string EtaDescr {
            get {
                return ResourceManager.GetString("EtaDescr", resourceCulture);
            }
        }
        
        public static string EvaluationID_Line1 {
            get {
                return ResourceManager.GetString("EvaluationID_Line1", resourceCulture);
            }
        }
        
        public static string EvaluationID_Line2 {
            get {
                return ResourceManager.GetString("EvaluationID_Line2", resourceCulture);
            }
        }
        
        public static string EvaluationID_Line3 {
            get {
                return ResourceManager.GetString("EvaluationID_Line3", resourceCulture);
            }
        }
        
        public static string EvaluationID_Line4 {
            get {
                return ResourceManager.GetString("EvaluationID_Line4", resourceCulture);
            }
        }
        
        public static string EvaluationID_Line5 {
            get {
                return ResourceManager.GetString("EvaluationID_Line5", resourceCulture);
            }
        }
        
        public static string EvaluationID_Line6 {
            get {
                return ResourceManager.GetString("EvaluationID_Line6", resourceCulture);
            }
        }
        
        public static string EvaluationID_Line7 {
            get {
                return ResourceManager.GetString("EvaluationID_Line7", resourceCulture);
            }
        }
        
        public static string EvaluationID_LineMu1 {
            get {
                return ResourceManager.GetString("EvaluationID_LineMu1", resourceCulture);
            }
        }
        
        public static string EvaluationID_LineMu2 {
            get {
                return ResourceManager.GetString("EvaluationID_LineMu2", resourceCulture);
            }
        }
        
        public static string EvaluationID_LineMuy1 {
            get {
                return ResourceManager.GetString("EvaluationID_LineMuy1", resourceCulture);
            }
        }
        
        public static string EvaluationID_LineMuy2 {
            get {
                return ResourceManager.GetString("EvaluationID_LineMuy2", resourceCulture);
            }
        }
        
        public static string EvaluationID_LineMuz1 {
            get {
                return ResourceManager.GetString("EvaluationID_LineMuz1", resourceCulture);
            }
        }
        
        public static string EvaluationID_LineMuz2 {
            get {
                return ResourceManager.GetString("EvaluationID_LineMuz2", resourceCulture);
            }
        }
        
        public static string EvaluationID_LineN {
            get {
                return ResourceManager.GetString("EvaluationID_LineN", resourceCulture);
            }
        }
        
        public static string ExcelExportError {
            get {
                return ResourceManager.GetString("ExcelExportError", resourceCulture);
            }
        }
        
        public static string Explanation {
            get {
                return ResourceManager.GetString("Explanation", resourceCulture);
            }
        }
        
        public static string ExplodeReinfLayer {
            get {
                return ResourceManager.GetString("ExplodeReinfLayer", resourceCulture);
            }
        }
        
        public static string ExplodeReinfLayerTitle {
            get {
                return ResourceManager.GetString("ExplodeReinfLayerTitle", resourceCulture);
            }
        }
        
        public static string ExplodeStirrupVert {
            get {
                return ResourceManager.GetString("ExplodeStirrupVert", resourceCulture);
            }
        }
        
        public static string ExplodeStirrupVertTitle {
            get {
                return ResourceManager.GetString("ExplodeStirrupVertTitle", resourceCulture);
            }
        }
        
        public static string ExplodeTendon {
            get {
                return ResourceManager.GetString("ExplodeTendon", resourceCulture);
            }
        }
        
        public static string ExplodeTendonDuct {
            get {
                return ResourceManager.GetString("ExplodeTendonDuct", resourceCulture);
            }
        }
        
        public static string ExplodeTendonDuctTitle {
            get {
                return ResourceManager.GetString("ExplodeTendonDuctTitle", resourceCulture);
            }
        }
        
        public static string ExplodeTendonTitle {
            get {
                return ResourceManager.GetString("ExplodeTendonTitle", resourceCulture);
            }
        }
        
        public static string ExpolodeTaperedSectionQuestion {
            get {
                return ResourceManager.GetString("ExpolodeTaperedSectionQuestion", resourceCulture);
            }
        }
        
        public static string ExpolodeTaperedSectionTitle {
            get {
                return ResourceManager.GetString("ExpolodeTaperedSectionTitle", resourceCulture);
            }
        }
        
        public static string ExportCodeSettingsToRtf {
            get {
                return ResourceManager.GetString("ExportCodeSettingsToRtf", resourceCulture);
            }
        }
        
        public static string ExposureClassChanged {
            get {
                return ResourceManager.GetString("ExposureClassChanged", resourceCulture);
            }
        }
        
        public static string ExposureClassChangeTitle {
            get {
                return ResourceManager.GetString("ExposureClassChangeTitle", resourceCulture);
            }
        }
        
        public static string Extreme {
            get {
                return ResourceManager.GetString("Extreme", resourceCulture);
            }
        }
        
        public static string ExtremeInFibre {
            get {
                return ResourceManager.GetString("ExtremeInFibre", resourceCulture);
            }
        }
        
        public static string ExtremeName {
            get {
                return ResourceManager.GetString("ExtremeName", resourceCulture);
            }
        }
        
        public static string Extremes {
            get {
                return ResourceManager.GetString("Extremes", resourceCulture);
            }
        }
        
        public static string ExtremeSectionName {
            get {
                return ResourceManager.GetString("ExtremeSectionName", resourceCulture);
            }
        }
        
        public static string ExtremeType {
            get {
                return ResourceManager.GetString("ExtremeType", resourceCulture);
            }
        }
        
        public static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        public static string Fatigue {
            get {
                return ResourceManager.GetString("Fatigue", resourceCulture);
            }
        }
        
        public static string FatigueCyclicCombi {
            get {
                return ResourceManager.GetString("FatigueCyclicCombi", resourceCulture);
            }
        }
        
        public static string FatigueCyclicExplanation {
            get {
                return ResourceManager.GetString("FatigueCyclicExplanation", resourceCulture);
            }
        }
        
        public static string FatigueCyclicToolTip {
            get {
                return ResourceManager.GetString("FatigueCyclicToolTip", resourceCulture);
            }
        }
        
        public static string FatigueToolTip {
            get {
                return ResourceManager.GetString("FatigueToolTip", resourceCulture);
            }
        }
        
        public static string Fibre {
            get {
                return ResourceManager.GetString("Fibre", resourceCulture);
            }
        }
        
        public static string FileLoadedMsg {
            get {
                return ResourceManager.GetString("FileLoadedMsg", resourceCulture);
            }
        }
        
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string FileSavedMsg {
            get {
                return ResourceManager.GetString("FileSavedMsg", resourceCulture);
            }
        }
        
        public static string FinishDefinition {
            get {
                return ResourceManager.GetString("FinishDefinition", resourceCulture);
            }
        }
        
        public static string FinishDefinitionBars {
            get {
                return ResourceManager.GetString("FinishDefinitionBars", resourceCulture);
            }
        }
        
        public static string FinishDefinitionBarsTT {
            get {
                return ResourceManager.GetString("FinishDefinitionBarsTT", resourceCulture);
            }
        }
        
        public static string FinishDefinitionTT {
            get {
                return ResourceManager.GetString("FinishDefinitionTT", resourceCulture);
            }
        }
        
        public static string FireResistance {
            get {
                return ResourceManager.GetString("FireResistance", resourceCulture);
            }
        }
        
        public static string FireResistanceToolTip {
            get {
                return ResourceManager.GetString("FireResistanceToolTip", resourceCulture);
            }
        }
        
        public static string FirstMemberBeam {
            get {
                return ResourceManager.GetString("FirstMemberBeam", resourceCulture);
            }
        }
        
        public static string FirstMemberBeamSlab {
            get {
                return ResourceManager.GetString("FirstMemberBeamSlab", resourceCulture);
            }
        }
        
        public static string FirstMemberColumn {
            get {
                return ResourceManager.GetString("FirstMemberColumn", resourceCulture);
            }
        }
        
        public static string FirstMemberDeepBeam {
            get {
                return ResourceManager.GetString("FirstMemberDeepBeam", resourceCulture);
            }
        }
        
        public static string FirstMemberPlate {
            get {
                return ResourceManager.GetString("FirstMemberPlate", resourceCulture);
            }
        }
        
        public static string FirstMemberShell {
            get {
                return ResourceManager.GetString("FirstMemberShell", resourceCulture);
            }
        }
        
        public static string FirstMemberShellWall {
            get {
                return ResourceManager.GetString("FirstMemberShellWall", resourceCulture);
            }
        }
        
        public static string FirstMemberWall {
            get {
                return ResourceManager.GetString("FirstMemberWall", resourceCulture);
            }
        }
        
        public static string FirstOrderEffect {
            get {
                return ResourceManager.GetString("FirstOrderEffect", resourceCulture);
            }
        }
        
        public static string FlexuralSlendernessCheck {
            get {
                return ResourceManager.GetString("FlexuralSlendernessCheck", resourceCulture);
            }
        }
        
        public static string FootBridges {
            get {
                return ResourceManager.GetString("FootBridges", resourceCulture);
            }
        }
        
        public static string Free {
            get {
                return ResourceManager.GetString("Free", resourceCulture);
            }
        }
        
        public static string Frequent {
            get {
                return ResourceManager.GetString("Frequent", resourceCulture);
            }
        }
        
        public static string FrequentToolTip {
            get {
                return ResourceManager.GetString("FrequentToolTip", resourceCulture);
            }
        }
        
        public static string FullyRestrained {
            get {
                return ResourceManager.GetString("FullyRestrained", resourceCulture);
            }
        }
        
        public static string Fundamental {
            get {
                return ResourceManager.GetString("Fundamental", resourceCulture);
            }
        }
        
        public static string FundamentalToolTip {
            get {
                return ResourceManager.GetString("FundamentalToolTip", resourceCulture);
            }
        }
        
        public static string GeneralStirrupType {
            get {
                return ResourceManager.GetString("GeneralStirrupType", resourceCulture);
            }
        }
        
        public static string GraphHeaderCreepSIA {
            get {
                return ResourceManager.GetString("GraphHeaderCreepSIA", resourceCulture);
            }
        }
        
        public static string GraphHeaderShrinkageSIA {
            get {
                return ResourceManager.GetString("GraphHeaderShrinkageSIA", resourceCulture);
            }
        }
        
        public static string GraphHeaderSIA_Sigma {
            get {
                return ResourceManager.GetString("GraphHeaderSIA_Sigma", resourceCulture);
            }
        }
        
        public static string GraphSIANormal {
            get {
                return ResourceManager.GetString("GraphSIANormal", resourceCulture);
            }
        }
        
        public static string GraphSIARapidHardenind {
            get {
                return ResourceManager.GetString("GraphSIARapidHardenind", resourceCulture);
            }
        }
        
        public static string GraphSIASlow {
            get {
                return ResourceManager.GetString("GraphSIASlow", resourceCulture);
            }
        }
        
        public static string HeaderCrackWidth {
            get {
                return ResourceManager.GetString("HeaderCrackWidth", resourceCulture);
            }
        }
        
        public static string HeaderCrackWidthTable {
            get {
                return ResourceManager.GetString("HeaderCrackWidthTable", resourceCulture);
            }
        }
        
        public static string HeaderCrackWidthTableSIA {
            get {
                return ResourceManager.GetString("HeaderCrackWidthTableSIA", resourceCulture);
            }
        }
        
        public static string HeaderCrackWidthTableSIALong {
            get {
                return ResourceManager.GetString("HeaderCrackWidthTableSIALong", resourceCulture);
            }
        }
        
        public static string HeaderCrackWidthTableSIAShort {
            get {
                return ResourceManager.GetString("HeaderCrackWidthTableSIAShort", resourceCulture);
            }
        }
        
        public static string HeaderDecisiveConcreteFiber {
            get {
                return ResourceManager.GetString("HeaderDecisiveConcreteFiber", resourceCulture);
            }
        }
        
        public static string HeaderDecompressionTable {
            get {
                return ResourceManager.GetString("HeaderDecompressionTable", resourceCulture);
            }
        }
        
        public static string HeaderFatigueConcreteCompressionTable {
            get {
                return ResourceManager.GetString("HeaderFatigueConcreteCompressionTable", resourceCulture);
            }
        }
        
        public static string HeaderFatigueConcreteResistance_2_2Table {
            get {
                return ResourceManager.GetString("HeaderFatigueConcreteResistance_2_2Table", resourceCulture);
            }
        }
        
        public static string HeaderFatigueConcreteResistance_NN_32_Table {
            get {
                return ResourceManager.GetString("HeaderFatigueConcreteResistance_NN_32_Table", resourceCulture);
            }
        }
        
        public static string HeaderFatigueConcreteResistanceTable {
            get {
                return ResourceManager.GetString("HeaderFatigueConcreteResistanceTable", resourceCulture);
            }
        }
        
        public static string HeaderFatigueConcreteShearTable {
            get {
                return ResourceManager.GetString("HeaderFatigueConcreteShearTable", resourceCulture);
            }
        }
        
        public static string HeaderFatigueConcreteShearTableVrdcLessThan {
            get {
                return ResourceManager.GetString("HeaderFatigueConcreteShearTableVrdcLessThan", resourceCulture);
            }
        }
        
        public static string HeaderFatigueInternalForces {
            get {
                return ResourceManager.GetString("HeaderFatigueInternalForces", resourceCulture);
            }
        }
        
        public static string HeaderFatiguePrestressResistance_NN_21_Table {
            get {
                return ResourceManager.GetString("HeaderFatiguePrestressResistance_NN_21_Table", resourceCulture);
            }
        }
        
        public static string HeaderFatiguePrestressResistance_NN_31_Table {
            get {
                return ResourceManager.GetString("HeaderFatiguePrestressResistance_NN_31_Table", resourceCulture);
            }
        }
        
        public static string HeaderFatiguePrestressResistanceTable {
            get {
                return ResourceManager.GetString("HeaderFatiguePrestressResistanceTable", resourceCulture);
            }
        }
        
        public static string HeaderFatigueReinfEtaTable {
            get {
                return ResourceManager.GetString("HeaderFatigueReinfEtaTable", resourceCulture);
            }
        }
        
        public static string HeaderFatigueReinfResistance_NN_21_Table {
            get {
                return ResourceManager.GetString("HeaderFatigueReinfResistance_NN_21_Table", resourceCulture);
            }
        }
        
        public static string HeaderFatigueReinfResistance_NN_31_Table {
            get {
                return ResourceManager.GetString("HeaderFatigueReinfResistance_NN_31_Table", resourceCulture);
            }
        }
        
        public static string HeaderFatigueReinfResistanceTable {
            get {
                return ResourceManager.GetString("HeaderFatigueReinfResistanceTable", resourceCulture);
            }
        }
        
        public static string HeaderFatigueShearReinfResistanceTable {
            get {
                return ResourceManager.GetString("HeaderFatigueShearReinfResistanceTable", resourceCulture);
            }
        }
        
        public static string HeaderLimStress {
            get {
                return ResourceManager.GetString("HeaderLimStress", resourceCulture);
            }
        }
        
        public static string HeaderPressureDepth {
            get {
                return ResourceManager.GetString("HeaderPressureDepth", resourceCulture);
            }
        }
        
        public static string HeaderSigmaTable {
            get {
                return ResourceManager.GetString("HeaderSigmaTable", resourceCulture);
            }
        }
        
        public static string HeaderStrainRange {
            get {
                return ResourceManager.GetString("HeaderStrainRange", resourceCulture);
            }
        }
        
        public static string HeaderTensileReinforcementInTable {
            get {
                return ResourceManager.GetString("HeaderTensileReinforcementInTable", resourceCulture);
            }
        }
        
        public static string HeaderTensileStrainTable {
            get {
                return ResourceManager.GetString("HeaderTensileStrainTable", resourceCulture);
            }
        }
        
        public static string HeaderTensileStressInTable {
            get {
                return ResourceManager.GetString("HeaderTensileStressInTable", resourceCulture);
            }
        }
        
        public static string HelpFile {
            get {
                return ResourceManager.GetString("HelpFile", resourceCulture);
            }
        }
        
        public static string Hinge {
            get {
                return ResourceManager.GetString("Hinge", resourceCulture);
            }
        }
        
        public static string Horizontal {
            get {
                return ResourceManager.GetString("Horizontal", resourceCulture);
            }
        }
        
        public static string IDEAConcrete {
            get {
                return ResourceManager.GetString("IDEAConcrete", resourceCulture);
            }
        }
        
        public static string IDMessage {
            get {
                return ResourceManager.GetString("IDMessage", resourceCulture);
            }
        }
        
        public static string ImperfAndSecondOrderIsOff {
            get {
                return ResourceManager.GetString("ImperfAndSecondOrderIsOff", resourceCulture);
            }
        }
        
        public static string Imperfections {
            get {
                return ResourceManager.GetString("Imperfections", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string ImportCompleteCssMess {
            get {
                return ResourceManager.GetString("ImportCompleteCssMess", resourceCulture);
            }
        }
        
        public static string ImportCompleteCssTitle {
            get {
                return ResourceManager.GetString("ImportCompleteCssTitle", resourceCulture);
            }
        }
        
        public static string ImportCssShapeMess {
            get {
                return ResourceManager.GetString("ImportCssShapeMess", resourceCulture);
            }
        }
        
        public static string ImportReinforcementMess {
            get {
                return ResourceManager.GetString("ImportReinforcementMess", resourceCulture);
            }
        }
        
        public static string ImportReportSettingNotDone {
            get {
                return ResourceManager.GetString("ImportReportSettingNotDone", resourceCulture);
            }
        }
        
        public static string ImportReportSettingNotDoneTitle {
            get {
                return ResourceManager.GetString("ImportReportSettingNotDoneTitle", resourceCulture);
            }
        }
        
        public static string ImportTendonMess {
            get {
                return ResourceManager.GetString("ImportTendonMess", resourceCulture);
            }
        }
        
        public static string InAxis {
            get {
                return ResourceManager.GetString("InAxis", resourceCulture);
            }
        }
        
        public static string IncrementsPermanentLoad {
            get {
                return ResourceManager.GetString("IncrementsPermanentLoad", resourceCulture);
            }
        }
        
        public static string Indented {
            get {
                return ResourceManager.GetString("Indented", resourceCulture);
            }
        }
        
        public static string InFrequent {
            get {
                return ResourceManager.GetString("InFrequent", resourceCulture);
            }
        }
        
        public static string InitialCalculationToolTip {
            get {
                return ResourceManager.GetString("InitialCalculationToolTip", resourceCulture);
            }
        }
        
        public static string InitialConcrete {
            get {
                return ResourceManager.GetString("InitialConcrete", resourceCulture);
            }
        }
        
        public static string InitialDialogTitle {
            get {
                return ResourceManager.GetString("InitialDialogTitle", resourceCulture);
            }
        }
        
        public static string InitialForceToolTip {
            get {
                return ResourceManager.GetString("InitialForceToolTip", resourceCulture);
            }
        }
        
        public static string InitialPlaneToolTip {
            get {
                return ResourceManager.GetString("InitialPlaneToolTip", resourceCulture);
            }
        }
        
        public static string InitialReinforcement {
            get {
                return ResourceManager.GetString("InitialReinforcement", resourceCulture);
            }
        }
        
        public static string InitialStateOfCrossSection {
            get {
                return ResourceManager.GetString("InitialStateOfCrossSection", resourceCulture);
            }
        }
        
        public static string InitialTendon {
            get {
                return ResourceManager.GetString("InitialTendon", resourceCulture);
            }
        }
        
        public static string InitialUserInputToolTip {
            get {
                return ResourceManager.GetString("InitialUserInputToolTip", resourceCulture);
            }
        }
        
        public static string InputStressAfterLongTermToolTip {
            get {
                return ResourceManager.GetString("InputStressAfterLongTermToolTip", resourceCulture);
            }
        }
        
        public static string InputStressAfterTransferToolTip {
            get {
                return ResourceManager.GetString("InputStressAfterTransferToolTip", resourceCulture);
            }
        }
        
        public static string InputStressUserInputToolTip {
            get {
                return ResourceManager.GetString("InputStressUserInputToolTip", resourceCulture);
            }
        }
        
        public static string InteractionAslExplanation {
            get {
                return ResourceManager.GetString("InteractionAslExplanation", resourceCulture);
            }
        }
        
        public static string InteractionAswExplanation {
            get {
                return ResourceManager.GetString("InteractionAswExplanation", resourceCulture);
            }
        }
        
        public static string InteractionCheck {
            get {
                return ResourceManager.GetString("InteractionCheck", resourceCulture);
            }
        }
        
        public static string InteractionDeltaEpsExplanation {
            get {
                return ResourceManager.GetString("InteractionDeltaEpsExplanation", resourceCulture);
            }
        }
        
        public static string InteractionDeltaSigmaExplanation {
            get {
                return ResourceManager.GetString("InteractionDeltaSigmaExplanation", resourceCulture);
            }
        }
        
        public static string InteractionEpsExplanation {
            get {
                return ResourceManager.GetString("InteractionEpsExplanation", resourceCulture);
            }
        }
        
        public static string InteractionFslExplanation {
            get {
                return ResourceManager.GetString("InteractionFslExplanation", resourceCulture);
            }
        }
        
        public static string InteractionFsllimExplanation {
            get {
                return ResourceManager.GetString("InteractionFsllimExplanation", resourceCulture);
            }
        }
        
        public static string InteractionFswExplanation {
            get {
                return ResourceManager.GetString("InteractionFswExplanation", resourceCulture);
            }
        }
        
        public static string InteractionFswlimExplanation {
            get {
                return ResourceManager.GetString("InteractionFswlimExplanation", resourceCulture);
            }
        }
        
        public static string InteractionSigmaExplanation {
            get {
                return ResourceManager.GetString("InteractionSigmaExplanation", resourceCulture);
            }
        }
        
        public static string InteractionValueVMExplanation {
            get {
                return ResourceManager.GetString("InteractionValueVMExplanation", resourceCulture);
            }
        }
        
        public static string IntersectionCssOpeningEdge {
            get {
                return ResourceManager.GetString("IntersectionCssOpeningEdge", resourceCulture);
            }
        }
        
        public static string IsolatedMember {
            get {
                return ResourceManager.GetString("IsolatedMember", resourceCulture);
            }
        }
        
        public static string KsiDescr {
            get {
                return ResourceManager.GetString("KsiDescr", resourceCulture);
            }
        }
        
        public static string LambdaCHeader {
            get {
                return ResourceManager.GetString("LambdaCHeader", resourceCulture);
            }
        }
        
        public static string LambdaSHeader {
            get {
                return ResourceManager.GetString("LambdaSHeader", resourceCulture);
            }
        }
        
        public static string LastConstructionStage {
            get {
                return ResourceManager.GetString("LastConstructionStage", resourceCulture);
            }
        }
        
        public static string LayerOnPrevious {
            get {
                return ResourceManager.GetString("LayerOnPrevious", resourceCulture);
            }
        }
        
        public static string LayerOnTrapezoidSheet {
            get {
                return ResourceManager.GetString("LayerOnTrapezoidSheet", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LegendLimStress {
            get {
                return ResourceManager.GetString("LegendLimStress", resourceCulture);
            }
        }
        
        public static string LegendMy {
            get {
                return ResourceManager.GetString("LegendMy", resourceCulture);
            }
        }
        
        public static string LegendMz {
            get {
                return ResourceManager.GetString("LegendMz", resourceCulture);
            }
        }
        
        public static string LegendN {
            get {
                return ResourceManager.GetString("LegendN", resourceCulture);
            }
        }
        
        public static string LegendStrain {
            get {
                return ResourceManager.GetString("LegendStrain", resourceCulture);
            }
        }
        
        public static string LegendStress {
            get {
                return ResourceManager.GetString("LegendStress", resourceCulture);
            }
        }
        
        public static string LegendYCoordinate {
            get {
                return ResourceManager.GetString("LegendYCoordinate", resourceCulture);
            }
        }
        
        public static string LegendZCoordinate {
            get {
                return ResourceManager.GetString("LegendZCoordinate", resourceCulture);
            }
        }
        
        public static string Licence {
            get {
                return ResourceManager.GetString("Licence", resourceCulture);
            }
        }
        
        public static string LicenceError {
            get {
                return ResourceManager.GetString("LicenceError", resourceCulture);
            }
        }
        
        public static string LimStressIncrement {
            get {
                return ResourceManager.GetString("LimStressIncrement", resourceCulture);
            }
        }
        
        public static string LimStressInit {
            get {
                return ResourceManager.GetString("LimStressInit", resourceCulture);
            }
        }
        
        public static string LimStressTot {
            get {
                return ResourceManager.GetString("LimStressTot", resourceCulture);
            }
        }
        
        public static string Line {
            get {
                return ResourceManager.GetString("Line", resourceCulture);
            }
        }
        
        public static string LinearElasticStress {
            get {
                return ResourceManager.GetString("LinearElasticStress", resourceCulture);
            }
        }
        
        public static string LinearStress {
            get {
                return ResourceManager.GetString("LinearStress", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedConcreteLong {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedConcreteLong", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedConcreteShort {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedConcreteShort", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedReinforcement {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedReinforcement", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedReinforcementLong {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedReinforcementLong", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedReinforcementShort {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedReinforcementShort", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedTendons {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedTendons", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedTendonsLong {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedTendonsLong", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderDetailedTendonsShort {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderDetailedTendonsShort", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderSummary {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderSummary", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderSummaryLong {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderSummaryLong", resourceCulture);
            }
        }
        
        public static string LinearStressEC2HeaderSummaryShort {
            get {
                return ResourceManager.GetString("LinearStressEC2HeaderSummaryShort", resourceCulture);
            }
        }
        
        public static string Load_Position {
            get {
                return ResourceManager.GetString("Load_Position", resourceCulture);
            }
        }
        
        public static string Load_Type {
            get {
                return ResourceManager.GetString("Load_Type", resourceCulture);
            }
        }
        
        public static string LoadConcreteSetup {
            get {
                return ResourceManager.GetString("LoadConcreteSetup", resourceCulture);
            }
        }
        
        public static string LoadEffects {
            get {
                return ResourceManager.GetString("LoadEffects", resourceCulture);
            }
        }
        
        public static string LoadEffectsRedistReduct {
            get {
                return ResourceManager.GetString("LoadEffectsRedistReduct", resourceCulture);
            }
        }
        
        public static string LoadReportSetup {
            get {
                return ResourceManager.GetString("LoadReportSetup", resourceCulture);
            }
        }
        
        public static string LoadResults {
            get {
                return ResourceManager.GetString("LoadResults", resourceCulture);
            }
        }
        
        public static string Longterm {
            get {
                return ResourceManager.GetString("Longterm", resourceCulture);
            }
        }
        
        public static string Lower {
            get {
                return ResourceManager.GetString("Lower", resourceCulture);
            }
        }
        
        public static string Main {
            get {
                return ResourceManager.GetString("Main", resourceCulture);
            }
        }
        
        public static string MainAxes {
            get {
                return ResourceManager.GetString("MainAxes", resourceCulture);
            }
        }
        
        public static string MainCheckDir {
            get {
                return ResourceManager.GetString("MainCheckDir", resourceCulture);
            }
        }
        
        public static string MainHorizont {
            get {
                return ResourceManager.GetString("MainHorizont", resourceCulture);
            }
        }
        
        public static string Major {
            get {
                return ResourceManager.GetString("Major", resourceCulture);
            }
        }
        
        public static string MatList {
            get {
                return ResourceManager.GetString("MatList", resourceCulture);
            }
        }
        
        public static string MaxCyclicLoad {
            get {
                return ResourceManager.GetString("MaxCyclicLoad", resourceCulture);
            }
        }
        
        public static string Member {
            get {
                return ResourceManager.GetString("Member", resourceCulture);
            }
        }
        
        public static string MembersList {
            get {
                return ResourceManager.GetString("MembersList", resourceCulture);
            }
        }
        
        public static string MemberType {
            get {
                return ResourceManager.GetString("MemberType", resourceCulture);
            }
        }
        
        public static string MessageSIAGraphCreepCoeffcientLine1 {
            get {
                return ResourceManager.GetString("MessageSIAGraphCreepCoeffcientLine1", resourceCulture);
            }
        }
        
        public static string MessageSIAGraphCreepCoeffcientLine2 {
            get {
                return ResourceManager.GetString("MessageSIAGraphCreepCoeffcientLine2", resourceCulture);
            }
        }
        
        public static string MessageSIAGraphFsdLine1 {
            get {
                return ResourceManager.GetString("MessageSIAGraphFsdLine1", resourceCulture);
            }
        }
        
        public static string MessageSIAGraphFsdLine2 {
            get {
                return ResourceManager.GetString("MessageSIAGraphFsdLine2", resourceCulture);
            }
        }
        
        public static string MessageTypeOfSLSCalculation {
            get {
                return ResourceManager.GetString("MessageTypeOfSLSCalculation", resourceCulture);
            }
        }
        
        public static string MinCyclicLoad {
            get {
                return ResourceManager.GetString("MinCyclicLoad", resourceCulture);
            }
        }
        
        public static string MinimumEccentricity {
            get {
                return ResourceManager.GetString("MinimumEccentricity", resourceCulture);
            }
        }
        
        public static string MinimumEccentricity_Descr {
            get {
                return ResourceManager.GetString("MinimumEccentricity_Descr", resourceCulture);
            }
        }
        
        public static string MinimumEccentricity_First {
            get {
                return ResourceManager.GetString("MinimumEccentricity_First", resourceCulture);
            }
        }
        
        public static string MinimumEccentricity_Off {
            get {
                return ResourceManager.GetString("MinimumEccentricity_Off", resourceCulture);
            }
        }
        
        public static string MinimumEccentricity_Total {
            get {
                return ResourceManager.GetString("MinimumEccentricity_Total", resourceCulture);
            }
        }
        
        public static string MinimumEccentricity_WithoutBending {
            get {
                return ResourceManager.GetString("MinimumEccentricity_WithoutBending", resourceCulture);
            }
        }
        
        public static string Minor {
            get {
                return ResourceManager.GetString("Minor", resourceCulture);
            }
        }
        
        public static string MNkappaCheck {
            get {
                return ResourceManager.GetString("MNkappaCheck", resourceCulture);
            }
        }
        
        public static string MoreSides {
            get {
                return ResourceManager.GetString("MoreSides", resourceCulture);
            }
        }
        
        public static string MultipleULS {
            get {
                return ResourceManager.GetString("MultipleULS", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoCornerBarInDist {
            get {
                return ResourceManager.GetString("NoCornerBarInDist", resourceCulture);
            }
        }
        
        public static string NoCornerBars {
            get {
                return ResourceManager.GetString("NoCornerBars", resourceCulture);
            }
        }
        
        public static string NoFibres {
            get {
                return ResourceManager.GetString("NoFibres", resourceCulture);
            }
        }
        
        public static string NominalCurvature {
            get {
                return ResourceManager.GetString("NominalCurvature", resourceCulture);
            }
        }
        
        public static string NominalStiffness {
            get {
                return ResourceManager.GetString("NominalStiffness", resourceCulture);
            }
        }
        
        public static string NoNameProjectFile {
            get {
                return ResourceManager.GetString("NoNameProjectFile", resourceCulture);
            }
        }
        
        public static string Nonconformity {
            get {
                return ResourceManager.GetString("Nonconformity", resourceCulture);
            }
        }
        
        public static string NonContinuous {
            get {
                return ResourceManager.GetString("NonContinuous", resourceCulture);
            }
        }
        
        public static string NoNonconformities {
            get {
                return ResourceManager.GetString("NoNonconformities", resourceCulture);
            }
        }
        
        public static string NormalForceSelectedCombination {
            get {
                return ResourceManager.GetString("NormalForceSelectedCombination", resourceCulture);
            }
        }
        
        public static string NotCalculatedconcreteComponents {
            get {
                return ResourceManager.GetString("NotCalculatedconcreteComponents", resourceCulture);
            }
        }
        
        public static string NotCalculatedDesignForces2DExpl {
            get {
                return ResourceManager.GetString("NotCalculatedDesignForces2DExpl", resourceCulture);
            }
        }
        
        public static string NotCalculatedExtremes {
            get {
                return ResourceManager.GetString("NotCalculatedExtremes", resourceCulture);
            }
        }
        
        public static string NotCalculatedLossesExpl {
            get {
                return ResourceManager.GetString("NotCalculatedLossesExpl", resourceCulture);
            }
        }
        
        public static string NotCalculatedSecondOrderExpl {
            get {
                return ResourceManager.GetString("NotCalculatedSecondOrderExpl", resourceCulture);
            }
        }
        
        public static string NotDefined {
            get {
                return ResourceManager.GetString("NotDefined", resourceCulture);
            }
        }
        
        public static string NotDefinedCssForCopy {
            get {
                return ResourceManager.GetString("NotDefinedCssForCopy", resourceCulture);
            }
        }
        
        public static string NotDefinedReinfForCopy {
            get {
                return ResourceManager.GetString("NotDefinedReinfForCopy", resourceCulture);
            }
        }
        
        public static string NotDeterminated {
            get {
                return ResourceManager.GetString("NotDeterminated", resourceCulture);
            }
        }
        
        public static string NotDone {
            get {
                return ResourceManager.GetString("NotDone", resourceCulture);
            }
        }
        
        public static string NotOK {
            get {
                return ResourceManager.GetString("NotOK", resourceCulture);
            }
        }
        
        public static string NotPossibleAddTime {
            get {
                return ResourceManager.GetString("NotPossibleAddTime", resourceCulture);
            }
        }
        
        public static string NotPossibleAddTimeTitle {
            get {
                return ResourceManager.GetString("NotPossibleAddTimeTitle", resourceCulture);
            }
        }
        
        public static string NotPossibleDeleteTime {
            get {
                return ResourceManager.GetString("NotPossibleDeleteTime", resourceCulture);
            }
        }
        
        public static string NotPossibleDeleteTimeTitle {
            get {
                return ResourceManager.GetString("NotPossibleDeleteTimeTitle", resourceCulture);
            }
        }
        
        public static string NotSatisfied {
            get {
                return ResourceManager.GetString("NotSatisfied", resourceCulture);
            }
        }
        
        public static string NotSectionForCopy {
            get {
                return ResourceManager.GetString("NotSectionForCopy", resourceCulture);
            }
        }
        
        public static string NotSupportedMethodCompositeCss {
            get {
                return ResourceManager.GetString("NotSupportedMethodCompositeCss", resourceCulture);
            }
        }
        
        public static string NotSupportedMethodsExpl {
            get {
                return ResourceManager.GetString("NotSupportedMethodsExpl", resourceCulture);
            }
        }
        
        public static string NotTemplatesBecauseOfBent {
            get {
                return ResourceManager.GetString("NotTemplatesBecauseOfBent", resourceCulture);
            }
        }
        
        public static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string OneSide {
            get {
                return ResourceManager.GetString("OneSide", resourceCulture);
            }
        }
        
        public static string OneWaySlabType {
            get {
                return ResourceManager.GetString("OneWaySlabType", resourceCulture);
            }
        }
        
        public static string OpenCustomerLogoDialogFilter {
            get {
                return ResourceManager.GetString("OpenCustomerLogoDialogFilter", resourceCulture);
            }
        }
        
        public static string OpenCustomerLogoDialogTitle {
            get {
                return ResourceManager.GetString("OpenCustomerLogoDialogTitle", resourceCulture);
            }
        }
        
        public static string OpenFileDialogTitle {
            get {
                return ResourceManager.GetString("OpenFileDialogTitle", resourceCulture);
            }
        }
        
        public static string OpenFileProtectionError {
            get {
                return ResourceManager.GetString("OpenFileProtectionError", resourceCulture);
            }
        }
        
        public static string Opening {
            get {
                return ResourceManager.GetString("Opening", resourceCulture);
            }
        }
        
        public static string OpenSaveFileDialogFilter {
            get {
                return ResourceManager.GetString("OpenSaveFileDialogFilter", resourceCulture);
            }
        }
        
        public static string OpenSaveFileDialogFilterDisableExport {
            get {
                return ResourceManager.GetString("OpenSaveFileDialogFilterDisableExport", resourceCulture);
            }
        }
        
        public static string OpenSENXMLDialogTitle {
            get {
                return ResourceManager.GetString("OpenSENXMLDialogTitle", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string OverallCheck {
            get {
                return ResourceManager.GetString("OverallCheck", resourceCulture);
            }
        }
        
        public static string PageNumberFormat {
            get {
                return ResourceManager.GetString("PageNumberFormat", resourceCulture);
            }
        }
        
        public static string ParabolicDistributionMoment {
            get {
                return ResourceManager.GetString("ParabolicDistributionMoment", resourceCulture);
            }
        }
        
        public static string Permanent_Gkj {
            get {
                return ResourceManager.GetString("Permanent_Gkj", resourceCulture);
            }
        }
        
        public static string Permanent_Sum_Gkj {
            get {
                return ResourceManager.GetString("Permanent_Sum_Gkj", resourceCulture);
            }
        }
        
        public static string PermanentLoadUpdated {
            get {
                return ResourceManager.GetString("PermanentLoadUpdated", resourceCulture);
            }
        }
        
        public static string PermanentLoadUpdatedTitle {
            get {
                return ResourceManager.GetString("PermanentLoadUpdatedTitle", resourceCulture);
            }
        }
        
        public static string PermanentLoadZero {
            get {
                return ResourceManager.GetString("PermanentLoadZero", resourceCulture);
            }
        }
        
        public static string PermanentLoadZeroTitle {
            get {
                return ResourceManager.GetString("PermanentLoadZeroTitle", resourceCulture);
            }
        }
        
        public static string PhipDescr {
            get {
                return ResourceManager.GetString("PhipDescr", resourceCulture);
            }
        }
        
        public static string PhisDescr {
            get {
                return ResourceManager.GetString("PhisDescr", resourceCulture);
            }
        }
        
        public static string Plate {
            get {
                return ResourceManager.GetString("Plate", resourceCulture);
            }
        }
        
        public static string PoinExtreme {
            get {
                return ResourceManager.GetString("PoinExtreme", resourceCulture);
            }
        }
        
        public static string PointExtremeExp {
            get {
                return ResourceManager.GetString("PointExtremeExp", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PostTensioned {
            get {
                return ResourceManager.GetString("PostTensioned", resourceCulture);
            }
        }
        
        public static string Prestress {
            get {
                return ResourceManager.GetString("Prestress", resourceCulture);
            }
        }
        
        public static string Prestressing {
            get {
                return ResourceManager.GetString("Prestressing", resourceCulture);
            }
        }
        
        public static string PrestressingSteel {
            get {
                return ResourceManager.GetString("PrestressingSteel", resourceCulture);
            }
        }
        
        public static string PreTensioned {
            get {
                return ResourceManager.GetString("PreTensioned", resourceCulture);
            }
        }
        
        public static string Primary {
            get {
                return ResourceManager.GetString("Primary", resourceCulture);
            }
        }
        
        public static string PrimaryImportance {
            get {
                return ResourceManager.GetString("PrimaryImportance", resourceCulture);
            }
        }
        
        public static string PrimaryLoadType {
            get {
                return ResourceManager.GetString("PrimaryLoadType", resourceCulture);
            }
        }
        
        public static string PrintDocumentOutOfmemory {
            get {
                return ResourceManager.GetString("PrintDocumentOutOfmemory", resourceCulture);
            }
        }
        
        public static string Printed {
            get {
                return ResourceManager.GetString("Printed", resourceCulture);
            }
        }
        
        public static string ProtocolName {
            get {
                return ResourceManager.GetString("ProtocolName", resourceCulture);
            }
        }
        
        public static string QuasiPermanent {
            get {
                return ResourceManager.GetString("QuasiPermanent", resourceCulture);
            }
        }
        
        public static string QuasiPermanentToolTip {
            get {
                return ResourceManager.GetString("QuasiPermanentToolTip", resourceCulture);
            }
        }
        
        public static string QuickCheckInvalidCss {
            get {
                return ResourceManager.GetString("QuickCheckInvalidCss", resourceCulture);
            }
        }
        
        public static string QuickCheckUnsupportedShape {
            get {
                return ResourceManager.GetString("QuickCheckUnsupportedShape", resourceCulture);
            }
        }
        
        public static string RailwayBridges {
            get {
                return ResourceManager.GetString("RailwayBridges", resourceCulture);
            }
        }
        
        public static string ReadLongReinfFromFileError {
            get {
                return ResourceManager.GetString("ReadLongReinfFromFileError", resourceCulture);
            }
        }
        
        public static string ReadLongReinfFromFileFilter {
            get {
                return ResourceManager.GetString("ReadLongReinfFromFileFilter", resourceCulture);
            }
        }
        
        public static string ReadLongReinfFromFileTitle {
            get {
                return ResourceManager.GetString("ReadLongReinfFromFileTitle", resourceCulture);
            }
        }
        
        public static string ReadReinfSectFileFilter {
            get {
                return ResourceManager.GetString("ReadReinfSectFileFilter", resourceCulture);
            }
        }
        
        public static string ReadReinfSectFileTitle {
            get {
                return ResourceManager.GetString("ReadReinfSectFileTitle", resourceCulture);
            }
        }
        
        public static string ReadStirrupFromFileFilter {
            get {
                return ResourceManager.GetString("ReadStirrupFromFileFilter", resourceCulture);
            }
        }
        
        public static string ReadStirrupFromFileTitle {
            get {
                return ResourceManager.GetString("ReadStirrupFromFileTitle", resourceCulture);
            }
        }
        
        public static string ReadTendonDuctFromFileFilter {
            get {
                return ResourceManager.GetString("ReadTendonDuctFromFileFilter", resourceCulture);
            }
        }
        
        public static string ReadTendonDuctFromFileTitle {
            get {
                return ResourceManager.GetString("ReadTendonDuctFromFileTitle", resourceCulture);
            }
        }
        
        public static string ReadTendonFromFileFilter {
            get {
                return ResourceManager.GetString("ReadTendonFromFileFilter", resourceCulture);
            }
        }
        
        public static string ReadTendonFromFileTitle {
            get {
                return ResourceManager.GetString("ReadTendonFromFileTitle", resourceCulture);
            }
        }
        
        public static string RebuildProjectDescriptionBeam {
            get {
                return ResourceManager.GetString("RebuildProjectDescriptionBeam", resourceCulture);
            }
        }
        
        public static string RebuildProjectDescriptionColumn {
            get {
                return ResourceManager.GetString("RebuildProjectDescriptionColumn", resourceCulture);
            }
        }
        
        public static string RecalcIntForcesExplBlock {
            get {
                return ResourceManager.GetString("RecalcIntForcesExplBlock", resourceCulture);
            }
        }
        
        public static string RectOnTrapezoidSheet {
            get {
                return ResourceManager.GetString("RectOnTrapezoidSheet", resourceCulture);
            }
        }
        
        public static string RectOnTrapezoidSheetNeg {
            get {
                return ResourceManager.GetString("RectOnTrapezoidSheetNeg", resourceCulture);
            }
        }
        
        public static string Redistribution {
            get {
                return ResourceManager.GetString("Redistribution", resourceCulture);
            }
        }
        
        public static string Reduction {
            get {
                return ResourceManager.GetString("Reduction", resourceCulture);
            }
        }
        
        public static string ReinfBar {
            get {
                return ResourceManager.GetString("ReinfBar", resourceCulture);
            }
        }
        
        public static string ReinforcedCrossSection {
            get {
                return ResourceManager.GetString("ReinforcedCrossSection", resourceCulture);
            }
        }
        
        public static string Reinforcement {
            get {
                return ResourceManager.GetString("Reinforcement", resourceCulture);
            }
        }
        
        public static string ReinforcementSteel {
            get {
                return ResourceManager.GetString("ReinforcementSteel", resourceCulture);
            }
        }
        
        public static string ReinforcementTemplate {
            get {
                return ResourceManager.GetString("ReinforcementTemplate", resourceCulture);
            }
        }
        
        public static string ReinfSection {
            get {
                return ResourceManager.GetString("ReinfSection", resourceCulture);
            }
        }
        
        public static string ReinfSectList {
            get {
                return ResourceManager.GetString("ReinfSectList", resourceCulture);
            }
        }
        
        public static string ReinfTemplateDiffShape {
            get {
                return ResourceManager.GetString("ReinfTemplateDiffShape", resourceCulture);
            }
        }
        
        public static string ReinfTemplateProblem {
            get {
                return ResourceManager.GetString("ReinfTemplateProblem", resourceCulture);
            }
        }
        
        public static string ReinfTemplateReinfYZ {
            get {
                return ResourceManager.GetString("ReinfTemplateReinfYZ", resourceCulture);
            }
        }
        
        public static string ReportDuration {
            get {
                return ResourceManager.GetString("ReportDuration", resourceCulture);
            }
        }
        
        public static string ReportGeneration {
            get {
                return ResourceManager.GetString("ReportGeneration", resourceCulture);
            }
        }
        
        public static string ResponseCheck {
            get {
                return ResourceManager.GetString("ResponseCheck", resourceCulture);
            }
        }
        
        public static string RestoreLayoutToolTip {
            get {
                return ResourceManager.GetString("RestoreLayoutToolTip", resourceCulture);
            }
        }
        
        public static string ResultCombination {
            get {
                return ResourceManager.GetString("ResultCombination", resourceCulture);
            }
        }
        
        public static string ResultExplanation {
            get {
                return ResourceManager.GetString("ResultExplanation", resourceCulture);
            }
        }
        
        public static string ResultingCurvatureDueShrinkage {
            get {
                return ResourceManager.GetString("ResultingCurvatureDueShrinkage", resourceCulture);
            }
        }
        
        public static string ResultingStiffnessesCurvaturesLongTerm {
            get {
                return ResourceManager.GetString("ResultingStiffnessesCurvaturesLongTerm", resourceCulture);
            }
        }
        
        public static string ResultingStiffnessesCurvaturesShortTerm {
            get {
                return ResourceManager.GetString("ResultingStiffnessesCurvaturesShortTerm", resourceCulture);
            }
        }
        
        public static string ResultStatus {
            get {
                return ResourceManager.GetString("ResultStatus", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string Rigid {
            get {
                return ResourceManager.GetString("Rigid", resourceCulture);
            }
        }
        
        public static string RoadBridges {
            get {
                return ResourceManager.GetString("RoadBridges", resourceCulture);
            }
        }
        
        public static string Rough {
            get {
                return ResourceManager.GetString("Rough", resourceCulture);
            }
        }
        
        public static string Satisfied {
            get {
                return ResourceManager.GetString("Satisfied", resourceCulture);
            }
        }
        
        public static string SaveConcreteSetup {
            get {
                return ResourceManager.GetString("SaveConcreteSetup", resourceCulture);
            }
        }
        
        public static string SaveData {
            get {
                return ResourceManager.GetString("SaveData", resourceCulture);
            }
        }
        
        public static string SaveFileAsDialogTitle {
            get {
                return ResourceManager.GetString("SaveFileAsDialogTitle", resourceCulture);
            }
        }
        
        public static string SaveFileDialogTitle {
            get {
                return ResourceManager.GetString("SaveFileDialogTitle", resourceCulture);
            }
        }
        
        public static string SaveNoNameProjectQuestion {
            get {
                return ResourceManager.GetString("SaveNoNameProjectQuestion", resourceCulture);
            }
        }
        
        public static string SaveProjectQuestion {
            get {
                return ResourceManager.GetString("SaveProjectQuestion", resourceCulture);
            }
        }
        
        public static string SaveReportSetup {
            get {
                return ResourceManager.GetString("SaveReportSetup", resourceCulture);
            }
        }
        
        public static string Secondary {
            get {
                return ResourceManager.GetString("Secondary", resourceCulture);
            }
        }
        
        public static string SecondaryImportance {
            get {
                return ResourceManager.GetString("SecondaryImportance", resourceCulture);
            }
        }
        
        public static string SecondaryLoadType {
            get {
                return ResourceManager.GetString("SecondaryLoadType", resourceCulture);
            }
        }
        
        public static string SecondCheckDir {
            get {
                return ResourceManager.GetString("SecondCheckDir", resourceCulture);
            }
        }
        
        public static string SecondOrderEffect {
            get {
                return ResourceManager.GetString("SecondOrderEffect", resourceCulture);
            }
        }
        
        public static string SecondOrderEffects {
            get {
                return ResourceManager.GetString("SecondOrderEffects", resourceCulture);
            }
        }
        
        public static string SecondVert {
            get {
                return ResourceManager.GetString("SecondVert", resourceCulture);
            }
        }
        
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        public static string SectionCheckCompositeTDAProtectNonc {
            get {
                return ResourceManager.GetString("SectionCheckCompositeTDAProtectNonc", resourceCulture);
            }
        }
        
        public static string SectionChecks {
            get {
                return ResourceManager.GetString("SectionChecks", resourceCulture);
            }
        }
        
        public static string SectionName {
            get {
                return ResourceManager.GetString("SectionName", resourceCulture);
            }
        }
        
        public static string SectionNumber {
            get {
                return ResourceManager.GetString("SectionNumber", resourceCulture);
            }
        }
        
        public static string Seismic {
            get {
                return ResourceManager.GetString("Seismic", resourceCulture);
            }
        }
        
        public static string SelectStirrupVertex {
            get {
                return ResourceManager.GetString("SelectStirrupVertex", resourceCulture);
            }
        }
        
        public static string SetupFilterAll {
            get {
                return ResourceManager.GetString("SetupFilterAll", resourceCulture);
            }
        }
        
        public static string SetupFilterBeam {
            get {
                return ResourceManager.GetString("SetupFilterBeam", resourceCulture);
            }
        }
        
        public static string SetupFilterBeamSlab {
            get {
                return ResourceManager.GetString("SetupFilterBeamSlab", resourceCulture);
            }
        }
        
        public static string SetupFilterCapacity {
            get {
                return ResourceManager.GetString("SetupFilterCapacity", resourceCulture);
            }
        }
        
        public static string SetupFilterColumn {
            get {
                return ResourceManager.GetString("SetupFilterColumn", resourceCulture);
            }
        }
        
        public static string SetupFilterCrackWidth {
            get {
                return ResourceManager.GetString("SetupFilterCrackWidth", resourceCulture);
            }
        }
        
        public static string SetupFilterDeflection {
            get {
                return ResourceManager.GetString("SetupFilterDeflection", resourceCulture);
            }
        }
        
        public static string SetupFilterDetailing {
            get {
                return ResourceManager.GetString("SetupFilterDetailing", resourceCulture);
            }
        }
        
        public static string SetupFilterFatigue {
            get {
                return ResourceManager.GetString("SetupFilterFatigue", resourceCulture);
            }
        }
        
        public static string SetupFilterResponse {
            get {
                return ResourceManager.GetString("SetupFilterResponse", resourceCulture);
            }
        }
        
        public static string SetupFilterShear {
            get {
                return ResourceManager.GetString("SetupFilterShear", resourceCulture);
            }
        }
        
        public static string SetupFilterStiffness {
            get {
                return ResourceManager.GetString("SetupFilterStiffness", resourceCulture);
            }
        }
        
        public static string SetupFilterStressLimitation {
            get {
                return ResourceManager.GetString("SetupFilterStressLimitation", resourceCulture);
            }
        }
        
        public static string SetupFilterTorsion {
            get {
                return ResourceManager.GetString("SetupFilterTorsion", resourceCulture);
            }
        }
        
        public static string SetupFilterTwoWaySlab {
            get {
                return ResourceManager.GetString("SetupFilterTwoWaySlab", resourceCulture);
            }
        }
        
        public static string ShapeCreatedSucces {
            get {
                return ResourceManager.GetString("ShapeCreatedSucces", resourceCulture);
            }
        }
        
        public static string ShapeGeneral {
            get {
                return ResourceManager.GetString("ShapeGeneral", resourceCulture);
            }
        }
        
        public static string ShapeI {
            get {
                return ResourceManager.GetString("ShapeI", resourceCulture);
            }
        }
        
        public static string ShapeL {
            get {
                return ResourceManager.GetString("ShapeL", resourceCulture);
            }
        }
        
        public static string ShapeO {
            get {
                return ResourceManager.GetString("ShapeO", resourceCulture);
            }
        }
        
        public static string ShapeOHollow {
            get {
                return ResourceManager.GetString("ShapeOHollow", resourceCulture);
            }
        }
        
        public static string ShapeOval {
            get {
                return ResourceManager.GetString("ShapeOval", resourceCulture);
            }
        }
        
        public static string ShapeRectangle {
            get {
                return ResourceManager.GetString("ShapeRectangle", resourceCulture);
            }
        }
        
        public static string ShapeRectHollow {
            get {
                return ResourceManager.GetString("ShapeRectHollow", resourceCulture);
            }
        }
        
        public static string ShapeS {
            get {
                return ResourceManager.GetString("ShapeS", resourceCulture);
            }
        }
        
        public static string ShapeT {
            get {
                return ResourceManager.GetString("ShapeT", resourceCulture);
            }
        }
        
        public static string ShapeTrapezoid {
            get {
                return ResourceManager.GetString("ShapeTrapezoid", resourceCulture);
            }
        }
        
        public static string ShapeTT {
            get {
                return ResourceManager.GetString("ShapeTT", resourceCulture);
            }
        }
        
        public static string ShapeU {
            get {
                return ResourceManager.GetString("ShapeU", resourceCulture);
            }
        }
        
        public static string ShapeZ {
            get {
                return ResourceManager.GetString("ShapeZ", resourceCulture);
            }
        }
        
        public static string ShearCheck {
            get {
                return ResourceManager.GetString("ShearCheck", resourceCulture);
            }
        }
        
        public static string ShearSigmacp2Explanation {
            get {
                return ResourceManager.GetString("ShearSigmacp2Explanation", resourceCulture);
            }
        }
        
        public static string ShellPlate {
            get {
                return ResourceManager.GetString("ShellPlate", resourceCulture);
            }
        }
        
        public static string ShellWall {
            get {
                return ResourceManager.GetString("ShellWall", resourceCulture);
            }
        }
        
        public static string ShiftOrigin {
            get {
                return ResourceManager.GetString("ShiftOrigin", resourceCulture);
            }
        }
        
        public static string ShiftOriginCss {
            get {
                return ResourceManager.GetString("ShiftOriginCss", resourceCulture);
            }
        }
        
        public static string ShiftOriginReinfSect {
            get {
                return ResourceManager.GetString("ShiftOriginReinfSect", resourceCulture);
            }
        }
        
        public static string Shortterm {
            get {
                return ResourceManager.GetString("Shortterm", resourceCulture);
            }
        }
        
        public static string ShrinkageCssCharA {
            get {
                return ResourceManager.GetString("ShrinkageCssCharA", resourceCulture);
            }
        }
        
        public static string ShrinkageCssCharacteristics {
            get {
                return ResourceManager.GetString("ShrinkageCssCharacteristics", resourceCulture);
            }
        }
        
        public static string SIAGraphBarsLarger {
            get {
                return ResourceManager.GetString("SIAGraphBarsLarger", resourceCulture);
            }
        }
        
        public static string SIAGraphBarsLesserOrEqual {
            get {
                return ResourceManager.GetString("SIAGraphBarsLesserOrEqual", resourceCulture);
            }
        }
        
        public static string SIAGraphHeaderRelaxation {
            get {
                return ResourceManager.GetString("SIAGraphHeaderRelaxation", resourceCulture);
            }
        }
        
        public static string SIAGraphStrandsWires {
            get {
                return ResourceManager.GetString("SIAGraphStrandsWires", resourceCulture);
            }
        }
        
        public static string SingleLayerType {
            get {
                return ResourceManager.GetString("SingleLayerType", resourceCulture);
            }
        }
        
        public static string SingleTendonAndDuctLayers {
            get {
                return ResourceManager.GetString("SingleTendonAndDuctLayers", resourceCulture);
            }
        }
        
        public static string SingleTendonDuctLayer {
            get {
                return ResourceManager.GetString("SingleTendonDuctLayer", resourceCulture);
            }
        }
        
        public static string SingleTendonLayer {
            get {
                return ResourceManager.GetString("SingleTendonLayer", resourceCulture);
            }
        }
        
        public static string SinusoidalCurvatureDistribution {
            get {
                return ResourceManager.GetString("SinusoidalCurvatureDistribution", resourceCulture);
            }
        }
        
        public static string SlabText {
            get {
                return ResourceManager.GetString("SlabText", resourceCulture);
            }
        }
        
        public static string SLS {
            get {
                return ResourceManager.GetString("SLS", resourceCulture);
            }
        }
        
        public static string SLSBrittleFailure {
            get {
                return ResourceManager.GetString("SLSBrittleFailure", resourceCulture);
            }
        }
        
        public static string SLSCheckStiffnesses {
            get {
                return ResourceManager.GetString("SLSCheckStiffnesses", resourceCulture);
            }
        }
        
        public static string SLSCrackWidth {
            get {
                return ResourceManager.GetString("SLSCrackWidth", resourceCulture);
            }
        }
        
        public static string SLSDeflection {
            get {
                return ResourceManager.GetString("SLSDeflection", resourceCulture);
            }
        }
        
        public static string SLSStressLimitation {
            get {
                return ResourceManager.GetString("SLSStressLimitation", resourceCulture);
            }
        }
        
        public static string SmallBusinnesNonConf {
            get {
                return ResourceManager.GetString("SmallBusinnesNonConf", resourceCulture);
            }
        }
        
        public static string Smooth {
            get {
                return ResourceManager.GetString("Smooth", resourceCulture);
            }
        }
        
        public static string Span {
            get {
                return ResourceManager.GetString("Span", resourceCulture);
            }
        }
        
        public static string Stage {
            get {
                return ResourceManager.GetString("Stage", resourceCulture);
            }
        }
        
        public static string StagedSectionText {
            get {
                return ResourceManager.GetString("StagedSectionText", resourceCulture);
            }
        }
        
        public static string StandardSectionText {
            get {
                return ResourceManager.GetString("StandardSectionText", resourceCulture);
            }
        }
        
        public static string StartBarSelection {
            get {
                return ResourceManager.GetString("StartBarSelection", resourceCulture);
            }
        }
        
        public static string StartBarSelectionTT {
            get {
                return ResourceManager.GetString("StartBarSelectionTT", resourceCulture);
            }
        }
        
        public static string StartDefinition {
            get {
                return ResourceManager.GetString("StartDefinition", resourceCulture);
            }
        }
        
        public static string StartDefinitionBars {
            get {
                return ResourceManager.GetString("StartDefinitionBars", resourceCulture);
            }
        }
        
        public static string StartDefinitionBarsTT {
            get {
                return ResourceManager.GetString("StartDefinitionBarsTT", resourceCulture);
            }
        }
        
        public static string StartDefinitionTT {
            get {
                return ResourceManager.GetString("StartDefinitionTT", resourceCulture);
            }
        }
        
        public static string StateApplicationError {
            get {
                return ResourceManager.GetString("StateApplicationError", resourceCulture);
            }
        }
        
        public static string StateCalculate {
            get {
                return ResourceManager.GetString("StateCalculate", resourceCulture);
            }
        }
        
        public static string StateCracked {
            get {
                return ResourceManager.GetString("StateCracked", resourceCulture);
            }
        }
        
        public static string StateLong {
            get {
                return ResourceManager.GetString("StateLong", resourceCulture);
            }
        }
        
        public static string StateShort {
            get {
                return ResourceManager.GetString("StateShort", resourceCulture);
            }
        }
        
        public static string StateUnCracked {
            get {
                return ResourceManager.GetString("StateUnCracked", resourceCulture);
            }
        }
        
        public static string Stationing {
            get {
                return ResourceManager.GetString("Stationing", resourceCulture);
            }
        }
        
        public static string StepBack {
            get {
                return ResourceManager.GetString("StepBack", resourceCulture);
            }
        }
        
        public static string StiffnessDistributionCoefficientLongTerm {
            get {
                return ResourceManager.GetString("StiffnessDistributionCoefficientLongTerm", resourceCulture);
            }
        }
        
        public static string StiffnessDistributionCoefficientShortTerm {
            get {
                return ResourceManager.GetString("StiffnessDistributionCoefficientShortTerm", resourceCulture);
            }
        }
        
        public static string StiffnessesCheck {
            get {
                return ResourceManager.GetString("StiffnessesCheck", resourceCulture);
            }
        }
        
        public static string StirrupAroundBarType {
            get {
                return ResourceManager.GetString("StirrupAroundBarType", resourceCulture);
            }
        }
        
        public static string StoredOnColumns {
            get {
                return ResourceManager.GetString("StoredOnColumns", resourceCulture);
            }
        }
        
        public static string StoredOnWalls {
            get {
                return ResourceManager.GetString("StoredOnWalls", resourceCulture);
            }
        }
        
        public static string StressAfterLongTermLosses {
            get {
                return ResourceManager.GetString("StressAfterLongTermLosses", resourceCulture);
            }
        }
        
        public static string StressAfterShortTermLosses {
            get {
                return ResourceManager.GetString("StressAfterShortTermLosses", resourceCulture);
            }
        }
        
        public static string StressCombination {
            get {
                return ResourceManager.GetString("StressCombination", resourceCulture);
            }
        }
        
        public static string StressDescription {
            get {
                return ResourceManager.GetString("StressDescription", resourceCulture);
            }
        }
        
        public static string StressDistribution {
            get {
                return ResourceManager.GetString("StressDistribution", resourceCulture);
            }
        }
        
        public static string StressExtremeExp {
            get {
                return ResourceManager.GetString("StressExtremeExp", resourceCulture);
            }
        }
        
        public static string StressLimitationCheck {
            get {
                return ResourceManager.GetString("StressLimitationCheck", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedConcrete {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedConcrete", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedConcreteLong {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedConcreteLong", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedConcreteShort {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedConcreteShort", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedReinforcement {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedReinforcement", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedReinforcementLong {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedReinforcementLong", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedReinforcementShort {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedReinforcementShort", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedTendons {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedTendons", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedTendonsLong {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedTendonsLong", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderDetailedTendonsShort {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderDetailedTendonsShort", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderSummary {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderSummary", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderSummaryLong {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderSummaryLong", resourceCulture);
            }
        }
        
        public static string StressLimitationEC2HeaderSummaryShort {
            get {
                return ResourceManager.GetString("StressLimitationEC2HeaderSummaryShort", resourceCulture);
            }
        }
        
        public static string StressMember {
            get {
                return ResourceManager.GetString("StressMember", resourceCulture);
            }
        }
        
        public static string StudentVersion {
            get {
                return ResourceManager.GetString("StudentVersion", resourceCulture);
            }
        }
        
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        public static string Table16Line {
            get {
                return ResourceManager.GetString("Table16Line", resourceCulture);
            }
        }
        
        public static string TableCrackWidthParameter {
            get {
                return ResourceManager.GetString("TableCrackWidthParameter", resourceCulture);
            }
        }
        
        public static string TableCreepCoefficient {
            get {
                return ResourceManager.GetString("TableCreepCoefficient", resourceCulture);
            }
        }
        
        public static string TableDetailedCheckOfConcrete {
            get {
                return ResourceManager.GetString("TableDetailedCheckOfConcrete", resourceCulture);
            }
        }
        
        public static string TableDetailedCheckOfReinforcement {
            get {
                return ResourceManager.GetString("TableDetailedCheckOfReinforcement", resourceCulture);
            }
        }
        
        public static string TableDIN_21 {
            get {
                return ResourceManager.GetString("TableDIN_21", resourceCulture);
            }
        }
        
        public static string TableNameShearInteractionAll {
            get {
                return ResourceManager.GetString("TableNameShearInteractionAll", resourceCulture);
            }
        }
        
        public static string TableNameShearInteractionLongitudinalReinforcement {
            get {
                return ResourceManager.GetString("TableNameShearInteractionLongitudinalReinforcement", resourceCulture);
            }
        }
        
        public static string TableNameShearInteractionShearReinforcement {
            get {
                return ResourceManager.GetString("TableNameShearInteractionShearReinforcement", resourceCulture);
            }
        }
        
        public static string TableShrinkageCoefficient {
            get {
                return ResourceManager.GetString("TableShrinkageCoefficient", resourceCulture);
            }
        }
        
        public static string Tendon {
            get {
                return ResourceManager.GetString("Tendon", resourceCulture);
            }
        }
        
        public static string TendonDuctMatMetal {
            get {
                return ResourceManager.GetString("TendonDuctMatMetal", resourceCulture);
            }
        }
        
        public static string TendonDuctMatPlastic {
            get {
                return ResourceManager.GetString("TendonDuctMatPlastic", resourceCulture);
            }
        }
        
        public static string Tensioned {
            get {
                return ResourceManager.GetString("Tensioned", resourceCulture);
            }
        }
        
        public static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        public static string ThreeSides {
            get {
                return ResourceManager.GetString("ThreeSides", resourceCulture);
            }
        }
        
        public static string TightnessClass0 {
            get {
                return ResourceManager.GetString("TightnessClass0", resourceCulture);
            }
        }
        
        public static string TightnessClass1 {
            get {
                return ResourceManager.GetString("TightnessClass1", resourceCulture);
            }
        }
        
        public static string TightnessClass2 {
            get {
                return ResourceManager.GetString("TightnessClass2", resourceCulture);
            }
        }
        
        public static string TightnessClass3 {
            get {
                return ResourceManager.GetString("TightnessClass3", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimeAxisSegment {
            get {
                return ResourceManager.GetString("TimeAxisSegment", resourceCulture);
            }
        }
        
        public static string TopFloor {
            get {
                return ResourceManager.GetString("TopFloor", resourceCulture);
            }
        }
        
        public static string TorsionCheck {
            get {
                return ResourceManager.GetString("TorsionCheck", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TotalResultCombination {
            get {
                return ResourceManager.GetString("TotalResultCombination", resourceCulture);
            }
        }
        
        public static string TotalStrainDueShrinkage {
            get {
                return ResourceManager.GetString("TotalStrainDueShrinkage", resourceCulture);
            }
        }
        
        public static string TrafficCategory0 {
            get {
                return ResourceManager.GetString("TrafficCategory0", resourceCulture);
            }
        }
        
        public static string TrafficCategory1 {
            get {
                return ResourceManager.GetString("TrafficCategory1", resourceCulture);
            }
        }
        
        public static string TrafficCategory2 {
            get {
                return ResourceManager.GetString("TrafficCategory2", resourceCulture);
            }
        }
        
        public static string TrafficCategory3 {
            get {
                return ResourceManager.GetString("TrafficCategory3", resourceCulture);
            }
        }
        
        public static string Transverse {
            get {
                return ResourceManager.GetString("Transverse", resourceCulture);
            }
        }
        
        public static string TriangularDistributionMoment {
            get {
                return ResourceManager.GetString("TriangularDistributionMoment", resourceCulture);
            }
        }
        
        public static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        public static string TwoSides {
            get {
                return ResourceManager.GetString("TwoSides", resourceCulture);
            }
        }
        
        public static string TwoWaySlab {
            get {
                return ResourceManager.GetString("TwoWaySlab", resourceCulture);
            }
        }
        
        public static string TwoWaySlabType {
            get {
                return ResourceManager.GetString("TwoWaySlabType", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string TypeCalcMaxCurvatureForm77 {
            get {
                return ResourceManager.GetString("TypeCalcMaxCurvatureForm77", resourceCulture);
            }
        }
        
        public static string TypeCalcMaxCurvatureForm78 {
            get {
                return ResourceManager.GetString("TypeCalcMaxCurvatureForm78", resourceCulture);
            }
        }
        
        public static string TypeIntDiagramExplanationNMuMu {
            get {
                return ResourceManager.GetString("TypeIntDiagramExplanationNMuMu", resourceCulture);
            }
        }
        
        public static string TypeIntDiagramExplanationNuMM {
            get {
                return ResourceManager.GetString("TypeIntDiagramExplanationNuMM", resourceCulture);
            }
        }
        
        public static string TypeIntDiagramExplanationNuMuMu {
            get {
                return ResourceManager.GetString("TypeIntDiagramExplanationNuMuMu", resourceCulture);
            }
        }
        
        public static string TypeIntDiagramNMuMu {
            get {
                return ResourceManager.GetString("TypeIntDiagramNMuMu", resourceCulture);
            }
        }
        
        public static string TypeIntDiagramNuMM {
            get {
                return ResourceManager.GetString("TypeIntDiagramNuMM", resourceCulture);
            }
        }
        
        public static string TypeIntDiagramNuMuMu {
            get {
                return ResourceManager.GetString("TypeIntDiagramNuMuMu", resourceCulture);
            }
        }
        
        public static string TypeOfcFormulaBemessungsbeispiele {
            get {
                return ResourceManager.GetString("TypeOfcFormulaBemessungsbeispiele", resourceCulture);
            }
        }
        
        public static string TypeOfcGeneral {
            get {
                return ResourceManager.GetString("TypeOfcGeneral", resourceCulture);
            }
        }
        
        public static string TypeOfcRectangularMoment {
            get {
                return ResourceManager.GetString("TypeOfcRectangularMoment", resourceCulture);
            }
        }
        
        public static string TypeOfcTriangularMoment {
            get {
                return ResourceManager.GetString("TypeOfcTriangularMoment", resourceCulture);
            }
        }
        
        public static string TypeOfcUnifomLoadCantilever {
            get {
                return ResourceManager.GetString("TypeOfcUnifomLoadCantilever", resourceCulture);
            }
        }
        
        public static string TypeOfcUniformLoadFixedSupport {
            get {
                return ResourceManager.GetString("TypeOfcUniformLoadFixedSupport", resourceCulture);
            }
        }
        
        public static string TypeOfcUniformLoadSimpleColumn {
            get {
                return ResourceManager.GetString("TypeOfcUniformLoadSimpleColumn", resourceCulture);
            }
        }
        
        public static string ULS {
            get {
                return ResourceManager.GetString("ULS", resourceCulture);
            }
        }
        
        public static string ULSCheckCapacity {
            get {
                return ResourceManager.GetString("ULSCheckCapacity", resourceCulture);
            }
        }
        
        public static string ULSCheckDetailing {
            get {
                return ResourceManager.GetString("ULSCheckDetailing", resourceCulture);
            }
        }
        
        public static string ULSCheckIntegration {
            get {
                return ResourceManager.GetString("ULSCheckIntegration", resourceCulture);
            }
        }
        
        public static string ULSCheckResponse {
            get {
                return ResourceManager.GetString("ULSCheckResponse", resourceCulture);
            }
        }
        
        public static string ULSCheckShear {
            get {
                return ResourceManager.GetString("ULSCheckShear", resourceCulture);
            }
        }
        
        public static string ULSCheckTorsion {
            get {
                return ResourceManager.GetString("ULSCheckTorsion", resourceCulture);
            }
        }
        
        public static string ULSLateralShear {
            get {
                return ResourceManager.GetString("ULSLateralShear", resourceCulture);
            }
        }
        
        public static string Uncracked {
            get {
                return ResourceManager.GetString("Uncracked", resourceCulture);
            }
        }
        
        public static string UniaxialBending {
            get {
                return ResourceManager.GetString("UniaxialBending", resourceCulture);
            }
        }
        
        public static string UniformLayerType {
            get {
                return ResourceManager.GetString("UniformLayerType", resourceCulture);
            }
        }
        
        public static string UniformTendonAndDuctLayers {
            get {
                return ResourceManager.GetString("UniformTendonAndDuctLayers", resourceCulture);
            }
        }
        
        public static string UniformTendonDuctLayer {
            get {
                return ResourceManager.GetString("UniformTendonDuctLayer", resourceCulture);
            }
        }
        
        public static string UniformTendonLayer {
            get {
                return ResourceManager.GetString("UniformTendonLayer", resourceCulture);
            }
        }
        
        public static string Upper {
            get {
                return ResourceManager.GetString("Upper", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string UserDefined {
            get {
                return ResourceManager.GetString("UserDefined", resourceCulture);
            }
        }
        
        public static string UserDirection {
            get {
                return ResourceManager.GetString("UserDirection", resourceCulture);
            }
        }
        
        public static string UserInput {
            get {
                return ResourceManager.GetString("UserInput", resourceCulture);
            }
        }
        
        public static string UserSetupNoAvailbleChangeCode {
            get {
                return ResourceManager.GetString("UserSetupNoAvailbleChangeCode", resourceCulture);
            }
        }
        
        public static string UserSetupProtectionError {
            get {
                return ResourceManager.GetString("UserSetupProtectionError", resourceCulture);
            }
        }
        
        public static string UserThetaName {
            get {
                return ResourceManager.GetString("UserThetaName", resourceCulture);
            }
        }
        
        public static string UserThetaTooltip {
            get {
                return ResourceManager.GetString("UserThetaTooltip", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueGammaCSFat {
            get {
                return ResourceManager.GetString("ValueGammaCSFat", resourceCulture);
            }
        }
        
        public static string Variable_Ad {
            get {
                return ResourceManager.GetString("Variable_Ad", resourceCulture);
            }
        }
        
        public static string Variable_Aed {
            get {
                return ResourceManager.GetString("Variable_Aed", resourceCulture);
            }
        }
        
        public static string Variable_Qk1 {
            get {
                return ResourceManager.GetString("Variable_Qk1", resourceCulture);
            }
        }
        
        public static string Variable_Sum_Qki {
            get {
                return ResourceManager.GetString("Variable_Sum_Qki", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string Vertex {
            get {
                return ResourceManager.GetString("Vertex", resourceCulture);
            }
        }
        
        public static string Vertical {
            get {
                return ResourceManager.GetString("Vertical", resourceCulture);
            }
        }
        
        public static string VerySmooth {
            get {
                return ResourceManager.GetString("VerySmooth", resourceCulture);
            }
        }
        
        public static string Wall {
            get {
                return ResourceManager.GetString("Wall", resourceCulture);
            }
        }
        
        public static string WithoutReduction {
            get {
                return ResourceManager.GetString("WithoutReduction", resourceCulture);
            }
        }
        
        public static string WithReduction {
            get {
                return ResourceManager.GetString("WithReduction", resourceCulture);
            }
        }
        
        public static string WriteReinfSectionToFileFilter {
            get {
                return ResourceManager.GetString("WriteReinfSectionToFileFilter", resourceCulture);
            }
        }
        
        public static string WriteReinfSectionToFileTitle {
            get {
                return ResourceManager.GetString("WriteReinfSectionToFileTitle", resourceCulture);
            }
        }
        
        public static string WrongDataSerialization {
            get {
                return ResourceManager.GetString("WrongDataSerialization", resourceCulture);
            }
        }
        
        public static string X0 {
            get {
                return ResourceManager.GetString("X0", resourceCulture);
            }
        }
        
        public static string XA1 {
            get {
                return ResourceManager.GetString("XA1", resourceCulture);
            }
        }
        
        public static string XA2 {
            get {
                return ResourceManager.GetString("XA2", resourceCulture);
            }
        }
        
        public static string XA3 {
            get {
                return ResourceManager.GetString("XA3", resourceCulture);
            }
        }
        
        public static string XC1 {
            get {
                return ResourceManager.GetString("XC1", resourceCulture);
            }
        }
        
        public static string XC2 {
            get {
                return ResourceManager.GetString("XC2", resourceCulture);
            }
        }
        
        public static string XC3 {
            get {
                return ResourceManager.GetString("XC3", resourceCulture);
            }
        }
        
        public static string XC4 {
            get {
                return ResourceManager.GetString("XC4", resourceCulture);
            }
        }
        
        public static string XD1 {
            get {
                return ResourceManager.GetString("XD1", resourceCulture);
            }
        }
        
        public static string XD2 {
            get {
                return ResourceManager.GetString("XD2", resourceCulture);
            }
        }
        
        public static string XD2a {
            get {
                return ResourceManager.GetString("XD2a", resourceCulture);
            }
        }
        
        public static string XD2b {
            get {
                return ResourceManager.GetString("XD2b", resourceCulture);
            }
        }
        
        public static string XD3 {
            get {
                return ResourceManager.GetString("XD3", resourceCulture);
            }
        }
        
        public static string XF1 {
            get {
                return ResourceManager.GetString("XF1", resourceCulture);
            }
        }
        
        public static string XF2 {
            get {
                return ResourceManager.GetString("XF2", resourceCulture);
            }
        }
        
        public static string XF3 {
            get {
                return ResourceManager.GetString("XF3", resourceCulture);
            }
        }
        
        public static string XF4 {
            get {
                return ResourceManager.GetString("XF4", resourceCulture);
            }
        }
        
        public static string XmlFilter {
            get {
                return ResourceManager.GetString("XmlFilter", resourceCulture);
            }
        }
        
        public static string XmlLoaderFilter {
            get {
                return ResourceManager.GetString("XmlLoaderFilter", resourceCulture);
            }
        }
        
        public static string XmlStatus {
            get {
                return ResourceManager.GetString("XmlStatus", resourceCulture);
            }
        }
        
        public static string XS1 {
            get {
                return ResourceManager.GetString("XS1", resourceCulture);
            }
        }
        
        public static string XS2 {
            get {
                return ResourceManager.GetString("XS2", resourceCulture);
            }
        }
        
        public static string XS3 {
            get {
                return ResourceManager.GetString("XS3", resourceCulture);
            }
        }
        
        public static string xu {
            get {
                return ResourceManager.GetString("xu", resourceCulture);
            }
        }
        
        public static string xu_lim {
            get {
                return ResourceManager.GetString("xu_lim", resourceCulture);
            }
        }
        
        public static string Years100 {
            get {
                return ResourceManager.GetString("Years100", resourceCulture);
            }
        }
        
        public static string Years50 {
            get {
                return ResourceManager.GetString("Years50", resourceCulture);
            }
        }
        
        public static string Years70 {
            get {
                return ResourceManager.GetString("Years70", resourceCulture);
            }
        }
        
        public static string Years75 {
            get {
                return ResourceManager.GetString("Years75", resourceCulture);
            }
        }
        
        public static string Years80 {
            get {
                return ResourceManager.GetString("Years80", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string Bars {
            get {
                return ResourceManager.GetString("Bars", resourceCulture);
            }
        }
        
        public static string IdenticalProperties {
            get {
                return ResourceManager.GetString("IdenticalProperties", resourceCulture);
            }
        }
        
        public static string LayerDetails {
            get {
                return ResourceManager.GetString("LayerDetails", resourceCulture);
            }
        }
        
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        public static string New_Member {
            get {
                return ResourceManager.GetString("New_Member", resourceCulture);
            }
        }
        
        public static string New_RSection {
            get {
                return ResourceManager.GetString("New_RSection", resourceCulture);
            }
        }
        
        public static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }
        
        public static string ReinfBarsInCorners {
            get {
                return ResourceManager.GetString("ReinfBarsInCorners", resourceCulture);
            }
        }
        
        public static string ReinfBarsNoCornersDist {
            get {
                return ResourceManager.GetString("ReinfBarsNoCornersDist", resourceCulture);
            }
        }
        
        public static string ReinfBarsNoCornersNearBeg {
            get {
                return ResourceManager.GetString("ReinfBarsNoCornersNearBeg", resourceCulture);
            }
        }
        
        public static string ReinfLayerOnEdge {
            get {
                return ResourceManager.GetString("ReinfLayerOnEdge", resourceCulture);
            }
        }
        
        public static string ReinfLayerOnSlabEdge {
            get {
                return ResourceManager.GetString("ReinfLayerOnSlabEdge", resourceCulture);
            }
        }
        
        public static string ReinfLayerOnTrapezoidSheet {
            get {
                return ResourceManager.GetString("ReinfLayerOnTrapezoidSheet", resourceCulture);
            }
        }
        
        public static string Reinforced_Section {
            get {
                return ResourceManager.GetString("Reinforced_Section", resourceCulture);
            }
        }
        
        public static string ReinforcementBars {
            get {
                return ResourceManager.GetString("ReinforcementBars", resourceCulture);
            }
        }
        
        public static string ReinforcementLayers {
            get {
                return ResourceManager.GetString("ReinforcementLayers", resourceCulture);
            }
        }
        
        public static string ReinforcementLayersNonUniform {
            get {
                return ResourceManager.GetString("ReinforcementLayersNonUniform", resourceCulture);
            }
        }
        
        public static string ReportIssueToolTip {
            get {
                return ResourceManager.GetString("ReportIssueToolTip", resourceCulture);
            }
        }
    }
}
