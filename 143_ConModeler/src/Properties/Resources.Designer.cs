namespace ConModeler.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources {
        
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("ConModeler.Properties.Resources", typeof(Resources).Assembly);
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

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_StrainHardeningFactor {
            get {
                return ResourceManager.GetString("Diss_StrainHardeningFactor", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_CprUserDefined {
            get {
                return ResourceManager.GetString("Diss_CprUserDefined", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string CfgApplyStrainHardeningTT {
            get {
                return ResourceManager.GetString("CfgApplyStrainHardeningTT", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_ApplyStrainHardening {
            get {
                return ResourceManager.GetString("Diss_ApplyStrainHardening", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_ApplyStrainHardeningTT {
            get {
                return ResourceManager.GetString("Diss_ApplyStrainHardeningTT", resourceCulture);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static string Diss_ConnectionCoeff {
            get {
                return ResourceManager.GetString("Diss_ConnectionCoeff", resourceCulture);
            }
        }
        
        public static string ASDfactors {
            get {
                return ResourceManager.GetString("ASDfactors", resourceCulture);
            }
        }
        
        public static string AddBoreHoles {
            get {
                return ResourceManager.GetString("AddBoreHoles", resourceCulture);
            }
        }
        
        public static string AddBoreHolesTT {
            get {
                return ResourceManager.GetString("AddBoreHolesTT", resourceCulture);
            }
        }
        
        public static string Align {
            get {
                return ResourceManager.GetString("Align", resourceCulture);
            }
        }
        
        public static string AlignedPlate {
            get {
                return ResourceManager.GetString("AlignedPlate", resourceCulture);
            }
        }
        
        public static string AllTemplates {
            get {
                return ResourceManager.GetString("AllTemplates", resourceCulture);
            }
        }
        
        public static string AllWelds {
            get {
                return ResourceManager.GetString("AllWelds", resourceCulture);
            }
        }
        
        public static string AllWeldsTT {
            get {
                return ResourceManager.GetString("AllWeldsTT", resourceCulture);
            }
        }
        
        public static string AlphaCCTT {
            get {
                return ResourceManager.GetString("AlphaCCTT", resourceCulture);
            }
        }
        
        public static string AnalysedMemberNotfound {
            get {
                return ResourceManager.GetString("AnalysedMemberNotfound", resourceCulture);
            }
        }
        
        public static string Analysis {
            get {
                return ResourceManager.GetString("Analysis", resourceCulture);
            }
        }
        
        public static string AnalysisGNL {
            get {
                return ResourceManager.GetString("AnalysisGNL", resourceCulture);
            }
        }
        
        public static string AnalysisGNLTT {
            get {
                return ResourceManager.GetString("AnalysisGNLTT", resourceCulture);
            }
        }
        
        public static string AnalysisParamGroup {
            get {
                return ResourceManager.GetString("AnalysisParamGroup", resourceCulture);
            }
        }
        
        public static string AnalysisType_MaxCapacity {
            get {
                return ResourceManager.GetString("AnalysisType_MaxCapacity", resourceCulture);
            }
        }
        
        public static string AnalysisType_Stiffness {
            get {
                return ResourceManager.GetString("AnalysisType_Stiffness", resourceCulture);
            }
        }
        
        public static string AnalysisType_StresStrain {
            get {
                return ResourceManager.GetString("AnalysisType_StresStrain", resourceCulture);
            }
        }
        
        public static string AnalysisType_TotalCapacity {
            get {
                return ResourceManager.GetString("AnalysisType_TotalCapacity", resourceCulture);
            }
        }
        
        public static string AnchorLenStiff {
            get {
                return ResourceManager.GetString("AnchorLenStiff", resourceCulture);
            }
        }
        
        public static string AnchorLenStiffTT {
            get {
                return ResourceManager.GetString("AnchorLenStiffTT", resourceCulture);
            }
        }
        
        public static string AnchorLengthCaption {
            get {
                return ResourceManager.GetString("AnchorLengthCaption", resourceCulture);
            }
        }
        
        public static string AnchorLengthTT {
            get {
                return ResourceManager.GetString("AnchorLengthTT", resourceCulture);
            }
        }
        
        public static string AnchorTypeData {
            get {
                return ResourceManager.GetString("AnchorTypeData", resourceCulture);
            }
        }
        
        public static string AnchorTypeDataSize {
            get {
                return ResourceManager.GetString("AnchorTypeDataSize", resourceCulture);
            }
        }
        
        public static string AnchorTypeDataSizeTT {
            get {
                return ResourceManager.GetString("AnchorTypeDataSizeTT", resourceCulture);
            }
        }
        
        public static string AnchorTypeDataTT {
            get {
                return ResourceManager.GetString("AnchorTypeDataTT", resourceCulture);
            }
        }
        
        public static string AnchorTypeStraight {
            get {
                return ResourceManager.GetString("AnchorTypeStraight", resourceCulture);
            }
        }
        
        public static string AnchorsBottomCaption {
            get {
                return ResourceManager.GetString("AnchorsBottomCaption", resourceCulture);
            }
        }
        
        public static string AnchorsBottomTT {
            get {
                return ResourceManager.GetString("AnchorsBottomTT", resourceCulture);
            }
        }
        
        public static string AnchorsCaption {
            get {
                return ResourceManager.GetString("AnchorsCaption", resourceCulture);
            }
        }
        
        public static string AnchorsLeftCaption {
            get {
                return ResourceManager.GetString("AnchorsLeftCaption", resourceCulture);
            }
        }
        
        public static string AnchorsLeftTT {
            get {
                return ResourceManager.GetString("AnchorsLeftTT", resourceCulture);
            }
        }
        
        public static string AnchorsLoadTypeSNIP {
            get {
                return ResourceManager.GetString("AnchorsLoadTypeSNIP", resourceCulture);
            }
        }
        
        public static string AnchorsLoadTypeSNIP_TT {
            get {
                return ResourceManager.GetString("AnchorsLoadTypeSNIP_TT", resourceCulture);
            }
        }
        
        public static string AnchorsNotChecked {
            get {
                return ResourceManager.GetString("AnchorsNotChecked", resourceCulture);
            }
        }
        
        public static string AnchorsRightCaption {
            get {
                return ResourceManager.GetString("AnchorsRightCaption", resourceCulture);
            }
        }
        
        public static string AnchorsRightTT {
            get {
                return ResourceManager.GetString("AnchorsRightTT", resourceCulture);
            }
        }
        
        public static string AnchorsTopCaption {
            get {
                return ResourceManager.GetString("AnchorsTopCaption", resourceCulture);
            }
        }
        
        public static string AnchorsTopTT {
            get {
                return ResourceManager.GetString("AnchorsTopTT", resourceCulture);
            }
        }
        
        public static string Angles {
            get {
                return ResourceManager.GetString("Angles", resourceCulture);
            }
        }
        
        public static string AnglesTT {
            get {
                return ResourceManager.GetString("AnglesTT", resourceCulture);
            }
        }
        
        public static string ApplyBetapInfluence {
            get {
                return ResourceManager.GetString("ApplyBetapInfluence", resourceCulture);
            }
        }
        
        public static string ApplyBetapInfluenceΤΤ {
            get {
                return ResourceManager.GetString("ApplyBetapInfluenceΤΤ", resourceCulture);
            }
        }
        
        public static string ApplyBoltInteraction {
            get {
                return ResourceManager.GetString("ApplyBoltInteraction", resourceCulture);
            }
        }
        
        public static string ApplyBoltInteractionTT {
            get {
                return ResourceManager.GetString("ApplyBoltInteractionTT", resourceCulture);
            }
        }
        
        public static string ApplyGeneralDiagram {
            get {
                return ResourceManager.GetString("ApplyGeneralDiagram", resourceCulture);
            }
        }
        
        public static string ApplyGeneralDiagramTT {
            get {
                return ResourceManager.GetString("ApplyGeneralDiagramTT", resourceCulture);
            }
        }
        
        public static string ApplyInteractionBolt {
            get {
                return ResourceManager.GetString("ApplyInteractionBolt", resourceCulture);
            }
        }
        
        public static string ApplyPlasticWeldElements {
            get {
                return ResourceManager.GetString("ApplyPlasticWeldElements", resourceCulture);
            }
        }
        
        public static string BackingPlateCreate {
            get {
                return ResourceManager.GetString("BackingPlateCreate", resourceCulture);
            }
        }
        
        public static string BackingPlateGroup {
            get {
                return ResourceManager.GetString("BackingPlateGroup", resourceCulture);
            }
        }
        
        public static string BackingPlateOffsetBottom {
            get {
                return ResourceManager.GetString("BackingPlateOffsetBottom", resourceCulture);
            }
        }
        
        public static string BackingPlateOffsetBottomTT {
            get {
                return ResourceManager.GetString("BackingPlateOffsetBottomTT", resourceCulture);
            }
        }
        
        public static string BackingPlateOffsetTop {
            get {
                return ResourceManager.GetString("BackingPlateOffsetTop", resourceCulture);
            }
        }
        
        public static string BackingPlateOffsetTopTT {
            get {
                return ResourceManager.GetString("BackingPlateOffsetTopTT", resourceCulture);
            }
        }
        
        public static string BadMaterial {
            get {
                return ResourceManager.GetString("BadMaterial", resourceCulture);
            }
        }
        
        public static string BaseMetalCapacity {
            get {
                return ResourceManager.GetString("BaseMetalCapacity", resourceCulture);
            }
        }
        
        public static string BasePlt_CoordSys {
            get {
                return ResourceManager.GetString("BasePlt_CoordSys", resourceCulture);
            }
        }
        
        public static string BasePlt_CoordSysTT {
            get {
                return ResourceManager.GetString("BasePlt_CoordSysTT", resourceCulture);
            }
        }
        
        public static string BasicLicenceWarning {
            get {
                return ResourceManager.GetString("BasicLicenceWarning", resourceCulture);
            }
        }
        
        public static string BearingAngle {
            get {
                return ResourceManager.GetString("BearingAngle", resourceCulture);
            }
        }
        
        public static string BearingAngleTT {
            get {
                return ResourceManager.GetString("BearingAngleTT", resourceCulture);
            }
        }
        
        public static string BearingCheck {
            get {
                return ResourceManager.GetString("BearingCheck", resourceCulture);
            }
        }
        
        public static string BearingCheckTT {
            get {
                return ResourceManager.GetString("BearingCheckTT", resourceCulture);
            }
        }
        
        public static string BearingFactor {
            get {
                return ResourceManager.GetString("BearingFactor", resourceCulture);
            }
        }
        
        public static string BearingMemberNotfound {
            get {
                return ResourceManager.GetString("BearingMemberNotfound", resourceCulture);
            }
        }
        
        public static string BeginCaption {
            get {
                return ResourceManager.GetString("BeginCaption", resourceCulture);
            }
        }
        
        public static string BoltSlipRes {
            get {
                return ResourceManager.GetString("BoltSlipRes", resourceCulture);
            }
        }
        
        public static string BoltSlipRes_ASDTT {
            get {
                return ResourceManager.GetString("BoltSlipRes_ASDTT", resourceCulture);
            }
        }
        
        public static string BoltSlipRes_LRFDTT {
            get {
                return ResourceManager.GetString("BoltSlipRes_LRFDTT", resourceCulture);
            }
        }
        
        public static string BoltStiffnessCoefficientAxial {
            get {
                return ResourceManager.GetString("BoltStiffnessCoefficientAxial", resourceCulture);
            }
        }
        
        public static string BoltStiffnessCoefficientShear {
            get {
                return ResourceManager.GetString("BoltStiffnessCoefficientShear", resourceCulture);
            }
        }
        
        public static string BoltTensionForce {
            get {
                return ResourceManager.GetString("BoltTensionForce", resourceCulture);
            }
        }
        
        public static string BoltTensionLimitDecreased {
            get {
                return ResourceManager.GetString("BoltTensionLimitDecreased", resourceCulture);
            }
        }
        
        public static string Bolts {
            get {
                return ResourceManager.GetString("Bolts", resourceCulture);
            }
        }
        
        public static string BoltsPositionOrigin {
            get {
                return ResourceManager.GetString("BoltsPositionOrigin", resourceCulture);
            }
        }
        
        public static string BoltsPositionOriginTT {
            get {
                return ResourceManager.GetString("BoltsPositionOriginTT", resourceCulture);
            }
        }
        
        public static string Bolts_BEO {
            get {
                return ResourceManager.GetString("Bolts_BEO", resourceCulture);
            }
        }
        
        public static string Bolts_BEO_TT {
            get {
                return ResourceManager.GetString("Bolts_BEO_TT", resourceCulture);
            }
        }
        
        public static string Bolts_BSO {
            get {
                return ResourceManager.GetString("Bolts_BSO", resourceCulture);
            }
        }
        
        public static string Bolts_BSO_TT {
            get {
                return ResourceManager.GetString("Bolts_BSO_TT", resourceCulture);
            }
        }
        
        public static string Bolts_BoltType {
            get {
                return ResourceManager.GetString("Bolts_BoltType", resourceCulture);
            }
        }
        
        public static string Bolts_BoltType_TT {
            get {
                return ResourceManager.GetString("Bolts_BoltType_TT", resourceCulture);
            }
        }
        
        public static string Both {
            get {
                return ResourceManager.GetString("Both", resourceCulture);
            }
        }
        
        public static string Buckling {
            get {
                return ResourceManager.GetString("Buckling", resourceCulture);
            }
        }
        
        public static string BucklingAnalysis {
            get {
                return ResourceManager.GetString("BucklingAnalysis", resourceCulture);
            }
        }
        
        public static string CPLT_BEO {
            get {
                return ResourceManager.GetString("CPLT_BEO", resourceCulture);
            }
        }
        
        public static string CPLT_BoltsOnInsertedPlt {
            get {
                return ResourceManager.GetString("CPLT_BoltsOnInsertedPlt", resourceCulture);
            }
        }
        
        public static string CPLT_BoltsOnTonguePlt {
            get {
                return ResourceManager.GetString("CPLT_BoltsOnTonguePlt", resourceCulture);
            }
        }
        
        public static string CPLT_CapPlate {
            get {
                return ResourceManager.GetString("CPLT_CapPlate", resourceCulture);
            }
        }
        
        public static string CPLT_CutOfEndedBeam_distance {
            get {
                return ResourceManager.GetString("CPLT_CutOfEndedBeam_distance", resourceCulture);
            }
        }
        
        public static string CPLT_DoubleTonguePlt {
            get {
                return ResourceManager.GetString("CPLT_DoubleTonguePlt", resourceCulture);
            }
        }
        
        public static string CPLT_ExistingPltOnMember {
            get {
                return ResourceManager.GetString("CPLT_ExistingPltOnMember", resourceCulture);
            }
        }
        
        public static string CPLT_InsertedPlate {
            get {
                return ResourceManager.GetString("CPLT_InsertedPlate", resourceCulture);
            }
        }
        
        public static string CPLT_InsertedPlateType {
            get {
                return ResourceManager.GetString("CPLT_InsertedPlateType", resourceCulture);
            }
        }
        
        public static string CPLT_InsertedPltToCapWeld {
            get {
                return ResourceManager.GetString("CPLT_InsertedPltToCapWeld", resourceCulture);
            }
        }
        
        public static string CPLT_NewGussPlt {
            get {
                return ResourceManager.GetString("CPLT_NewGussPlt", resourceCulture);
            }
        }
        
        public static string CPLT_NewGussPlt2x {
            get {
                return ResourceManager.GetString("CPLT_NewGussPlt2x", resourceCulture);
            }
        }
        
        public static string CPLT_NewGussPltWeld {
            get {
                return ResourceManager.GetString("CPLT_NewGussPltWeld", resourceCulture);
            }
        }
        
        public static string CPLT_NoTonguePlt {
            get {
                return ResourceManager.GetString("CPLT_NoTonguePlt", resourceCulture);
            }
        }
        
        public static string CPLT_Plate_type {
            get {
                return ResourceManager.GetString("CPLT_Plate_type", resourceCulture);
            }
        }
        
        public static string CPLT_ShearOnBgrids {
            get {
                return ResourceManager.GetString("CPLT_ShearOnBgrids", resourceCulture);
            }
        }
        
        public static string CPLT_ShiftOfPlate {
            get {
                return ResourceManager.GetString("CPLT_ShiftOfPlate", resourceCulture);
            }
        }
        
        public static string CPLT_SingleTonguePlt {
            get {
                return ResourceManager.GetString("CPLT_SingleTonguePlt", resourceCulture);
            }
        }
        
        public static string CPLT_SurfaceOffset {
            get {
                return ResourceManager.GetString("CPLT_SurfaceOffset", resourceCulture);
            }
        }
        
        public static string CPLT_TimberMember {
            get {
                return ResourceManager.GetString("CPLT_TimberMember", resourceCulture);
            }
        }
        
        public static string CPLT_TonguePlate {
            get {
                return ResourceManager.GetString("CPLT_TonguePlate", resourceCulture);
            }
        }
        
        public static string CPLT_TonguePlateType {
            get {
                return ResourceManager.GetString("CPLT_TonguePlateType", resourceCulture);
            }
        }
        
        public static string CPLT_TongutToCapWeld {
            get {
                return ResourceManager.GetString("CPLT_TongutToCapWeld", resourceCulture);
            }
        }
        
        public static string CSDEFC {
            get {
                return ResourceManager.GetString("CSDEFC", resourceCulture);
            }
        }
        
        public static string Calculated {
            get {
                return ResourceManager.GetString("Calculated", resourceCulture);
            }
        }
        
        public static string CanotApplyTemplate {
            get {
                return ResourceManager.GetString("CanotApplyTemplate", resourceCulture);
            }
        }
        
        public static string CapOffset {
            get {
                return ResourceManager.GetString("CapOffset", resourceCulture);
            }
        }
        
        public static string CenterCaption {
            get {
                return ResourceManager.GetString("CenterCaption", resourceCulture);
            }
        }
        
        public static string CenterLine {
            get {
                return ResourceManager.GetString("CenterLine", resourceCulture);
            }
        }
        
        public static string Chamfer {
            get {
                return ResourceManager.GetString("Chamfer", resourceCulture);
            }
        }
        
        public static string CheckDetailing {
            get {
                return ResourceManager.GetString("CheckDetailing", resourceCulture);
            }
        }
        
        public static string CheckDetailingTT {
            get {
                return ResourceManager.GetString("CheckDetailingTT", resourceCulture);
            }
        }
        
        public static string CheckDetailingUSTT {
            get {
                return ResourceManager.GetString("CheckDetailingUSTT", resourceCulture);
            }
        }
        
        public static string CheckGroup {
            get {
                return ResourceManager.GetString("CheckGroup", resourceCulture);
            }
        }
        
        public static string Circle {
            get {
                return ResourceManager.GetString("Circle", resourceCulture);
            }
        }
        
        public static string CleatConnectedMemberTT {
            get {
                return ResourceManager.GetString("CleatConnectedMemberTT", resourceCulture);
            }
        }
        
        public static string CleatToConnectedMemberWeldTT {
            get {
                return ResourceManager.GetString("CleatToConnectedMemberWeldTT", resourceCulture);
            }
        }
        
        public static string CleatToConnectedToMemberWeldTT {
            get {
                return ResourceManager.GetString("CleatToConnectedToMemberWeldTT", resourceCulture);
            }
        }
        
        public static string Cleat_ConnectedToPlateTT {
            get {
                return ResourceManager.GetString("Cleat_ConnectedToPlateTT", resourceCulture);
            }
        }
        
        public static string Cleat_ConnectedToTT {
            get {
                return ResourceManager.GetString("Cleat_ConnectedToTT", resourceCulture);
            }
        }
        
        public static string Cleat_Length {
            get {
                return ResourceManager.GetString("Cleat_Length", resourceCulture);
            }
        }
        
        public static string Cleat_LengthTT {
            get {
                return ResourceManager.GetString("Cleat_LengthTT", resourceCulture);
            }
        }
        
        public static string Cleat_PlateConnectionTypeTT {
            get {
                return ResourceManager.GetString("Cleat_PlateConnectionTypeTT", resourceCulture);
            }
        }
        
        public static string Cleat_PositionTT {
            get {
                return ResourceManager.GetString("Cleat_PositionTT", resourceCulture);
            }
        }
        
        public static string Cleat_Profile {
            get {
                return ResourceManager.GetString("Cleat_Profile", resourceCulture);
            }
        }
        
        public static string Cleat_ProfileConversely {
            get {
                return ResourceManager.GetString("Cleat_ProfileConversely", resourceCulture);
            }
        }
        
        public static string Cleat_ProfileConverselyTT {
            get {
                return ResourceManager.GetString("Cleat_ProfileConverselyTT", resourceCulture);
            }
        }
        
        public static string Cleat_ProfileTT {
            get {
                return ResourceManager.GetString("Cleat_ProfileTT", resourceCulture);
            }
        }
        
        public static string Cleat_SameBoltsOnLegs {
            get {
                return ResourceManager.GetString("Cleat_SameBoltsOnLegs", resourceCulture);
            }
        }
        
        public static string Cleat_SameBoltsOnLegsTT {
            get {
                return ResourceManager.GetString("Cleat_SameBoltsOnLegsTT", resourceCulture);
            }
        }
        
        public static string Cleat_Shift {
            get {
                return ResourceManager.GetString("Cleat_Shift", resourceCulture);
            }
        }
        
        public static string Cleat_ShiftTT {
            get {
                return ResourceManager.GetString("Cleat_ShiftTT", resourceCulture);
            }
        }
        
        public static string CmdErr_BasePlate_CoordSys {
            get {
                return ResourceManager.GetString("CmdErr_BasePlate_CoordSys", resourceCulture);
            }
        }
        
        public static string CmdErr_InvalidProperties {
            get {
                return ResourceManager.GetString("CmdErr_InvalidProperties", resourceCulture);
            }
        }
        
        public static string CmdName_WidenersHeader {
            get {
                return ResourceManager.GetString("CmdName_WidenersHeader", resourceCulture);
            }
        }
        
        public static string CmdStiff_DeltaXTT {
            get {
                return ResourceManager.GetString("CmdStiff_DeltaXTT", resourceCulture);
            }
        }
        
        public static string CmdStiff_GapCaptionTT {
            get {
                return ResourceManager.GetString("CmdStiff_GapCaptionTT", resourceCulture);
            }
        }
        
        public static string CmdStiff_InclinationTT {
            get {
                return ResourceManager.GetString("CmdStiff_InclinationTT", resourceCulture);
            }
        }
        
        public static string CmdStiff_LocationTT {
            get {
                return ResourceManager.GetString("CmdStiff_LocationTT", resourceCulture);
            }
        }
        
        public static string CmdStiff_RepeatedTT {
            get {
                return ResourceManager.GetString("CmdStiff_RepeatedTT", resourceCulture);
            }
        }
        
        public static string CmdStiff_WidthTT {
            get {
                return ResourceManager.GetString("CmdStiff_WidthTT", resourceCulture);
            }
        }
        
        public static string Cmd_AnchorTypeTT {
            get {
                return ResourceManager.GetString("Cmd_AnchorTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_ConcreteGrade {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_ConcreteGrade", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_ConcreteGradeTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_ConcreteGradeTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_FoundBlockHeight {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_FoundBlockHeight", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_FoundBlockHeightTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_FoundBlockHeightTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_FoundBlockOffset {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_FoundBlockOffset", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_FoundBlockOffsetTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_FoundBlockOffsetTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_FoundationBlock {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_FoundationBlock", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_Geometry {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_Geometry", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_GeometryTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_GeometryTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_MemberTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_MemberTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetBottom {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetBottom", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetBottomTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetBottomTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetLeft {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetLeft", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetLeftTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetLeftTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetRight {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetRight", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetRightTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetRightTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetTop {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetTop", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OffsetTopTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OffsetTopTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_Orientation {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_Orientation", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_OrientationTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_OrientationTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_ShearForceTransfer {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_ShearForceTransfer", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_ShearForceTransferTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_ShearForceTransferTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_ShearIronCss {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_ShearIronCss", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_ShearIronLength {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_ShearIronLength", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_ShearIronLengthTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_ShearIronLengthTT", resourceCulture);
            }
        }
        
        public static string Cmd_BasePlate_SymmetryTT {
            get {
                return ResourceManager.GetString("Cmd_BasePlate_SymmetryTT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Axis {
            get {
                return ResourceManager.GetString("Cmd_Beam_Axis", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_ConnectedBy {
            get {
                return ResourceManager.GetString("Cmd_Beam_ConnectedBy", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Css {
            get {
                return ResourceManager.GetString("Cmd_Beam_Css", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_CssTT {
            get {
                return ResourceManager.GetString("Cmd_Beam_CssTT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_DefinedBy {
            get {
                return ResourceManager.GetString("Cmd_Beam_DefinedBy", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Direction {
            get {
                return ResourceManager.GetString("Cmd_Beam_Direction", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_DirectionTT {
            get {
                return ResourceManager.GetString("Cmd_Beam_DirectionTT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Err_Alpha {
            get {
                return ResourceManager.GetString("Cmd_Beam_Err_Alpha", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Err_Beta {
            get {
                return ResourceManager.GetString("Cmd_Beam_Err_Beta", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Err_LoadedInX {
            get {
                return ResourceManager.GetString("Cmd_Beam_Err_LoadedInX", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_InserPoint {
            get {
                return ResourceManager.GetString("Cmd_Beam_InserPoint", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_InserPoint_TT {
            get {
                return ResourceManager.GetString("Cmd_Beam_InserPoint_TT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Lcs {
            get {
                return ResourceManager.GetString("Cmd_Beam_Lcs", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_LengthTT {
            get {
                return ResourceManager.GetString("Cmd_Beam_LengthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Model {
            get {
                return ResourceManager.GetString("Cmd_Beam_Model", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_ModelTT {
            get {
                return ResourceManager.GetString("Cmd_Beam_ModelTT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Offset_ex {
            get {
                return ResourceManager.GetString("Cmd_Beam_Offset_ex", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Offset_ex_TT {
            get {
                return ResourceManager.GetString("Cmd_Beam_Offset_ex_TT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Offset_ey {
            get {
                return ResourceManager.GetString("Cmd_Beam_Offset_ey", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Offset_ey_TT {
            get {
                return ResourceManager.GetString("Cmd_Beam_Offset_ey_TT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Offset_ez {
            get {
                return ResourceManager.GetString("Cmd_Beam_Offset_ez", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Offset_ez_TT {
            get {
                return ResourceManager.GetString("Cmd_Beam_Offset_ez_TT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Pitch {
            get {
                return ResourceManager.GetString("Cmd_Beam_Pitch", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_PitchTT {
            get {
                return ResourceManager.GetString("Cmd_Beam_PitchTT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Rotation {
            get {
                return ResourceManager.GetString("Cmd_Beam_Rotation", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_RotationTT {
            get {
                return ResourceManager.GetString("Cmd_Beam_RotationTT", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Rotations {
            get {
                return ResourceManager.GetString("Cmd_Beam_Rotations", resourceCulture);
            }
        }
        
        public static string Cmd_Beam_Vector {
            get {
                return ResourceManager.GetString("Cmd_Beam_Vector", resourceCulture);
            }
        }
        
        public static string Cmd_BoltAnchorTypeTT {
            get {
                return ResourceManager.GetString("Cmd_BoltAnchorTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_BoltTypeTT {
            get {
                return ResourceManager.GetString("Cmd_BoltTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Bolt_ShearForceTransfer {
            get {
                return ResourceManager.GetString("Cmd_Bolt_ShearForceTransfer", resourceCulture);
            }
        }
        
        public static string Cmd_Bolt_ShearForceTransferTT {
            get {
                return ResourceManager.GetString("Cmd_Bolt_ShearForceTransferTT", resourceCulture);
            }
        }
        
        public static string Cmd_CinGrid_ItemsCountErr {
            get {
                return ResourceManager.GetString("Cmd_CinGrid_ItemsCountErr", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_AnchoredTo {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_AnchoredTo", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_AnchoredToTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_AnchoredToTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_Beam {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_Beam", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_BeamPart {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_BeamPart", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_BeamPartTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_BeamPartTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_BeamTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_BeamTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_ExistingBlock {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_ExistingBlock", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_FastenerType {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_FastenerType", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_FastenerTypeTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_FastenerTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_ItemType {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_ItemType", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_ItemTypeTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_ItemTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_ItemsCount {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_ItemsCount", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_ItemsCountTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_ItemsCountTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_LastEntity {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_LastEntity", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_LastEntityTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_LastEntityTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_Plate {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_Plate", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_PlateTT {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_PlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_ConGrid_RelatedTo {
            get {
                return ResourceManager.GetString("Cmd_ConGrid_RelatedTo", resourceCulture);
            }
        }
        
        public static string Cmd_CssPart {
            get {
                return ResourceManager.GetString("Cmd_CssPart", resourceCulture);
            }
        }
        
        public static string Cmd_CssParts {
            get {
                return ResourceManager.GetString("Cmd_CssParts", resourceCulture);
            }
        }
        
        public static string Cmd_Cut_Closer {
            get {
                return ResourceManager.GetString("Cmd_Cut_Closer", resourceCulture);
            }
        }
        
        public static string Cmd_Cut_Farther {
            get {
                return ResourceManager.GetString("Cmd_Cut_Farther", resourceCulture);
            }
        }
        
        public static string Cmd_Cut_MemberTT {
            get {
                return ResourceManager.GetString("Cmd_Cut_MemberTT", resourceCulture);
            }
        }
        
        public static string Cmd_Cut_Parallel {
            get {
                return ResourceManager.GetString("Cmd_Cut_Parallel", resourceCulture);
            }
        }
        
        public static string Cmd_Cut_Perpendicular {
            get {
                return ResourceManager.GetString("Cmd_Cut_Perpendicular", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingMethod {
            get {
                return ResourceManager.GetString("Cmd_CuttingMethod", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingMethodBoundingBox {
            get {
                return ResourceManager.GetString("Cmd_CuttingMethodBoundingBox", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingMethodMitre {
            get {
                return ResourceManager.GetString("Cmd_CuttingMethodMitre", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingMethodSurface {
            get {
                return ResourceManager.GetString("Cmd_CuttingMethodSurface", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingMethodSurface_All {
            get {
                return ResourceManager.GetString("Cmd_CuttingMethodSurface_All", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingMethodTT {
            get {
                return ResourceManager.GetString("Cmd_CuttingMethodTT", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingMethodTT_Surface {
            get {
                return ResourceManager.GetString("Cmd_CuttingMethodTT_Surface", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingObjType {
            get {
                return ResourceManager.GetString("Cmd_CuttingObjType", resourceCulture);
            }
        }
        
        public static string Cmd_CuttingObjTypeTT {
            get {
                return ResourceManager.GetString("Cmd_CuttingObjTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_DeltaX {
            get {
                return ResourceManager.GetString("Cmd_DeltaX", resourceCulture);
            }
        }
        
        public static string Cmd_Depth {
            get {
                return ResourceManager.GetString("Cmd_Depth", resourceCulture);
            }
        }
        
        public static string Cmd_DepthTT {
            get {
                return ResourceManager.GetString("Cmd_DepthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Diameter {
            get {
                return ResourceManager.GetString("Cmd_Diameter", resourceCulture);
            }
        }
        
        public static string Cmd_DiameterTT {
            get {
                return ResourceManager.GetString("Cmd_DiameterTT", resourceCulture);
            }
        }
        
        public static string Cmd_Dimension_D1 {
            get {
                return ResourceManager.GetString("Cmd_Dimension_D1", resourceCulture);
            }
        }
        
        public static string Cmd_Dimension_D1TT {
            get {
                return ResourceManager.GetString("Cmd_Dimension_D1TT", resourceCulture);
            }
        }
        
        public static string Cmd_Dimension_D2 {
            get {
                return ResourceManager.GetString("Cmd_Dimension_D2", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlateConnectionTypeTT {
            get {
                return ResourceManager.GetString("Cmd_EndPlateConnectionTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlateMember1TT {
            get {
                return ResourceManager.GetString("Cmd_EndPlateMember1TT", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlateMember2TT {
            get {
                return ResourceManager.GetString("Cmd_EndPlateMember2TT", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlateOnFlangesBeamHeightAutomaticTT {
            get {
                return ResourceManager.GetString("Cmd_EndPlateOnFlangesBeamHeightAutomaticTT", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlateOnFlangesRelatedToMemTT {
            get {
                return ResourceManager.GetString("Cmd_EndPlateOnFlangesRelatedToMemTT", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlateRelatedToMemTT {
            get {
                return ResourceManager.GetString("Cmd_EndPlateRelatedToMemTT", resourceCulture);
            }
        }
        
        public static string Cmd_EndPlateRelatedToPlateTT {
            get {
                return ResourceManager.GetString("Cmd_EndPlateRelatedToPlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_EndpPlateUs_HeightOfWeldedEp {
            get {
                return ResourceManager.GetString("Cmd_EndpPlateUs_HeightOfWeldedEp", resourceCulture);
            }
        }
        
        public static string Cmd_EndpPlateUs_HeightOfWeldedEp_TT {
            get {
                return ResourceManager.GetString("Cmd_EndpPlateUs_HeightOfWeldedEp_TT", resourceCulture);
            }
        }
        
        public static string Cmd_EndpPlateUs_HorizontalShift {
            get {
                return ResourceManager.GetString("Cmd_EndpPlateUs_HorizontalShift", resourceCulture);
            }
        }
        
        public static string Cmd_EndpPlateUs_HorizontalShift_TT {
            get {
                return ResourceManager.GetString("Cmd_EndpPlateUs_HorizontalShift_TT", resourceCulture);
            }
        }
        
        public static string Cmd_EndpPlateUs_WidthOfWeldedEp {
            get {
                return ResourceManager.GetString("Cmd_EndpPlateUs_WidthOfWeldedEp", resourceCulture);
            }
        }
        
        public static string Cmd_EndpPlateUs_WidthOfWeldedEp_TT {
            get {
                return ResourceManager.GetString("Cmd_EndpPlateUs_WidthOfWeldedEp_TT", resourceCulture);
            }
        }
        
        public static string Cmd_FinPlateConnectionTypeTT {
            get {
                return ResourceManager.GetString("Cmd_FinPlateConnectionTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_FinPlateMemberTT {
            get {
                return ResourceManager.GetString("Cmd_FinPlateMemberTT", resourceCulture);
            }
        }
        
        public static string Cmd_FinPlateRelatedToMemTT {
            get {
                return ResourceManager.GetString("Cmd_FinPlateRelatedToMemTT", resourceCulture);
            }
        }
        
        public static string Cmd_GussetPlateConnectionTypeTT {
            get {
                return ResourceManager.GetString("Cmd_GussetPlateConnectionTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Inclination {
            get {
                return ResourceManager.GetString("Cmd_Inclination", resourceCulture);
            }
        }
        
        public static string Cmd_LineSupport_Name {
            get {
                return ResourceManager.GetString("Cmd_LineSupport_Name", resourceCulture);
            }
        }
        
        public static string Cmd_LineSupport_TT {
            get {
                return ResourceManager.GetString("Cmd_LineSupport_TT", resourceCulture);
            }
        }
        
        public static string Cmd_Member {
            get {
                return ResourceManager.GetString("Cmd_Member", resourceCulture);
            }
        }
        
        public static string Cmd_Number {
            get {
                return ResourceManager.GetString("Cmd_Number", resourceCulture);
            }
        }
        
        public static string Cmd_OffsetX_DepthTT {
            get {
                return ResourceManager.GetString("Cmd_OffsetX_DepthTT", resourceCulture);
            }
        }
        
        public static string Cmd_OffsetY_DepthTT {
            get {
                return ResourceManager.GetString("Cmd_OffsetY_DepthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_CssPartTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_CssPartTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_DepthTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_DepthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_DogBone_DepthTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_DogBone_DepthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_DogBone_WidthTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_DogBone_WidthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Excentricity {
            get {
                return ResourceManager.GetString("Cmd_Opening_Excentricity", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_MemTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_MemTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Notch_Depth {
            get {
                return ResourceManager.GetString("Cmd_Opening_Notch_Depth", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Notch_DepthTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_Notch_DepthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Notch_Width {
            get {
                return ResourceManager.GetString("Cmd_Opening_Notch_Width", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Notch_WidthTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_Notch_WidthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Nsides {
            get {
                return ResourceManager.GetString("Cmd_Opening_Nsides", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_NsidesTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_NsidesTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_PosX {
            get {
                return ResourceManager.GetString("Cmd_Opening_PosX", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Rotation {
            get {
                return ResourceManager.GetString("Cmd_Opening_Rotation", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_RotationTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_RotationTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_RoundingsTooLarge {
            get {
                return ResourceManager.GetString("Cmd_Opening_RoundingsTooLarge", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_ShapeTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_ShapeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_Stiffener {
            get {
                return ResourceManager.GetString("Cmd_Opening_Stiffener", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_StiffenerTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_StiffenerTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_StiffenerThicknessTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_StiffenerThicknessTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_StiffenerWidth {
            get {
                return ResourceManager.GetString("Cmd_Opening_StiffenerWidth", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_StiffenerWidthTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_StiffenerWidthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Opening_WidthTT {
            get {
                return ResourceManager.GetString("Cmd_Opening_WidthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Pl2PlPosXTT {
            get {
                return ResourceManager.GetString("Cmd_Pl2PlPosXTT", resourceCulture);
            }
        }
        
        public static string Cmd_Plate2PlateConnectionTypeTT {
            get {
                return ResourceManager.GetString("Cmd_Plate2PlateConnectionTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Plate2PlateMem1TT {
            get {
                return ResourceManager.GetString("Cmd_Plate2PlateMem1TT", resourceCulture);
            }
        }
        
        public static string Cmd_Plate2PlateMem2TT {
            get {
                return ResourceManager.GetString("Cmd_Plate2PlateMem2TT", resourceCulture);
            }
        }
        
        public static string Cmd_PlateInnerRadius {
            get {
                return ResourceManager.GetString("Cmd_PlateInnerRadius", resourceCulture);
            }
        }
        
        public static string Cmd_PlateOuterRadius {
            get {
                return ResourceManager.GetString("Cmd_PlateOuterRadius", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingItemType {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingItemType", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingItemTypeTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingItemTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingMember {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingMember", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingMemberPart {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingMemberPart", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingMemberPartTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingMemberPartTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingMemberTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingMemberTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingPlate {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingPlate", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingPlateTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingPlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingSurface {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingSurface", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_CuttingSurfaceTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_CuttingSurfaceTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedItemType {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedItemType", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedItemTypeTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedItemTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedMember {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedMember", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedMemberPart {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedMemberPart", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedMemberPartTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedMemberPartTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedMemberTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedMemberTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedPlate {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedPlate", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_ModifiedPlateTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_ModifiedPlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_RemainingPart {
            get {
                return ResourceManager.GetString("Cmd_PltCut_RemainingPart", resourceCulture);
            }
        }
        
        public static string Cmd_PltCut_RemainingPartTT {
            get {
                return ResourceManager.GetString("Cmd_PltCut_RemainingPartTT", resourceCulture);
            }
        }
        
        public static string Cmd_Plt_MaterialTT {
            get {
                return ResourceManager.GetString("Cmd_Plt_MaterialTT", resourceCulture);
            }
        }
        
        public static string Cmd_Plt_ThicknessTT {
            get {
                return ResourceManager.GetString("Cmd_Plt_ThicknessTT", resourceCulture);
            }
        }
        
        public static string Cmd_PositionX {
            get {
                return ResourceManager.GetString("Cmd_PositionX", resourceCulture);
            }
        }
        
        public static string Cmd_PositionY {
            get {
                return ResourceManager.GetString("Cmd_PositionY", resourceCulture);
            }
        }
        
        public static string Cmd_Radius {
            get {
                return ResourceManager.GetString("Cmd_Radius", resourceCulture);
            }
        }
        
        public static string Cmd_RelatedItem {
            get {
                return ResourceManager.GetString("Cmd_RelatedItem", resourceCulture);
            }
        }
        
        public static string Cmd_RelatedObjType {
            get {
                return ResourceManager.GetString("Cmd_RelatedObjType", resourceCulture);
            }
        }
        
        public static string Cmd_RelatedObjTypeTT {
            get {
                return ResourceManager.GetString("Cmd_RelatedObjTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Repeated {
            get {
                return ResourceManager.GetString("Cmd_Repeated", resourceCulture);
            }
        }
        
        public static string Cmd_Rib_D1_ChamferDepth {
            get {
                return ResourceManager.GetString("Cmd_Rib_D1_ChamferDepth", resourceCulture);
            }
        }
        
        public static string Cmd_Rib_D2_ChamferWidth {
            get {
                return ResourceManager.GetString("Cmd_Rib_D2_ChamferWidth", resourceCulture);
            }
        }
        
        public static string Cmd_Rib_DeltaXTT {
            get {
                return ResourceManager.GetString("Cmd_Rib_DeltaXTT", resourceCulture);
            }
        }
        
        public static string Cmd_Rib_PositionXTT {
            get {
                return ResourceManager.GetString("Cmd_Rib_PositionXTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_Azimuth {
            get {
                return ResourceManager.GetString("Cmd_Ribs_Azimuth", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_AzimuthTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_AzimuthTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_CssParts {
            get {
                return ResourceManager.GetString("Cmd_Ribs_CssParts", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_CssPartsTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_CssPartsTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_IncludeFirst {
            get {
                return ResourceManager.GetString("Cmd_Ribs_IncludeFirst", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_IncludeFirstTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_IncludeFirstTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_IncludeLast {
            get {
                return ResourceManager.GetString("Cmd_Ribs_IncludeLast", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_IncludeLastTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_IncludeLastTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_LocationTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_LocationTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_MemTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_MemTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_PlacementTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_PlacementTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_RadialRibDivision {
            get {
                return ResourceManager.GetString("Cmd_Ribs_RadialRibDivision", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_RadialRibDivisionTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_RadialRibDivisionTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_RelatedItemTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_RelatedItemTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_RepeatedTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_RepeatedTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_RibAngle {
            get {
                return ResourceManager.GetString("Cmd_Ribs_RibAngle", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_RibAngleTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_RibAngleTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_ShapeTT {
            get {
                return ResourceManager.GetString("Cmd_Ribs_ShapeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Ribs_Surface {
            get {
                return ResourceManager.GetString("Cmd_Ribs_Surface", resourceCulture);
            }
        }
        
        public static string Cmd_RoundingRadius {
            get {
                return ResourceManager.GetString("Cmd_RoundingRadius", resourceCulture);
            }
        }
        
        public static string Cmd_RoundingRadiusTT {
            get {
                return ResourceManager.GetString("Cmd_RoundingRadiusTT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_B1 {
            get {
                return ResourceManager.GetString("Cmd_Splice_B1", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_B1TT {
            get {
                return ResourceManager.GetString("Cmd_Splice_B1TT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_B2 {
            get {
                return ResourceManager.GetString("Cmd_Splice_B2", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_B2TT {
            get {
                return ResourceManager.GetString("Cmd_Splice_B2TT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_BackingPlate {
            get {
                return ResourceManager.GetString("Cmd_Splice_BackingPlate", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_BackingPlateOffset {
            get {
                return ResourceManager.GetString("Cmd_Splice_BackingPlateOffset", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_BackingPlateOffsetTT {
            get {
                return ResourceManager.GetString("Cmd_Splice_BackingPlateOffsetTT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_BackingPlateTT {
            get {
                return ResourceManager.GetString("Cmd_Splice_BackingPlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_ConTypeTT {
            get {
                return ResourceManager.GetString("Cmd_Splice_ConTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_ConnectedToTT {
            get {
                return ResourceManager.GetString("Cmd_Splice_ConnectedToTT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_ExistingPlateTT {
            get {
                return ResourceManager.GetString("Cmd_Splice_ExistingPlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_MemberTT {
            get {
                return ResourceManager.GetString("Cmd_Splice_MemberTT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_Offset1 {
            get {
                return ResourceManager.GetString("Cmd_Splice_Offset1", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_Offset1TT {
            get {
                return ResourceManager.GetString("Cmd_Splice_Offset1TT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_Offset2 {
            get {
                return ResourceManager.GetString("Cmd_Splice_Offset2", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_Offset2TT {
            get {
                return ResourceManager.GetString("Cmd_Splice_Offset2TT", resourceCulture);
            }
        }
        
        public static string Cmd_Splice_PlateTT {
            get {
                return ResourceManager.GetString("Cmd_Splice_PlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_InvalidNumberErr {
            get {
                return ResourceManager.GetString("Cmd_Stiff_InvalidNumberErr", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_MemTT {
            get {
                return ResourceManager.GetString("Cmd_Stiff_MemTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_OffsetBottom {
            get {
                return ResourceManager.GetString("Cmd_Stiff_OffsetBottom", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_OffsetBottomTT {
            get {
                return ResourceManager.GetString("Cmd_Stiff_OffsetBottomTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_OffsetTop {
            get {
                return ResourceManager.GetString("Cmd_Stiff_OffsetTop", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_OffsetTopTT {
            get {
                return ResourceManager.GetString("Cmd_Stiff_OffsetTopTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_TaperSize {
            get {
                return ResourceManager.GetString("Cmd_Stiff_TaperSize", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_TaperSizeTT {
            get {
                return ResourceManager.GetString("Cmd_Stiff_TaperSizeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_Tapered {
            get {
                return ResourceManager.GetString("Cmd_Stiff_Tapered", resourceCulture);
            }
        }
        
        public static string Cmd_Stiff_TaperedTT {
            get {
                return ResourceManager.GetString("Cmd_Stiff_TaperedTT", resourceCulture);
            }
        }
        
        public static string Cmd_StiffenerPosTT {
            get {
                return ResourceManager.GetString("Cmd_StiffenerPosTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_Explode {
            get {
                return ResourceManager.GetString("Cmd_Stub_Explode", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_ExplodeTT {
            get {
                return ResourceManager.GetString("Cmd_Stub_ExplodeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliBot {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliBot", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliBotTT {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliBotTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliLeft {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliLeft", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliLeftTT {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliLeftTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliRight {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliRight", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliRightTT {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliRightTT", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliTop {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliTop", resourceCulture);
            }
        }
        
        public static string Cmd_Stub_IncliTopTT {
            get {
                return ResourceManager.GetString("Cmd_Stub_IncliTopTT", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgeBeam {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgeBeam", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgeBeamTT {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgeBeamTT", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgeInx {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgeInx", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgeInxTT {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgeInxTT", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgeItemType {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgeItemType", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgeItemTypeTT {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgeItemTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgePlate {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgePlate", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_EdgePlateTT {
            get {
                return ResourceManager.GetString("Cmd_Weld_EdgePlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_FirstPlate {
            get {
                return ResourceManager.GetString("Cmd_Weld_FirstPlate", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_SecondPlate {
            get {
                return ResourceManager.GetString("Cmd_Weld_SecondPlate", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_SurfaceBeam {
            get {
                return ResourceManager.GetString("Cmd_Weld_SurfaceBeam", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_SurfaceBeamTT {
            get {
                return ResourceManager.GetString("Cmd_Weld_SurfaceBeamTT", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_SurfaceItemType {
            get {
                return ResourceManager.GetString("Cmd_Weld_SurfaceItemType", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_SurfacePlate {
            get {
                return ResourceManager.GetString("Cmd_Weld_SurfacePlate", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_SurfacePlateTT {
            get {
                return ResourceManager.GetString("Cmd_Weld_SurfacePlateTT", resourceCulture);
            }
        }
        
        public static string Cmd_Weld_SurfacetemTypeTT {
            get {
                return ResourceManager.GetString("Cmd_Weld_SurfacetemTypeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Wid_CssPartsTT {
            get {
                return ResourceManager.GetString("Cmd_Wid_CssPartsTT", resourceCulture);
            }
        }
        
        public static string Cmd_Wid_FlangeThicknessTT {
            get {
                return ResourceManager.GetString("Cmd_Wid_FlangeThicknessTT", resourceCulture);
            }
        }
        
        public static string Cmd_Wid_FlangeWidth {
            get {
                return ResourceManager.GetString("Cmd_Wid_FlangeWidth", resourceCulture);
            }
        }
        
        public static string Cmd_Wid_LocationTT {
            get {
                return ResourceManager.GetString("Cmd_Wid_LocationTT", resourceCulture);
            }
        }
        
        public static string Cmd_Wid_MemTT {
            get {
                return ResourceManager.GetString("Cmd_Wid_MemTT", resourceCulture);
            }
        }
        
        public static string Cmd_Wid_RelatedItemTT {
            get {
                return ResourceManager.GetString("Cmd_Wid_RelatedItemTT", resourceCulture);
            }
        }
        
        public static string Cmd_Wid_ShapeTT {
            get {
                return ResourceManager.GetString("Cmd_Wid_ShapeTT", resourceCulture);
            }
        }
        
        public static string Cmd_Width {
            get {
                return ResourceManager.GetString("Cmd_Width", resourceCulture);
            }
        }
        
        public static string Cmd_WidthTT {
            get {
                return ResourceManager.GetString("Cmd_WidthTT", resourceCulture);
            }
        }
        
        public static string Cmd_WorkPlane_RotX {
            get {
                return ResourceManager.GetString("Cmd_WorkPlane_RotX", resourceCulture);
            }
        }
        
        public static string Cmd_WorkPlane_RotXTT {
            get {
                return ResourceManager.GetString("Cmd_WorkPlane_RotXTT", resourceCulture);
            }
        }
        
        public static string Cmd_WorkPlane_RotY {
            get {
                return ResourceManager.GetString("Cmd_WorkPlane_RotY", resourceCulture);
            }
        }
        
        public static string Cmd_WorkPlane_RotYTT {
            get {
                return ResourceManager.GetString("Cmd_WorkPlane_RotYTT", resourceCulture);
            }
        }
        
        public static string CodeReferences {
            get {
                return ResourceManager.GetString("CodeReferences", resourceCulture);
            }
        }
        
        public static string CombinedTensileShearFactor {
            get {
                return ResourceManager.GetString("CombinedTensileShearFactor", resourceCulture);
            }
        }
        
        public static string ConcreteBlock {
            get {
                return ResourceManager.GetString("ConcreteBlock", resourceCulture);
            }
        }
        
        public static string ConeBreakoutCheckTypeBoth {
            get {
                return ResourceManager.GetString("ConeBreakoutCheckTypeBoth", resourceCulture);
            }
        }
        
        public static string ConeBreakoutCheckTypeNone {
            get {
                return ResourceManager.GetString("ConeBreakoutCheckTypeNone", resourceCulture);
            }
        }
        
        public static string ConeBreakoutCheckTypeShear {
            get {
                return ResourceManager.GetString("ConeBreakoutCheckTypeShear", resourceCulture);
            }
        }
        
        public static string ConeBreakoutCheckTypeTension {
            get {
                return ResourceManager.GetString("ConeBreakoutCheckTypeTension", resourceCulture);
            }
        }
        
        public static string ConeBreakoutResistanceCheck {
            get {
                return ResourceManager.GetString("ConeBreakoutResistanceCheck", resourceCulture);
            }
        }
        
        public static string ConeBreakoutResistanceTT {
            get {
                return ResourceManager.GetString("ConeBreakoutResistanceTT", resourceCulture);
            }
        }
        
        public static string ConnType_WeldedToConnected {
            get {
                return ResourceManager.GetString("ConnType_WeldedToConnected", resourceCulture);
            }
        }
        
        public static string ConnType_WeldedToMember {
            get {
                return ResourceManager.GetString("ConnType_WeldedToMember", resourceCulture);
            }
        }
        
        public static string ConnectedMemberToGussetWeldTT {
            get {
                return ResourceManager.GetString("ConnectedMemberToGussetWeldTT", resourceCulture);
            }
        }
        
        public static string ConnectedTo {
            get {
                return ResourceManager.GetString("ConnectedTo", resourceCulture);
            }
        }
        
        public static string ConnectedToType {
            get {
                return ResourceManager.GetString("ConnectedToType", resourceCulture);
            }
        }
        
        public static string ConnectedToTypeTT {
            get {
                return ResourceManager.GetString("ConnectedToTypeTT", resourceCulture);
            }
        }
        
        public static string ConnectionTemplates {
            get {
                return ResourceManager.GetString("ConnectionTemplates", resourceCulture);
            }
        }
        
        public static string ConnectionType {
            get {
                return ResourceManager.GetString("ConnectionType", resourceCulture);
            }
        }
        
        public static string ConnectionType_Bolted {
            get {
                return ResourceManager.GetString("ConnectionType_Bolted", resourceCulture);
            }
        }
        
        public static string ConnectionType_Welded {
            get {
                return ResourceManager.GetString("ConnectionType_Welded", resourceCulture);
            }
        }
        
        public static string ConnectorGrid {
            get {
                return ResourceManager.GetString("ConnectorGrid", resourceCulture);
            }
        }
        
        public static string ConnectorGridTT {
            get {
                return ResourceManager.GetString("ConnectorGridTT", resourceCulture);
            }
        }
        
        public static string ConnectorGridType1stShifted {
            get {
                return ResourceManager.GetString("ConnectorGridType1stShifted", resourceCulture);
            }
        }
        
        public static string ConnectorGridType1stShiftedShort {
            get {
                return ResourceManager.GetString("ConnectorGridType1stShiftedShort", resourceCulture);
            }
        }
        
        public static string ConnectorGridType2ndShifted {
            get {
                return ResourceManager.GetString("ConnectorGridType2ndShifted", resourceCulture);
            }
        }
        
        public static string ConnectorGridType2ndShiftedShort {
            get {
                return ResourceManager.GetString("ConnectorGridType2ndShiftedShort", resourceCulture);
            }
        }
        
        public static string ConnectorGridTypeRegular {
            get {
                return ResourceManager.GetString("ConnectorGridTypeRegular", resourceCulture);
            }
        }
        
        public static string ConnectorsHorizontalGrid {
            get {
                return ResourceManager.GetString("ConnectorsHorizontalGrid", resourceCulture);
            }
        }
        
        public static string ConnectorsHorizontalGridTT {
            get {
                return ResourceManager.GetString("ConnectorsHorizontalGridTT", resourceCulture);
            }
        }
        
        public static string ConnectorsVerticalGrid {
            get {
                return ResourceManager.GetString("ConnectorsVerticalGrid", resourceCulture);
            }
        }
        
        public static string ConnectorsVerticalGridTT {
            get {
                return ResourceManager.GetString("ConnectorsVerticalGridTT", resourceCulture);
            }
        }
        
        public static string ContBeamSegmentCaption {
            get {
                return ResourceManager.GetString("ContBeamSegmentCaption", resourceCulture);
            }
        }
        
        public static string Contact {
            get {
                return ResourceManager.GetString("Contact", resourceCulture);
            }
        }
        
        public static string ContactStress {
            get {
                return ResourceManager.GetString("ContactStress", resourceCulture);
            }
        }
        
        public static string Continuous {
            get {
                return ResourceManager.GetString("Continuous", resourceCulture);
            }
        }
        
        public static string CoordSys_Global {
            get {
                return ResourceManager.GetString("CoordSys_Global", resourceCulture);
            }
        }
        
        public static string CoordSys_Parent {
            get {
                return ResourceManager.GetString("CoordSys_Parent", resourceCulture);
            }
        }
        
        public static string CoordSystem {
            get {
                return ResourceManager.GetString("CoordSystem", resourceCulture);
            }
        }
        
        public static string CoordSystemName {
            get {
                return ResourceManager.GetString("CoordSystemName", resourceCulture);
            }
        }
        
        public static string CoordSystemNameTT {
            get {
                return ResourceManager.GetString("CoordSystemNameTT", resourceCulture);
            }
        }
        
        public static string CoordSystemOrthogonal {
            get {
                return ResourceManager.GetString("CoordSystemOrthogonal", resourceCulture);
            }
        }
        
        public static string CoordSystemPolar {
            get {
                return ResourceManager.GetString("CoordSystemPolar", resourceCulture);
            }
        }
        
        public static string CostEstimation {
            get {
                return ResourceManager.GetString("CostEstimation", resourceCulture);
            }
        }
        
        public static string CostEstimationInfoMsgGeometryErrors {
            get {
                return ResourceManager.GetString("CostEstimationInfoMsgGeometryErrors", resourceCulture);
            }
        }
        
        public static string CostEstimationInfoMsgMaterialMissing {
            get {
                return ResourceManager.GetString("CostEstimationInfoMsgMaterialMissing", resourceCulture);
            }
        }
        
        public static string CostEstimationInfoMsgUndefinedObject {
            get {
                return ResourceManager.GetString("CostEstimationInfoMsgUndefinedObject", resourceCulture);
            }
        }
        
        public static string CostEstimationInfoMsgUnitCostMissing {
            get {
                return ResourceManager.GetString("CostEstimationInfoMsgUnitCostMissing", resourceCulture);
            }
        }
        
        public static string CostSummary {
            get {
                return ResourceManager.GetString("CostSummary", resourceCulture);
            }
        }
        
        public static string CrackedConcrete {
            get {
                return ResourceManager.GetString("CrackedConcrete", resourceCulture);
            }
        }
        
        public static string CrackedConcreteTT {
            get {
                return ResourceManager.GetString("CrackedConcreteTT", resourceCulture);
            }
        }
        
        public static string Css {
            get {
                return ResourceManager.GetString("Css", resourceCulture);
            }
        }
        
        public static string CutCaption {
            get {
                return ResourceManager.GetString("CutCaption", resourceCulture);
            }
        }
        
        public static string CutCmd_CutBy {
            get {
                return ResourceManager.GetString("CutCmd_CutBy", resourceCulture);
            }
        }
        
        public static string CutCmd_CutByTT {
            get {
                return ResourceManager.GetString("CutCmd_CutByTT", resourceCulture);
            }
        }
        
        public static string CutCmd_CutDirection {
            get {
                return ResourceManager.GetString("CutCmd_CutDirection", resourceCulture);
            }
        }
        
        public static string CutCmd_CutDirectionTT {
            get {
                return ResourceManager.GetString("CutCmd_CutDirectionTT", resourceCulture);
            }
        }
        
        public static string CutCmd_OffsetTT {
            get {
                return ResourceManager.GetString("CutCmd_OffsetTT", resourceCulture);
            }
        }
        
        public static string CutCmd_PositionOfCuttingPln {
            get {
                return ResourceManager.GetString("CutCmd_PositionOfCuttingPln", resourceCulture);
            }
        }
        
        public static string CutCmd_PositionOfCuttingPlnTT {
            get {
                return ResourceManager.GetString("CutCmd_PositionOfCuttingPlnTT", resourceCulture);
            }
        }
        
        public static string CutPartOnMem1 {
            get {
                return ResourceManager.GetString("CutPartOnMem1", resourceCulture);
            }
        }
        
        public static string CutPartOnMem1TT {
            get {
                return ResourceManager.GetString("CutPartOnMem1TT", resourceCulture);
            }
        }
        
        public static string CutPartOnMem2 {
            get {
                return ResourceManager.GetString("CutPartOnMem2", resourceCulture);
            }
        }
        
        public static string CutPartOnMem2TT {
            get {
                return ResourceManager.GetString("CutPartOnMem2TT", resourceCulture);
            }
        }
        
        public static string DecreasingFtrd {
            get {
                return ResourceManager.GetString("DecreasingFtrd", resourceCulture);
            }
        }
        
        public static string DecreasingFtrdTT {
            get {
                return ResourceManager.GetString("DecreasingFtrdTT", resourceCulture);
            }
        }
        
        public static string DeformationCapacity {
            get {
                return ResourceManager.GetString("DeformationCapacity", resourceCulture);
            }
        }
        
        public static string DesignCode {
            get {
                return ResourceManager.GetString("DesignCode", resourceCulture);
            }
        }
        
        public static string DesignData {
            get {
                return ResourceManager.GetString("DesignData", resourceCulture);
            }
        }
        
        public static string Detailing {
            get {
                return ResourceManager.GetString("Detailing", resourceCulture);
            }
        }
        
        public static string DetailingAnchorSpacingD {
            get {
                return ResourceManager.GetString("DetailingAnchorSpacingD", resourceCulture);
            }
        }
        
        public static string DetailingAnchorSpacingD_TT {
            get {
                return ResourceManager.GetString("DetailingAnchorSpacingD_TT", resourceCulture);
            }
        }
        
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        public static string DirectContact {
            get {
                return ResourceManager.GetString("DirectContact", resourceCulture);
            }
        }
        
        public static string DiscreteSpacing {
            get {
                return ResourceManager.GetString("DiscreteSpacing", resourceCulture);
            }
        }
        
        public static string DiscreteSpacing_TT {
            get {
                return ResourceManager.GetString("DiscreteSpacing_TT", resourceCulture);
            }
        }
        
        public static string Diss_ItemName {
            get {
                return ResourceManager.GetString("Diss_ItemName", resourceCulture);
            }
        }
        
        public static string DistanceDiameterBetween {
            get {
                return ResourceManager.GetString("DistanceDiameterBetween", resourceCulture);
            }
        }
        
        public static string DistanceDiameterBetweenAISC {
            get {
                return ResourceManager.GetString("DistanceDiameterBetweenAISC", resourceCulture);
            }
        }
        
        public static string DistanceDiameterBetweenAISC_TT {
            get {
                return ResourceManager.GetString("DistanceDiameterBetweenAISC_TT", resourceCulture);
            }
        }
        
        public static string DistanceDiameterBetweenBP {
            get {
                return ResourceManager.GetString("DistanceDiameterBetweenBP", resourceCulture);
            }
        }
        
        public static string DistanceDiameterBetweenBP_TT {
            get {
                return ResourceManager.GetString("DistanceDiameterBetweenBP_TT", resourceCulture);
            }
        }
        
        public static string DistanceDiameterBetweenTT {
            get {
                return ResourceManager.GetString("DistanceDiameterBetweenTT", resourceCulture);
            }
        }
        
        public static string DistanceDiameterEdge {
            get {
                return ResourceManager.GetString("DistanceDiameterEdge", resourceCulture);
            }
        }
        
        public static string DistanceDiameterEdgeAISC {
            get {
                return ResourceManager.GetString("DistanceDiameterEdgeAISC", resourceCulture);
            }
        }
        
        public static string DistanceDiameterEdgeTT {
            get {
                return ResourceManager.GetString("DistanceDiameterEdgeTT", resourceCulture);
            }
        }
        
        public static string DogBone {
            get {
                return ResourceManager.GetString("DogBone", resourceCulture);
            }
        }
        
        public static string DogBoneArc {
            get {
                return ResourceManager.GetString("DogBoneArc", resourceCulture);
            }
        }
        
        public static string Doubler {
            get {
                return ResourceManager.GetString("Doubler", resourceCulture);
            }
        }
        
        public static string EdgeNegative {
            get {
                return ResourceManager.GetString("EdgeNegative", resourceCulture);
            }
        }
        
        public static string EdgePositive {
            get {
                return ResourceManager.GetString("EdgePositive", resourceCulture);
            }
        }
        
        public static string EffectiveAreaStressCoeff {
            get {
                return ResourceManager.GetString("EffectiveAreaStressCoeff", resourceCulture);
            }
        }
        
        public static string EffectiveAreaStressCoeffTT {
            get {
                return ResourceManager.GetString("EffectiveAreaStressCoeffTT", resourceCulture);
            }
        }
        
        public static string EmptyConn {
            get {
                return ResourceManager.GetString("EmptyConn", resourceCulture);
            }
        }
        
        public static string Enclosed {
            get {
                return ResourceManager.GetString("Enclosed", resourceCulture);
            }
        }
        
        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }
        
        public static string EndPlateStiffenerWeldTT {
            get {
                return ResourceManager.GetString("EndPlateStiffenerWeldTT", resourceCulture);
            }
        }
        
        public static string EndPlateWeldTT {
            get {
                return ResourceManager.GetString("EndPlateWeldTT", resourceCulture);
            }
        }
        
        public static string EndPlate_HeightAutomatic {
            get {
                return ResourceManager.GetString("EndPlate_HeightAutomatic", resourceCulture);
            }
        }
        
        public static string EndPlate_HeightAutomaticTT {
            get {
                return ResourceManager.GetString("EndPlate_HeightAutomaticTT", resourceCulture);
            }
        }
        
        public static string EndPlate_Stiff_Type {
            get {
                return ResourceManager.GetString("EndPlate_Stiff_Type", resourceCulture);
            }
        }
        
        public static string EndPlate_Stiff_TypeFull {
            get {
                return ResourceManager.GetString("EndPlate_Stiff_TypeFull", resourceCulture);
            }
        }
        
        public static string EndPlate_Stiff_TypeNone {
            get {
                return ResourceManager.GetString("EndPlate_Stiff_TypeNone", resourceCulture);
            }
        }
        
        public static string EndPlate_Stiff_TypePartial {
            get {
                return ResourceManager.GetString("EndPlate_Stiff_TypePartial", resourceCulture);
            }
        }
        
        public static string EndPlate_Stiff_TypeTT {
            get {
                return ResourceManager.GetString("EndPlate_Stiff_TypeTT", resourceCulture);
            }
        }
        
        public static string EndPlate_Stiffener {
            get {
                return ResourceManager.GetString("EndPlate_Stiffener", resourceCulture);
            }
        }
        
        public static string EndedBeamSegmentCaption {
            get {
                return ResourceManager.GetString("EndedBeamSegmentCaption", resourceCulture);
            }
        }
        
        public static string EqStrainCaption {
            get {
                return ResourceManager.GetString("EqStrainCaption", resourceCulture);
            }
        }
        
        public static string EqStressCaption {
            get {
                return ResourceManager.GetString("EqStressCaption", resourceCulture);
            }
        }
        
        public static string EquilibriumNO {
            get {
                return ResourceManager.GetString("EquilibriumNO", resourceCulture);
            }
        }
        
        public static string EquilibriumYes {
            get {
                return ResourceManager.GetString("EquilibriumYes", resourceCulture);
            }
        }
        
        public static string EquivalentStress {
            get {
                return ResourceManager.GetString("EquivalentStress", resourceCulture);
            }
        }
        
        public static string ExistingBlock {
            get {
                return ResourceManager.GetString("ExistingBlock", resourceCulture);
            }
        }
        
        public static string Explanations {
            get {
                return ResourceManager.GetString("Explanations", resourceCulture);
            }
        }
        
        public static string FactorPreloadBolt {
            get {
                return ResourceManager.GetString("FactorPreloadBolt", resourceCulture);
            }
        }
        
        public static string FactorPreloadBoltTT {
            get {
                return ResourceManager.GetString("FactorPreloadBoltTT", resourceCulture);
            }
        }
        
        public static string FastenersGroup {
            get {
                return ResourceManager.GetString("FastenersGroup", resourceCulture);
            }
        }
        
        public static string FatigueSectionOffset {
            get {
                return ResourceManager.GetString("FatigueSectionOffset", resourceCulture);
            }
        }
        
        public static string FatigueSectionOffsetTT {
            get {
                return ResourceManager.GetString("FatigueSectionOffsetTT", resourceCulture);
            }
        }
        
        public static string FilletWelds {
            get {
                return ResourceManager.GetString("FilletWelds", resourceCulture);
            }
        }
        
        public static string FinPlate_GapTT {
            get {
                return ResourceManager.GetString("FinPlate_GapTT", resourceCulture);
            }
        }
        
        public static string FinPlate_Overlap {
            get {
                return ResourceManager.GetString("FinPlate_Overlap", resourceCulture);
            }
        }
        
        public static string FinPlate_OverlapTT {
            get {
                return ResourceManager.GetString("FinPlate_OverlapTT", resourceCulture);
            }
        }
        
        public static string FinToConnectedWeldTT {
            get {
                return ResourceManager.GetString("FinToConnectedWeldTT", resourceCulture);
            }
        }
        
        public static string FinToMemberWeldTT {
            get {
                return ResourceManager.GetString("FinToMemberWeldTT", resourceCulture);
            }
        }
        
        public static string FirstConnectedPlate {
            get {
                return ResourceManager.GetString("FirstConnectedPlate", resourceCulture);
            }
        }
        
        public static string FlangeThickness {
            get {
                return ResourceManager.GetString("FlangeThickness", resourceCulture);
            }
        }
        
        public static string FlangeWidth {
            get {
                return ResourceManager.GetString("FlangeWidth", resourceCulture);
            }
        }
        
        public static string FlangesCaption {
            get {
                return ResourceManager.GetString("FlangesCaption", resourceCulture);
            }
        }
        
        public static string FlangesWeldTT {
            get {
                return ResourceManager.GetString("FlangesWeldTT", resourceCulture);
            }
        }
        
        public static string Fls {
            get {
                return ResourceManager.GetString("Fls", resourceCulture);
            }
        }
        
        public static string FlsTT {
            get {
                return ResourceManager.GetString("FlsTT", resourceCulture);
            }
        }
        
        public static string Flt {
            get {
                return ResourceManager.GetString("Flt", resourceCulture);
            }
        }
        
        public static string FltTT {
            get {
                return ResourceManager.GetString("FltTT", resourceCulture);
            }
        }
        
        public static string FondationStress {
            get {
                return ResourceManager.GetString("FondationStress", resourceCulture);
            }
        }
        
        public static string ForceResultant {
            get {
                return ResourceManager.GetString("ForceResultant", resourceCulture);
            }
        }
        
        public static string ForcesIn {
            get {
                return ResourceManager.GetString("ForcesIn", resourceCulture);
            }
        }
        
        public static string ForcesInTT {
            get {
                return ResourceManager.GetString("ForcesInTT", resourceCulture);
            }
        }
        
        public static string ForcesPosition {
            get {
                return ResourceManager.GetString("ForcesPosition", resourceCulture);
            }
        }
        
        public static string ForcesPositionTT {
            get {
                return ResourceManager.GetString("ForcesPositionTT", resourceCulture);
            }
        }
        
        public static string FoundationConctactType {
            get {
                return ResourceManager.GetString("FoundationConctactType", resourceCulture);
            }
        }
        
        public static string FoundationConctactTypeTT {
            get {
                return ResourceManager.GetString("FoundationConctactTypeTT", resourceCulture);
            }
        }
        
        public static string FoundationStressCheck {
            get {
                return ResourceManager.GetString("FoundationStressCheck", resourceCulture);
            }
        }
        
        public static string Friction {
            get {
                return ResourceManager.GetString("Friction", resourceCulture);
            }
        }
        
        public static string FrictionCoeff {
            get {
                return ResourceManager.GetString("FrictionCoeff", resourceCulture);
            }
        }
        
        public static string FrictionCoeffTT {
            get {
                return ResourceManager.GetString("FrictionCoeffTT", resourceCulture);
            }
        }
        
        public static string FrictionCoefficientPbolt {
            get {
                return ResourceManager.GetString("FrictionCoefficientPbolt", resourceCulture);
            }
        }
        
        public static string FrictionCoefficientPboltSNIP {
            get {
                return ResourceManager.GetString("FrictionCoefficientPboltSNIP", resourceCulture);
            }
        }
        
        public static string FrictionCoefficientPboltTT {
            get {
                return ResourceManager.GetString("FrictionCoefficientPboltTT", resourceCulture);
            }
        }
        
        public static string FrictionCoefficientPbolta {
            get {
                return ResourceManager.GetString("FrictionCoefficientPbolta", resourceCulture);
            }
        }
        
        public static string FrictionFactor {
            get {
                return ResourceManager.GetString("FrictionFactor", resourceCulture);
            }
        }
        
        public static string FrictionFactorTT {
            get {
                return ResourceManager.GetString("FrictionFactorTT", resourceCulture);
            }
        }
        
        public static string FrictionJointServiceFactorSNIP {
            get {
                return ResourceManager.GetString("FrictionJointServiceFactorSNIP", resourceCulture);
            }
        }
        
        public static string FrictionJointServiceFactorSNIP_TT {
            get {
                return ResourceManager.GetString("FrictionJointServiceFactorSNIP_TT", resourceCulture);
            }
        }
        
        public static string Front {
            get {
                return ResourceManager.GetString("Front", resourceCulture);
            }
        }
        
        public static string FrontBackEnd {
            get {
                return ResourceManager.GetString("FrontBackEnd", resourceCulture);
            }
        }
        
        public static string FullMemberLength_TT {
            get {
                return ResourceManager.GetString("FullMemberLength_TT", resourceCulture);
            }
        }
        
        public static string FullPlateLength {
            get {
                return ResourceManager.GetString("FullPlateLength", resourceCulture);
            }
        }
        
        public static string GUSST_CountOfMembers {
            get {
                return ResourceManager.GetString("GUSST_CountOfMembers", resourceCulture);
            }
        }
        
        public static string GUSST_CountOfPlates {
            get {
                return ResourceManager.GetString("GUSST_CountOfPlates", resourceCulture);
            }
        }
        
        public static string GUSST_Member {
            get {
                return ResourceManager.GetString("GUSST_Member", resourceCulture);
            }
        }
        
        public static string GUSST_Member_TT {
            get {
                return ResourceManager.GetString("GUSST_Member_TT", resourceCulture);
            }
        }
        
        public static string GUSST_Name {
            get {
                return ResourceManager.GetString("GUSST_Name", resourceCulture);
            }
        }
        
        public static string GUSST_Name_Member_TT {
            get {
                return ResourceManager.GetString("GUSST_Name_Member_TT", resourceCulture);
            }
        }
        
        public static string GUSST_Name_Ref_TT {
            get {
                return ResourceManager.GetString("GUSST_Name_Ref_TT", resourceCulture);
            }
        }
        
        public static string GUSST_RefMember {
            get {
                return ResourceManager.GetString("GUSST_RefMember", resourceCulture);
            }
        }
        
        public static string GUSST_RefMember_TT {
            get {
                return ResourceManager.GetString("GUSST_RefMember_TT", resourceCulture);
            }
        }
        
        public static string GUSST_SinglePltExtension {
            get {
                return ResourceManager.GetString("GUSST_SinglePltExtension", resourceCulture);
            }
        }
        
        public static string GUSST_SinglePltExtension_TT {
            get {
                return ResourceManager.GetString("GUSST_SinglePltExtension_TT", resourceCulture);
            }
        }
        
        public static string GUSST_SurfaceOffset_TT {
            get {
                return ResourceManager.GetString("GUSST_SurfaceOffset_TT", resourceCulture);
            }
        }
        
        public static string GapCaption {
            get {
                return ResourceManager.GetString("GapCaption", resourceCulture);
            }
        }
        
        public static string GapContact {
            get {
                return ResourceManager.GetString("GapContact", resourceCulture);
            }
        }
        
        public static string GenPlate_LocJointRxTT {
            get {
                return ResourceManager.GetString("GenPlate_LocJointRxTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocJointXTT {
            get {
                return ResourceManager.GetString("GenPlate_LocJointXTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocMemberLocationTT {
            get {
                return ResourceManager.GetString("GenPlate_LocMemberLocationTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocMemberLocationTT2 {
            get {
                return ResourceManager.GetString("GenPlate_LocMemberLocationTT2", resourceCulture);
            }
        }
        
        public static string GenPlate_LocMemberTT {
            get {
                return ResourceManager.GetString("GenPlate_LocMemberTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocPitch {
            get {
                return ResourceManager.GetString("GenPlate_LocPitch", resourceCulture);
            }
        }
        
        public static string GenPlate_LocPitchTT {
            get {
                return ResourceManager.GetString("GenPlate_LocPitchTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocPlateLocationTT {
            get {
                return ResourceManager.GetString("GenPlate_LocPlateLocationTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocPlateTT {
            get {
                return ResourceManager.GetString("GenPlate_LocPlateTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocRotation {
            get {
                return ResourceManager.GetString("GenPlate_LocRotation", resourceCulture);
            }
        }
        
        public static string GenPlate_LocRotationTT {
            get {
                return ResourceManager.GetString("GenPlate_LocRotationTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocXpositionTT {
            get {
                return ResourceManager.GetString("GenPlate_LocXpositionTT", resourceCulture);
            }
        }
        
        public static string GenPlate_LocYpositionTT {
            get {
                return ResourceManager.GetString("GenPlate_LocYpositionTT", resourceCulture);
            }
        }
        
        public static string GenPlate_PlateEdgeInxTT {
            get {
                return ResourceManager.GetString("GenPlate_PlateEdgeInxTT", resourceCulture);
            }
        }
        
        public static string GenPlate_RelatedTo {
            get {
                return ResourceManager.GetString("GenPlate_RelatedTo", resourceCulture);
            }
        }
        
        public static string GenPlate_RelatedToTT {
            get {
                return ResourceManager.GetString("GenPlate_RelatedToTT", resourceCulture);
            }
        }
        
        public static string GenPlate_Shape {
            get {
                return ResourceManager.GetString("GenPlate_Shape", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeCircR {
            get {
                return ResourceManager.GetString("GenPlate_ShapeCircR", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeCircRTT {
            get {
                return ResourceManager.GetString("GenPlate_ShapeCircRTT", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectB1 {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectB1", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectB1TT {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectB1TT", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectB2 {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectB2", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectB2TT {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectB2TT", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectH1 {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectH1", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectH1TT {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectH1TT", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectH2 {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectH2", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeRectH2TT {
            get {
                return ResourceManager.GetString("GenPlate_ShapeRectH2TT", resourceCulture);
            }
        }
        
        public static string GenPlate_ShapeTT {
            get {
                return ResourceManager.GetString("GenPlate_ShapeTT", resourceCulture);
            }
        }
        
        public static string GenType_LocMemberTypeTT {
            get {
                return ResourceManager.GetString("GenType_LocMemberTypeTT", resourceCulture);
            }
        }
        
        public static string GenType_LocPlateTypeTT {
            get {
                return ResourceManager.GetString("GenType_LocPlateTypeTT", resourceCulture);
            }
        }
        
        public static string GeneralDiagram {
            get {
                return ResourceManager.GetString("GeneralDiagram", resourceCulture);
            }
        }
        
        public static string Geometry {
            get {
                return ResourceManager.GetString("Geometry", resourceCulture);
            }
        }
        
        public static string GreaterOrEqual {
            get {
                return ResourceManager.GetString("GreaterOrEqual", resourceCulture);
            }
        }
        
        public static string GreaterOrEqualZero {
            get {
                return ResourceManager.GetString("GreaterOrEqualZero", resourceCulture);
            }
        }
        
        public static string Guss_AlignedPlate {
            get {
                return ResourceManager.GetString("Guss_AlignedPlate", resourceCulture);
            }
        }
        
        public static string Guss_AlignedPlateTT {
            get {
                return ResourceManager.GetString("Guss_AlignedPlateTT", resourceCulture);
            }
        }
        
        public static string Guss_Alignment {
            get {
                return ResourceManager.GetString("Guss_Alignment", resourceCulture);
            }
        }
        
        public static string Guss_AlignmentTT {
            get {
                return ResourceManager.GetString("Guss_AlignmentTT", resourceCulture);
            }
        }
        
        public static string Guss_BottomObjType {
            get {
                return ResourceManager.GetString("Guss_BottomObjType", resourceCulture);
            }
        }
        
        public static string Guss_BottomObjTypeTT {
            get {
                return ResourceManager.GetString("Guss_BottomObjTypeTT", resourceCulture);
            }
        }
        
        public static string Guss_BottomObject {
            get {
                return ResourceManager.GetString("Guss_BottomObject", resourceCulture);
            }
        }
        
        public static string Guss_BottomObjectTT {
            get {
                return ResourceManager.GetString("Guss_BottomObjectTT", resourceCulture);
            }
        }
        
        public static string Guss_ConnectedMemberTT {
            get {
                return ResourceManager.GetString("Guss_ConnectedMemberTT", resourceCulture);
            }
        }
        
        public static string Guss_ConnectedToExistingPlate {
            get {
                return ResourceManager.GetString("Guss_ConnectedToExistingPlate", resourceCulture);
            }
        }
        
        public static string Guss_ConnectedToFlange {
            get {
                return ResourceManager.GetString("Guss_ConnectedToFlange", resourceCulture);
            }
        }
        
        public static string Guss_ConnectedToNewPlate {
            get {
                return ResourceManager.GetString("Guss_ConnectedToNewPlate", resourceCulture);
            }
        }
        
        public static string Guss_ConnectedToNewPlate2x {
            get {
                return ResourceManager.GetString("Guss_ConnectedToNewPlate2x", resourceCulture);
            }
        }
        
        public static string Guss_ConnectedToTT {
            get {
                return ResourceManager.GetString("Guss_ConnectedToTT", resourceCulture);
            }
        }
        
        public static string Guss_Connection {
            get {
                return ResourceManager.GetString("Guss_Connection", resourceCulture);
            }
        }
        
        public static string Guss_Gap {
            get {
                return ResourceManager.GetString("Guss_Gap", resourceCulture);
            }
        }
        
        public static string Guss_GapTT {
            get {
                return ResourceManager.GetString("Guss_GapTT", resourceCulture);
            }
        }
        
        public static string Guss_MemberPlates {
            get {
                return ResourceManager.GetString("Guss_MemberPlates", resourceCulture);
            }
        }
        
        public static string Guss_MemberPlatesTT {
            get {
                return ResourceManager.GetString("Guss_MemberPlatesTT", resourceCulture);
            }
        }
        
        public static string Guss_Members {
            get {
                return ResourceManager.GetString("Guss_Members", resourceCulture);
            }
        }
        
        public static string Guss_MembersTT {
            get {
                return ResourceManager.GetString("Guss_MembersTT", resourceCulture);
            }
        }
        
        public static string Guss_NotchGap {
            get {
                return ResourceManager.GetString("Guss_NotchGap", resourceCulture);
            }
        }
        
        public static string Guss_NotchGapTT {
            get {
                return ResourceManager.GetString("Guss_NotchGapTT", resourceCulture);
            }
        }
        
        public static string Guss_NotchTT {
            get {
                return ResourceManager.GetString("Guss_NotchTT", resourceCulture);
            }
        }
        
        public static string Guss_NotchTypeNone {
            get {
                return ResourceManager.GetString("Guss_NotchTypeNone", resourceCulture);
            }
        }
        
        public static string Guss_NotchTypeRectangle {
            get {
                return ResourceManager.GetString("Guss_NotchTypeRectangle", resourceCulture);
            }
        }
        
        public static string Guss_NotchTypeRoundingsA {
            get {
                return ResourceManager.GetString("Guss_NotchTypeRoundingsA", resourceCulture);
            }
        }
        
        public static string Guss_NotchTypeRoundingsB {
            get {
                return ResourceManager.GetString("Guss_NotchTypeRoundingsB", resourceCulture);
            }
        }
        
        public static string Guss_Notched {
            get {
                return ResourceManager.GetString("Guss_Notched", resourceCulture);
            }
        }
        
        public static string Guss_Plates {
            get {
                return ResourceManager.GetString("Guss_Plates", resourceCulture);
            }
        }
        
        public static string Guss_PlatesTT {
            get {
                return ResourceManager.GetString("Guss_PlatesTT", resourceCulture);
            }
        }
        
        public static string Guss_PltShapeTT {
            get {
                return ResourceManager.GetString("Guss_PltShapeTT", resourceCulture);
            }
        }
        
        public static string Guss_ShiftingCaption {
            get {
                return ResourceManager.GetString("Guss_ShiftingCaption", resourceCulture);
            }
        }
        
        public static string Guss_ShiftingTT {
            get {
                return ResourceManager.GetString("Guss_ShiftingTT", resourceCulture);
            }
        }
        
        public static string Guss_SideObjType {
            get {
                return ResourceManager.GetString("Guss_SideObjType", resourceCulture);
            }
        }
        
        public static string Guss_SideObjTypeTT {
            get {
                return ResourceManager.GetString("Guss_SideObjTypeTT", resourceCulture);
            }
        }
        
        public static string Guss_SideObject {
            get {
                return ResourceManager.GetString("Guss_SideObject", resourceCulture);
            }
        }
        
        public static string Guss_SideObjectTT {
            get {
                return ResourceManager.GetString("Guss_SideObjectTT", resourceCulture);
            }
        }
        
        public static string GussetWeldTT {
            get {
                return ResourceManager.GetString("GussetWeldTT", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string HeightTT {
            get {
                return ResourceManager.GetString("HeightTT", resourceCulture);
            }
        }
        
        public static string HoleDrilling {
            get {
                return ResourceManager.GetString("HoleDrilling", resourceCulture);
            }
        }
        
        public static string HorizontalEdgeDistance {
            get {
                return ResourceManager.GetString("HorizontalEdgeDistance", resourceCulture);
            }
        }
        
        public static string HorizontalEdgeDistanceTT {
            get {
                return ResourceManager.GetString("HorizontalEdgeDistanceTT", resourceCulture);
            }
        }
        
        public static string HorizontalSpacing {
            get {
                return ResourceManager.GetString("HorizontalSpacing", resourceCulture);
            }
        }
        
        public static string HorizontalSpacingTT {
            get {
                return ResourceManager.GetString("HorizontalSpacingTT", resourceCulture);
            }
        }
        
        public static string InNode {
            get {
                return ResourceManager.GetString("InNode", resourceCulture);
            }
        }
        
        public static string Inserted {
            get {
                return ResourceManager.GetString("Inserted", resourceCulture);
            }
        }
        
        public static string InsideWeldLength {
            get {
                return ResourceManager.GetString("InsideWeldLength", resourceCulture);
            }
        }
        
        public static string Intermittent {
            get {
                return ResourceManager.GetString("Intermittent", resourceCulture);
            }
        }
        
        public static string IntermittentWarning {
            get {
                return ResourceManager.GetString("IntermittentWarning", resourceCulture);
            }
        }
        
        public static string InvalidBeamLength {
            get {
                return ResourceManager.GetString("InvalidBeamLength", resourceCulture);
            }
        }
        
        public static string InvalidGeometry {
            get {
                return ResourceManager.GetString("InvalidGeometry", resourceCulture);
            }
        }
        
        public static string InvalidLcsData {
            get {
                return ResourceManager.GetString("InvalidLcsData", resourceCulture);
            }
        }
        
        public static string InvalidStringFormat {
            get {
                return ResourceManager.GetString("InvalidStringFormat", resourceCulture);
            }
        }
        
        public static string IsSymmetricalCaption {
            get {
                return ResourceManager.GetString("IsSymmetricalCaption", resourceCulture);
            }
        }
        
        public static string IsSymmetricalCaptionTT {
            get {
                return ResourceManager.GetString("IsSymmetricalCaptionTT", resourceCulture);
            }
        }
        
        public static string IsWeldedCaption {
            get {
                return ResourceManager.GetString("IsWeldedCaption", resourceCulture);
            }
        }
        
        public static string IsWeldedCaptionTT {
            get {
                return ResourceManager.GetString("IsWeldedCaptionTT", resourceCulture);
            }
        }
        
        public static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }
        
        public static string ItemsTT {
            get {
                return ResourceManager.GetString("ItemsTT", resourceCulture);
            }
        }
        
        public static string Iteration {
            get {
                return ResourceManager.GetString("Iteration", resourceCulture);
            }
        }
        
        public static string Joint {
            get {
                return ResourceManager.GetString("Joint", resourceCulture);
            }
        }
        
        public static string JointFactorBeta {
            get {
                return ResourceManager.GetString("JointFactorBeta", resourceCulture);
            }
        }
        
        public static string JointFactorBetaTT {
            get {
                return ResourceManager.GetString("JointFactorBetaTT", resourceCulture);
            }
        }
        
        public static string Ks {
            get {
                return ResourceManager.GetString("Ks", resourceCulture);
            }
        }
        
        public static string KsTT {
            get {
                return ResourceManager.GetString("KsTT", resourceCulture);
            }
        }
        
        public static string Ksn {
            get {
                return ResourceManager.GetString("Ksn", resourceCulture);
            }
        }
        
        public static string KsnTT {
            get {
                return ResourceManager.GetString("KsnTT", resourceCulture);
            }
        }
        
        public static string Kt {
            get {
                return ResourceManager.GetString("Kt", resourceCulture);
            }
        }
        
        public static string KtTT {
            get {
                return ResourceManager.GetString("KtTT", resourceCulture);
            }
        }
        
        public static string Ktn {
            get {
                return ResourceManager.GetString("Ktn", resourceCulture);
            }
        }
        
        public static string KtnTT {
            get {
                return ResourceManager.GetString("KtnTT", resourceCulture);
            }
        }
        
        public static string LRFDfactors {
            get {
                return ResourceManager.GetString("LRFDfactors", resourceCulture);
            }
        }
        
        public static string LateralRestraint {
            get {
                return ResourceManager.GetString("LateralRestraint", resourceCulture);
            }
        }
        
        public static string LateralRestraintStiffness {
            get {
                return ResourceManager.GetString("LateralRestraintStiffness", resourceCulture);
            }
        }
        
        public static string LateralRestraintStiffness_TT {
            get {
                return ResourceManager.GetString("LateralRestraintStiffness_TT", resourceCulture);
            }
        }
        
        public static string LateralRestraint_TT {
            get {
                return ResourceManager.GetString("LateralRestraint_TT", resourceCulture);
            }
        }
        
        public static string LegSize {
            get {
                return ResourceManager.GetString("LegSize", resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        public static string LidWeldCaption {
            get {
                return ResourceManager.GetString("LidWeldCaption", resourceCulture);
            }
        }
        
        public static string LidWeldTT {
            get {
                return ResourceManager.GetString("LidWeldTT", resourceCulture);
            }
        }
        
        public static string LimitDeformation {
            get {
                return ResourceManager.GetString("LimitDeformation", resourceCulture);
            }
        }
        
        public static string LimitDeformationCheck {
            get {
                return ResourceManager.GetString("LimitDeformationCheck", resourceCulture);
            }
        }
        
        public static string LimitDeformationCheckTT {
            get {
                return ResourceManager.GetString("LimitDeformationCheckTT", resourceCulture);
            }
        }
        
        public static string LimitDeformationTT {
            get {
                return ResourceManager.GetString("LimitDeformationTT", resourceCulture);
            }
        }
        
        public static string LineSupportDiscrete {
            get {
                return ResourceManager.GetString("LineSupportDiscrete", resourceCulture);
            }
        }
        
        public static string LineSupportType_TT {
            get {
                return ResourceManager.GetString("LineSupportType_TT", resourceCulture);
            }
        }
        
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        public static string LoadEffects {
            get {
                return ResourceManager.GetString("LoadEffects", resourceCulture);
            }
        }
        
        public static string LoadTypeDynamic {
            get {
                return ResourceManager.GetString("LoadTypeDynamic", resourceCulture);
            }
        }
        
        public static string LoadTypeStatic {
            get {
                return ResourceManager.GetString("LoadTypeStatic", resourceCulture);
            }
        }
        
        public static string LoadWarning {
            get {
                return ResourceManager.GetString("LoadWarning", resourceCulture);
            }
        }
        
        public static string LoadWarningFAT {
            get {
                return ResourceManager.GetString("LoadWarningFAT", resourceCulture);
            }
        }
        
        public static string LocDeformation {
            get {
                return ResourceManager.GetString("LocDeformation", resourceCulture);
            }
        }
        
        public static string LocationCaption {
            get {
                return ResourceManager.GetString("LocationCaption", resourceCulture);
            }
        }
        
        public static string Longitudinal {
            get {
                return ResourceManager.GetString("Longitudinal", resourceCulture);
            }
        }
        
        public static string LongitudinalEdgedistance {
            get {
                return ResourceManager.GetString("LongitudinalEdgedistance", resourceCulture);
            }
        }
        
        public static string LongitudinalEdgedistanceTT {
            get {
                return ResourceManager.GetString("LongitudinalEdgedistanceTT", resourceCulture);
            }
        }
        
        public static string LongitudinalSpacing {
            get {
                return ResourceManager.GetString("LongitudinalSpacing", resourceCulture);
            }
        }
        
        public static string LongitudinalSpacingTT {
            get {
                return ResourceManager.GetString("LongitudinalSpacingTT", resourceCulture);
            }
        }
        
        public static string LongitudinalWeldTT {
            get {
                return ResourceManager.GetString("LongitudinalWeldTT", resourceCulture);
            }
        }
        
        public static string MaterialCaption {
            get {
                return ResourceManager.GetString("MaterialCaption", resourceCulture);
            }
        }
        
        public static string MaterialFyFactor {
            get {
                return ResourceManager.GetString("MaterialFyFactor", resourceCulture);
            }
        }
        
        public static string MaterialFyFactorAsdTT {
            get {
                return ResourceManager.GetString("MaterialFyFactorAsdTT", resourceCulture);
            }
        }
        
        public static string MaterialFyFactorLRFD {
            get {
                return ResourceManager.GetString("MaterialFyFactorLRFD", resourceCulture);
            }
        }
        
        public static string MaterialFyFactorLRFDTT {
            get {
                return ResourceManager.GetString("MaterialFyFactorLRFDTT", resourceCulture);
            }
        }
        
        public static string MaxForceElement {
            get {
                return ResourceManager.GetString("MaxForceElement", resourceCulture);
            }
        }
        
        public static string MaxSize {
            get {
                return ResourceManager.GetString("MaxSize", resourceCulture);
            }
        }
        
        public static string MaxSizeTT {
            get {
                return ResourceManager.GetString("MaxSizeTT", resourceCulture);
            }
        }
        
        public static string Mdiv {
            get {
                return ResourceManager.GetString("Mdiv", resourceCulture);
            }
        }
        
        public static string MdivTT {
            get {
                return ResourceManager.GetString("MdivTT", resourceCulture);
            }
        }
        
        public static string Member {
            get {
                return ResourceManager.GetString("Member", resourceCulture);
            }
        }
        
        public static string MemberCaption {
            get {
                return ResourceManager.GetString("MemberCaption", resourceCulture);
            }
        }
        
        public static string MemberLengthRatio {
            get {
                return ResourceManager.GetString("MemberLengthRatio", resourceCulture);
            }
        }
        
        public static string MemberLengthRatioClose {
            get {
                return ResourceManager.GetString("MemberLengthRatioClose", resourceCulture);
            }
        }
        
        public static string MemberLengthRatioOpen {
            get {
                return ResourceManager.GetString("MemberLengthRatioOpen", resourceCulture);
            }
        }
        
        public static string MemberLengthRatioTT {
            get {
                return ResourceManager.GetString("MemberLengthRatioTT", resourceCulture);
            }
        }
        
        public static string MemberOrPlate {
            get {
                return ResourceManager.GetString("MemberOrPlate", resourceCulture);
            }
        }
        
        public static string MemberPartCaption {
            get {
                return ResourceManager.GetString("MemberPartCaption", resourceCulture);
            }
        }
        
        public static string MemberXaxis {
            get {
                return ResourceManager.GetString("MemberXaxis", resourceCulture);
            }
        }
        
        public static string Member_LoadedInXY {
            get {
                return ResourceManager.GetString("Member_LoadedInXY", resourceCulture);
            }
        }
        
        public static string Member_LoadedInXYZ {
            get {
                return ResourceManager.GetString("Member_LoadedInXYZ", resourceCulture);
            }
        }
        
        public static string Member_LoadedInXYZ_NoBend {
            get {
                return ResourceManager.GetString("Member_LoadedInXYZ_NoBend", resourceCulture);
            }
        }
        
        public static string Member_LoadedInXZ {
            get {
                return ResourceManager.GetString("Member_LoadedInXZ", resourceCulture);
            }
        }
        
        public static string MeshParam {
            get {
                return ResourceManager.GetString("MeshParam", resourceCulture);
            }
        }
        
        public static string MinSize {
            get {
                return ResourceManager.GetString("MinSize", resourceCulture);
            }
        }
        
        public static string MinSizeTT {
            get {
                return ResourceManager.GetString("MinSizeTT", resourceCulture);
            }
        }
        
        public static string MirrorY {
            get {
                return ResourceManager.GetString("MirrorY", resourceCulture);
            }
        }
        
        public static string MirrorYTT {
            get {
                return ResourceManager.GetString("MirrorYTT", resourceCulture);
            }
        }
        
        public static string MirrorZ {
            get {
                return ResourceManager.GetString("MirrorZ", resourceCulture);
            }
        }
        
        public static string MirrorZTT {
            get {
                return ResourceManager.GetString("MirrorZTT", resourceCulture);
            }
        }
        
        public static string Model {
            get {
                return ResourceManager.GetString("Model", resourceCulture);
            }
        }
        
        public static string ModifiedItemCaption {
            get {
                return ResourceManager.GetString("ModifiedItemCaption", resourceCulture);
            }
        }
        
        public static string MortarJoint {
            get {
                return ResourceManager.GetString("MortarJoint", resourceCulture);
            }
        }
        
        public static string MortarJointThickness {
            get {
                return ResourceManager.GetString("MortarJointThickness", resourceCulture);
            }
        }
        
        public static string MortarJointThicknessTT {
            get {
                return ResourceManager.GetString("MortarJointThicknessTT", resourceCulture);
            }
        }
        
        public static string Multiply {
            get {
                return ResourceManager.GetString("Multiply", resourceCulture);
            }
        }
        
        public static string MultiplyTT {
            get {
                return ResourceManager.GetString("MultiplyTT", resourceCulture);
            }
        }
        
        public static string NegativeConnectorPositionErrMsg {
            get {
                return ResourceManager.GetString("NegativeConnectorPositionErrMsg", resourceCulture);
            }
        }
        
        public static string NegativeValue {
            get {
                return ResourceManager.GetString("NegativeValue", resourceCulture);
            }
        }
        
        public static string Nep {
            get {
                return ResourceManager.GetString("Nep", resourceCulture);
            }
        }
        
        public static string NewBlock {
            get {
                return ResourceManager.GetString("NewBlock", resourceCulture);
            }
        }
        
        public static string Ngon {
            get {
                return ResourceManager.GetString("Ngon", resourceCulture);
            }
        }
        
        public static string NoPlate {
            get {
                return ResourceManager.GetString("NoPlate", resourceCulture);
            }
        }
        
        public static string Node {
            get {
                return ResourceManager.GetString("Node", resourceCulture);
            }
        }
        
        public static string NonlinearAnalysis {
            get {
                return ResourceManager.GetString("NonlinearAnalysis", resourceCulture);
            }
        }
        
        public static string NormDeflection {
            get {
                return ResourceManager.GetString("NormDeflection", resourceCulture);
            }
        }
        
        public static string NormalStress {
            get {
                return ResourceManager.GetString("NormalStress", resourceCulture);
            }
        }
        
        public static string NotCalculated {
            get {
                return ResourceManager.GetString("NotCalculated", resourceCulture);
            }
        }
        
        public static string NotSpecifiedCaption {
            get {
                return ResourceManager.GetString("NotSpecifiedCaption", resourceCulture);
            }
        }
        
        public static string Notch {
            get {
                return ResourceManager.GetString("Notch", resourceCulture);
            }
        }
        
        public static string NotchOffset {
            get {
                return ResourceManager.GetString("NotchOffset", resourceCulture);
            }
        }
        
        public static string NotchOffsetTT {
            get {
                return ResourceManager.GetString("NotchOffsetTT", resourceCulture);
            }
        }
        
        public static string NotchTT {
            get {
                return ResourceManager.GetString("NotchTT", resourceCulture);
            }
        }
        
        public static string NumElement {
            get {
                return ResourceManager.GetString("NumElement", resourceCulture);
            }
        }
        
        public static string NumElementRhs {
            get {
                return ResourceManager.GetString("NumElementRhs", resourceCulture);
            }
        }
        
        public static string NumElementRhsTT {
            get {
                return ResourceManager.GetString("NumElementRhsTT", resourceCulture);
            }
        }
        
        public static string NumElementTT {
            get {
                return ResourceManager.GetString("NumElementTT", resourceCulture);
            }
        }
        
        public static string NumberIterations {
            get {
                return ResourceManager.GetString("NumberIterations", resourceCulture);
            }
        }
        
        public static string NumberIterationsTT {
            get {
                return ResourceManager.GetString("NumberIterationsTT", resourceCulture);
            }
        }
        
        public static string OffsetCaption {
            get {
                return ResourceManager.GetString("OffsetCaption", resourceCulture);
            }
        }
        
        public static string One {
            get {
                return ResourceManager.GetString("One", resourceCulture);
            }
        }
        
        public static string OptimalCheckLevel {
            get {
                return ResourceManager.GetString("OptimalCheckLevel", resourceCulture);
            }
        }
        
        public static string OutRange {
            get {
                return ResourceManager.GetString("OutRange", resourceCulture);
            }
        }
        
        public static string OverallCheck {
            get {
                return ResourceManager.GetString("OverallCheck", resourceCulture);
            }
        }
        
        public static string OverlapingConnectorsErrMsg {
            get {
                return ResourceManager.GetString("OverlapingConnectorsErrMsg", resourceCulture);
            }
        }
        
        public static string PartType_AllCss {
            get {
                return ResourceManager.GetString("PartType_AllCss", resourceCulture);
            }
        }
        
        public static string PartType_BF {
            get {
                return ResourceManager.GetString("PartType_BF", resourceCulture);
            }
        }
        
        public static string PartType_Beam {
            get {
                return ResourceManager.GetString("PartType_Beam", resourceCulture);
            }
        }
        
        public static string PartType_Flanges {
            get {
                return ResourceManager.GetString("PartType_Flanges", resourceCulture);
            }
        }
        
        public static string PartType_None {
            get {
                return ResourceManager.GetString("PartType_None", resourceCulture);
            }
        }
        
        public static string PartType_Plate {
            get {
                return ResourceManager.GetString("PartType_Plate", resourceCulture);
            }
        }
        
        public static string PartType_PlateOfBeam {
            get {
                return ResourceManager.GetString("PartType_PlateOfBeam", resourceCulture);
            }
        }
        
        public static string PartType_TF {
            get {
                return ResourceManager.GetString("PartType_TF", resourceCulture);
            }
        }
        
        public static string PartType_Webs {
            get {
                return ResourceManager.GetString("PartType_Webs", resourceCulture);
            }
        }
        
        public static string Partial {
            get {
                return ResourceManager.GetString("Partial", resourceCulture);
            }
        }
        
        public static string PartialFactor {
            get {
                return ResourceManager.GetString("PartialFactor", resourceCulture);
            }
        }
        
        public static string PartialFactorBtSNIP {
            get {
                return ResourceManager.GetString("PartialFactorBtSNIP", resourceCulture);
            }
        }
        
        public static string PartialFactorC {
            get {
                return ResourceManager.GetString("PartialFactorC", resourceCulture);
            }
        }
        
        public static string PartialFactorInst {
            get {
                return ResourceManager.GetString("PartialFactorInst", resourceCulture);
            }
        }
        
        public static string PartialFactorNcSNIP {
            get {
                return ResourceManager.GetString("PartialFactorNcSNIP", resourceCulture);
            }
        }
        
        public static string PartialFactorNpSNIP {
            get {
                return ResourceManager.GetString("PartialFactorNpSNIP", resourceCulture);
            }
        }
        
        public static string PartialFactorVcSNIP {
            get {
                return ResourceManager.GetString("PartialFactorVcSNIP", resourceCulture);
            }
        }
        
        public static string PartialFactorVcpSNIP {
            get {
                return ResourceManager.GetString("PartialFactorVcpSNIP", resourceCulture);
            }
        }
        
        public static string PartialFactors {
            get {
                return ResourceManager.GetString("PartialFactors", resourceCulture);
            }
        }
        
        public static string Pinned {
            get {
                return ResourceManager.GetString("Pinned", resourceCulture);
            }
        }
        
        public static string PlasticRecommended {
            get {
                return ResourceManager.GetString("PlasticRecommended", resourceCulture);
            }
        }
        
        public static string PlasticStrain {
            get {
                return ResourceManager.GetString("PlasticStrain", resourceCulture);
            }
        }
        
        public static string PlasticStrainLegend {
            get {
                return ResourceManager.GetString("PlasticStrainLegend", resourceCulture);
            }
        }
        
        public static string PlasticStrainTT {
            get {
                return ResourceManager.GetString("PlasticStrainTT", resourceCulture);
            }
        }
        
        public static string PlateCaption {
            get {
                return ResourceManager.GetString("PlateCaption", resourceCulture);
            }
        }
        
        public static string PlateCutType {
            get {
                return ResourceManager.GetString("PlateCutType", resourceCulture);
            }
        }
        
        public static string PlateDataWarning {
            get {
                return ResourceManager.GetString("PlateDataWarning", resourceCulture);
            }
        }
        
        public static string PlateDataWarningArea {
            get {
                return ResourceManager.GetString("PlateDataWarningArea", resourceCulture);
            }
        }
        
        public static string PlateEditor {
            get {
                return ResourceManager.GetString("PlateEditor", resourceCulture);
            }
        }
        
        public static string PlateIsTooThick {
            get {
                return ResourceManager.GetString("PlateIsTooThick", resourceCulture);
            }
        }
        
        public static string PlateSide_Both {
            get {
                return ResourceManager.GetString("PlateSide_Both", resourceCulture);
            }
        }
        
        public static string PlateSide_Center {
            get {
                return ResourceManager.GetString("PlateSide_Center", resourceCulture);
            }
        }
        
        public static string PlateSide_Lower {
            get {
                return ResourceManager.GetString("PlateSide_Lower", resourceCulture);
            }
        }
        
        public static string PlateSide_Upper {
            get {
                return ResourceManager.GetString("PlateSide_Upper", resourceCulture);
            }
        }
        
        public static string PlateSizeDef_Identical {
            get {
                return ResourceManager.GetString("PlateSizeDef_Identical", resourceCulture);
            }
        }
        
        public static string PlateSizeDef_Rectangle {
            get {
                return ResourceManager.GetString("PlateSizeDef_Rectangle", resourceCulture);
            }
        }
        
        public static string PlateSizeDef_RectangleSym {
            get {
                return ResourceManager.GetString("PlateSizeDef_RectangleSym", resourceCulture);
            }
        }
        
        public static string PlateSizeDef_ToProfile {
            get {
                return ResourceManager.GetString("PlateSizeDef_ToProfile", resourceCulture);
            }
        }
        
        public static string PlateSizeDef_ToProfileSym {
            get {
                return ResourceManager.GetString("PlateSizeDef_ToProfileSym", resourceCulture);
            }
        }
        
        public static string PlateSizeInputMethod {
            get {
                return ResourceManager.GetString("PlateSizeInputMethod", resourceCulture);
            }
        }
        
        public static string PlateSizeInputMethodTT {
            get {
                return ResourceManager.GetString("PlateSizeInputMethodTT", resourceCulture);
            }
        }
        
        public static string PlateSizeInputMethodTT2 {
            get {
                return ResourceManager.GetString("PlateSizeInputMethodTT2", resourceCulture);
            }
        }
        
        public static string PlateThicknessBoltCoeff {
            get {
                return ResourceManager.GetString("PlateThicknessBoltCoeff", resourceCulture);
            }
        }
        
        public static string PlateThicknessBoltCoeffTT {
            get {
                return ResourceManager.GetString("PlateThicknessBoltCoeffTT", resourceCulture);
            }
        }
        
        public static string PlateThicknessWeldCoeff {
            get {
                return ResourceManager.GetString("PlateThicknessWeldCoeff", resourceCulture);
            }
        }
        
        public static string PlateThicknessWeldCoeffTT {
            get {
                return ResourceManager.GetString("PlateThicknessWeldCoeffTT", resourceCulture);
            }
        }
        
        public static string Plates {
            get {
                return ResourceManager.GetString("Plates", resourceCulture);
            }
        }
        
        public static string PointRefinement {
            get {
                return ResourceManager.GetString("PointRefinement", resourceCulture);
            }
        }
        
        public static string PointRefinementTT {
            get {
                return ResourceManager.GetString("PointRefinementTT", resourceCulture);
            }
        }
        
        public static string PolygonCaption {
            get {
                return ResourceManager.GetString("PolygonCaption", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string Positions {
            get {
                return ResourceManager.GetString("Positions", resourceCulture);
            }
        }
        
        public static string PositionsOfBoltsTT {
            get {
                return ResourceManager.GetString("PositionsOfBoltsTT", resourceCulture);
            }
        }
        
        public static string PreloadedBolts {
            get {
                return ResourceManager.GetString("PreloadedBolts", resourceCulture);
            }
        }
        
        public static string PreloadedBoltsLoadTypeSNIP {
            get {
                return ResourceManager.GetString("PreloadedBoltsLoadTypeSNIP", resourceCulture);
            }
        }
        
        public static string PreloadedBoltsLoadTypeSNIP_TT {
            get {
                return ResourceManager.GetString("PreloadedBoltsLoadTypeSNIP_TT", resourceCulture);
            }
        }
        
        public static string PropertiesCaption {
            get {
                return ResourceManager.GetString("PropertiesCaption", resourceCulture);
            }
        }
        
        public static string Radii {
            get {
                return ResourceManager.GetString("Radii", resourceCulture);
            }
        }
        
        public static string RadiiTT {
            get {
                return ResourceManager.GetString("RadiiTT", resourceCulture);
            }
        }
        
        public static string Rear {
            get {
                return ResourceManager.GetString("Rear", resourceCulture);
            }
        }
        
        public static string RearBackEnd {
            get {
                return ResourceManager.GetString("RearBackEnd", resourceCulture);
            }
        }
        
        public static string Rectangle {
            get {
                return ResourceManager.GetString("Rectangle", resourceCulture);
            }
        }
        
        public static string Rectangular {
            get {
                return ResourceManager.GetString("Rectangular", resourceCulture);
            }
        }
        
        public static string ReductionFactorShear {
            get {
                return ResourceManager.GetString("ReductionFactorShear", resourceCulture);
            }
        }
        
        public static string ReductionFactorShearTT {
            get {
                return ResourceManager.GetString("ReductionFactorShearTT", resourceCulture);
            }
        }
        
        public static string ReductionFactorTension {
            get {
                return ResourceManager.GetString("ReductionFactorTension", resourceCulture);
            }
        }
        
        public static string ReductionFactorTensionTT {
            get {
                return ResourceManager.GetString("ReductionFactorTensionTT", resourceCulture);
            }
        }
        
        public static string Reference {
            get {
                return ResourceManager.GetString("Reference", resourceCulture);
            }
        }
        
        public static string ReferencePointPosition {
            get {
                return ResourceManager.GetString("ReferencePointPosition", resourceCulture);
            }
        }
        
        public static string ReferencePointPositionTT {
            get {
                return ResourceManager.GetString("ReferencePointPositionTT", resourceCulture);
            }
        }
        
        public static string RelatedPlate {
            get {
                return ResourceManager.GetString("RelatedPlate", resourceCulture);
            }
        }
        
        public static string Rib {
            get {
                return ResourceManager.GetString("Rib", resourceCulture);
            }
        }
        
        public static string Rigid {
            get {
                return ResourceManager.GetString("Rigid", resourceCulture);
            }
        }
        
        public static string Rotation {
            get {
                return ResourceManager.GetString("Rotation", resourceCulture);
            }
        }
        
        public static string RotationCaption {
            get {
                return ResourceManager.GetString("RotationCaption", resourceCulture);
            }
        }
        
        public static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        public static string RowsTT {
            get {
                return ResourceManager.GetString("RowsTT", resourceCulture);
            }
        }
        
        public static string Screenshot {
            get {
                return ResourceManager.GetString("Screenshot", resourceCulture);
            }
        }
        
        public static string Semirigid {
            get {
                return ResourceManager.GetString("Semirigid", resourceCulture);
            }
        }
        
        public static string ServiceFactorSNIP {
            get {
                return ResourceManager.GetString("ServiceFactorSNIP", resourceCulture);
            }
        }
        
        public static string ServiceFactorsSNIP_SetupHeader {
            get {
                return ResourceManager.GetString("ServiceFactorsSNIP_SetupHeader", resourceCulture);
            }
        }
        
        public static string ShapeCaption {
            get {
                return ResourceManager.GetString("ShapeCaption", resourceCulture);
            }
        }
        
        public static string Shear {
            get {
                return ResourceManager.GetString("Shear", resourceCulture);
            }
        }
        
        public static string ShearGapElement {
            get {
                return ResourceManager.GetString("ShearGapElement", resourceCulture);
            }
        }
        
        public static string ShearGapElementTT {
            get {
                return ResourceManager.GetString("ShearGapElementTT", resourceCulture);
            }
        }
        
        public static string ShearGapSize {
            get {
                return ResourceManager.GetString("ShearGapSize", resourceCulture);
            }
        }
        
        public static string ShearIronPosition {
            get {
                return ResourceManager.GetString("ShearIronPosition", resourceCulture);
            }
        }
        
        public static string ShearIronPositionTT {
            get {
                return ResourceManager.GetString("ShearIronPositionTT", resourceCulture);
            }
        }
        
        public static string ShearIronRotation {
            get {
                return ResourceManager.GetString("ShearIronRotation", resourceCulture);
            }
        }
        
        public static string ShearIronRotationTT {
            get {
                return ResourceManager.GetString("ShearIronRotationTT", resourceCulture);
            }
        }
        
        public static string ShearLugFlangesWeld {
            get {
                return ResourceManager.GetString("ShearLugFlangesWeld", resourceCulture);
            }
        }
        
        public static string ShearLugFlangesWeldTT {
            get {
                return ResourceManager.GetString("ShearLugFlangesWeldTT", resourceCulture);
            }
        }
        
        public static string ShearLugWebsWeld {
            get {
                return ResourceManager.GetString("ShearLugWebsWeld", resourceCulture);
            }
        }
        
        public static string ShearLugWebsWeldTT {
            get {
                return ResourceManager.GetString("ShearLugWebsWeldTT", resourceCulture);
            }
        }
        
        public static string ShearPlaneThread {
            get {
                return ResourceManager.GetString("ShearPlaneThread", resourceCulture);
            }
        }
        
        public static string ShearPlaneThreadTT {
            get {
                return ResourceManager.GetString("ShearPlaneThreadTT", resourceCulture);
            }
        }
        
        public static string ShearStress {
            get {
                return ResourceManager.GetString("ShearStress", resourceCulture);
            }
        }
        
        public static string ShiftBehindPlt {
            get {
                return ResourceManager.GetString("ShiftBehindPlt", resourceCulture);
            }
        }
        
        public static string ShiftBehindPltTT {
            get {
                return ResourceManager.GetString("ShiftBehindPltTT", resourceCulture);
            }
        }
        
        public static string SideBoth {
            get {
                return ResourceManager.GetString("SideBoth", resourceCulture);
            }
        }
        
        public static string SideLeft {
            get {
                return ResourceManager.GetString("SideLeft", resourceCulture);
            }
        }
        
        public static string SideRight {
            get {
                return ResourceManager.GetString("SideRight", resourceCulture);
            }
        }
        
        public static string SinglePlate {
            get {
                return ResourceManager.GetString("SinglePlate", resourceCulture);
            }
        }
        
        public static string Singularity {
            get {
                return ResourceManager.GetString("Singularity", resourceCulture);
            }
        }
        
        public static string SingularityModel {
            get {
                return ResourceManager.GetString("SingularityModel", resourceCulture);
            }
        }
        
        public static string Slip {
            get {
                return ResourceManager.GetString("Slip", resourceCulture);
            }
        }
        
        public static string SnipGammaB_ProgramDetermined {
            get {
                return ResourceManager.GetString("SnipGammaB_ProgramDetermined", resourceCulture);
            }
        }
        
        public static string SnipGammaB_γb08 {
            get {
                return ResourceManager.GetString("SnipGammaB_γb08", resourceCulture);
            }
        }
        
        public static string SnipGammaB_γb09 {
            get {
                return ResourceManager.GetString("SnipGammaB_γb09", resourceCulture);
            }
        }
        
        public static string SnipGammaB_γb10 {
            get {
                return ResourceManager.GetString("SnipGammaB_γb10", resourceCulture);
            }
        }
        
        public static string SolidMember {
            get {
                return ResourceManager.GetString("SolidMember", resourceCulture);
            }
        }
        
        public static string Splice_GapTT {
            get {
                return ResourceManager.GetString("Splice_GapTT", resourceCulture);
            }
        }
        
        public static string Steel {
            get {
                return ResourceManager.GetString("Steel", resourceCulture);
            }
        }
        
        public static string StiffenerCmd_PosAccordingRefMem {
            get {
                return ResourceManager.GetString("StiffenerCmd_PosAccordingRefMem", resourceCulture);
            }
        }
        
        public static string StiffenerCmd_PosAccordingRefMemTT {
            get {
                return ResourceManager.GetString("StiffenerCmd_PosAccordingRefMemTT", resourceCulture);
            }
        }
        
        public static string StiffenerCmd_ReferenceMemberTT {
            get {
                return ResourceManager.GetString("StiffenerCmd_ReferenceMemberTT", resourceCulture);
            }
        }
        
        public static string StiffenerThicknessTT {
            get {
                return ResourceManager.GetString("StiffenerThicknessTT", resourceCulture);
            }
        }
        
        public static string StiffeningMember {
            get {
                return ResourceManager.GetString("StiffeningMember", resourceCulture);
            }
        }
        
        public static string StiffnessAnalysis {
            get {
                return ResourceManager.GetString("StiffnessAnalysis", resourceCulture);
            }
        }
        
        public static string StiffnessDiagram {
            get {
                return ResourceManager.GetString("StiffnessDiagram", resourceCulture);
            }
        }
        
        public static string StiffnessEvaluation {
            get {
                return ResourceManager.GetString("StiffnessEvaluation", resourceCulture);
            }
        }
        
        public static string StiffnessEvaluationTT {
            get {
                return ResourceManager.GetString("StiffnessEvaluationTT", resourceCulture);
            }
        }
        
        public static string StiffnessFrameBraced {
            get {
                return ResourceManager.GetString("StiffnessFrameBraced", resourceCulture);
            }
        }
        
        public static string StiffnessFrameBracedTT {
            get {
                return ResourceManager.GetString("StiffnessFrameBracedTT", resourceCulture);
            }
        }
        
        public static string StopAtLimitStrain {
            get {
                return ResourceManager.GetString("StopAtLimitStrain", resourceCulture);
            }
        }
        
        public static string StopAtLimitStrainTT {
            get {
                return ResourceManager.GetString("StopAtLimitStrainTT", resourceCulture);
            }
        }
        
        public static string StrainCheck {
            get {
                return ResourceManager.GetString("StrainCheck", resourceCulture);
            }
        }
        
        public static string StressCheck {
            get {
                return ResourceManager.GetString("StressCheck", resourceCulture);
            }
        }
        
        public static string StubProfileFromBeam {
            get {
                return ResourceManager.GetString("StubProfileFromBeam", resourceCulture);
            }
        }
        
        public static string StubProfileNone {
            get {
                return ResourceManager.GetString("StubProfileNone", resourceCulture);
            }
        }
        
        public static string StubProfileSelected {
            get {
                return ResourceManager.GetString("StubProfileSelected", resourceCulture);
            }
        }
        
        public static string StudentVersion {
            get {
                return ResourceManager.GetString("StudentVersion", resourceCulture);
            }
        }
        
        public static string Support {
            get {
                return ResourceManager.GetString("Support", resourceCulture);
            }
        }
        
        public static string SupportDirection_Free {
            get {
                return ResourceManager.GetString("SupportDirection_Free", resourceCulture);
            }
        }
        
        public static string SupportDirection_Rigid {
            get {
                return ResourceManager.GetString("SupportDirection_Rigid", resourceCulture);
            }
        }
        
        public static string SupportDirection_SetStiffnes {
            get {
                return ResourceManager.GetString("SupportDirection_SetStiffnes", resourceCulture);
            }
        }
        
        public static string SupportLength {
            get {
                return ResourceManager.GetString("SupportLength", resourceCulture);
            }
        }
        
        public static string SupportLength_TT {
            get {
                return ResourceManager.GetString("SupportLength_TT", resourceCulture);
            }
        }
        
        public static string SupportXposition {
            get {
                return ResourceManager.GetString("SupportXposition", resourceCulture);
            }
        }
        
        public static string SupportXposition_TT {
            get {
                return ResourceManager.GetString("SupportXposition_TT", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string TensileShearFactor {
            get {
                return ResourceManager.GetString("TensileShearFactor", resourceCulture);
            }
        }
        
        public static string Tension {
            get {
                return ResourceManager.GetString("Tension", resourceCulture);
            }
        }
        
        public static string TheoreticalLengthTT {
            get {
                return ResourceManager.GetString("TheoreticalLengthTT", resourceCulture);
            }
        }
        
        public static string TheoreticalLengthY {
            get {
                return ResourceManager.GetString("TheoreticalLengthY", resourceCulture);
            }
        }
        
        public static string TheoreticalLengthZ {
            get {
                return ResourceManager.GetString("TheoreticalLengthZ", resourceCulture);
            }
        }
        
        public static string ThicknessCaption {
            get {
                return ResourceManager.GetString("ThicknessCaption", resourceCulture);
            }
        }
        
        public static string ToMemberPlate {
            get {
                return ResourceManager.GetString("ToMemberPlate", resourceCulture);
            }
        }
        
        public static string TonguePlateWeldCaption {
            get {
                return ResourceManager.GetString("TonguePlateWeldCaption", resourceCulture);
            }
        }
        
        public static string TongueToPlateWeldTT {
            get {
                return ResourceManager.GetString("TongueToPlateWeldTT", resourceCulture);
            }
        }
        
        public static string TongueWeldTT {
            get {
                return ResourceManager.GetString("TongueWeldTT", resourceCulture);
            }
        }
        
        public static string Tongue_AlignmentTT {
            get {
                return ResourceManager.GetString("Tongue_AlignmentTT", resourceCulture);
            }
        }
        
        public static string Tongue_ConnectedMemberTT {
            get {
                return ResourceManager.GetString("Tongue_ConnectedMemberTT", resourceCulture);
            }
        }
        
        public static string Tongue_ConnectedToTT {
            get {
                return ResourceManager.GetString("Tongue_ConnectedToTT", resourceCulture);
            }
        }
        
        public static string Tongue_Excentricity {
            get {
                return ResourceManager.GetString("Tongue_Excentricity", resourceCulture);
            }
        }
        
        public static string Tongue_ExcentricityTT {
            get {
                return ResourceManager.GetString("Tongue_ExcentricityTT", resourceCulture);
            }
        }
        
        public static string Tongue_InclinationTT {
            get {
                return ResourceManager.GetString("Tongue_InclinationTT", resourceCulture);
            }
        }
        
        public static string Tongue_InsideWeldLengthTT {
            get {
                return ResourceManager.GetString("Tongue_InsideWeldLengthTT", resourceCulture);
            }
        }
        
        public static string Tongue_Length {
            get {
                return ResourceManager.GetString("Tongue_Length", resourceCulture);
            }
        }
        
        public static string Tongue_LengthTT {
            get {
                return ResourceManager.GetString("Tongue_LengthTT", resourceCulture);
            }
        }
        
        public static string Tongue_LidOffsets {
            get {
                return ResourceManager.GetString("Tongue_LidOffsets", resourceCulture);
            }
        }
        
        public static string Tongue_LidOffsetsTT {
            get {
                return ResourceManager.GetString("Tongue_LidOffsetsTT", resourceCulture);
            }
        }
        
        public static string Tongue_LidShape {
            get {
                return ResourceManager.GetString("Tongue_LidShape", resourceCulture);
            }
        }
        
        public static string Tongue_LidShapeTT {
            get {
                return ResourceManager.GetString("Tongue_LidShapeTT", resourceCulture);
            }
        }
        
        public static string Tongue_LidThickness {
            get {
                return ResourceManager.GetString("Tongue_LidThickness", resourceCulture);
            }
        }
        
        public static string Tongue_LidThicknessTT {
            get {
                return ResourceManager.GetString("Tongue_LidThicknessTT", resourceCulture);
            }
        }
        
        public static string Tongue_NewGussetPlate {
            get {
                return ResourceManager.GetString("Tongue_NewGussetPlate", resourceCulture);
            }
        }
        
        public static string Tongue_Overlap {
            get {
                return ResourceManager.GetString("Tongue_Overlap", resourceCulture);
            }
        }
        
        public static string Tongue_OverlapTT {
            get {
                return ResourceManager.GetString("Tongue_OverlapTT", resourceCulture);
            }
        }
        
        public static string Tongue_PlateConnectionTypeTT {
            get {
                return ResourceManager.GetString("Tongue_PlateConnectionTypeTT", resourceCulture);
            }
        }
        
        public static string Tongue_TypeLid {
            get {
                return ResourceManager.GetString("Tongue_TypeLid", resourceCulture);
            }
        }
        
        public static string Tongue_TypeLid2x {
            get {
                return ResourceManager.GetString("Tongue_TypeLid2x", resourceCulture);
            }
        }
        
        public static string Tongue_TypeNotchedMember {
            get {
                return ResourceManager.GetString("Tongue_TypeNotchedMember", resourceCulture);
            }
        }
        
        public static string Tongue_TypeNotchedPlate {
            get {
                return ResourceManager.GetString("Tongue_TypeNotchedPlate", resourceCulture);
            }
        }
        
        public static string Tongue_TypeNotchedPlateFull {
            get {
                return ResourceManager.GetString("Tongue_TypeNotchedPlateFull", resourceCulture);
            }
        }
        
        public static string Tongue_TypeTT {
            get {
                return ResourceManager.GetString("Tongue_TypeTT", resourceCulture);
            }
        }
        
        public static string Tongue_WeldTongue_Plate {
            get {
                return ResourceManager.GetString("Tongue_WeldTongue_Plate", resourceCulture);
            }
        }
        
        public static string Tongue_Width {
            get {
                return ResourceManager.GetString("Tongue_Width", resourceCulture);
            }
        }
        
        public static string Tongue_WidthTT {
            get {
                return ResourceManager.GetString("Tongue_WidthTT", resourceCulture);
            }
        }
        
        public static string TopOfSteel {
            get {
                return ResourceManager.GetString("TopOfSteel", resourceCulture);
            }
        }
        
        public static string TopOfSteelOffsetTT {
            get {
                return ResourceManager.GetString("TopOfSteelOffsetTT", resourceCulture);
            }
        }
        
        public static string TorsionalRestraint {
            get {
                return ResourceManager.GetString("TorsionalRestraint", resourceCulture);
            }
        }
        
        public static string TorsionalRestraintStiffness {
            get {
                return ResourceManager.GetString("TorsionalRestraintStiffness", resourceCulture);
            }
        }
        
        public static string TorsionalRestraintStiffness_TT {
            get {
                return ResourceManager.GetString("TorsionalRestraintStiffness_TT", resourceCulture);
            }
        }
        
        public static string TorsionalRestraint_TT {
            get {
                return ResourceManager.GetString("TorsionalRestraint_TT", resourceCulture);
            }
        }
        
        public static string Transversal {
            get {
                return ResourceManager.GetString("Transversal", resourceCulture);
            }
        }
        
        public static string TransversalWeldTT {
            get {
                return ResourceManager.GetString("TransversalWeldTT", resourceCulture);
            }
        }
        
        public static string Transverse {
            get {
                return ResourceManager.GetString("Transverse", resourceCulture);
            }
        }
        
        public static string TransverseEdgeDistance {
            get {
                return ResourceManager.GetString("TransverseEdgeDistance", resourceCulture);
            }
        }
        
        public static string TransverseEdgeDistanceTT {
            get {
                return ResourceManager.GetString("TransverseEdgeDistanceTT", resourceCulture);
            }
        }
        
        public static string TransverseSpacing {
            get {
                return ResourceManager.GetString("TransverseSpacing", resourceCulture);
            }
        }
        
        public static string TransverseSpacingTT {
            get {
                return ResourceManager.GetString("TransverseSpacingTT", resourceCulture);
            }
        }
        
        public static string TrialVersion {
            get {
                return ResourceManager.GetString("TrialVersion", resourceCulture);
            }
        }
        
        public static string Triangular {
            get {
                return ResourceManager.GetString("Triangular", resourceCulture);
            }
        }
        
        public static string TriangularWithFlange {
            get {
                return ResourceManager.GetString("TriangularWithFlange", resourceCulture);
            }
        }
        
        public static string TubeCircDivisionCaption {
            get {
                return ResourceManager.GetString("TubeCircDivisionCaption", resourceCulture);
            }
        }
        
        public static string TubeCircDivisionCaptionTT {
            get {
                return ResourceManager.GetString("TubeCircDivisionCaptionTT", resourceCulture);
            }
        }
        
        public static string TubeRectDivisionCaption {
            get {
                return ResourceManager.GetString("TubeRectDivisionCaption", resourceCulture);
            }
        }
        
        public static string TubeRectDivisionCaptionTT {
            get {
                return ResourceManager.GetString("TubeRectDivisionCaptionTT", resourceCulture);
            }
        }
        
        public static string Two {
            get {
                return ResourceManager.GetString("Two", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string TypeCaption {
            get {
                return ResourceManager.GetString("TypeCaption", resourceCulture);
            }
        }
        
        public static string Usum {
            get {
                return ResourceManager.GetString("Usum", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueLessThan {
            get {
                return ResourceManager.GetString("ValueLessThan", resourceCulture);
            }
        }
        
        public static string VerticalEdgeDistance {
            get {
                return ResourceManager.GetString("VerticalEdgeDistance", resourceCulture);
            }
        }
        
        public static string VerticalEdgeDistanceTT {
            get {
                return ResourceManager.GetString("VerticalEdgeDistanceTT", resourceCulture);
            }
        }
        
        public static string VerticalSpacing {
            get {
                return ResourceManager.GetString("VerticalSpacing", resourceCulture);
            }
        }
        
        public static string VerticalSpacingTT {
            get {
                return ResourceManager.GetString("VerticalSpacingTT", resourceCulture);
            }
        }
        
        public static string WarnCheckLevel {
            get {
                return ResourceManager.GetString("WarnCheckLevel", resourceCulture);
            }
        }
        
        public static string WarnPlasticStrain {
            get {
                return ResourceManager.GetString("WarnPlasticStrain", resourceCulture);
            }
        }
        
        public static string WasherPlateCircular {
            get {
                return ResourceManager.GetString("WasherPlateCircular", resourceCulture);
            }
        }
        
        public static string WasherPlateRectangular {
            get {
                return ResourceManager.GetString("WasherPlateRectangular", resourceCulture);
            }
        }
        
        public static string WebsCaption {
            get {
                return ResourceManager.GetString("WebsCaption", resourceCulture);
            }
        }
        
        public static string WebsWeldTT {
            get {
                return ResourceManager.GetString("WebsWeldTT", resourceCulture);
            }
        }
        
        public static string WeldBeginOffset {
            get {
                return ResourceManager.GetString("WeldBeginOffset", resourceCulture);
            }
        }
        
        public static string WeldBeginOffsetTT {
            get {
                return ResourceManager.GetString("WeldBeginOffsetTT", resourceCulture);
            }
        }
        
        public static string WeldCaption {
            get {
                return ResourceManager.GetString("WeldCaption", resourceCulture);
            }
        }
        
        public static string WeldEccFactor {
            get {
                return ResourceManager.GetString("WeldEccFactor", resourceCulture);
            }
        }
        
        public static string WeldEccFactorTT {
            get {
                return ResourceManager.GetString("WeldEccFactorTT", resourceCulture);
            }
        }
        
        public static string WeldEndOffset {
            get {
                return ResourceManager.GetString("WeldEndOffset", resourceCulture);
            }
        }
        
        public static string WeldEndOffsetTT {
            get {
                return ResourceManager.GetString("WeldEndOffsetTT", resourceCulture);
            }
        }
        
        public static string WeldGeomType {
            get {
                return ResourceManager.GetString("WeldGeomType", resourceCulture);
            }
        }
        
        public static string WeldIntensity {
            get {
                return ResourceManager.GetString("WeldIntensity", resourceCulture);
            }
        }
        
        public static string WeldIntermittentGap {
            get {
                return ResourceManager.GetString("WeldIntermittentGap", resourceCulture);
            }
        }
        
        public static string WeldIntermittentGapTT {
            get {
                return ResourceManager.GetString("WeldIntermittentGapTT", resourceCulture);
            }
        }
        
        public static string WeldIntermittentLength {
            get {
                return ResourceManager.GetString("WeldIntermittentLength", resourceCulture);
            }
        }
        
        public static string WeldIntermittentLengthTT {
            get {
                return ResourceManager.GetString("WeldIntermittentLengthTT", resourceCulture);
            }
        }
        
        public static string WeldKcoeff {
            get {
                return ResourceManager.GetString("WeldKcoeff", resourceCulture);
            }
        }
        
        public static string WeldKcoeffTT {
            get {
                return ResourceManager.GetString("WeldKcoeffTT", resourceCulture);
            }
        }
        
        public static string WeldPlacement {
            get {
                return ResourceManager.GetString("WeldPlacement", resourceCulture);
            }
        }
        
        public static string WeldPlacement_EdgeEdge {
            get {
                return ResourceManager.GetString("WeldPlacement_EdgeEdge", resourceCulture);
            }
        }
        
        public static string WeldPlacement_EdgeSurf {
            get {
                return ResourceManager.GetString("WeldPlacement_EdgeSurf", resourceCulture);
            }
        }
        
        public static string WeldPlacement_TT {
            get {
                return ResourceManager.GetString("WeldPlacement_TT", resourceCulture);
            }
        }
        
        public static string WeldSizeCaption {
            get {
                return ResourceManager.GetString("WeldSizeCaption", resourceCulture);
            }
        }
        
        public static string WeldSizeTT {
            get {
                return ResourceManager.GetString("WeldSizeTT", resourceCulture);
            }
        }
        
        public static string WeldStressEvaluation {
            get {
                return ResourceManager.GetString("WeldStressEvaluation", resourceCulture);
            }
        }
        
        public static string WeldStressEvaluationTT {
            get {
                return ResourceManager.GetString("WeldStressEvaluationTT", resourceCulture);
            }
        }
        
        public static string WeldTT {
            get {
                return ResourceManager.GetString("WeldTT", resourceCulture);
            }
        }
        
        public static string WeldTypeCaption {
            get {
                return ResourceManager.GetString("WeldTypeCaption", resourceCulture);
            }
        }
        
        public static string WeldTypeTT {
            get {
                return ResourceManager.GetString("WeldTypeTT", resourceCulture);
            }
        }
        
        public static string WeldType_Automatic {
            get {
                return ResourceManager.GetString("WeldType_Automatic", resourceCulture);
            }
        }
        
        public static string WeldType_AutomaticAndMachine {
            get {
                return ResourceManager.GetString("WeldType_AutomaticAndMachine", resourceCulture);
            }
        }
        
        public static string WeldType_DoubleFillet {
            get {
                return ResourceManager.GetString("WeldType_DoubleFillet", resourceCulture);
            }
        }
        
        public static string WeldType_Fillet {
            get {
                return ResourceManager.GetString("WeldType_Fillet", resourceCulture);
            }
        }
        
        public static string WeldType_MachineSmallRodDiam {
            get {
                return ResourceManager.GetString("WeldType_MachineSmallRodDiam", resourceCulture);
            }
        }
        
        public static string WeldType_Manual {
            get {
                return ResourceManager.GetString("WeldType_Manual", resourceCulture);
            }
        }
        
        public static string WeldingTypeSNIP {
            get {
                return ResourceManager.GetString("WeldingTypeSNIP", resourceCulture);
            }
        }
        
        public static string WeldingTypeSNIP_TT {
            get {
                return ResourceManager.GetString("WeldingTypeSNIP_TT", resourceCulture);
            }
        }
        
        public static string Welds {
            get {
                return ResourceManager.GetString("Welds", resourceCulture);
            }
        }
        
        public static string WeldsGroup {
            get {
                return ResourceManager.GetString("WeldsGroup", resourceCulture);
            }
        }
        
        public static string Widener {
            get {
                return ResourceManager.GetString("Widener", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string WorkPlaneCaption {
            get {
                return ResourceManager.GetString("WorkPlaneCaption", resourceCulture);
            }
        }
        
        public static string WorkPlaneFatigueAnalysis {
            get {
                return ResourceManager.GetString("WorkPlaneFatigueAnalysis", resourceCulture);
            }
        }
        
        public static string WorkPlaneMethod {
            get {
                return ResourceManager.GetString("WorkPlaneMethod", resourceCulture);
            }
        }
        
        public static string WorkPlaneNormal {
            get {
                return ResourceManager.GetString("WorkPlaneNormal", resourceCulture);
            }
        }
        
        public static string WorkPlaneOrigin {
            get {
                return ResourceManager.GetString("WorkPlaneOrigin", resourceCulture);
            }
        }
        
        public static string WorkPlaneRotation {
            get {
                return ResourceManager.GetString("WorkPlaneRotation", resourceCulture);
            }
        }
        
        public static string WorkPlane_X_TT {
            get {
                return ResourceManager.GetString("WorkPlane_X_TT", resourceCulture);
            }
        }
        
        public static string WorkPlane_Y_TT {
            get {
                return ResourceManager.GetString("WorkPlane_Y_TT", resourceCulture);
            }
        }
        
        public static string WorkPlane_Z_TT {
            get {
                return ResourceManager.GetString("WorkPlane_Z_TT", resourceCulture);
            }
        }
        
        public static string WorkPlane_dx {
            get {
                return ResourceManager.GetString("WorkPlane_dx", resourceCulture);
            }
        }
        
        public static string WorkPlane_dy {
            get {
                return ResourceManager.GetString("WorkPlane_dy", resourceCulture);
            }
        }
        
        public static string WorkPlane_dz {
            get {
                return ResourceManager.GetString("WorkPlane_dz", resourceCulture);
            }
        }
        
        public static string WrokPlaneCreateFatSections {
            get {
                return ResourceManager.GetString("WrokPlaneCreateFatSections", resourceCulture);
            }
        }
        
        public static string coeffPryOutK {
            get {
                return ResourceManager.GetString("coeffPryOutK", resourceCulture);
            }
        }
        
        public static string coeffPryOutK_SNIP {
            get {
                return ResourceManager.GetString("coeffPryOutK_SNIP", resourceCulture);
            }
        }
        
        public static string gammaBt {
            get {
                return ResourceManager.GetString("gammaBt", resourceCulture);
            }
        }
        
        public static string gammaC {
            get {
                return ResourceManager.GetString("gammaC", resourceCulture);
            }
        }
        
        public static string gammaInst {
            get {
                return ResourceManager.GetString("gammaInst", resourceCulture);
            }
        }
        
        public static string gammaM0 {
            get {
                return ResourceManager.GetString("gammaM0", resourceCulture);
            }
        }
        
        public static string gammaM1 {
            get {
                return ResourceManager.GetString("gammaM1", resourceCulture);
            }
        }
        
        public static string gammaM2 {
            get {
                return ResourceManager.GetString("gammaM2", resourceCulture);
            }
        }
        
        public static string gammaM3 {
            get {
                return ResourceManager.GetString("gammaM3", resourceCulture);
            }
        }
        
        public static string gammaM3TT {
            get {
                return ResourceManager.GetString("gammaM3TT", resourceCulture);
            }
        }
        
        public static string gammaNc {
            get {
                return ResourceManager.GetString("gammaNc", resourceCulture);
            }
        }
        
        public static string gammaNp {
            get {
                return ResourceManager.GetString("gammaNp", resourceCulture);
            }
        }
        
        public static string gammaVc {
            get {
                return ResourceManager.GetString("gammaVc", resourceCulture);
            }
        }
        
        public static string gammaVcp {
            get {
                return ResourceManager.GetString("gammaVcp", resourceCulture);
            }
        }

    }
}
