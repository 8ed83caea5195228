namespace ConModeler.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Its .resx is not in the tree: each name comes back as its own key (KeyResourceManager).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("ConModeler.Properties.Resource", typeof(Resource).Assembly);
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
        
        public static string AnalysisCheckType_MaxCapacityTT0 {
            get {
                return ResourceManager.GetString("AnalysisCheckType_MaxCapacityTT0", resourceCulture);
            }
        }
        
        public static string AnalysisCheckType_MaxCapacityTT1 {
            get {
                return ResourceManager.GetString("AnalysisCheckType_MaxCapacityTT1", resourceCulture);
            }
        }
        
        public static string AnalysisCheckType_StiffnessTT0 {
            get {
                return ResourceManager.GetString("AnalysisCheckType_StiffnessTT0", resourceCulture);
            }
        }
        
        public static string AnalysisCheckType_StiffnessTT1 {
            get {
                return ResourceManager.GetString("AnalysisCheckType_StiffnessTT1", resourceCulture);
            }
        }
        
        public static string AnalysisCheckType_StressTT {
            get {
                return ResourceManager.GetString("AnalysisCheckType_StressTT", resourceCulture);
            }
        }
        
        public static string AnalysisCheckType_TotalCapacityTT0 {
            get {
                return ResourceManager.GetString("AnalysisCheckType_TotalCapacityTT0", resourceCulture);
            }
        }
        
        public static string AnalysisCheckType_TotalCapacityTT1 {
            get {
                return ResourceManager.GetString("AnalysisCheckType_TotalCapacityTT1", resourceCulture);
            }
        }
        
        public static string AnalysisFatigue {
            get {
                return ResourceManager.GetString("AnalysisFatigue", resourceCulture);
            }
        }
        
        public static string AnalysisFatigueTT {
            get {
                return ResourceManager.GetString("AnalysisFatigueTT", resourceCulture);
            }
        }
        
        public static string AnalysisStressStrain {
            get {
                return ResourceManager.GetString("AnalysisStressStrain", resourceCulture);
            }
        }
        
        public static string ApplyPlasticWeldElements {
            get {
                return ResourceManager.GetString("ApplyPlasticWeldElements", resourceCulture);
            }
        }
        
        public static string BaIsUsed {
            get {
                return ResourceManager.GetString("BaIsUsed", resourceCulture);
            }
        }
        
        public static string BaTitle {
            get {
                return ResourceManager.GetString("BaTitle", resourceCulture);
            }
        }
        
        public static string BackStage_WarningDelete_Message {
            get {
                return ResourceManager.GetString("BackStage_WarningDelete_Message", resourceCulture);
            }
        }
        
        public static string BackStage_WarningDelete_Title {
            get {
                return ResourceManager.GetString("BackStage_WarningDelete_Title", resourceCulture);
            }
        }
        
        public static string BearingASD {
            get {
                return ResourceManager.GetString("BearingASD", resourceCulture);
            }
        }
        
        public static string BearingLRFD {
            get {
                return ResourceManager.GetString("BearingLRFD", resourceCulture);
            }
        }
        
        public static string BoltAssemblies {
            get {
                return ResourceManager.GetString("BoltAssemblies", resourceCulture);
            }
        }
        
        public static string CheckAllWeldsCurrent {
            get {
                return ResourceManager.GetString("CheckAllWeldsCurrent", resourceCulture);
            }
        }
        
        public static string CheckAllWeldsExtrem {
            get {
                return ResourceManager.GetString("CheckAllWeldsExtrem", resourceCulture);
            }
        }
        
        public static string CheckMissWelds {
            get {
                return ResourceManager.GetString("CheckMissWelds", resourceCulture);
            }
        }
        
        public static string Cmd_AddedMember {
            get {
                return ResourceManager.GetString("Cmd_AddedMember", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlt {
            get {
                return ResourceManager.GetString("Cmd_BasePlt", resourceCulture);
            }
        }
        
        public static string Cmd_BeamSegmentStub {
            get {
                return ResourceManager.GetString("Cmd_BeamSegmentStub", resourceCulture);
            }
        }
        
        public static string Cmd_Cleat {
            get {
                return ResourceManager.GetString("Cmd_Cleat", resourceCulture);
            }
        }
        
        public static string Cmd_ConnectorGrid {
            get {
                return ResourceManager.GetString("Cmd_ConnectorGrid", resourceCulture);
            }
        }
        
        public static string Cmd_CutBeam {
            get {
                return ResourceManager.GetString("Cmd_CutBeam", resourceCulture);
            }
        }
        
        public static string Cmd_CutPlate {
            get {
                return ResourceManager.GetString("Cmd_CutPlate", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlate {
            get {
                return ResourceManager.GetString("Cmd_EndPlate", resourceCulture);
            }
        }
        
        public static string Cmd_FinPlate {
            get {
                return ResourceManager.GetString("Cmd_FinPlate", resourceCulture);
            }
        }
        
        public static string Cmd_GeneralPlate {
            get {
                return ResourceManager.GetString("Cmd_GeneralPlate", resourceCulture);
            }
        }
        
        public static string Cmd_GeneralWeldCaption {
            get {
                return ResourceManager.GetString("Cmd_GeneralWeldCaption", resourceCulture);
            }
        }
        
        public static string Cmd_Gusset {
            get {
                return ResourceManager.GetString("Cmd_Gusset", resourceCulture);
            }
        }
        
        public static string Cmd_LineSupport {
            get {
                return ResourceManager.GetString("Cmd_LineSupport", resourceCulture);
            }
        }
        
        public static string Cmd_Opening {
            get {
                return ResourceManager.GetString("Cmd_Opening", resourceCulture);
            }
        }
        
        public static string Cmd_Plate2Plate {
            get {
                return ResourceManager.GetString("Cmd_Plate2Plate", resourceCulture);
            }
        }
        
        public static string Cmd_Rib {
            get {
                return ResourceManager.GetString("Cmd_Rib", resourceCulture);
            }
        }
        
        public static string Cmd_ShiftedEndPlate {
            get {
                return ResourceManager.GetString("Cmd_ShiftedEndPlate", resourceCulture);
            }
        }
        
        public static string Cmd_Solid {
            get {
                return ResourceManager.GetString("Cmd_Solid", resourceCulture);
            }
        }
        
        public static string Cmd_Splice {
            get {
                return ResourceManager.GetString("Cmd_Splice", resourceCulture);
            }
        }
        
        public static string Cmd_Stiffener {
            get {
                return ResourceManager.GetString("Cmd_Stiffener", resourceCulture);
            }
        }
        
        public static string Cmd_TimberConnectiongPlate {
            get {
                return ResourceManager.GetString("Cmd_TimberConnectiongPlate", resourceCulture);
            }
        }
        
        public static string Cmd_TimberGussetPlate {
            get {
                return ResourceManager.GetString("Cmd_TimberGussetPlate", resourceCulture);
            }
        }
        
        public static string Cmd_TonguePlate {
            get {
                return ResourceManager.GetString("Cmd_TonguePlate", resourceCulture);
            }
        }
        
        public static string Cmd_Widener {
            get {
                return ResourceManager.GetString("Cmd_Widener", resourceCulture);
            }
        }
        
        public static string Cmd_WorkPlane {
            get {
                return ResourceManager.GetString("Cmd_WorkPlane", resourceCulture);
            }
        }
        
        public static string ConTemplateFileFromat {
            get {
                return ResourceManager.GetString("ConTemplateFileFromat", resourceCulture);
            }
        }
        
        public static string CreateClippingBox {
            get {
                return ResourceManager.GetString("CreateClippingBox", resourceCulture);
            }
        }
        
        public static string CreateConnection {
            get {
                return ResourceManager.GetString("CreateConnection", resourceCulture);
            }
        }
        
        public static string CreateProject {
            get {
                return ResourceManager.GetString("CreateProject", resourceCulture);
            }
        }
        
        public static string CreatingConnectionMsg {
            get {
                return ResourceManager.GetString("CreatingConnectionMsg", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DeleteClippingBox {
            get {
                return ResourceManager.GetString("DeleteClippingBox", resourceCulture);
            }
        }
        
        public static string DiffTopology {
            get {
                return ResourceManager.GetString("DiffTopology", resourceCulture);
            }
        }
        
        public static string Drawing {
            get {
                return ResourceManager.GetString("Drawing", resourceCulture);
            }
        }
        
        public static string Editor {
            get {
                return ResourceManager.GetString("Editor", resourceCulture);
            }
        }
        
        public static string EmptyConnection {
            get {
                return ResourceManager.GetString("EmptyConnection", resourceCulture);
            }
        }
        
        public static string ErrMsg_CanNotApplySelectedDesignItem {
            get {
                return ResourceManager.GetString("ErrMsg_CanNotApplySelectedDesignItem", resourceCulture);
            }
        }
        
        public static string ErrMsg_CanNotApplyTemplate {
            get {
                return ResourceManager.GetString("ErrMsg_CanNotApplyTemplate", resourceCulture);
            }
        }
        
        public static string ErrMsg_PltEditNoPlate {
            get {
                return ResourceManager.GetString("ErrMsg_PltEditNoPlate", resourceCulture);
            }
        }
        
        public static string Err_ExistingNameMsg {
            get {
                return ResourceManager.GetString("Err_ExistingNameMsg", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorSave {
            get {
                return ResourceManager.GetString("ErrorSave", resourceCulture);
            }
        }
        
        public static string ExportToCSVFilter {
            get {
                return ResourceManager.GetString("ExportToCSVFilter", resourceCulture);
            }
        }
        
        public static string ExportToCSVTitle {
            get {
                return ResourceManager.GetString("ExportToCSVTitle", resourceCulture);
            }
        }
        
        public static string ExportToDxf {
            get {
                return ResourceManager.GetString("ExportToDxf", resourceCulture);
            }
        }
        
        public static string ExportToDxfTT {
            get {
                return ResourceManager.GetString("ExportToDxfTT", resourceCulture);
            }
        }
        
        public static string ForceResultant {
            get {
                return ResourceManager.GetString("ForceResultant", resourceCulture);
            }
        }
        
        public static string HollowSectionLabel {
            get {
                return ResourceManager.GetString("HollowSectionLabel", resourceCulture);
            }
        }
        
        public static string ImportLoadEffects {
            get {
                return ResourceManager.GetString("ImportLoadEffects", resourceCulture);
            }
        }
        
        public static string ImportLoadFromFile {
            get {
                return ResourceManager.GetString("ImportLoadFromFile", resourceCulture);
            }
        }
        
        public static string LicErrProjectNotOpen_chn {
            get {
                return ResourceManager.GetString("LicErrProjectNotOpen_chn", resourceCulture);
            }
        }
        
        public static string LicErrProjectNotOpen_ind {
            get {
                return ResourceManager.GetString("LicErrProjectNotOpen_ind", resourceCulture);
            }
        }
        
        public static string MaterialIsUsed {
            get {
                return ResourceManager.GetString("MaterialIsUsed", resourceCulture);
            }
        }
        
        public static string Materials {
            get {
                return ResourceManager.GetString("Materials", resourceCulture);
            }
        }
        
        public static string MaxForceElement {
            get {
                return ResourceManager.GetString("MaxForceElement", resourceCulture);
            }
        }
        
        public static string Member {
            get {
                return ResourceManager.GetString("Member", resourceCulture);
            }
        }
        
        public static string Menu_Anchor {
            get {
                return ResourceManager.GetString("Menu_Anchor", resourceCulture);
            }
        }
        
        public static string Menu_Clean {
            get {
                return ResourceManager.GetString("Menu_Clean", resourceCulture);
            }
        }
        
        public static string Menu_ConnectTo {
            get {
                return ResourceManager.GetString("Menu_ConnectTo", resourceCulture);
            }
        }
        
        public static string Menu_Modify {
            get {
                return ResourceManager.GetString("Menu_Modify", resourceCulture);
            }
        }
        
        public static string Menu_ViewHome {
            get {
                return ResourceManager.GetString("Menu_ViewHome", resourceCulture);
            }
        }
        
        public static string Menu_ViewX {
            get {
                return ResourceManager.GetString("Menu_ViewX", resourceCulture);
            }
        }
        
        public static string Menu_ViewY {
            get {
                return ResourceManager.GetString("Menu_ViewY", resourceCulture);
            }
        }
        
        public static string Menu_ViewZ {
            get {
                return ResourceManager.GetString("Menu_ViewZ", resourceCulture);
            }
        }
        
        public static string Missing {
            get {
                return ResourceManager.GetString("Missing", resourceCulture);
            }
        }
        
        public static string MnASD {
            get {
                return ResourceManager.GetString("MnASD", resourceCulture);
            }
        }
        
        public static string MnLRFD {
            get {
                return ResourceManager.GetString("MnLRFD", resourceCulture);
            }
        }
        
        public static string MoreColor {
            get {
                return ResourceManager.GetString("MoreColor", resourceCulture);
            }
        }
        
        public static string MustBePositive {
            get {
                return ResourceManager.GetString("MustBePositive", resourceCulture);
            }
        }
        
        public static string NoMissWeldFound {
            get {
                return ResourceManager.GetString("NoMissWeldFound", resourceCulture);
            }
        }
        
        public static string NonlinearAnalysis {
            get {
                return ResourceManager.GetString("NonlinearAnalysis", resourceCulture);
            }
        }
        
        public static string OperationFailed {
            get {
                return ResourceManager.GetString("OperationFailed", resourceCulture);
            }
        }
        
        public static string OverstrengthFactorASD {
            get {
                return ResourceManager.GetString("OverstrengthFactorASD", resourceCulture);
            }
        }
        
        public static string OverstrengthFactorLRFD {
            get {
                return ResourceManager.GetString("OverstrengthFactorLRFD", resourceCulture);
            }
        }
        
        public static string Palette_Background_bottom {
            get {
                return ResourceManager.GetString("Palette_Background_bottom", resourceCulture);
            }
        }
        
        public static string Palette_Background_top {
            get {
                return ResourceManager.GetString("Palette_Background_top", resourceCulture);
            }
        }
        
        public static string Palette_Bolts {
            get {
                return ResourceManager.GetString("Palette_Bolts", resourceCulture);
            }
        }
        
        public static string Palette_Concrete {
            get {
                return ResourceManager.GetString("Palette_Concrete", resourceCulture);
            }
        }
        
        public static string Palette_Current {
            get {
                return ResourceManager.GetString("Palette_Current", resourceCulture);
            }
        }
        
        public static string Palette_LeaderLine {
            get {
                return ResourceManager.GetString("Palette_LeaderLine", resourceCulture);
            }
        }
        
        public static string Palette_Load {
            get {
                return ResourceManager.GetString("Palette_Load", resourceCulture);
            }
        }
        
        public static string Palette_Members {
            get {
                return ResourceManager.GetString("Palette_Members", resourceCulture);
            }
        }
        
        public static string Palette_Plates {
            get {
                return ResourceManager.GetString("Palette_Plates", resourceCulture);
            }
        }
        
        public static string Palette_Reinforcement {
            get {
                return ResourceManager.GetString("Palette_Reinforcement", resourceCulture);
            }
        }
        
        public static string Palette_Support {
            get {
                return ResourceManager.GetString("Palette_Support", resourceCulture);
            }
        }
        
        public static string Palette_Timber {
            get {
                return ResourceManager.GetString("Palette_Timber", resourceCulture);
            }
        }
        
        public static string Palette_Welds {
            get {
                return ResourceManager.GetString("Palette_Welds", resourceCulture);
            }
        }
        
        public static string Paragraph {
            get {
                return ResourceManager.GetString("Paragraph", resourceCulture);
            }
        }
        
        public static string PartType_EndPlate {
            get {
                return ResourceManager.GetString("PartType_EndPlate", resourceCulture);
            }
        }
        
        public static string PartType_EndPlateOnFlanges {
            get {
                return ResourceManager.GetString("PartType_EndPlateOnFlanges", resourceCulture);
            }
        }
        
        public static string PartType_Fin {
            get {
                return ResourceManager.GetString("PartType_Fin", resourceCulture);
            }
        }
        
        public static string PartType_Flange {
            get {
                return ResourceManager.GetString("PartType_Flange", resourceCulture);
            }
        }
        
        public static string PartType_Gusset {
            get {
                return ResourceManager.GetString("PartType_Gusset", resourceCulture);
            }
        }
        
        public static string PartType_InsertedPlate {
            get {
                return ResourceManager.GetString("PartType_InsertedPlate", resourceCulture);
            }
        }
        
        public static string PartType_Lid {
            get {
                return ResourceManager.GetString("PartType_Lid", resourceCulture);
            }
        }
        
        public static string PartType_Stiffener {
            get {
                return ResourceManager.GetString("PartType_Stiffener", resourceCulture);
            }
        }
        
        public static string PartType_Tongue {
            get {
                return ResourceManager.GetString("PartType_Tongue", resourceCulture);
            }
        }
        
        public static string PartType_Widener {
            get {
                return ResourceManager.GetString("PartType_Widener", resourceCulture);
            }
        }
        
        public static string PgConnHeader {
            get {
                return ResourceManager.GetString("PgConnHeader", resourceCulture);
            }
        }
        
        public static string PgConnTask1 {
            get {
                return ResourceManager.GetString("PgConnTask1", resourceCulture);
            }
        }
        
        public static string PgConnTask1TT {
            get {
                return ResourceManager.GetString("PgConnTask1TT", resourceCulture);
            }
        }
        
        public static string PgConnTask2 {
            get {
                return ResourceManager.GetString("PgConnTask2", resourceCulture);
            }
        }
        
        public static string PgConnTask2TT {
            get {
                return ResourceManager.GetString("PgConnTask2TT", resourceCulture);
            }
        }
        
        public static string PgConnTask3 {
            get {
                return ResourceManager.GetString("PgConnTask3", resourceCulture);
            }
        }
        
        public static string PgConnTask3TT {
            get {
                return ResourceManager.GetString("PgConnTask3TT", resourceCulture);
            }
        }
        
        public static string PgConnTask4 {
            get {
                return ResourceManager.GetString("PgConnTask4", resourceCulture);
            }
        }
        
        public static string PgConnTask4TT {
            get {
                return ResourceManager.GetString("PgConnTask4TT", resourceCulture);
            }
        }
        
        public static string PgCssTask1 {
            get {
                return ResourceManager.GetString("PgCssTask1", resourceCulture);
            }
        }
        
        public static string PgCssTask2 {
            get {
                return ResourceManager.GetString("PgCssTask2", resourceCulture);
            }
        }
        
        public static string PgCssTask3 {
            get {
                return ResourceManager.GetString("PgCssTask3", resourceCulture);
            }
        }
        
        public static string PgParameters {
            get {
                return ResourceManager.GetString("PgParameters", resourceCulture);
            }
        }
        
        public static string PgParametersTT {
            get {
                return ResourceManager.GetString("PgParametersTT", resourceCulture);
            }
        }
        
        public static string PlateEditor {
            get {
                return ResourceManager.GetString("PlateEditor", resourceCulture);
            }
        }
        
        public static string PncASD {
            get {
                return ResourceManager.GetString("PncASD", resourceCulture);
            }
        }
        
        public static string PncLRFD {
            get {
                return ResourceManager.GetString("PncLRFD", resourceCulture);
            }
        }
        
        public static string PntASD {
            get {
                return ResourceManager.GetString("PntASD", resourceCulture);
            }
        }
        
        public static string PntLRFD {
            get {
                return ResourceManager.GetString("PntLRFD", resourceCulture);
            }
        }
        
        public static string Pos_begin {
            get {
                return ResourceManager.GetString("Pos_begin", resourceCulture);
            }
        }
        
        public static string Pos_end {
            get {
                return ResourceManager.GetString("Pos_end", resourceCulture);
            }
        }
        
        public static string PreDesign {
            get {
                return ResourceManager.GetString("PreDesign", resourceCulture);
            }
        }
        
        public static string PreDesign_Extended {
            get {
                return ResourceManager.GetString("PreDesign_Extended", resourceCulture);
            }
        }
        
        public static string PreDesign_Flush {
            get {
                return ResourceManager.GetString("PreDesign_Flush", resourceCulture);
            }
        }
        
        public static string PreDesign_Shear {
            get {
                return ResourceManager.GetString("PreDesign_Shear", resourceCulture);
            }
        }
        
        public static string ProjectItems {
            get {
                return ResourceManager.GetString("ProjectItems", resourceCulture);
            }
        }
        
        public static string ProjectNotFound {
            get {
                return ResourceManager.GetString("ProjectNotFound", resourceCulture);
            }
        }
        
        public static string ProjectSettings {
            get {
                return ResourceManager.GetString("ProjectSettings", resourceCulture);
            }
        }
        
        public static string PryoutASD {
            get {
                return ResourceManager.GetString("PryoutASD", resourceCulture);
            }
        }
        
        public static string PryoutLRFD {
            get {
                return ResourceManager.GetString("PryoutLRFD", resourceCulture);
            }
        }
        
        public static string PulloutASD {
            get {
                return ResourceManager.GetString("PulloutASD", resourceCulture);
            }
        }
        
        public static string PulloutLRFD {
            get {
                return ResourceManager.GetString("PulloutLRFD", resourceCulture);
            }
        }
        
        public static string Reference {
            get {
                return ResourceManager.GetString("Reference", resourceCulture);
            }
        }
        
        public static string ResFactorLRFD {
            get {
                return ResourceManager.GetString("ResFactorLRFD", resourceCulture);
            }
        }
        
        public static string RnASD {
            get {
                return ResourceManager.GetString("RnASD", resourceCulture);
            }
        }
        
        public static string RnLRFD {
            get {
                return ResourceManager.GetString("RnLRFD", resourceCulture);
            }
        }
        
        public static string SafetyFactorASD {
            get {
                return ResourceManager.GetString("SafetyFactorASD", resourceCulture);
            }
        }
        
        public static string SaveBoltAssemblyErr {
            get {
                return ResourceManager.GetString("SaveBoltAssemblyErr", resourceCulture);
            }
        }
        
        public static string SaveUnsuccessful {
            get {
                return ResourceManager.GetString("SaveUnsuccessful", resourceCulture);
            }
        }
        
        public static string SelectMember {
            get {
                return ResourceManager.GetString("SelectMember", resourceCulture);
            }
        }
        
        public static string Setting {
            get {
                return ResourceManager.GetString("Setting", resourceCulture);
            }
        }
        
        public static string SettingsApplied {
            get {
                return ResourceManager.GetString("SettingsApplied", resourceCulture);
            }
        }
        
        public static string ShearASD {
            get {
                return ResourceManager.GetString("ShearASD", resourceCulture);
            }
        }
        
        public static string ShearASDAnchors {
            get {
                return ResourceManager.GetString("ShearASDAnchors", resourceCulture);
            }
        }
        
        public static string ShearConeBreakoutASD {
            get {
                return ResourceManager.GetString("ShearConeBreakoutASD", resourceCulture);
            }
        }
        
        public static string ShearConeBreakoutLRFD {
            get {
                return ResourceManager.GetString("ShearConeBreakoutLRFD", resourceCulture);
            }
        }
        
        public static string ShearForceBasePlateASD {
            get {
                return ResourceManager.GetString("ShearForceBasePlateASD", resourceCulture);
            }
        }
        
        public static string ShearForceBasePlateLRFD {
            get {
                return ResourceManager.GetString("ShearForceBasePlateLRFD", resourceCulture);
            }
        }
        
        public static string ShearLRFD {
            get {
                return ResourceManager.GetString("ShearLRFD", resourceCulture);
            }
        }
        
        public static string ShearLRFDAnchors {
            get {
                return ResourceManager.GetString("ShearLRFDAnchors", resourceCulture);
            }
        }
        
        public static string ShearResistanceBasePlateASD {
            get {
                return ResourceManager.GetString("ShearResistanceBasePlateASD", resourceCulture);
            }
        }
        
        public static string ShearResistanceBasePlateLRFD {
            get {
                return ResourceManager.GetString("ShearResistanceBasePlateLRFD", resourceCulture);
            }
        }
        
        public static string SidefaceBlowoutASD {
            get {
                return ResourceManager.GetString("SidefaceBlowoutASD", resourceCulture);
            }
        }
        
        public static string SidefaceBlowoutLRFD {
            get {
                return ResourceManager.GetString("SidefaceBlowoutLRFD", resourceCulture);
            }
        }
        
        public static string SlendernessLimitForCss_Error {
            get {
                return ResourceManager.GetString("SlendernessLimitForCss_Error", resourceCulture);
            }
        }
        
        public static string SlipASD {
            get {
                return ResourceManager.GetString("SlipASD", resourceCulture);
            }
        }
        
        public static string SlipLRFD {
            get {
                return ResourceManager.GetString("SlipLRFD", resourceCulture);
            }
        }
        
        public static string SlipResistanceCoeff {
            get {
                return ResourceManager.GetString("SlipResistanceCoeff", resourceCulture);
            }
        }
        
        public static string SoftwareInfo {
            get {
                return ResourceManager.GetString("SoftwareInfo", resourceCulture);
            }
        }
        
        public static string StiffnessHelpMsg {
            get {
                return ResourceManager.GetString("StiffnessHelpMsg", resourceCulture);
            }
        }
        
        public static string StressHelpMsg {
            get {
                return ResourceManager.GetString("StressHelpMsg", resourceCulture);
            }
        }
        
        public static string TemplateNotFound {
            get {
                return ResourceManager.GetString("TemplateNotFound", resourceCulture);
            }
        }
        
        public static string TensionASD {
            get {
                return ResourceManager.GetString("TensionASD", resourceCulture);
            }
        }
        
        public static string TensionASDAnchors {
            get {
                return ResourceManager.GetString("TensionASDAnchors", resourceCulture);
            }
        }
        
        public static string TensionConeBreakoutASD {
            get {
                return ResourceManager.GetString("TensionConeBreakoutASD", resourceCulture);
            }
        }
        
        public static string TensionConeBreakoutLRFD {
            get {
                return ResourceManager.GetString("TensionConeBreakoutLRFD", resourceCulture);
            }
        }
        
        public static string TensionForceRegularAnchors {
            get {
                return ResourceManager.GetString("TensionForceRegularAnchors", resourceCulture);
            }
        }
        
        public static string TensionForceStandoffAnchors {
            get {
                return ResourceManager.GetString("TensionForceStandoffAnchors", resourceCulture);
            }
        }
        
        public static string TensionLRFD {
            get {
                return ResourceManager.GetString("TensionLRFD", resourceCulture);
            }
        }
        
        public static string TensionLRFDAnchors {
            get {
                return ResourceManager.GetString("TensionLRFDAnchors", resourceCulture);
            }
        }
        
        public static string ThBackground {
            get {
                return ResourceManager.GetString("ThBackground", resourceCulture);
            }
        }
        
        public static string ToGallery {
            get {
                return ResourceManager.GetString("ToGallery", resourceCulture);
            }
        }
        
        public static string VnASD {
            get {
                return ResourceManager.GetString("VnASD", resourceCulture);
            }
        }
        
        public static string VnLRFD {
            get {
                return ResourceManager.GetString("VnLRFD", resourceCulture);
            }
        }
    }
}
