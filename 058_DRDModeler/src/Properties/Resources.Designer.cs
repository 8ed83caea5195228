namespace DRDModeler.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("DRDModeler.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string ATTENTION {
            get {
                return ResourceManager.GetString("ATTENTION", resourceCulture);
            }
        }
        
        public static string AllTemplates {
            get {
                return ResourceManager.GetString("AllTemplates", resourceCulture);
            }
        }
        
        public static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture);
            }
        }
        
        public static string AngleTT {
            get {
                return ResourceManager.GetString("AngleTT", resourceCulture);
            }
        }
        
        public static string AppLoad {
            get {
                return ResourceManager.GetString("AppLoad", resourceCulture);
            }
        }
        
        public static string BC_MORE_THAN_ONE_ITEM_ADDED_ARE_BEING_UPDATED {
            get {
                return ResourceManager.GetString("BC_MORE_THAN_ONE_ITEM_ADDED_ARE_BEING_UPDATED", resourceCulture);
            }
        }
        
        public static string BE_CAREFUL_NOT_TO_OVERWRITE_THEM {
            get {
                return ResourceManager.GetString("BE_CAREFUL_NOT_TO_OVERWRITE_THEM", resourceCulture);
            }
        }
        
        public static string BUT_ADDED_NEW_TO_MODEL {
            get {
                return ResourceManager.GetString("BUT_ADDED_NEW_TO_MODEL", resourceCulture);
            }
        }
        
        public static string BarLayersDistance {
            get {
                return ResourceManager.GetString("BarLayersDistance", resourceCulture);
            }
        }
        
        public static string BarLayersDistancePartiallyLoadedAreaTT {
            get {
                return ResourceManager.GetString("BarLayersDistancePartiallyLoadedAreaTT", resourceCulture);
            }
        }
        
        public static string BarPolylinePosition {
            get {
                return ResourceManager.GetString("BarPolylinePosition", resourceCulture);
            }
        }
        
        public static string BarPolylinePositionTT {
            get {
                return ResourceManager.GetString("BarPolylinePositionTT", resourceCulture);
            }
        }
        
        public static string Beam {
            get {
                return ResourceManager.GetString("Beam", resourceCulture);
            }
        }
        
        public static string BearingPlateCaption {
            get {
                return ResourceManager.GetString("BearingPlateCaption", resourceCulture);
            }
        }
        
        public static string BeginAnchor {
            get {
                return ResourceManager.GetString("BeginAnchor", resourceCulture);
            }
        }
        
        public static string Beginning {
            get {
                return ResourceManager.GetString("Beginning", resourceCulture);
            }
        }
        
        public static string BimplusInitializationError {
            get {
                return ResourceManager.GetString("BimplusInitializationError", resourceCulture);
            }
        }
        
        public static string Bond {
            get {
                return ResourceManager.GetString("Bond", resourceCulture);
            }
        }
        
        public static string BondModelCheck {
            get {
                return ResourceManager.GetString("BondModelCheck", resourceCulture);
            }
        }
        
        public static string Boundary {
            get {
                return ResourceManager.GetString("Boundary", resourceCulture);
            }
        }
        
        public static string CalcCase_Fire {
            get {
                return ResourceManager.GetString("CalcCase_Fire", resourceCulture);
            }
        }
        
        public static string CalcCase_Standard {
            get {
                return ResourceManager.GetString("CalcCase_Standard", resourceCulture);
            }
        }
        
        public static string CalculationModel {
            get {
                return ResourceManager.GetString("CalculationModel", resourceCulture);
            }
        }
        
        public static string CategoryLDT {
            get {
                return ResourceManager.GetString("CategoryLDT", resourceCulture);
            }
        }
        
        public static string CategoryModel {
            get {
                return ResourceManager.GetString("CategoryModel", resourceCulture);
            }
        }
        
        public static string CategorySupports {
            get {
                return ResourceManager.GetString("CategorySupports", resourceCulture);
            }
        }
        
        public static string ChangeGeomErr_CircleOpening {
            get {
                return ResourceManager.GetString("ChangeGeomErr_CircleOpening", resourceCulture);
            }
        }
        
        public static string ChangeGeomErr_OverShapeNumVertexOpening {
            get {
                return ResourceManager.GetString("ChangeGeomErr_OverShapeNumVertexOpening", resourceCulture);
            }
        }
        
        public static string ChangeGeomErr_OverShapeNumVertexWall {
            get {
                return ResourceManager.GetString("ChangeGeomErr_OverShapeNumVertexWall", resourceCulture);
            }
        }
        
        public static string Characteristics {
            get {
                return ResourceManager.GetString("Characteristics", resourceCulture);
            }
        }
        
        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }
        
        public static string CheckDeflectionLimitNotSet {
            get {
                return ResourceManager.GetString("CheckDeflectionLimitNotSet", resourceCulture);
            }
        }
        
        public static string CheckFailedText {
            get {
                return ResourceManager.GetString("CheckFailedText", resourceCulture);
            }
        }
        
        public static string Checks {
            get {
                return ResourceManager.GetString("Checks", resourceCulture);
            }
        }
        
        public static string Circular {
            get {
                return ResourceManager.GetString("Circular", resourceCulture);
            }
        }
        
        public static string CircularOpening {
            get {
                return ResourceManager.GetString("CircularOpening", resourceCulture);
            }
        }
        
        public static string ClearAreaOptimizationCaption {
            get {
                return ResourceManager.GetString("ClearAreaOptimizationCaption", resourceCulture);
            }
        }
        
        public static string ClearAreaOptimizationQuestion {
            get {
                return ResourceManager.GetString("ClearAreaOptimizationQuestion", resourceCulture);
            }
        }
        
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        public static string CodeSetup {
            get {
                return ResourceManager.GetString("CodeSetup", resourceCulture);
            }
        }
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }
        
        public static string Combination {
            get {
                return ResourceManager.GetString("Combination", resourceCulture);
            }
        }
        
        public static string CombinationNameWithDescription {
            get {
                return ResourceManager.GetString("CombinationNameWithDescription", resourceCulture);
            }
        }
        
        public static string CombinationRule {
            get {
                return ResourceManager.GetString("CombinationRule", resourceCulture);
            }
        }
        
        public static string CombinationRuleTT {
            get {
                return ResourceManager.GetString("CombinationRuleTT", resourceCulture);
            }
        }
        
        public static string ComponentImagesPath {
            get {
                return ResourceManager.GetString("ComponentImagesPath", resourceCulture);
            }
        }
        
        public static string CompressionSoftening {
            get {
                return ResourceManager.GetString("CompressionSoftening", resourceCulture);
            }
        }
        
        public static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        public static string ConcreteDiagramParam {
            get {
                return ResourceManager.GetString("ConcreteDiagramParam", resourceCulture);
            }
        }
        
        public static string ConcreteInTension {
            get {
                return ResourceManager.GetString("ConcreteInTension", resourceCulture);
            }
        }
        
        public static string ContinuousAnchorage {
            get {
                return ResourceManager.GetString("ContinuousAnchorage", resourceCulture);
            }
        }
        
        public static string CoordSys_Global {
            get {
                return ResourceManager.GetString("CoordSys_Global", resourceCulture);
            }
        }
        
        public static string Crack {
            get {
                return ResourceManager.GetString("Crack", resourceCulture);
            }
        }
        
        public static string CrackWidth {
            get {
                return ResourceManager.GetString("CrackWidth", resourceCulture);
            }
        }
        
        public static string CrackWidthLimitNotSet {
            get {
                return ResourceManager.GetString("CrackWidthLimitNotSet", resourceCulture);
            }
        }
        
        public static string CrackWidthTensionPlaces {
            get {
                return ResourceManager.GetString("CrackWidthTensionPlaces", resourceCulture);
            }
        }
        
        public static string CreepCoefficient {
            get {
                return ResourceManager.GetString("CreepCoefficient", resourceCulture);
            }
        }
        
        public static string CreepCoefficientTT {
            get {
                return ResourceManager.GetString("CreepCoefficientTT", resourceCulture);
            }
        }
        
        public static string CriticalCheckType {
            get {
                return ResourceManager.GetString("CriticalCheckType", resourceCulture);
            }
        }
        
        public static string DRDNotCalculated {
            get {
                return ResourceManager.GetString("DRDNotCalculated", resourceCulture);
            }
        }
        
        public static string DRDNotCalculatedArea {
            get {
                return ResourceManager.GetString("DRDNotCalculatedArea", resourceCulture);
            }
        }
        
        public static string DRDNotCalculatedDesign {
            get {
                return ResourceManager.GetString("DRDNotCalculatedDesign", resourceCulture);
            }
        }
        
        public static string DRDNotCalculatedTopo {
            get {
                return ResourceManager.GetString("DRDNotCalculatedTopo", resourceCulture);
            }
        }
        
        public static string DRDesignTemplateFilter {
            get {
                return ResourceManager.GetString("DRDesignTemplateFilter", resourceCulture);
            }
        }
        
        public static string DRDesignTemplates {
            get {
                return ResourceManager.GetString("DRDesignTemplates", resourceCulture);
            }
        }
        
        public static string DRDesignTemplatesReinf {
            get {
                return ResourceManager.GetString("DRDesignTemplatesReinf", resourceCulture);
            }
        }
        
        public static string D_3PA_Node_60_L18 {
            get {
                return ResourceManager.GetString("D_3PA_Node_60_L18", resourceCulture);
            }
        }
        
        public static string D_3PA_Node_60_L19 {
            get {
                return ResourceManager.GetString("D_3PA_Node_60_L19", resourceCulture);
            }
        }
        
        public static string D_N_3PA_NODE {
            get {
                return ResourceManager.GetString("D_N_3PA_NODE", resourceCulture);
            }
        }
        
        public static string D_N_3PA_NODE_PART_ANALYSIS {
            get {
                return ResourceManager.GetString("D_N_3PA_NODE_PART_ANALYSIS", resourceCulture);
            }
        }
        
        public static string D_N_3PA_NODE_PART_ANALYSIS_WITHOUT_TRIM {
            get {
                return ResourceManager.GetString("D_N_3PA_NODE_PART_ANALYSIS_WITHOUT_TRIM", resourceCulture);
            }
        }
        
        public static string D_N_3PA_NODE_TYPE2 {
            get {
                return ResourceManager.GetString("D_N_3PA_NODE_TYPE2", resourceCulture);
            }
        }
        
        public static string D_N_3PA_NODE_TYPE4 {
            get {
                return ResourceManager.GetString("D_N_3PA_NODE_TYPE4", resourceCulture);
            }
        }
        
        public static string D_N_AREA_FORCE_TO_PART_ANALYSIS_X {
            get {
                return ResourceManager.GetString("D_N_AREA_FORCE_TO_PART_ANALYSIS_X", resourceCulture);
            }
        }
        
        public static string D_N_AREA_FORCE_TO_PART_ANALYSIS_Y {
            get {
                return ResourceManager.GetString("D_N_AREA_FORCE_TO_PART_ANALYSIS_Y", resourceCulture);
            }
        }
        
        public static string D_N_DISTRIBUTEDLINE_SUPPORT_X {
            get {
                return ResourceManager.GetString("D_N_DISTRIBUTEDLINE_SUPPORT_X", resourceCulture);
            }
        }
        
        public static string D_N_DISTRIBUTEDLINE_SUPPORT_X_SPACE {
            get {
                return ResourceManager.GetString("D_N_DISTRIBUTEDLINE_SUPPORT_X_SPACE", resourceCulture);
            }
        }
        
        public static string D_N_DISTRIBUTEDLINE_SUPPORT_Y {
            get {
                return ResourceManager.GetString("D_N_DISTRIBUTEDLINE_SUPPORT_Y", resourceCulture);
            }
        }
        
        public static string D_N_DISTRIBUTEDLINE_SUPPORT_Y_SPACE {
            get {
                return ResourceManager.GetString("D_N_DISTRIBUTEDLINE_SUPPORT_Y_SPACE", resourceCulture);
            }
        }
        
        public static string D_N_FIXINGDEVICE_ANCHORINGTYPE {
            get {
                return ResourceManager.GetString("D_N_FIXINGDEVICE_ANCHORINGTYPE", resourceCulture);
            }
        }
        
        public static string D_N_FIXINGDEVICE_ANCHORINGTYPE_SINGLEEDGE {
            get {
                return ResourceManager.GetString("D_N_FIXINGDEVICE_ANCHORINGTYPE_SINGLEEDGE", resourceCulture);
            }
        }
        
        public static string D_N_FIXINGDEVICE_ANCHORINGTYPE_SINGLEEDGE_TYPE {
            get {
                return ResourceManager.GetString("D_N_FIXINGDEVICE_ANCHORINGTYPE_SINGLEEDGE_TYPE", resourceCulture);
            }
        }
        
        public static string D_N_FIXINGDEVICE_ANCHORINGTYPE_TYPE2 {
            get {
                return ResourceManager.GetString("D_N_FIXINGDEVICE_ANCHORINGTYPE_TYPE2", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_X_1LV {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_X_1LV", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_X_2LV {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_X_2LV", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_X_ES {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_X_ES", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_X_USERDEFINED {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_X_USERDEFINED", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_Y_1LV {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_Y_1LV", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_Y_2LV {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_Y_2LV", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_Y_BOLT {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_Y_BOLT", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_Y_ES {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_Y_ES", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_SPACE_Y_USERDEFINED {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_SPACE_Y_USERDEFINED", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_X_1LV {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_X_1LV", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_X_2LV {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_X_2LV", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_X_BOLT {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_X_BOLT", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_X_ES {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_X_ES", resourceCulture);
            }
        }
        
        public static string D_N_HANGING_ANCHOR_X_USERDEFINED {
            get {
                return ResourceManager.GetString("D_N_HANGING_ANCHOR_X_USERDEFINED", resourceCulture);
            }
        }
        
        public static string D_N_LOADING_AREA_X {
            get {
                return ResourceManager.GetString("D_N_LOADING_AREA_X", resourceCulture);
            }
        }
        
        public static string D_N_LOADING_AREA_Y {
            get {
                return ResourceManager.GetString("D_N_LOADING_AREA_Y", resourceCulture);
            }
        }
        
        public static string D_N_PLANE_CROSS_SECTION_RECT {
            get {
                return ResourceManager.GetString("D_N_PLANE_CROSS_SECTION_RECT", resourceCulture);
            }
        }
        
        public static string D_N_PLANE_CROSS_SECTION_USER {
            get {
                return ResourceManager.GetString("D_N_PLANE_CROSS_SECTION_USER", resourceCulture);
            }
        }
        
        public static string D_N_PLANE_MULT_PLANE {
            get {
                return ResourceManager.GetString("D_N_PLANE_MULT_PLANE", resourceCulture);
            }
        }
        
        public static string D_N_PLATE_BEARING_X {
            get {
                return ResourceManager.GetString("D_N_PLATE_BEARING_X", resourceCulture);
            }
        }
        
        public static string D_N_PLATE_BEARING_X_SPACE {
            get {
                return ResourceManager.GetString("D_N_PLATE_BEARING_X_SPACE", resourceCulture);
            }
        }
        
        public static string D_N_PLATE_BEARING_Y {
            get {
                return ResourceManager.GetString("D_N_PLATE_BEARING_Y", resourceCulture);
            }
        }
        
        public static string D_N_PLATE_BEARING_Y_SPACE {
            get {
                return ResourceManager.GetString("D_N_PLATE_BEARING_Y_SPACE", resourceCulture);
            }
        }
        
        public static string D_N_POINT_SUPPORT_X {
            get {
                return ResourceManager.GetString("D_N_POINT_SUPPORT_X", resourceCulture);
            }
        }
        
        public static string D_N_POINT_SUPPORT_X_SPACE {
            get {
                return ResourceManager.GetString("D_N_POINT_SUPPORT_X_SPACE", resourceCulture);
            }
        }
        
        public static string D_N_POINT_SUPPORT_Y {
            get {
                return ResourceManager.GetString("D_N_POINT_SUPPORT_Y", resourceCulture);
            }
        }
        
        public static string D_N_POINT_SUPPORT_Y_SPACE {
            get {
                return ResourceManager.GetString("D_N_POINT_SUPPORT_Y_SPACE", resourceCulture);
            }
        }
        
        public static string D_N_WALL {
            get {
                return ResourceManager.GetString("D_N_WALL", resourceCulture);
            }
        }
        
        public static string D_N_WALL_TAKEN_OVER {
            get {
                return ResourceManager.GetString("D_N_WALL_TAKEN_OVER", resourceCulture);
            }
        }
        
        public static string D_con_link1 {
            get {
                return ResourceManager.GetString("D_con_link1", resourceCulture);
            }
        }
        
        public static string DappedEnd {
            get {
                return ResourceManager.GetString("DappedEnd", resourceCulture);
            }
        }
        
        public static string Deflection {
            get {
                return ResourceManager.GetString("Deflection", resourceCulture);
            }
        }
        
        public static string DepthCaption {
            get {
                return ResourceManager.GetString("DepthCaption", resourceCulture);
            }
        }
        
        public static string DiagonalReinforcement {
            get {
                return ResourceManager.GetString("DiagonalReinforcement", resourceCulture);
            }
        }
        
        public static string DiagramByUser {
            get {
                return ResourceManager.GetString("DiagramByUser", resourceCulture);
            }
        }
        
        public static string DiagramByUserTT {
            get {
                return ResourceManager.GetString("DiagramByUserTT", resourceCulture);
            }
        }
        
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        public static string Diaphragm {
            get {
                return ResourceManager.GetString("Diaphragm", resourceCulture);
            }
        }
        
        public static string DiaphragmHighwayBridge {
            get {
                return ResourceManager.GetString("DiaphragmHighwayBridge", resourceCulture);
            }
        }
        
        public static string DiaphragmTwoWayBridge {
            get {
                return ResourceManager.GetString("DiaphragmTwoWayBridge", resourceCulture);
            }
        }
        
        public static string DimensionLine {
            get {
                return ResourceManager.GetString("DimensionLine", resourceCulture);
            }
        }
        
        public static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        public static string DirectionTT {
            get {
                return ResourceManager.GetString("DirectionTT", resourceCulture);
            }
        }
        
        public static string DistributedPointLoadRadius {
            get {
                return ResourceManager.GetString("DistributedPointLoadRadius", resourceCulture);
            }
        }
        
        public static string DistributedPointSupport {
            get {
                return ResourceManager.GetString("DistributedPointSupport", resourceCulture);
            }
        }
        
        public static string DistributionZone {
            get {
                return ResourceManager.GetString("DistributionZone", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogAlternativeCentinuityMaterial {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogAlternativeCentinuityMaterial", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogAlternativeCentinuityMaterialTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogAlternativeCentinuityMaterialTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogAlternativeCentinuityTaperedSection {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogAlternativeCentinuityTaperedSection", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogAlternativeCentinuityTaperedSectionTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogAlternativeCentinuityTaperedSectionTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogBranchingHingedJoint {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogBranchingHingedJoint", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogBranchingHingedJointTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogBranchingHingedJointTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogBranchingNonAdjacentJoint {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogBranchingNonAdjacentJoint", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogBranchingNonAdjacentJointTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogBranchingNonAdjacentJointTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogBranchingRigidJoint {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogBranchingRigidJoint", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogBranchingRigidJointTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogBranchingRigidJointTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogClosedelementsBclusterBeamColumn {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogClosedelementsBclusterBeamColumn", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogClosedelementsBclusterBeamColumnTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogClosedelementsBclusterBeamColumnTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogClosedelementsCollarConnection {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogClosedelementsCollarConnection", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogClosedelementsCollarConnectionTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogClosedelementsCollarConnectionTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogClosedelementsConnectionStiff {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogClosedelementsConnectionStiff", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogClosedelementsConnectionStiffTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogClosedelementsConnectionStiffTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogGroupHeaderAlternativeCentinuity {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogGroupHeaderAlternativeCentinuity", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogGroupHeaderBranching {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogGroupHeaderBranching", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogGroupHeaderClosedElements {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogGroupHeaderClosedElements", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogGroupHeaderMainCentinuity {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogGroupHeaderMainCentinuity", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityBeamSection {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityBeamSection", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityBeamSectionTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityBeamSectionTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityBoltedConnector {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityBoltedConnector", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityBoltedConnectorTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityBoltedConnectorTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityClickedConnector {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityClickedConnector", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityClickedConnectorTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityClickedConnectorTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityColumnSection {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityColumnSection", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityColumnSectionTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityColumnSectionTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityMaterial {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityMaterial", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityMaterialPlate {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityMaterialPlate", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityMaterialPlateTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityMaterialPlateTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityMaterialTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityMaterialTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityRigidJoint {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityRigidJoint", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityRigidJointTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityRigidJointTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityTaperedMemberSection {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityTaperedMemberSection", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityTaperedMemberSectionTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityTaperedMemberSectionTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityTaperedPlate {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityTaperedPlate", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityTaperedPlateTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityTaperedPlateTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityTaperedSection {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityTaperedSection", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityTaperedSectionTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityTaperedSectionTT", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityWeldedJoint {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityWeldedJoint", resourceCulture);
            }
        }
        
        public static string DrdTopoSelectDialogMainCentinuityWeldedJointTT {
            get {
                return ResourceManager.GetString("DrdTopoSelectDialogMainCentinuityWeldedJointTT", resourceCulture);
            }
        }
        
        public static string DxfFilter {
            get {
                return ResourceManager.GetString("DxfFilter", resourceCulture);
            }
        }
        
        public static string EdgeDirection {
            get {
                return ResourceManager.GetString("EdgeDirection", resourceCulture);
            }
        }
        
        public static string EditReinforcementDiagram {
            get {
                return ResourceManager.GetString("EditReinforcementDiagram", resourceCulture);
            }
        }
        
        public static string EditReinforcementDiagramTT {
            get {
                return ResourceManager.GetString("EditReinforcementDiagramTT", resourceCulture);
            }
        }
        
        public static string EffectDesc_Characteristic {
            get {
                return ResourceManager.GetString("EffectDesc_Characteristic", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        public static string EndAnchor {
            get {
                return ResourceManager.GetString("EndAnchor", resourceCulture);
            }
        }
        
        public static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }
        
        public static string EvenValue {
            get {
                return ResourceManager.GetString("EvenValue", resourceCulture);
            }
        }
        
        public static string ExcelExport {
            get {
                return ResourceManager.GetString("ExcelExport", resourceCulture);
            }
        }
        
        public static string ExcelExportError {
            get {
                return ResourceManager.GetString("ExcelExportError", resourceCulture);
            }
        }
        
        public static string ExpEpscuTT {
            get {
                return ResourceManager.GetString("ExpEpscuTT", resourceCulture);
            }
        }
        
        public static string ExpEpstTT {
            get {
                return ResourceManager.GetString("ExpEpstTT", resourceCulture);
            }
        }
        
        public static string FrameJoint {
            get {
                return ResourceManager.GetString("FrameJoint", resourceCulture);
            }
        }
        
        public static string FrameJointTT {
            get {
                return ResourceManager.GetString("FrameJointTT", resourceCulture);
            }
        }
        
        public static string FrameJointType {
            get {
                return ResourceManager.GetString("FrameJointType", resourceCulture);
            }
        }
        
        public static string FrameJointTypeTT {
            get {
                return ResourceManager.GetString("FrameJointTypeTT", resourceCulture);
            }
        }
        
        public static string GalleryPictureRendering {
            get {
                return ResourceManager.GetString("GalleryPictureRendering", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GeneralDiaphragm {
            get {
                return ResourceManager.GetString("GeneralDiaphragm", resourceCulture);
            }
        }
        
        public static string GeneralOpening {
            get {
                return ResourceManager.GetString("GeneralOpening", resourceCulture);
            }
        }
        
        public static string GeneralPolyline {
            get {
                return ResourceManager.GetString("GeneralPolyline", resourceCulture);
            }
        }
        
        public static string GeneralPolylineBarRelatedMasterExpl {
            get {
                return ResourceManager.GetString("GeneralPolylineBarRelatedMasterExpl", resourceCulture);
            }
        }
        
        public static string GeneralPolylineBarRelatedOriginExpl {
            get {
                return ResourceManager.GetString("GeneralPolylineBarRelatedOriginExpl", resourceCulture);
            }
        }
        
        public static string GeneralPolylineReinfBarTT {
            get {
                return ResourceManager.GetString("GeneralPolylineReinfBarTT", resourceCulture);
            }
        }
        
        public static string GeneralWall {
            get {
                return ResourceManager.GetString("GeneralWall", resourceCulture);
            }
        }
        
        public static string Geometry {
            get {
                return ResourceManager.GetString("Geometry", resourceCulture);
            }
        }
        
        public static string GroupOfStirrups {
            get {
                return ResourceManager.GetString("GroupOfStirrups", resourceCulture);
            }
        }
        
        public static string GroupReinfBars {
            get {
                return ResourceManager.GetString("GroupReinfBars", resourceCulture);
            }
        }
        
        public static string HangingAroundPatch {
            get {
                return ResourceManager.GetString("HangingAroundPatch", resourceCulture);
            }
        }
        
        public static string Hanging_Part_Right {
            get {
                return ResourceManager.GetString("Hanging_Part_Right", resourceCulture);
            }
        }
        
        public static string HaunchBoth {
            get {
                return ResourceManager.GetString("HaunchBoth", resourceCulture);
            }
        }
        
        public static string HaunchLeft {
            get {
                return ResourceManager.GetString("HaunchLeft", resourceCulture);
            }
        }
        
        public static string HaunchRight {
            get {
                return ResourceManager.GetString("HaunchRight", resourceCulture);
            }
        }
        
        public static string HeightCaption {
            get {
                return ResourceManager.GetString("HeightCaption", resourceCulture);
            }
        }
        
        public static string IN_N_013_2 {
            get {
                return ResourceManager.GetString("IN_N_013_2", resourceCulture);
            }
        }
        
        public static string IN_N_HANGING_ANCHOR_SPACE_X_BOLT {
            get {
                return ResourceManager.GetString("IN_N_HANGING_ANCHOR_SPACE_X_BOLT", resourceCulture);
            }
        }
        
        public static string ImageN_FIXED_1LV_X {
            get {
                return ResourceManager.GetString("ImageN_FIXED_1LV_X", resourceCulture);
            }
        }
        
        public static string ImageN_FIXED_1LV_X_SPACE {
            get {
                return ResourceManager.GetString("ImageN_FIXED_1LV_X_SPACE", resourceCulture);
            }
        }
        
        public static string ImageN_FIXED_1LV_Y {
            get {
                return ResourceManager.GetString("ImageN_FIXED_1LV_Y", resourceCulture);
            }
        }
        
        public static string IndicatesReachedLimit {
            get {
                return ResourceManager.GetString("IndicatesReachedLimit", resourceCulture);
            }
        }
        
        public static string InputCmdMember1D_Length {
            get {
                return ResourceManager.GetString("InputCmdMember1D_Length", resourceCulture);
            }
        }
        
        public static string IsMultiPlane {
            get {
                return ResourceManager.GetString("IsMultiPlane", resourceCulture);
            }
        }
        
        public static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }
        
        public static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }
        
        public static string LOADDRDESIGNTEMPLATE {
            get {
                return ResourceManager.GetString("LOADDRDESIGNTEMPLATE", resourceCulture);
            }
        }
        
        public static string LeftBeam {
            get {
                return ResourceManager.GetString("LeftBeam", resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        public static string LineLoad {
            get {
                return ResourceManager.GetString("LineLoad", resourceCulture);
            }
        }
        
        public static string LineReinfTypeInput {
            get {
                return ResourceManager.GetString("LineReinfTypeInput", resourceCulture);
            }
        }
        
        public static string LineReinfTypeInputTT {
            get {
                return ResourceManager.GetString("LineReinfTypeInputTT", resourceCulture);
            }
        }
        
        public static string LineSupport {
            get {
                return ResourceManager.GetString("LineSupport", resourceCulture);
            }
        }
        
        public static string LoadCase {
            get {
                return ResourceManager.GetString("LoadCase", resourceCulture);
            }
        }
        
        public static string LoadCaseType {
            get {
                return ResourceManager.GetString("LoadCaseType", resourceCulture);
            }
        }
        
        public static string LoadCaseTypeTT {
            get {
                return ResourceManager.GetString("LoadCaseTypeTT", resourceCulture);
            }
        }
        
        public static string Loads {
            get {
                return ResourceManager.GetString("Loads", resourceCulture);
            }
        }
        
        public static string LongReinfEndTypPerfectBond {
            get {
                return ResourceManager.GetString("LongReinfEndTypPerfectBond", resourceCulture);
            }
        }
        
        public static string LongTermCoefficient {
            get {
                return ResourceManager.GetString("LongTermCoefficient", resourceCulture);
            }
        }
        
        public static string LongTermCoefficientTT {
            get {
                return ResourceManager.GetString("LongTermCoefficientTT", resourceCulture);
            }
        }
        
        public static string LongTermEffect {
            get {
                return ResourceManager.GetString("LongTermEffect", resourceCulture);
            }
        }
        
        public static string LowerColumn {
            get {
                return ResourceManager.GetString("LowerColumn", resourceCulture);
            }
        }
        
        public static string MasterComponent {
            get {
                return ResourceManager.GetString("MasterComponent", resourceCulture);
            }
        }
        
        public static string MasterComponentNetReinf {
            get {
                return ResourceManager.GetString("MasterComponentNetReinf", resourceCulture);
            }
        }
        
        public static string MasterMemberId {
            get {
                return ResourceManager.GetString("MasterMemberId", resourceCulture);
            }
        }
        
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        public static string MaterialCaption {
            get {
                return ResourceManager.GetString("MaterialCaption", resourceCulture);
            }
        }
        
        public static string Materials {
            get {
                return ResourceManager.GetString("Materials", resourceCulture);
            }
        }
        
        public static string MaximumValue {
            get {
                return ResourceManager.GetString("MaximumValue", resourceCulture);
            }
        }
        
        public static string MaximumValueUnit {
            get {
                return ResourceManager.GetString("MaximumValueUnit", resourceCulture);
            }
        }
        
        public static string Member {
            get {
                return ResourceManager.GetString("Member", resourceCulture);
            }
        }
        
        public static string Member1D {
            get {
                return ResourceManager.GetString("Member1D", resourceCulture);
            }
        }
        
        public static string MinimumValue {
            get {
                return ResourceManager.GetString("MinimumValue", resourceCulture);
            }
        }
        
        public static string MinimumValueUnit {
            get {
                return ResourceManager.GetString("MinimumValueUnit", resourceCulture);
            }
        }
        
        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        public static string ModelMemberULS {
            get {
                return ResourceManager.GetString("ModelMemberULS", resourceCulture);
            }
        }
        
        public static string ModelNonconformities {
            get {
                return ResourceManager.GetString("ModelNonconformities", resourceCulture);
            }
        }
        
        public static string MomentLoad {
            get {
                return ResourceManager.GetString("MomentLoad", resourceCulture);
            }
        }
        
        public static string N_ANCHOR_RIGHT_BOLT {
            get {
                return ResourceManager.GetString("N_ANCHOR_RIGHT_BOLT", resourceCulture);
            }
        }
        
        public static string N_ANCHOR_RIGHT_LV12 {
            get {
                return ResourceManager.GetString("N_ANCHOR_RIGHT_LV12", resourceCulture);
            }
        }
        
        public static string N_ANCHOR_RIGHT_LV22 {
            get {
                return ResourceManager.GetString("N_ANCHOR_RIGHT_LV22", resourceCulture);
            }
        }
        
        public static string N_ANCHOR_RIGHT_USER {
            get {
                return ResourceManager.GetString("N_ANCHOR_RIGHT_USER", resourceCulture);
            }
        }
        
        public static string N_ANCHOR_RIGHT_UTEZEN {
            get {
                return ResourceManager.GetString("N_ANCHOR_RIGHT_UTEZEN", resourceCulture);
            }
        }
        
        public static string NakedBar {
            get {
                return ResourceManager.GetString("NakedBar", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NegativeValue {
            get {
                return ResourceManager.GetString("NegativeValue", resourceCulture);
            }
        }
        
        public static string NetReinfInWall {
            get {
                return ResourceManager.GetString("NetReinfInWall", resourceCulture);
            }
        }
        
        public static string NetReinfPositionTT {
            get {
                return ResourceManager.GetString("NetReinfPositionTT", resourceCulture);
            }
        }
        
        public static string NewImages_simple_link1_long_exz_first_column {
            get {
                return ResourceManager.GetString("NewImages_simple_link1_long_exz_first_column", resourceCulture);
            }
        }
        
        public static string NonConformities {
            get {
                return ResourceManager.GetString("NonConformities", resourceCulture);
            }
        }
        
        public static string Nonconformities {
            get {
                return ResourceManager.GetString("Nonconformities", resourceCulture);
            }
        }
        
        public static string NoneWall {
            get {
                return ResourceManager.GetString("NoneWall", resourceCulture);
            }
        }
        
        public static string NotApplyTemplateCssMissing {
            get {
                return ResourceManager.GetString("NotApplyTemplateCssMissing", resourceCulture);
            }
        }
        
        public static string NotAvailableResults {
            get {
                return ResourceManager.GetString("NotAvailableResults", resourceCulture);
            }
        }
        
        public static string NotOK {
            get {
                return ResourceManager.GetString("NotOK", resourceCulture);
            }
        }
        
        public static string NumReinfLayers {
            get {
                return ResourceManager.GetString("NumReinfLayers", resourceCulture);
            }
        }
        
        public static string NumberBarsInLayer {
            get {
                return ResourceManager.GetString("NumberBarsInLayer", resourceCulture);
            }
        }
        
        public static string NumberBarsInLayerPartiallyLoadedAreaTT {
            get {
                return ResourceManager.GetString("NumberBarsInLayerPartiallyLoadedAreaTT", resourceCulture);
            }
        }
        
        public static string NumberBarsInLayerTT {
            get {
                return ResourceManager.GetString("NumberBarsInLayerTT", resourceCulture);
            }
        }
        
        public static string NumberOfBars {
            get {
                return ResourceManager.GetString("NumberOfBars", resourceCulture);
            }
        }
        
        public static string NumberOfItems {
            get {
                return ResourceManager.GetString("NumberOfItems", resourceCulture);
            }
        }
        
        public static string NumberOfStrandsInLayer {
            get {
                return ResourceManager.GetString("NumberOfStrandsInLayer", resourceCulture);
            }
        }
        
        public static string NumberOfStrandsInTendon {
            get {
                return ResourceManager.GetString("NumberOfStrandsInTendon", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string Opening {
            get {
                return ResourceManager.GetString("Opening", resourceCulture);
            }
        }
        
        public static string OtherProperties {
            get {
                return ResourceManager.GetString("OtherProperties", resourceCulture);
            }
        }
        
        public static string ParamsDiffId {
            get {
                return ResourceManager.GetString("ParamsDiffId", resourceCulture);
            }
        }
        
        public static string ParamsNoId {
            get {
                return ResourceManager.GetString("ParamsNoId", resourceCulture);
            }
        }
        
        public static string ParamsNoLink {
            get {
                return ResourceManager.GetString("ParamsNoLink", resourceCulture);
            }
        }
        
        public static string ParamsSave {
            get {
                return ResourceManager.GetString("ParamsSave", resourceCulture);
            }
        }
        
        public static string PartiallyLoadedArea {
            get {
                return ResourceManager.GetString("PartiallyLoadedArea", resourceCulture);
            }
        }
        
        public static string PartiallyLoadedAreaDepthTT {
            get {
                return ResourceManager.GetString("PartiallyLoadedAreaDepthTT", resourceCulture);
            }
        }
        
        public static string PartiallyLoadedAreaDiameterTT {
            get {
                return ResourceManager.GetString("PartiallyLoadedAreaDiameterTT", resourceCulture);
            }
        }
        
        public static string PartiallyLoadedAreaReinforcementTT {
            get {
                return ResourceManager.GetString("PartiallyLoadedAreaReinforcementTT", resourceCulture);
            }
        }
        
        public static string PartiallyLoadedAreaTT {
            get {
                return ResourceManager.GetString("PartiallyLoadedAreaTT", resourceCulture);
            }
        }
        
        public static string PatchLoad {
            get {
                return ResourceManager.GetString("PatchLoad", resourceCulture);
            }
        }
        
        public static string PatchSupport {
            get {
                return ResourceManager.GetString("PatchSupport", resourceCulture);
            }
        }
        
        public static string PointLoad {
            get {
                return ResourceManager.GetString("PointLoad", resourceCulture);
            }
        }
        
        public static string PointSupport {
            get {
                return ResourceManager.GetString("PointSupport", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string PositionMasterVertex {
            get {
                return ResourceManager.GetString("PositionMasterVertex", resourceCulture);
            }
        }
        
        public static string PositionMasterVertexTT {
            get {
                return ResourceManager.GetString("PositionMasterVertexTT", resourceCulture);
            }
        }
        
        public static string PreStressSteel {
            get {
                return ResourceManager.GetString("PreStressSteel", resourceCulture);
            }
        }
        
        public static string PressureOnly {
            get {
                return ResourceManager.GetString("PressureOnly", resourceCulture);
            }
        }
        
        public static string PrestressingType {
            get {
                return ResourceManager.GetString("PrestressingType", resourceCulture);
            }
        }
        
        public static string PrestressingTypeTT {
            get {
                return ResourceManager.GetString("PrestressingTypeTT", resourceCulture);
            }
        }
        
        public static string PreviewInPdfReport {
            get {
                return ResourceManager.GetString("PreviewInPdfReport", resourceCulture);
            }
        }
        
        public static string PrintCalculationModel {
            get {
                return ResourceManager.GetString("PrintCalculationModel", resourceCulture);
            }
        }
        
        public static string PrintExtendedCode {
            get {
                return ResourceManager.GetString("PrintExtendedCode", resourceCulture);
            }
        }
        
        public static string PrintGeneralModel {
            get {
                return ResourceManager.GetString("PrintGeneralModel", resourceCulture);
            }
        }
        
        public static string PrintParamsInBrief {
            get {
                return ResourceManager.GetString("PrintParamsInBrief", resourceCulture);
            }
        }
        
        public static string PrintPicture {
            get {
                return ResourceManager.GetString("PrintPicture", resourceCulture);
            }
        }
        
        public static string PrintPictureVectors {
            get {
                return ResourceManager.GetString("PrintPictureVectors", resourceCulture);
            }
        }
        
        public static string ProjectForReport {
            get {
                return ResourceManager.GetString("ProjectForReport", resourceCulture);
            }
        }
        
        public static string ProjectItemsForReport {
            get {
                return ResourceManager.GetString("ProjectItemsForReport", resourceCulture);
            }
        }
        
        public static string QuasiPermanent {
            get {
                return ResourceManager.GetString("QuasiPermanent", resourceCulture);
            }
        }
        
        public static string RcTT {
            get {
                return ResourceManager.GetString("RcTT", resourceCulture);
            }
        }
        
        public static string RealModel {
            get {
                return ResourceManager.GetString("RealModel", resourceCulture);
            }
        }
        
        public static string RebarEmbeded {
            get {
                return ResourceManager.GetString("RebarEmbeded", resourceCulture);
            }
        }
        
        public static string RebarNumber {
            get {
                return ResourceManager.GetString("RebarNumber", resourceCulture);
            }
        }
        
        public static string Rectangular {
            get {
                return ResourceManager.GetString("Rectangular", resourceCulture);
            }
        }
        
        public static string RectangularByOffsets {
            get {
                return ResourceManager.GetString("RectangularByOffsets", resourceCulture);
            }
        }
        
        public static string RectangularOpening {
            get {
                return ResourceManager.GetString("RectangularOpening", resourceCulture);
            }
        }
        
        public static string RectangularWall {
            get {
                return ResourceManager.GetString("RectangularWall", resourceCulture);
            }
        }
        
        public static string ReinfAroundOpening {
            get {
                return ResourceManager.GetString("ReinfAroundOpening", resourceCulture);
            }
        }
        
        public static string ReinfBarBegPosition {
            get {
                return ResourceManager.GetString("ReinfBarBegPosition", resourceCulture);
            }
        }
        
        public static string ReinfBarEndPosition {
            get {
                return ResourceManager.GetString("ReinfBarEndPosition", resourceCulture);
            }
        }
        
        public static string ReinfBarInclined {
            get {
                return ResourceManager.GetString("ReinfBarInclined", resourceCulture);
            }
        }
        
        public static string ReinfBarMaterialTT {
            get {
                return ResourceManager.GetString("ReinfBarMaterialTT", resourceCulture);
            }
        }
        
        public static string ReinfBarShape {
            get {
                return ResourceManager.GetString("ReinfBarShape", resourceCulture);
            }
        }
        
        public static string ReinfBarShapeTT {
            get {
                return ResourceManager.GetString("ReinfBarShapeTT", resourceCulture);
            }
        }
        
        public static string Reinforcement {
            get {
                return ResourceManager.GetString("Reinforcement", resourceCulture);
            }
        }
        
        public static string ReinforcementAroundPatch {
            get {
                return ResourceManager.GetString("ReinforcementAroundPatch", resourceCulture);
            }
        }
        
        public static string ReinforcementDiagram {
            get {
                return ResourceManager.GetString("ReinforcementDiagram", resourceCulture);
            }
        }
        
        public static string ReinforcementMasterComponentTT {
            get {
                return ResourceManager.GetString("ReinforcementMasterComponentTT", resourceCulture);
            }
        }
        
        public static string ReinforcementOffset {
            get {
                return ResourceManager.GetString("ReinforcementOffset", resourceCulture);
            }
        }
        
        public static string ReinforcementVector {
            get {
                return ResourceManager.GetString("ReinforcementVector", resourceCulture);
            }
        }
        
        public static string ReportSettings {
            get {
                return ResourceManager.GetString("ReportSettings", resourceCulture);
            }
        }
        
        public static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }
        
        public static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        public static string ResultsPresentedFor {
            get {
                return ResourceManager.GetString("ResultsPresentedFor", resourceCulture);
            }
        }
        
        public static string RightBeam {
            get {
                return ResourceManager.GetString("RightBeam", resourceCulture);
            }
        }
        
        public static string RsTT {
            get {
                return ResourceManager.GetString("RsTT", resourceCulture);
            }
        }
        
        public static string RtTT {
            get {
                return ResourceManager.GetString("RtTT", resourceCulture);
            }
        }
        
        public static string SLS {
            get {
                return ResourceManager.GetString("SLS", resourceCulture);
            }
        }
        
        public static string SLSCrack {
            get {
                return ResourceManager.GetString("SLSCrack", resourceCulture);
            }
        }
        
        public static string SLSDeflection {
            get {
                return ResourceManager.GetString("SLSDeflection", resourceCulture);
            }
        }
        
        public static string SLSStress {
            get {
                return ResourceManager.GetString("SLSStress", resourceCulture);
            }
        }
        
        public static string Screenshot {
            get {
                return ResourceManager.GetString("Screenshot", resourceCulture);
            }
        }
        
        public static string SelectCompType {
            get {
                return ResourceManager.GetString("SelectCompType", resourceCulture);
            }
        }
        
        public static string SelectCompTypeAll {
            get {
                return ResourceManager.GetString("SelectCompTypeAll", resourceCulture);
            }
        }
        
        public static string SelectionOfLimitState {
            get {
                return ResourceManager.GetString("SelectionOfLimitState", resourceCulture);
            }
        }
        
        public static string SelectionOfLimitStateTT {
            get {
                return ResourceManager.GetString("SelectionOfLimitStateTT", resourceCulture);
            }
        }
        
        public static string ShortTermEffect {
            get {
                return ResourceManager.GetString("ShortTermEffect", resourceCulture);
            }
        }
        
        public static string SingleReinfBar {
            get {
                return ResourceManager.GetString("SingleReinfBar", resourceCulture);
            }
        }
        
        public static string SingleReinfBarTT {
            get {
                return ResourceManager.GetString("SingleReinfBarTT", resourceCulture);
            }
        }
        
        public static string Slab {
            get {
                return ResourceManager.GetString("Slab", resourceCulture);
            }
        }
        
        public static string Softening {
            get {
                return ResourceManager.GetString("Softening", resourceCulture);
            }
        }
        
        public static string SofteningGraphDefinition {
            get {
                return ResourceManager.GetString("SofteningGraphDefinition", resourceCulture);
            }
        }
        
        public static string SofteningGraphDefinitionTT {
            get {
                return ResourceManager.GetString("SofteningGraphDefinitionTT", resourceCulture);
            }
        }
        
        public static string SofteniningGraph {
            get {
                return ResourceManager.GetString("SofteniningGraph", resourceCulture);
            }
        }
        
        public static string SofteniningGraphTT {
            get {
                return ResourceManager.GetString("SofteniningGraphTT", resourceCulture);
            }
        }
        
        public static string Steel {
            get {
                return ResourceManager.GetString("Steel", resourceCulture);
            }
        }
        
        public static string Strength {
            get {
                return ResourceManager.GetString("Strength", resourceCulture);
            }
        }
        
        public static string Stress {
            get {
                return ResourceManager.GetString("Stress", resourceCulture);
            }
        }
        
        public static string StressLimitation {
            get {
                return ResourceManager.GetString("StressLimitation", resourceCulture);
            }
        }
        
        public static string StressLimitation_ComponentName {
            get {
                return ResourceManager.GetString("StressLimitation_ComponentName", resourceCulture);
            }
        }
        
        public static string StressLimitation_ResultFor {
            get {
                return ResourceManager.GetString("StressLimitation_ResultFor", resourceCulture);
            }
        }
        
        public static string Strings_General {
            get {
                return ResourceManager.GetString("Strings_General", resourceCulture);
            }
        }
        
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        public static string SummaryListCalcCase {
            get {
                return ResourceManager.GetString("SummaryListCalcCase", resourceCulture);
            }
        }
        
        public static string Surface {
            get {
                return ResourceManager.GetString("Surface", resourceCulture);
            }
        }
        
        public static string SurfaceImpulseTT {
            get {
                return ResourceManager.GetString("SurfaceImpulseTT", resourceCulture);
            }
        }
        
        public static string SurfaceLoad {
            get {
                return ResourceManager.GetString("SurfaceLoad", resourceCulture);
            }
        }
        
        public static string SurfaceLoadAppliedToTT {
            get {
                return ResourceManager.GetString("SurfaceLoadAppliedToTT", resourceCulture);
            }
        }
        
        public static string SurfaceLoadSelectCompTypeTT {
            get {
                return ResourceManager.GetString("SurfaceLoadSelectCompTypeTT", resourceCulture);
            }
        }
        
        public static string SurfaceLoadTT {
            get {
                return ResourceManager.GetString("SurfaceLoadTT", resourceCulture);
            }
        }
        
        public static string TaskGeometryVM_1DMemberHint {
            get {
                return ResourceManager.GetString("TaskGeometryVM_1DMemberHint", resourceCulture);
            }
        }
        
        public static string TaskGeometryVM_1DMemberInformationMessage {
            get {
                return ResourceManager.GetString("TaskGeometryVM_1DMemberInformationMessage", resourceCulture);
            }
        }
        
        public static string TaskGeometryVM_AreaBC_Info {
            get {
                return ResourceManager.GetString("TaskGeometryVM_AreaBC_Info", resourceCulture);
            }
        }
        
        public static string TemplateDescription {
            get {
                return ResourceManager.GetString("TemplateDescription", resourceCulture);
            }
        }
        
        public static string Tendons {
            get {
                return ResourceManager.GetString("Tendons", resourceCulture);
            }
        }
        
        public static string TensionStiffeningRequired {
            get {
                return ResourceManager.GetString("TensionStiffeningRequired", resourceCulture);
            }
        }
        
        public static string TensionStiffeningRequiredTT {
            get {
                return ResourceManager.GetString("TensionStiffeningRequiredTT", resourceCulture);
            }
        }
        
        public static string ThicknessCaption {
            get {
                return ResourceManager.GetString("ThicknessCaption", resourceCulture);
            }
        }
        
        public static string TrimmedEnd {
            get {
                return ResourceManager.GetString("TrimmedEnd", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string ULS {
            get {
                return ResourceManager.GetString("ULS", resourceCulture);
            }
        }
        
        public static string ULSTT {
            get {
                return ResourceManager.GetString("ULSTT", resourceCulture);
            }
        }
        
        public static string UlsStrength {
            get {
                return ResourceManager.GetString("UlsStrength", resourceCulture);
            }
        }
        
        public static string UlsStrengthConcrete {
            get {
                return ResourceManager.GetString("UlsStrengthConcrete", resourceCulture);
            }
        }
        
        public static string UlsStrengthReinforcement {
            get {
                return ResourceManager.GetString("UlsStrengthReinforcement", resourceCulture);
            }
        }
        
        public static string UlsStrengthTendon {
            get {
                return ResourceManager.GetString("UlsStrengthTendon", resourceCulture);
            }
        }
        
        public static string UniaxialCompression {
            get {
                return ResourceManager.GetString("UniaxialCompression", resourceCulture);
            }
        }
        
        public static string UnknownVersion {
            get {
                return ResourceManager.GetString("UnknownVersion", resourceCulture);
            }
        }
        
        public static string UnsupportedDataVersion {
            get {
                return ResourceManager.GetString("UnsupportedDataVersion", resourceCulture);
            }
        }
        
        public static string UpperColumn {
            get {
                return ResourceManager.GetString("UpperColumn", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueBeg {
            get {
                return ResourceManager.GetString("ValueBeg", resourceCulture);
            }
        }
        
        public static string ValueEnd {
            get {
                return ResourceManager.GetString("ValueEnd", resourceCulture);
            }
        }
        
        public static string ValuePresentedFor {
            get {
                return ResourceManager.GetString("ValuePresentedFor", resourceCulture);
            }
        }
        
        public static string ValuePresentedForSelected {
            get {
                return ResourceManager.GetString("ValuePresentedForSelected", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string WidthCaption {
            get {
                return ResourceManager.GetString("WidthCaption", resourceCulture);
            }
        }
        
        public static string WireMeshArea {
            get {
                return ResourceManager.GetString("WireMeshArea", resourceCulture);
            }
        }
        
        public static string connectionSelectError {
            get {
                return ResourceManager.GetString("connectionSelectError", resourceCulture);
            }
        }
    }
}
