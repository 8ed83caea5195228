namespace ConModeler.Report.HtmlReport.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Explanations {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Explanations() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("ConModeler.Report.HtmlReport.Resources.Explanations", typeof(Explanations).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string A1Bearing {
            get {
                return ResourceManager.GetString("A1Bearing", resourceCulture);
            }
        }

        internal static string A2Bearing {
            get {
                return ResourceManager.GetString("A2Bearing", resourceCulture);
            }
        }

        internal static string AbGross {
            get {
                return ResourceManager.GetString("AbGross", resourceCulture);
            }
        }

        internal static string Ab_CHN {
            get {
                return ResourceManager.GetString("Ab_CHN", resourceCulture);
            }
        }

        internal static string Abm {
            get {
                return ResourceManager.GetString("Abm", resourceCulture);
            }
        }

        internal static string Acn0_SNIP {
            get {
                return ResourceManager.GetString("Acn0_SNIP", resourceCulture);
            }
        }

        internal static string Acn_SNIP {
            get {
                return ResourceManager.GetString("Acn_SNIP", resourceCulture);
            }
        }

        internal static string Acv0_SNIP {
            get {
                return ResourceManager.GetString("Acv0_SNIP", resourceCulture);
            }
        }

        internal static string Acv_SNIP {
            get {
                return ResourceManager.GetString("Acv_SNIP", resourceCulture);
            }
        }

        internal static string Ah {
            get {
                return ResourceManager.GetString("Ah", resourceCulture);
            }
        }

        internal static string Ah_SNIP {
            get {
                return ResourceManager.GetString("Ah_SNIP", resourceCulture);
            }
        }

        internal static string AiscAsdDesignNote {
            get {
                return ResourceManager.GetString("AiscAsdDesignNote", resourceCulture);
            }
        }

        internal static string AiscAsdShearLugInfo {
            get {
                return ResourceManager.GetString("AiscAsdShearLugInfo", resourceCulture);
            }
        }

        internal static string Al_CHN {
            get {
                return ResourceManager.GetString("Al_CHN", resourceCulture);
            }
        }

        internal static string Aln_CHN {
            get {
                return ResourceManager.GetString("Aln_CHN", resourceCulture);
            }
        }

        internal static string AlphaV_AM {
            get {
                return ResourceManager.GetString("AlphaV_AM", resourceCulture);
            }
        }

        internal static string AncWarningMsg {
            get {
                return ResourceManager.GetString("AncWarningMsg", resourceCulture);
            }
        }

        internal static string Anchor {
            get {
                return ResourceManager.GetString("Anchor", resourceCulture);
            }
        }

        internal static string As {
            get {
                return ResourceManager.GetString("As", resourceCulture);
            }
        }

        internal static string Asa_SNIP {
            get {
                return ResourceManager.GetString("Asa_SNIP", resourceCulture);
            }
        }

        internal static string Ase {
            get {
                return ResourceManager.GetString("Ase", resourceCulture);
            }
        }

        internal static string Av {
            get {
                return ResourceManager.GetString("Av", resourceCulture);
            }
        }

        internal static string AvcShearLug {
            get {
                return ResourceManager.GetString("AvcShearLug", resourceCulture);
            }
        }

        internal static string Awe {
            get {
                return ResourceManager.GetString("Awe", resourceCulture);
            }
        }

        internal static string BaseMetalCheck {
            get {
                return ResourceManager.GetString("BaseMetalCheck", resourceCulture);
            }
        }

        internal static string BasePlateTh {
            get {
                return ResourceManager.GetString("BasePlateTh", resourceCulture);
            }
        }

        internal static string BaseShearCheck {
            get {
                return ResourceManager.GetString("BaseShearCheck", resourceCulture);
            }
        }

        internal static string BearCapacityCheck {
            get {
                return ResourceManager.GetString("BearCapacityCheck", resourceCulture);
            }
        }

        internal static string BearCheck {
            get {
                return ResourceManager.GetString("BearCheck", resourceCulture);
            }
        }

        internal static string BetaC_CHN {
            get {
                return ResourceManager.GetString("BetaC_CHN", resourceCulture);
            }
        }

        internal static string BetaF_SNIP {
            get {
                return ResourceManager.GetString("BetaF_SNIP", resourceCulture);
            }
        }

        internal static string BetaL_CHN {
            get {
                return ResourceManager.GetString("BetaL_CHN", resourceCulture);
            }
        }

        internal static string BetaZ_SNIP {
            get {
                return ResourceManager.GetString("BetaZ_SNIP", resourceCulture);
            }
        }

        internal static string Bolt {
            get {
                return ResourceManager.GetString("Bolt", resourceCulture);
            }
        }

        internal static string ButtWeldInfo {
            get {
                return ResourceManager.GetString("ButtWeldInfo", resourceCulture);
            }
        }

        internal static string CoeffK0SNIP {
            get {
                return ResourceManager.GetString("CoeffK0SNIP", resourceCulture);
            }
        }

        internal static string CoeffK2PullOut_SNIP {
            get {
                return ResourceManager.GetString("CoeffK2PullOut_SNIP", resourceCulture);
            }
        }

        internal static string CompressiveForce {
            get {
                return ResourceManager.GetString("CompressiveForce", resourceCulture);
            }
        }

        internal static string ConcreteBlockBearingRes {
            get {
                return ResourceManager.GetString("ConcreteBlockBearingRes", resourceCulture);
            }
        }

        internal static string ConcreteConeCheckInShearFailed {
            get {
                return ResourceManager.GetString("ConcreteConeCheckInShearFailed", resourceCulture);
            }
        }

        internal static string ConcreteConeCheckInTensionFailed {
            get {
                return ResourceManager.GetString("ConcreteConeCheckInTensionFailed", resourceCulture);
            }
        }

        internal static string Cr {
            get {
                return ResourceManager.GetString("Cr", resourceCulture);
            }
        }

        internal static string CrtBreakoutCheck {
            get {
                return ResourceManager.GetString("CrtBreakoutCheck", resourceCulture);
            }
        }

        internal static string CrtBreakoutShear {
            get {
                return ResourceManager.GetString("CrtBreakoutShear", resourceCulture);
            }
        }

        internal static string CrtBreakoutTens {
            get {
                return ResourceManager.GetString("CrtBreakoutTens", resourceCulture);
            }
        }

        internal static string CrtPryout {
            get {
                return ResourceManager.GetString("CrtPryout", resourceCulture);
            }
        }

        internal static string CrtPullout {
            get {
                return ResourceManager.GetString("CrtPullout", resourceCulture);
            }
        }

        internal static string CrtSidefaceBlowout {
            get {
                return ResourceManager.GetString("CrtSidefaceBlowout", resourceCulture);
            }
        }

        internal static string DesignBendRes {
            get {
                return ResourceManager.GetString("DesignBendRes", resourceCulture);
            }
        }

        internal static string DesignMoment {
            get {
                return ResourceManager.GetString("DesignMoment", resourceCulture);
            }
        }

        internal static string DesignTensRes {
            get {
                return ResourceManager.GetString("DesignTensRes", resourceCulture);
            }
        }

        internal static string DetailErrAnchor2AnchorTooSmall {
            get {
                return ResourceManager.GetString("DetailErrAnchor2AnchorTooSmall", resourceCulture);
            }
        }

        internal static string DetailErrAnchor2AnchorTooSmallConstrain {
            get {
                return ResourceManager.GetString("DetailErrAnchor2AnchorTooSmallConstrain", resourceCulture);
            }
        }

        internal static string DetailErrBolt2BoltTooSmall {
            get {
                return ResourceManager.GetString("DetailErrBolt2BoltTooSmall", resourceCulture);
            }
        }

        internal static string DetailErrBolt2BoltTooSmallConstrain {
            get {
                return ResourceManager.GetString("DetailErrBolt2BoltTooSmallConstrain", resourceCulture);
            }
        }

        internal static string DetailErrBolt2EdgeTooSmall {
            get {
                return ResourceManager.GetString("DetailErrBolt2EdgeTooSmall", resourceCulture);
            }
        }

        internal static string DetailErrBolt2EdgeTooSmallConstrain {
            get {
                return ResourceManager.GetString("DetailErrBolt2EdgeTooSmallConstrain", resourceCulture);
            }
        }

        internal static string DetailErrBolt2EgdeTooBig {
            get {
                return ResourceManager.GetString("DetailErrBolt2EgdeTooBig", resourceCulture);
            }
        }

        internal static string DetailErrBolt2EgdeTooBigConstrain {
            get {
                return ResourceManager.GetString("DetailErrBolt2EgdeTooBigConstrain", resourceCulture);
            }
        }

        internal static string DetailErrBoltGripLength2Big {
            get {
                return ResourceManager.GetString("DetailErrBoltGripLength2Big", resourceCulture);
            }
        }

        internal static string DetailErrNo {
            get {
                return ResourceManager.GetString("DetailErrNo", resourceCulture);
            }
        }

        internal static string DetailErrUnknown {
            get {
                return ResourceManager.GetString("DetailErrUnknown", resourceCulture);
            }
        }

        internal static string DetailErrWld2Big {
            get {
                return ResourceManager.GetString("DetailErrWld2Big", resourceCulture);
            }
        }

        internal static string DetailErrWld2Short {
            get {
                return ResourceManager.GetString("DetailErrWld2Short", resourceCulture);
            }
        }

        internal static string DetailErrWld2Small {
            get {
                return ResourceManager.GetString("DetailErrWld2Small", resourceCulture);
            }
        }

        internal static string DetailErrWldNotExecuted {
            get {
                return ResourceManager.GetString("DetailErrWldNotExecuted", resourceCulture);
            }
        }

        internal static string Detailing {
            get {
                return ResourceManager.GetString("Detailing", resourceCulture);
            }
        }

        internal static string Du {
            get {
                return ResourceManager.GetString("Du", resourceCulture);
            }
        }

        internal static string EN_AlphaM {
            get {
                return ResourceManager.GetString("EN_AlphaM", resourceCulture);
            }
        }

        internal static string EcenBearingDistancesInfo {
            get {
                return ResourceManager.GetString("EcenBearingDistancesInfo", resourceCulture);
            }
        }

        internal static string Fcr {
            get {
                return ResourceManager.GetString("Fcr", resourceCulture);
            }
        }

        internal static string Fe {
            get {
                return ResourceManager.GetString("Fe", resourceCulture);
            }
        }

        internal static string Fexx {
            get {
                return ResourceManager.GetString("Fexx", resourceCulture);
            }
        }

        internal static string Fnbm {
            get {
                return ResourceManager.GetString("Fnbm", resourceCulture);
            }
        }

        internal static string FntCustom {
            get {
                return ResourceManager.GetString("FntCustom", resourceCulture);
            }
        }

        internal static string FntMod {
            get {
                return ResourceManager.GetString("FntMod", resourceCulture);
            }
        }

        internal static string Fnt_AISC {
            get {
                return ResourceManager.GetString("Fnt_AISC", resourceCulture);
            }
        }

        internal static string Fnv {
            get {
                return ResourceManager.GetString("Fnv", resourceCulture);
            }
        }

        internal static string FnvCustomThread {
            get {
                return ResourceManager.GetString("FnvCustomThread", resourceCulture);
            }
        }

        internal static string Fnw {
            get {
                return ResourceManager.GetString("Fnw", resourceCulture);
            }
        }

        internal static string FrictionCoeff {
            get {
                return ResourceManager.GetString("FrictionCoeff", resourceCulture);
            }
        }

        internal static string FtASD {
            get {
                return ResourceManager.GetString("FtASD", resourceCulture);
            }
        }

        internal static string FtAnc {
            get {
                return ResourceManager.GetString("FtAnc", resourceCulture);
            }
        }

        internal static string FtLFRD {
            get {
                return ResourceManager.GetString("FtLFRD", resourceCulture);
            }
        }

        internal static string Fup_AM {
            get {
                return ResourceManager.GetString("Fup_AM", resourceCulture);
            }
        }

        internal static string Fy {
            get {
                return ResourceManager.GetString("Fy", resourceCulture);
            }
        }

        internal static string GammaB {
            get {
                return ResourceManager.GetString("GammaB", resourceCulture);
            }
        }

        internal static string GammaBt_SNIP {
            get {
                return ResourceManager.GetString("GammaBt_SNIP", resourceCulture);
            }
        }

        internal static string GammaC {
            get {
                return ResourceManager.GetString("GammaC", resourceCulture);
            }
        }

        internal static string GammaC_SNIP {
            get {
                return ResourceManager.GetString("GammaC_SNIP", resourceCulture);
            }
        }

        internal static string GammaNc_SNIP {
            get {
                return ResourceManager.GetString("GammaNc_SNIP", resourceCulture);
            }
        }

        internal static string GammaNp_SNIP {
            get {
                return ResourceManager.GetString("GammaNp_SNIP", resourceCulture);
            }
        }

        internal static string GammaVc_SNIP {
            get {
                return ResourceManager.GetString("GammaVc_SNIP", resourceCulture);
            }
        }

        internal static string GammaVcp_SNIP {
            get {
                return ResourceManager.GetString("GammaVcp_SNIP", resourceCulture);
            }
        }

        internal static string GammaWm_SNIP {
            get {
                return ResourceManager.GetString("GammaWm_SNIP", resourceCulture);
            }
        }

        internal static string GapCaption {
            get {
                return ResourceManager.GetString("GapCaption", resourceCulture);
            }
        }

        internal static string GradeCaption {
            get {
                return ResourceManager.GetString("GradeCaption", resourceCulture);
            }
        }

        internal static string GroutThickness {
            get {
                return ResourceManager.GetString("GroutThickness", resourceCulture);
            }
        }

        internal static string Hef_SNIP {
            get {
                return ResourceManager.GetString("Hef_SNIP", resourceCulture);
            }
        }

        internal static string Hemb {
            get {
                return ResourceManager.GetString("Hemb", resourceCulture);
            }
        }

        internal static string I {
            get {
                return ResourceManager.GetString("I", resourceCulture);
            }
        }

        internal static string InterCheck {
            get {
                return ResourceManager.GetString("InterCheck", resourceCulture);
            }
        }

        internal static string InteractionOfLoading {
            get {
                return ResourceManager.GetString("InteractionOfLoading", resourceCulture);
            }
        }

        internal static string InteractionTensShear {
            get {
                return ResourceManager.GetString("InteractionTensShear", resourceCulture);
            }
        }

        internal static string InteractionTensShearCrt {
            get {
                return ResourceManager.GetString("InteractionTensShearCrt", resourceCulture);
            }
        }

        internal static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }

        internal static string Ksc {
            get {
                return ResourceManager.GetString("Ksc", resourceCulture);
            }
        }

        internal static string Lc {
            get {
                return ResourceManager.GetString("Lc", resourceCulture);
            }
        }

        internal static string Lf_SNIP {
            get {
                return ResourceManager.GetString("Lf_SNIP", resourceCulture);
            }
        }

        internal static string Lgap {
            get {
                return ResourceManager.GetString("Lgap", resourceCulture);
            }
        }

        internal static string Loads {
            get {
                return ResourceManager.GetString("Loads", resourceCulture);
            }
        }

        internal static string Mf {
            get {
                return ResourceManager.GetString("Mf", resourceCulture);
            }
        }

        internal static string Mr {
            get {
                return ResourceManager.GetString("Mr", resourceCulture);
            }
        }

        internal static string Mrks {
            get {
                return ResourceManager.GetString("Mrks", resourceCulture);
            }
        }

        internal static string Mrks0 {
            get {
                return ResourceManager.GetString("Mrks0", resourceCulture);
            }
        }

        internal static string NUttSteel {
            get {
                return ResourceManager.GetString("NUttSteel", resourceCulture);
            }
        }

        internal static string NfStandoff {
            get {
                return ResourceManager.GetString("NfStandoff", resourceCulture);
            }
        }

        internal static string Nnc0_SNIP {
            get {
                return ResourceManager.GetString("Nnc0_SNIP", resourceCulture);
            }
        }

        internal static string NncDefault_SNIP {
            get {
                return ResourceManager.GetString("NncDefault_SNIP", resourceCulture);
            }
        }

        internal static string NnpPsiC_SNIP {
            get {
                return ResourceManager.GetString("NnpPsiC_SNIP", resourceCulture);
            }
        }

        internal static string NotGreaterOrEqualTo {
            get {
                return ResourceManager.GetString("NotGreaterOrEqualTo", resourceCulture);
            }
        }

        internal static string Nt {
            get {
                return ResourceManager.GetString("Nt", resourceCulture);
            }
        }

        internal static string Nweld_SNIP {
            get {
                return ResourceManager.GetString("Nweld_SNIP", resourceCulture);
            }
        }

        internal static string Ny {
            get {
                return ResourceManager.GetString("Ny", resourceCulture);
            }
        }

        internal static string Omega {
            get {
                return ResourceManager.GetString("Omega", resourceCulture);
            }
        }

        internal static string OmegaC {
            get {
                return ResourceManager.GetString("OmegaC", resourceCulture);
            }
        }

        internal static string OmegaFactorCrtPadCHN {
            get {
                return ResourceManager.GetString("OmegaFactorCrtPadCHN", resourceCulture);
            }
        }

        internal static string OmegaSlip {
            get {
                return ResourceManager.GetString("OmegaSlip", resourceCulture);
            }
        }

        internal static string OmegaTS {
            get {
                return ResourceManager.GetString("OmegaTS", resourceCulture);
            }
        }

        internal static string OmegaW {
            get {
                return ResourceManager.GetString("OmegaW", resourceCulture);
            }
        }

        internal static string Pa {
            get {
                return ResourceManager.GetString("Pa", resourceCulture);
            }
        }

        internal static string PhiBearingHoles {
            get {
                return ResourceManager.GetString("PhiBearingHoles", resourceCulture);
            }
        }

        internal static string PhiC {
            get {
                return ResourceManager.GetString("PhiC", resourceCulture);
            }
        }

        internal static string PhiCombo {
            get {
                return ResourceManager.GetString("PhiCombo", resourceCulture);
            }
        }

        internal static string PhiSlip {
            get {
                return ResourceManager.GetString("PhiSlip", resourceCulture);
            }
        }

        internal static string PhiTS {
            get {
                return ResourceManager.GetString("PhiTS", resourceCulture);
            }
        }

        internal static string PryoutGroupCheck {
            get {
                return ResourceManager.GetString("PryoutGroupCheck", resourceCulture);
            }
        }

        internal static string PryoutRes {
            get {
                return ResourceManager.GetString("PryoutRes", resourceCulture);
            }
        }

        internal static string PulloutRes {
            get {
                return ResourceManager.GetString("PulloutRes", resourceCulture);
            }
        }

        internal static string Rba_SNIP {
            get {
                return ResourceManager.GetString("Rba_SNIP", resourceCulture);
            }
        }

        internal static string Rbn_SNIP {
            get {
                return ResourceManager.GetString("Rbn_SNIP", resourceCulture);
            }
        }

        internal static string Rbs {
            get {
                return ResourceManager.GetString("Rbs", resourceCulture);
            }
        }

        internal static string Rbyn_SNIP {
            get {
                return ResourceManager.GetString("Rbyn_SNIP", resourceCulture);
            }
        }

        internal static string Run_SNIP {
            get {
                return ResourceManager.GetString("Run_SNIP", resourceCulture);
            }
        }

        internal static string Rwf_SNIP {
            get {
                return ResourceManager.GetString("Rwf_SNIP", resourceCulture);
            }
        }

        internal static string Rwun_SNIP {
            get {
                return ResourceManager.GetString("Rwun_SNIP", resourceCulture);
            }
        }

        internal static string Rwz_SNIP {
            get {
                return ResourceManager.GetString("Rwz_SNIP", resourceCulture);
            }
        }

        internal static string ShankDiameter {
            get {
                return ResourceManager.GetString("ShankDiameter", resourceCulture);
            }
        }

        internal static string ShapeCaption {
            get {
                return ResourceManager.GetString("ShapeCaption", resourceCulture);
            }
        }

        internal static string ShearBreakoutGroupCheck_EN {
            get {
                return ResourceManager.GetString("ShearBreakoutGroupCheck_EN", resourceCulture);
            }
        }

        internal static string ShearBreakoutRes_EN {
            get {
                return ResourceManager.GetString("ShearBreakoutRes_EN", resourceCulture);
            }
        }

        internal static string ShearCheck {
            get {
                return ResourceManager.GetString("ShearCheck", resourceCulture);
            }
        }

        internal static string ShearRes {
            get {
                return ResourceManager.GetString("ShearRes", resourceCulture);
            }
        }

        internal static string SlipCheck {
            get {
                return ResourceManager.GetString("SlipCheck", resourceCulture);
            }
        }

        internal static string SnipAnchorageNotCheckedNote {
            get {
                return ResourceManager.GetString("SnipAnchorageNotCheckedNote", resourceCulture);
            }
        }

        internal static string StandoffBendingRes {
            get {
                return ResourceManager.GetString("StandoffBendingRes", resourceCulture);
            }
        }

        internal static string StandoffCompressiveRes {
            get {
                return ResourceManager.GetString("StandoffCompressiveRes", resourceCulture);
            }
        }

        internal static string StandoffInteraction {
            get {
                return ResourceManager.GetString("StandoffInteraction", resourceCulture);
            }
        }

        internal static string StandoffInteractionConcrete {
            get {
                return ResourceManager.GetString("StandoffInteractionConcrete", resourceCulture);
            }
        }

        internal static string StandoffInteractionConcreteAISC {
            get {
                return ResourceManager.GetString("StandoffInteractionConcreteAISC", resourceCulture);
            }
        }

        internal static string StandoffInteractionSteel {
            get {
                return ResourceManager.GetString("StandoffInteractionSteel", resourceCulture);
            }
        }

        internal static string StandoffShearRes {
            get {
                return ResourceManager.GetString("StandoffShearRes", resourceCulture);
            }
        }

        internal static string StandoffTensileRes {
            get {
                return ResourceManager.GetString("StandoffTensileRes", resourceCulture);
            }
        }

        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }

        internal static string SupReinforcementHeader {
            get {
                return ResourceManager.GetString("SupReinforcementHeader", resourceCulture);
            }
        }

        internal static string SupReinforcementMsgPart1 {
            get {
                return ResourceManager.GetString("SupReinforcementMsgPart1", resourceCulture);
            }
        }

        internal static string SupReinforcementMsgPart2 {
            get {
                return ResourceManager.GetString("SupReinforcementMsgPart2", resourceCulture);
            }
        }

        internal static string SupReinforcementMsgPart2TensOnly {
            get {
                return ResourceManager.GetString("SupReinforcementMsgPart2TensOnly", resourceCulture);
            }
        }

        internal static string SupReinforcementMsgPart3 {
            get {
                return ResourceManager.GetString("SupReinforcementMsgPart3", resourceCulture);
            }
        }

        internal static string Sx {
            get {
                return ResourceManager.GetString("Sx", resourceCulture);
            }
        }

        internal static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }

        internal static string Tb {
            get {
                return ResourceManager.GetString("Tb", resourceCulture);
            }
        }

        internal static string TearoutDistAISC {
            get {
                return ResourceManager.GetString("TearoutDistAISC", resourceCulture);
            }
        }

        internal static string TearoutPlateThickness {
            get {
                return ResourceManager.GetString("TearoutPlateThickness", resourceCulture);
            }
        }

        internal static string TensileForce {
            get {
                return ResourceManager.GetString("TensileForce", resourceCulture);
            }
        }

        internal static string TensileRes {
            get {
                return ResourceManager.GetString("TensileRes", resourceCulture);
            }
        }

        internal static string TensileStrength {
            get {
                return ResourceManager.GetString("TensileStrength", resourceCulture);
            }
        }

        internal static string TensionBreakoutGroupCheck {
            get {
                return ResourceManager.GetString("TensionBreakoutGroupCheck", resourceCulture);
            }
        }

        internal static string TensionBreakoutRes {
            get {
                return ResourceManager.GetString("TensionBreakoutRes", resourceCulture);
            }
        }

        internal static string TensionCheck {
            get {
                return ResourceManager.GetString("TensionCheck", resourceCulture);
            }
        }

        internal static string TensionShearCheckFailed {
            get {
                return ResourceManager.GetString("TensionShearCheckFailed", resourceCulture);
            }
        }

        internal static string TensionShearNoNeed2Check {
            get {
                return ResourceManager.GetString("TensionShearNoNeed2Check", resourceCulture);
            }
        }

        internal static string ThHead {
            get {
                return ResourceManager.GetString("ThHead", resourceCulture);
            }
        }

        internal static string TheDimension {
            get {
                return ResourceManager.GetString("TheDimension", resourceCulture);
            }
        }

        internal static string Tr {
            get {
                return ResourceManager.GetString("Tr", resourceCulture);
            }
        }

        internal static string VfStandoff {
            get {
                return ResourceManager.GetString("VfStandoff", resourceCulture);
            }
        }

        internal static string Vg {
            get {
                return ResourceManager.GetString("Vg", resourceCulture);
            }
        }

        internal static string Vnc0_SNIP {
            get {
                return ResourceManager.GetString("Vnc0_SNIP", resourceCulture);
            }
        }

        internal static string WasherSize {
            get {
                return ResourceManager.GetString("WasherSize", resourceCulture);
            }
        }

        internal static string Wel {
            get {
                return ResourceManager.GetString("Wel", resourceCulture);
            }
        }

        internal static string WeldCheck {
            get {
                return ResourceManager.GetString("WeldCheck", resourceCulture);
            }
        }

        internal static string WeldL_SNIP {
            get {
                return ResourceManager.GetString("WeldL_SNIP", resourceCulture);
            }
        }

        internal static string WeldLe_SNIP {
            get {
                return ResourceManager.GetString("WeldLe_SNIP", resourceCulture);
            }
        }

        internal static string WeldLw_SNIP {
            get {
                return ResourceManager.GetString("WeldLw_SNIP", resourceCulture);
            }
        }

        internal static string WeldLwe_SNIP {
            get {
                return ResourceManager.GetString("WeldLwe_SNIP", resourceCulture);
            }
        }

        internal static string Where {
            get {
                return ResourceManager.GetString("Where", resourceCulture);
            }
        }

        internal static string Z {
            get {
                return ResourceManager.GetString("Z", resourceCulture);
            }
        }

        internal static string alphaVaus {
            get {
                return ResourceManager.GetString("alphaVaus", resourceCulture);
            }
        }

        internal static string an {
            get {
                return ResourceManager.GetString("an", resourceCulture);
            }
        }

        internal static string betaN_SNIP {
            get {
                return ResourceManager.GetString("betaN_SNIP", resourceCulture);
            }
        }

        internal static string betaV_SNIP {
            get {
                return ResourceManager.GetString("betaV_SNIP", resourceCulture);
            }
        }

        internal static string c1ShearBreakOut {
            get {
                return ResourceManager.GetString("c1ShearBreakOut", resourceCulture);
            }
        }

        internal static string c1ShearBreakOut_SNIP {
            get {
                return ResourceManager.GetString("c1ShearBreakOut_SNIP", resourceCulture);
            }
        }

        internal static string c2_SNIP {
            get {
                return ResourceManager.GetString("c2_SNIP", resourceCulture);
            }
        }

        internal static string c2max {
            get {
                return ResourceManager.GetString("c2max", resourceCulture);
            }
        }

        internal static string cCrN_SNIP {
            get {
                return ResourceManager.GetString("cCrN_SNIP", resourceCulture);
            }
        }

        internal static string cMin_SNIP {
            get {
                return ResourceManager.GetString("cMin_SNIP", resourceCulture);
            }
        }

        internal static string c_ult {
            get {
                return ResourceManager.GetString("c_ult", resourceCulture);
            }
        }

        internal static string caMax {
            get {
                return ResourceManager.GetString("caMax", resourceCulture);
            }
        }

        internal static string coeffAlpha {
            get {
                return ResourceManager.GetString("coeffAlpha", resourceCulture);
            }
        }

        internal static string coeffBeta {
            get {
                return ResourceManager.GetString("coeffBeta", resourceCulture);
            }
        }

        internal static string coeffK1Nnc0_SNIP {
            get {
                return ResourceManager.GetString("coeffK1Nnc0_SNIP", resourceCulture);
            }
        }

        internal static string coeffK3_SNIP {
            get {
                return ResourceManager.GetString("coeffK3_SNIP", resourceCulture);
            }
        }

        internal static string coeffKPryOut_SNIP {
            get {
                return ResourceManager.GetString("coeffKPryOut_SNIP", resourceCulture);
            }
        }

        internal static string compRes {
            get {
                return ResourceManager.GetString("compRes", resourceCulture);
            }
        }

        internal static string confinementCoeff {
            get {
                return ResourceManager.GetString("confinementCoeff", resourceCulture);
            }
        }

        internal static string dAnc {
            get {
                return ResourceManager.GetString("dAnc", resourceCulture);
            }
        }

        internal static string dAncNom {
            get {
                return ResourceManager.GetString("dAncNom", resourceCulture);
            }
        }

        internal static string dBolt {
            get {
                return ResourceManager.GetString("dBolt", resourceCulture);
            }
        }

        internal static string ds {
            get {
                return ResourceManager.GetString("ds", resourceCulture);
            }
        }

        internal static string eNx {
            get {
                return ResourceManager.GetString("eNx", resourceCulture);
            }
        }

        internal static string eNy {
            get {
                return ResourceManager.GetString("eNy", resourceCulture);
            }
        }

        internal static string eV {
            get {
                return ResourceManager.GetString("eV", resourceCulture);
            }
        }

        internal static string fc {
            get {
                return ResourceManager.GetString("fc", resourceCulture);
            }
        }

        internal static string fc_CHN {
            get {
                return ResourceManager.GetString("fc_CHN", resourceCulture);
            }
        }

        internal static string fcc_CHN {
            get {
                return ResourceManager.GetString("fcc_CHN", resourceCulture);
            }
        }

        internal static string frv {
            get {
                return ResourceManager.GetString("frv", resourceCulture);
            }
        }

        internal static string fuf {
            get {
                return ResourceManager.GetString("fuf", resourceCulture);
            }
        }

        internal static string hc {
            get {
                return ResourceManager.GetString("hc", resourceCulture);
            }
        }

        internal static string heff {
            get {
                return ResourceManager.GetString("heff", resourceCulture);
            }
        }

        internal static string heffReduction {
            get {
                return ResourceManager.GetString("heffReduction", resourceCulture);
            }
        }

        internal static string heff_SNIP {
            get {
                return ResourceManager.GetString("heff_SNIP", resourceCulture);
            }
        }

        internal static string hf {
            get {
                return ResourceManager.GetString("hf", resourceCulture);
            }
        }

        internal static string leverArmA3 {
            get {
                return ResourceManager.GetString("leverArmA3", resourceCulture);
            }
        }

        internal static string leverArmShear {
            get {
                return ResourceManager.GetString("leverArmShear", resourceCulture);
            }
        }

        internal static string mi {
            get {
                return ResourceManager.GetString("mi", resourceCulture);
            }
        }

        internal static string nb {
            get {
                return ResourceManager.GetString("nb", resourceCulture);
            }
        }

        internal static string numOfFrictionSurfaces {
            get {
                return ResourceManager.GetString("numOfFrictionSurfaces", resourceCulture);
            }
        }

        internal static string numOfTensAnc {
            get {
                return ResourceManager.GetString("numOfTensAnc", resourceCulture);
            }
        }

        internal static string omegaWresFactor {
            get {
                return ResourceManager.GetString("omegaWresFactor", resourceCulture);
            }
        }

        internal static string phi {
            get {
                return ResourceManager.GetString("phi", resourceCulture);
            }
        }

        internal static string phiBr {
            get {
                return ResourceManager.GetString("phiBr", resourceCulture);
            }
        }

        internal static string phiS {
            get {
                return ResourceManager.GetString("phiS", resourceCulture);
            }
        }

        internal static string phiWresFactor {
            get {
                return ResourceManager.GetString("phiWresFactor", resourceCulture);
            }
        }

        internal static string psiAlphaVShearLug {
            get {
                return ResourceManager.GetString("psiAlphaVShearLug", resourceCulture);
            }
        }

        internal static string psiAlphaV_SNIP {
            get {
                return ResourceManager.GetString("psiAlphaV_SNIP", resourceCulture);
            }
        }

        internal static string psiEcnX_SNIP {
            get {
                return ResourceManager.GetString("psiEcnX_SNIP", resourceCulture);
            }
        }

        internal static string psiEcnY_SNIP {
            get {
                return ResourceManager.GetString("psiEcnY_SNIP", resourceCulture);
            }
        }

        internal static string psiEcn_SNIP {
            get {
                return ResourceManager.GetString("psiEcn_SNIP", resourceCulture);
            }
        }

        internal static string psiEcv_SNIP {
            get {
                return ResourceManager.GetString("psiEcv_SNIP", resourceCulture);
            }
        }

        internal static string psiHv_SNIP {
            get {
                return ResourceManager.GetString("psiHv_SNIP", resourceCulture);
            }
        }

        internal static string psiRen_SNIP {
            get {
                return ResourceManager.GetString("psiRen_SNIP", resourceCulture);
            }
        }

        internal static string psiRev_SNIP {
            get {
                return ResourceManager.GetString("psiRev_SNIP", resourceCulture);
            }
        }

        internal static string psiSn_SNIP {
            get {
                return ResourceManager.GetString("psiSn_SNIP", resourceCulture);
            }
        }

        internal static string psiSv_SNIP {
            get {
                return ResourceManager.GetString("psiSv_SNIP", resourceCulture);
            }
        }

        internal static string rGyration {
            get {
                return ResourceManager.GetString("rGyration", resourceCulture);
            }
        }

        internal static string rectWasherSize {
            get {
                return ResourceManager.GetString("rectWasherSize", resourceCulture);
            }
        }

        internal static string s {
            get {
                return ResourceManager.GetString("s", resourceCulture);
            }
        }

        internal static string sCrN_SNIP {
            get {
                return ResourceManager.GetString("sCrN_SNIP", resourceCulture);
            }
        }

        internal static string sMax {
            get {
                return ResourceManager.GetString("sMax", resourceCulture);
            }
        }

        internal static string spacingMaxFastenerGroup {
            get {
                return ResourceManager.GetString("spacingMaxFastenerGroup", resourceCulture);
            }
        }

        internal static string thetaWeld_FromLongAxis {
            get {
                return ResourceManager.GetString("thetaWeld_FromLongAxis", resourceCulture);
            }
        }

        internal static string ts_s {
            get {
                return ResourceManager.GetString("ts_s", resourceCulture);
            }
        }

        internal static string ult_c {
            get {
                return ResourceManager.GetString("ult_c", resourceCulture);
            }
        }

        internal static string ult_cp {
            get {
                return ResourceManager.GetString("ult_cp", resourceCulture);
            }
        }

        internal static string ult_s {
            get {
                return ResourceManager.GetString("ult_s", resourceCulture);
            }
        }

        internal static string weldLegSize {
            get {
                return ResourceManager.GetString("weldLegSize", resourceCulture);
            }
        }
    }
}
