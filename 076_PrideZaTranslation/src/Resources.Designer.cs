namespace PrideZa.Translation
{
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
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("PrideZa.Translation.Resources", typeof(Resources).Assembly);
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
        
        public static string CheckOperationGroup_bucklingCalc {
            get {
                return ResourceManager.GetString("CheckOperationGroup_bucklingCalc", resourceCulture);
            }
        }
        
        public static string CheckOperationGroup_bucklingCalcAll {
            get {
                return ResourceManager.GetString("CheckOperationGroup_bucklingCalcAll", resourceCulture);
            }
        }
        
        public static string CheckOperationGroup_bucklingCalcTT {
            get {
                return ResourceManager.GetString("CheckOperationGroup_bucklingCalcTT", resourceCulture);
            }
        }
        
        public static string CheckOperationGroup_bucklingHead {
            get {
                return ResourceManager.GetString("CheckOperationGroup_bucklingHead", resourceCulture);
            }
        }
        
        public static string CheckOperationGroup_bucklingTT {
            get {
                return ResourceManager.GetString("CheckOperationGroup_bucklingTT", resourceCulture);
            }
        }
        
        public static string CheckOperationGroup_checkElementRibbonGroup_Header {
            get {
                return ResourceManager.GetString("CheckOperationGroup_checkElementRibbonGroup_Header", resourceCulture);
            }
        }
        
        public static string CheckOperationGroup_currentExtremCaseComboboxTT {
            get {
                return ResourceManager.GetString("CheckOperationGroup_currentExtremCaseComboboxTT", resourceCulture);
            }
        }
        
        public static string CheckOperationGroup_sLoadCaseTT {
            get {
                return ResourceManager.GetString("CheckOperationGroup_sLoadCaseTT", resourceCulture);
            }
        }
        
        public static string CheckRibbonGroup_check {
            get {
                return ResourceManager.GetString("CheckRibbonGroup_check", resourceCulture);
            }
        }
        
        public static string CheckSectionsView_delete_string {
            get {
                return ResourceManager.GetString("CheckSectionsView_delete_string", resourceCulture);
            }
        }
        
        public static string CheckSectionsView_ReferencePoint {
            get {
                return ResourceManager.GetString("CheckSectionsView_ReferencePoint", resourceCulture);
            }
        }
        
        public static string CheckSectionsView_sectionName {
            get {
                return ResourceManager.GetString("CheckSectionsView_sectionName", resourceCulture);
            }
        }
        
        public static string CheckSectionsView_sections {
            get {
                return ResourceManager.GetString("CheckSectionsView_sections", resourceCulture);
            }
        }
        
        public static string CheckSectionsView_X_string {
            get {
                return ResourceManager.GetString("CheckSectionsView_X_string", resourceCulture);
            }
        }
        
        public static string CheckSlabBriefProtocol_Check_Value {
            get {
                return ResourceManager.GetString("CheckSlabBriefProtocol_Check_Value", resourceCulture);
            }
        }
        
        public static string CheckSlabBriefProtocol_Description {
            get {
                return ResourceManager.GetString("CheckSlabBriefProtocol_Description", resourceCulture);
            }
        }
        
        public static string CheckSlabBriefProtocol_DesignGroup {
            get {
                return ResourceManager.GetString("CheckSlabBriefProtocol_DesignGroup", resourceCulture);
            }
        }
        
        public static string CheckSlabBriefProtocol_memberPropertiesBlock_ChapterDescription {
            get {
                return ResourceManager.GetString("CheckSlabBriefProtocol_memberPropertiesBlock_ChapterDescription", resourceCulture);
            }
        }
        
        public static string CheckSlabBriefProtocol_Result_Status {
            get {
                return ResourceManager.GetString("CheckSlabBriefProtocol_Result_Status", resourceCulture);
            }
        }
        
        public static string CheckSlabBriefProtocol_Slab {
            get {
                return ResourceManager.GetString("CheckSlabBriefProtocol_Slab", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_A2_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_A2_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_acnWarningMsg {
            get {
                return ResourceManager.GetString("CheckViewDictionary_acnWarningMsg", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef1 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef1", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef1_SNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef1_SNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef1_SNIP_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef1_SNIP_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef1TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef1TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef2 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef2", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef2_SNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef2_SNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef2_SNIP_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef2_SNIP_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aef2TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aef2TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aefTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aefTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Al_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Al_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Aln_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Aln_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_anchorsInTension {
            get {
                return ResourceManager.GetString("CheckViewDictionary_anchorsInTension", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_anl {
            get {
                return ResourceManager.GetString("CheckViewDictionary_anl", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_apl {
            get {
                return ResourceManager.GetString("CheckViewDictionary_apl", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aplt {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aplt", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_aplTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_aplTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_apltTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_apltTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_AslAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_AslAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_AvcAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_AvcAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b11 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b11", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b11TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b11TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b11TTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b11TTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b12 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b12", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b12AISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b12AISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b12TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b12TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b13 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b13", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_b13TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_b13TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_bck {
            get {
                return ResourceManager.GetString("CheckViewDictionary_bck", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_BearCapacityHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_BearCapacityHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_BendingResTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_BendingResTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_BoltBearCapacityHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_BoltBearCapacityHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Br {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Br", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_BrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_BrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_btw {
            get {
                return ResourceManager.GetString("CheckViewDictionary_btw", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_btwTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_btwTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_buckf {
            get {
                return ResourceManager.GetString("CheckViewDictionary_buckf", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_buckfTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_buckfTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_buckTitle {
            get {
                return ResourceManager.GetString("CheckViewDictionary_buckTitle", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c11 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c11", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c12 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c12", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c12TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c12TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c13 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c13", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c13TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c13TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c14 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c14", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c14TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c14TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c15 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c15", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_c15TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_c15TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cbr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cbr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cbrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cbrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ccc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ccc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cccTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cccTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cef {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cef", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cefr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cefr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cefrAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cefrAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cefrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cefrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cefrTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cefrTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cefTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cefTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cf_cisc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cf_cisc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllAnchorCurrent {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllAnchorCurrent", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllAnchorExtrem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllAnchorExtrem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllBoltsCurrent {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllBoltsCurrent", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllBoltsExtrem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllBoltsExtrem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllPlatesCurrent {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllPlatesCurrent", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllPlatesExtrem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllPlatesExtrem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllPreBoltsCurrent {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllPreBoltsCurrent", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkAllPreBoltsExtrem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkAllPreBoltsExtrem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkCrtCurrent {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkCrtCurrent", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkCrtExtrem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkCrtExtrem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkFE {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkFE", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkSummCurrent {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkSummCurrent", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_checkSummExtrem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_checkSummExtrem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cjj {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cjj", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_clc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_clc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_clcTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_clcTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CompForceAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CompForceAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CompForceHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CompForceHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CompForceIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CompForceIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Component {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Component", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ComponentTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ComponentTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CompResAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CompResAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CompResAUSTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CompResAUSTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CompressiveResTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CompressiveResTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cpfAM {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cpfAM", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cpfCAN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cpfCAN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_crt {
            get {
                return ResourceManager.GetString("CheckViewDictionary_crt", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_crtBearResW_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_crtBearResW_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CrtBlowoutTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CrtBlowoutTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CrtBreakoutShearTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CrtBreakoutShearTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CrtBreakoutTensionTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CrtBreakoutTensionTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CrtPryoutTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CrtPryoutTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_CrtPulloutTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_CrtPulloutTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_crtTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_crtTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cst {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cst", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cstTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cstTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cth {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cth", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_cthTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_cthTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_de0 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_de0", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_de0TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_de0TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_detailing {
            get {
                return ResourceManager.GetString("CheckViewDictionary_detailing", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_detailingTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_detailingTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_detailingTT1 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_detailingTT1", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_detailingTT2 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_detailingTT2", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_detailingTT3 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_detailingTT3", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_detailingW {
            get {
                return ResourceManager.GetString("CheckViewDictionary_detailingW", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_electrode {
            get {
                return ResourceManager.GetString("CheckViewDictionary_electrode", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_epspl {
            get {
                return ResourceManager.GetString("CheckViewDictionary_epspl", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fbCrtAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fbCrtAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fbCrtAUSTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fbCrtAUSTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fbrd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fbrd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fbrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fbrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fbrdTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fbrdTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Fc_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Fc_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fcm {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fcm", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fcmTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fcmTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_feIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_feIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fiomAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fiomAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fiomAUS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fiomAUS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fiosAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fiosAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fkj {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fkj", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fkjTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fkjTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Fl_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Fl_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_frc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_frc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_frcAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_frcAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_frcTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_frcTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fsrd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fsrd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fsrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fsrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fsrdTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fsrdTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fvrd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fvrd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fvrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fvrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fvrdTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fvrdTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fwCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fwCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fwdIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fwdIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_fwHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_fwHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_gammaov {
            get {
                return ResourceManager.GetString("CheckViewDictionary_gammaov", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_gammaovTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_gammaovTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_gammash {
            get {
                return ResourceManager.GetString("CheckViewDictionary_gammash", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_gammashTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_gammashTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_grade {
            get {
                return ResourceManager.GetString("CheckViewDictionary_grade", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_HeaderRndTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_HeaderRndTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_HeaderRndTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_HeaderRndTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ina {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ina", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intaTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intaTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intBoltAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intBoltAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intCanTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intCanTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intCHN_CodeRef_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intCHN_CodeRef_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intCHN_CodeRefPre_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intCHN_CodeRefPre_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intLinearAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intLinearAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intnm {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intnm", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intnma {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intnma", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intnmaTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intnmaTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intnmCISCTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intnmCISCTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intnmTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intnmTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intStandOffAusCompTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intStandOffAusCompTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intStandOffAusTensTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intStandOffAusTensTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_intTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_intTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_items {
            get {
                return ResourceManager.GetString("CheckViewDictionary_items", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_kfSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_kfSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_kfSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_kfSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_legSize {
            get {
                return ResourceManager.GetString("CheckViewDictionary_legSize", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_Beginning {
            get {
                return ResourceManager.GetString("AddDataDictionary_Beginning", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_BiggerSlenderner {
            get {
                return ResourceManager.GetString("AddDataDictionary_BiggerSlenderner", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_ClassificationOfTightness {
            get {
                return ResourceManager.GetString("AddDataDictionary_ClassificationOfTightness", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_ColumnData {
            get {
                return ResourceManager.GetString("AddDataDictionary_ColumnData", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_DirectionSupp {
            get {
                return ResourceManager.GetString("AddDataDictionary_DirectionSupp", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_EffectiveLength {
            get {
                return ResourceManager.GetString("AddDataDictionary_EffectiveLength", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_EffectiveLengthMember {
            get {
                return ResourceManager.GetString("AddDataDictionary_EffectiveLengthMember", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_End {
            get {
                return ResourceManager.GetString("AddDataDictionary_End", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_FromSetup {
            get {
                return ResourceManager.GetString("AddDataDictionary_FromSetup", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_IIOrderEffect {
            get {
                return ResourceManager.GetString("AddDataDictionary_IIOrderEffect", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_ImperfectionDirection {
            get {
                return ResourceManager.GetString("AddDataDictionary_ImperfectionDirection", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_ImportedTT {
            get {
                return ResourceManager.GetString("AddDataDictionary_ImportedTT", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_MemberImportance {
            get {
                return ResourceManager.GetString("AddDataDictionary_MemberImportance", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_MomentResultant {
            get {
                return ResourceManager.GetString("AddDataDictionary_MomentResultant", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_RelativeHumidity {
            get {
                return ResourceManager.GetString("AddDataDictionary_RelativeHumidity", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_RestraintsEnds {
            get {
                return ResourceManager.GetString("AddDataDictionary_RestraintsEnds", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_exposureClass {
            get {
                return ResourceManager.GetString("AddDataDictionary_exposureClass", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_memberType {
            get {
                return ResourceManager.GetString("AddDataDictionary_memberType", resourceCulture);
            }
        }
        
        public static string AddDataDictionary_name {
            get {
                return ResourceManager.GetString("AddDataDictionary_name", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_BracedY {
            get {
                return ResourceManager.GetString("AddDataENDictionary_BracedY", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_BracedZ {
            get {
                return ResourceManager.GetString("AddDataENDictionary_BracedZ", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_Calculation2ndOrderEffect {
            get {
                return ResourceManager.GetString("AddDataENDictionary_Calculation2ndOrderEffect", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_CoeffLambdaCFatigueArticle_Railway {
            get {
                return ResourceManager.GetString("AddDataENDictionary_CoeffLambdaCFatigueArticle_Railway", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_CoeffLambdaSFatigueArticle_Railway {
            get {
                return ResourceManager.GetString("AddDataENDictionary_CoeffLambdaSFatigueArticle_Railway", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_CoeffLambdaSFatigueArticle_Roadway {
            get {
                return ResourceManager.GetString("AddDataENDictionary_CoeffLambdaSFatigueArticle_Roadway", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_DynamicFactor {
            get {
                return ResourceManager.GetString("AddDataENDictionary_DynamicFactor", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_EffectConsidered {
            get {
                return ResourceManager.GetString("AddDataENDictionary_EffectConsidered", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_ExplanationCoeffFatigueRailway_NN114_LambdaC {
            get {
                return ResourceManager.GetString("AddDataENDictionary_ExplanationCoeffFatigueRailway_NN114_LambdaC", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_FifatFactor {
            get {
                return ResourceManager.GetString("AddDataENDictionary_FifatFactor", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_GeometricImperfection {
            get {
                return ResourceManager.GetString("AddDataENDictionary_GeometricImperfection", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_GeometricImperfectionSLS {
            get {
                return ResourceManager.GetString("AddDataENDictionary_GeometricImperfectionSLS", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_GeometricImperfectionULS {
            get {
                return ResourceManager.GetString("AddDataENDictionary_GeometricImperfectionULS", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_SecondOrderEffectMethod {
            get {
                return ResourceManager.GetString("AddDataENDictionary_SecondOrderEffectMethod", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_TotalL {
            get {
                return ResourceManager.GetString("AddDataENDictionary_TotalL", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_TypeOfBridges {
            get {
                return ResourceManager.GetString("AddDataENDictionary_TypeOfBridges", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_TypeOfc0y {
            get {
                return ResourceManager.GetString("AddDataENDictionary_TypeOfc0y", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_TypeOfc0z {
            get {
                return ResourceManager.GetString("AddDataENDictionary_TypeOfc0z", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_TypeOfcy {
            get {
                return ResourceManager.GetString("AddDataENDictionary_TypeOfcy", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_TypeOfcz {
            get {
                return ResourceManager.GetString("AddDataENDictionary_TypeOfcz", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_kx {
            get {
                return ResourceManager.GetString("AddDataENDictionary_kx", resourceCulture);
            }
        }
        
        public static string AddDataENDictionary_trafficCategories {
            get {
                return ResourceManager.GetString("AddDataENDictionary_trafficCategories", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_ClearDistance {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_ClearDistance", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_DeflectionData {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_DeflectionData", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_FactorCY {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_FactorCY", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_FactorCZ {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_FactorCZ", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_NumVerticalMembers {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_NumVerticalMembers", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_SupportConditionName {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_SupportConditionName", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_SupportWidth {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_SupportWidth", resourceCulture);
            }
        }
        
        public static string AddDataSIADictionary_typeCalcMaxCurvature {
            get {
                return ResourceManager.GetString("AddDataSIADictionary_typeCalcMaxCurvature", resourceCulture);
            }
        }
        
        public static string AxisResources_CommonDictionary_ErrorExportTitle {
            get {
                return ResourceManager.GetString("AxisResources_CommonDictionary_ErrorExportTitle", resourceCulture);
            }
        }
        
        public static string Beam {
            get {
                return ResourceManager.GetString("Beam", resourceCulture);
            }
        }
        
        public static string CodeValuesControlStringDictionary_C2R1 {
            get {
                return ResourceManager.GetString("CodeValuesControlStringDictionary_C2R1", resourceCulture);
            }
        }
        
        public static string CodeValuesControlStringDictionary_C2R2 {
            get {
                return ResourceManager.GetString("CodeValuesControlStringDictionary_C2R2", resourceCulture);
            }
        }
        
        public static string CodeValuesControlStringDictionary_C3R1 {
            get {
                return ResourceManager.GetString("CodeValuesControlStringDictionary_C3R1", resourceCulture);
            }
        }
        
        public static string CodeValuesControlStringDictionary_C3R2 {
            get {
                return ResourceManager.GetString("CodeValuesControlStringDictionary_C3R2", resourceCulture);
            }
        }
        
        public static string CodeValuesControlStringDictionary_C3R3 {
            get {
                return ResourceManager.GetString("CodeValuesControlStringDictionary_C3R3", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Absolute {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Absolute", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Accidental2 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Accidental2", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_AccidentalSituation {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_AccidentalSituation", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_AggregateSizeAddonName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_AggregateSizeAddonName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_AlphaCwDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_AlphaCwDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_AminName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_AminName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_AreaName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_AreaName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_BiggerSlenderner {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_BiggerSlenderner", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_C1R0 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_C1R0", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_C2R0 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_C2R0", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_C2R1 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_C2R1", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_C2R2 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_C2R2", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_C3R1 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_C3R1", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_C3R2 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_C3R2", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_C3R3 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_C3R3", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffCAccidentalDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffCAccidentalDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffCFundamentalDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffCFundamentalDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffCrdcDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffCrdcDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffK1Descr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffK1Descr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffKpDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffKpDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffNi1Descr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffNi1Descr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffNiDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffNiDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffSigmaPDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffSigmaPDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffSigmaPMaxDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffSigmaPMaxDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffSigmaPMinDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffSigmaPMinDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoeffVminDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoeffVminDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CoefficientName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CoefficientName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CracWidthNationalAnnexCommon {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CracWidthNationalAnnexCommon", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CracWidthNationalAnnexFrench {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CracWidthNationalAnnexFrench", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CracWidthNationalAnnexGerman {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CracWidthNationalAnnexGerman", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CracksPassThroughDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CracksPassThroughDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_CracksPassThroughText {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_CracksPassThroughText", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_FirstRow {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_FirstRow", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_Frequent {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_Frequent", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_PosttensionedMembers {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_PosttensionedMembers", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_PretensionedMembers {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_PretensionedMembers", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_QuasiPermanent {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_QuasiPermanent", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_Rare {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_Rare", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_ReinforcedMembers {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_ReinforcedMembers", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_SecondRow {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_SecondRow", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DIN_ThirdRow {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DIN_ThirdRow", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Decompression {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Decompression", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DescriptionOfFatigueMethod {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DescriptionOfFatigueMethod", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DesignShearForce {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DesignShearForce", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DiameterMultipleName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DiameterMultipleName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DistanceName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DistanceName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DivisionStrainDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DivisionStrainDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_DivisionStrainName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_DivisionStrainName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_EndOfCuringName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_EndOfCuringName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Equation629 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Equation629", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Equation631 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Equation631", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_EquationsShort {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_EquationsShort", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_ExposureClass {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_ExposureClass", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_FactorKvDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_FactorKvDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_FactorName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_FactorName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_GammaCName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_GammaCName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_GammaCNameDiableBecausePreTens {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_GammaCNameDiableBecausePreTens", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_GammaSFatName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_GammaSFatName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_GammaSName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_GammaSName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_GammaSPFatName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_GammaSPFatName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_GammaSPName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_GammaSPName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_HighStrengthConcrete {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_HighStrengthConcrete", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_HighStrengthConcreteTT {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_HighStrengthConcreteTT", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_ImperfectionDirectionDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_ImperfectionDirectionDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_ImperfectionDirectionName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_ImperfectionDirectionName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_IncreaseJointResistance {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_IncreaseJointResistance", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_IncrementMoreLayersName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_IncrementMoreLayersName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_IncrementOneLayerName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_IncrementOneLayerName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_InnerPerimeter {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_InnerPerimeter", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_InnerPerimeterTT {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_InnerPerimeterTT", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_InteractionDiagramCheckTypeName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_InteractionDiagramCheckTypeName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_IterationPrecissionDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_IterationPrecissionDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_IterationPrecissionName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_IterationPrecissionName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_IterationStepsDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_IterationStepsDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_IterationStepsName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_IterationStepsName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_JointShearStressCode {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_JointShearStressCode", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_JointShearStressDeltaForces {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_JointShearStressDeltaForces", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_JointShearStressTypeDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_JointShearStressTypeDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_JointShearStressTypeName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_JointShearStressTypeName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_K1MultipleName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_K1MultipleName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_K2IncrementName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_K2IncrementName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_LimitCheckValueDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_LimitCheckValueDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_LimitCheckValueName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_LimitCheckValueName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_LimitLeverArm {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_LimitLeverArm", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxAxialBrasDistanceDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxAxialBrasDistanceDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxDisplayCheckValueDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxDisplayCheckValueDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxDisplayCheckValueName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxDisplayCheckValueName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxGrainSizeName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxGrainSizeName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxHorReinfDistWallDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxHorReinfDistWallDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxLongReinfPercBeamDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxLongReinfPercBeamDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxLongReinfPercColumnDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxLongReinfPercColumnDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxMainReinfDistSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxMainReinfDistSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxMainReinfPercSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxMainReinfPercSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxReinfDistDeepBeamDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxReinfDistDeepBeamDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxShearReinfDistBeamDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxShearReinfDistBeamDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxShearReinfDistColumnDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxShearReinfDistColumnDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxShearReinfDistConcrete {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxShearReinfDistConcrete", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxShearReinfDistSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxShearReinfDistSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxShearReinfTransDistDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxShearReinfTransDistDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxShearReinfTransDistSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxShearReinfTransDistSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxStrutAngle {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxStrutAngle", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxTransReinfDistSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxTransReinfDistSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxVertReinfDistWallDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxVertReinfDistWallDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MaxVertReinfPercWallDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MaxVertReinfPercWallDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinDiameterOfMandrelStirrup {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinDiameterOfMandrelStirrup", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinDuctHorDistDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinDuctHorDistDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinDuctVertDistDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinDuctVertDistDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinHorReinfPercWallDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinHorReinfPercWallDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinLongReinfDiamColumnName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinLongReinfDiamColumnName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinLongReinfDistDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinLongReinfDistDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinLongReinfPercBeamDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinLongReinfPercBeamDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinLongReinfPercColumnDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinLongReinfPercColumnDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinMainReinfPercSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinMainReinfPercSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinNoBarCircColumnName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinNoBarCircColumnName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinNoBarColumnName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinNoBarColumnName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinReinfPercDeepBeamDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinReinfPercDeepBeamDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinShearReinfDiamColumnDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinShearReinfDiamColumnDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinShearReinfPercBeamDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinShearReinfPercBeamDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinShearReinfPercSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinShearReinfPercSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinStrutAngle {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinStrutAngle", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinTendonHorDistDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinTendonHorDistDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinTendonVertDistDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinTendonVertDistDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinTransReinfPercSlabDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinTransReinfPercSlabDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinVertReinfPercWallDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinVertReinfPercWallDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MinWebWidthTransDistDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MinWebWidthTransDistDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MomentResultant {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MomentResultant", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MultipleOfDiameterName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MultipleOfDiameterName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MultipleSlabThickness {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MultipleSlabThickness", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_MultipleWallThickness {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_MultipleWallThickness", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_2_1_1_K1Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_2_1_1_K1Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_2_1_1_K2Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_2_1_1_K2Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_3_2_K7Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_3_2_K7Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_3_2_K8Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_3_2_K8Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_9_r_inf_postName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_9_r_inf_postName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_9_r_inf_preName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_9_r_inf_preName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_9_r_sup_postName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_9_r_sup_postName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_10_9_r_sup_preName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_10_9_r_sup_preName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_2_5_Theta0Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_2_5_Theta0Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_5_8_6_3_GammaCeName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_5_8_6_3_GammaCeName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_2_K1Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_2_K1Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_2_K2Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_2_K2Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_2_K3Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_2_K3Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_2_K4Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_2_K4Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_2_K5Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_2_K5Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_3_1_WmaxDecomp_Ec2_1_1", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_3_4_K3Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_3_4_K3Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_7_3_4_K4Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_7_3_4_K4Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_Alphacc_92_1_1Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_Alphacc_92_1_1Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_Alphacc_92_2Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_Alphacc_92_2Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_Alphaccpl_92_1_1Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_Alphaccpl_92_1_1Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_Alphact_92_1_1Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_Alphact_92_1_1Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_Alphact_92_2Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_Alphact_92_2Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_Alphactpl_92_1_1Name {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_Alphactpl_92_1_1Name", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_CoeffEpsudByEpsukName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_CoeffEpsudByEpsukName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_CoeffEpsudByEpsuk_pName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_CoeffEpsudByEpsuk_pName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_LoadDurationLong {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_LoadDurationLong", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NA_LoadDurationShort {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NA_LoadDurationShort", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NameNeglectRedistributionOfMoments {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NameNeglectRedistributionOfMoments", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NameNeglectRedistributionOfMomentsShort {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NameNeglectRedistributionOfMomentsShort", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NationaAnnex {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NationaAnnex", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NationaAnnexToolTip {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NationaAnnexToolTip", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NcyclesFat {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NcyclesFat", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NeglectCrackingStatusDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NeglectCrackingStatusDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NeglectCrackingStatusName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NeglectCrackingStatusName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NoChangedValues {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NoChangedValues", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NoTendonExclusionDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NoTendonExclusionDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_NoTendonExclusionText {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_NoTendonExclusionText", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_OnlyChangedValuesPresented {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_OnlyChangedValuesPresented", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_OtherCases {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_OtherCases", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_OtherCasesName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_OtherCasesName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Over50 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Over50", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_PersistentAndTransientSituationName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_PersistentAndTransientSituationName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_PlaneDiagramCountDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_PlaneDiagramCountDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_PlaneDiagramCountName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_PlaneDiagramCountName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_PrestressedMembers {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_PrestressedMembers", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_RatioName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_RatioName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_ReinforcedMembers {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_ReinforcedMembers", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Relative {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Relative", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_RhoWMaxDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_RhoWMaxDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_SimplifiedCssModelText {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_SimplifiedCssModelText", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_SimplifiedCssModelTooltip {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_SimplifiedCssModelTooltip", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_StrutAngleOptimalizationDescr {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_StrutAngleOptimalizationDescr", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_StrutAngleOptimalizationName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_StrutAngleOptimalizationName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_Table8_1N {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_Table8_1N", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_ThetaMaxName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_ThetaMaxName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_ThetaMinName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_ThetaMinName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_ThetaName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_ThetaName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_UpTo50 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_UpTo50", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_UserValuesForShearDesc {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_UserValuesForShearDesc", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_UserValuesForShearDescWS {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_UserValuesForShearDescWS", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_UserValuesForShearName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_UserValuesForShearName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_VestigalResistanceDescrTitle {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_VestigalResistanceDescrTitle", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_VestigalResistanceDescrTooltipOFF {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_VestigalResistanceDescrTooltipOFF", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_VestigalResistanceDescrTooltipON {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_VestigalResistanceDescrTooltipON", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_VestigalResistanceText {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_VestigalResistanceText", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_accidental1 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_accidental1", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_atNCycles {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_atNCycles", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_clause {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_clause", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_coeffRedistribution {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_coeffRedistribution", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_curvedTendons {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_curvedTendons", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_description {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_description", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_fatigue {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_fatigue", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_formula67aDE {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_formula67aDE", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_gammaFFatName {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_gammaFFatName", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_indented {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_indented", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_indentedjoint {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_indentedjoint", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_k1Fat {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_k1Fat", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_persistent {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_persistent", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_postTens {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_postTens", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_preTens {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_preTens", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_rough {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_rough", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_roughjoint {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_roughjoint", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_shear {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_shear", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_singleStrands {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_singleStrands", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_smooth {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_smooth", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_smoothjoint {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_smoothjoint", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_snCurvePrestress {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_snCurvePrestress", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_splicingDevices {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_splicingDevices", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_splicingDevicesPrestress {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_splicingDevicesPrestress", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_straightBentBars {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_straightBentBars", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_straightTendons {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_straightTendons", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_stressExponent {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_stressExponent", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table45n {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table45n", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table45nTT {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table45nTT", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table6101N {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table6101N", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table6101NHeader {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table6101NHeader", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table63N {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table63N", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table63NHeader {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table63NHeader", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table64N {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table64N", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_table64NHeader {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_table64NHeader", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_tableJoints {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_tableJoints", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_tableJointsTT {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_tableJointsTT", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_torsion {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_torsion", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_trafficCategories {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_trafficCategories", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_trafficCategory0 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_trafficCategory0", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_trafficCategory1 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_trafficCategory1", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_trafficCategory2 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_trafficCategory2", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_trafficCategory3 {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_trafficCategory3", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_trafficNobs {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_trafficNobs", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_type {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_type", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressing {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressing", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressingA {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressingA", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressingB {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressingB", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressingC {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressingC", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressingCracked {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressingCracked", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressingD {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressingD", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressingE {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressingE", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfPrestressingUncracked {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfPrestressingUncracked", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_typeOfReinforcement {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_typeOfReinforcement", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_value {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_value", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_valueAccTable {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_valueAccTable", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_verySmooth {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_verySmooth", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_verysmoothjoint {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_verysmoothjoint", resourceCulture);
            }
        }
        
        public static string CodeValuesDictionary_weldedBarsWireFabrics {
            get {
                return ResourceManager.GetString("CodeValuesDictionary_weldedBarsWireFabrics", resourceCulture);
            }
        }
        
        public static string CodeValuesEc2DictionaryChapter09_MaxSpacingOfTorsionStirrups_Text {
            get {
                return ResourceManager.GetString("CodeValuesEc2DictionaryChapter09_MaxSpacingOfTorsionStirrups_Text", resourceCulture);
            }
        }
        
        public static string Column {
            get {
                return ResourceManager.GetString("Column", resourceCulture);
            }
        }
        
        public static string CommonDictionary_AxisFileFilter {
            get {
                return ResourceManager.GetString("CommonDictionary_AxisFileFilter", resourceCulture);
            }
        }
        
        public static string CommonDictionary_Error {
            get {
                return ResourceManager.GetString("CommonDictionary_Error", resourceCulture);
            }
        }
        
        public static string ConnInProject_date {
            get {
                return ResourceManager.GetString("ConnInProject_date", resourceCulture);
            }
        }
        
        public static string CriticalErrorMessageBoxTitle {
            get {
                return ResourceManager.GetString("CriticalErrorMessageBoxTitle", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_Conditions {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_Conditions", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas1 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas1", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas2 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas2", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas3 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas3", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas4 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN107_Lambdas4", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac0 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac0", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac1 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac1", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac23 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac23", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac4 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRailway_NN114_Lambdac4", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas1 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas1", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas2 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas2", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas3 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas3", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas4 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationCoeffFatigueRoad_NN102_Lambdas4", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationDeltaSigmaRsk {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationDeltaSigmaRsk", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationDeltaSigmaSequ {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationDeltaSigmaSequ", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationFatigueEcdmaxequ {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueEcdmaxequ", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationFatigueEcdminequ {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueEcdminequ", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationFatigueFcdfat {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueFcdfat", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationFatigueRequ {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueRequ", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationFatigueValueCalc {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueValueCalc", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationFatigueValueLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationFatigueValueLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationSigmacdmax_i {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationSigmacdmax_i", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationSigmacdmaxequ {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationSigmacdmaxequ", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationSigmacdmin_i {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationSigmacdmin_i", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationSigmacdminequ {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationSigmacdminequ", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationSigmacmax {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationSigmacmax", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationSigmacmin {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationSigmacmin", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationVedMax {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationVedMax", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationVedMin {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationVedMin", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ExplanationVrdct {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ExplanationVrdct", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_FireResistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_FireResistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_FlangePart {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_FlangePart", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_InteractionEq_6_29 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_InteractionEq_6_29", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_InteractionEq_6_29Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_InteractionEq_6_29Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_InteractionEq_6_31 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_InteractionEq_6_31", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_InteractionEq_6_31Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_InteractionEq_6_31Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_IntermediateResults {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_IntermediateResults", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointBetaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointBetaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointCExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointCExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointMiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointMiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointName {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointName", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointNameExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointNameExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointVediExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointVediExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointVrdciExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointVrdciExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointVrdiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointVrdiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_JointVrdsiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_JointVrdsiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ProvisionMethodA {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ProvisionMethodA", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ProvisionMethodB {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ProvisionMethodB", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_Resistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_Resistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ResultValues {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ResultValues", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearAcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearAcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearAlfaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearAlfaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearAlfacwExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearAlfacwExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearAngleGammaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearAngleGammaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearCRdcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearCRdcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearCheckZone {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearCheckZone", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearCheckZoneExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearCheckZoneExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearChiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearChiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearClause {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearClause", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearClauseExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearClauseExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearFctdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearFctdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearFcvdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearFcvdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearFywdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearFywdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearIntersectionYExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearIntersectionYExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearIntersectionZExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearIntersectionZExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearIyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearIyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearKpExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearKpExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearLbdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearLbdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearLbdmaxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearLbdmaxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearLbdsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearLbdsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearNy1Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearNy1Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearNyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearNyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearNyMinExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearNyMinExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearRolExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearRolExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearSigmaclimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearSigmaclimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearSigmacpExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearSigmacpExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearSigmawdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearSigmawdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearStirrupBranche {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearStirrupBranche", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearStirrupBrancheCoeff {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearStirrupBrancheCoeff", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearStirrupBrancheCoeffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearStirrupBrancheCoeffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearStirrupBrancheExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearStirrupBrancheExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearSyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearSyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearThetaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearThetaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearVEdredExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearVEdredExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearVEdtotExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearVEdtotExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearVRdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearVRdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearVRdcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearVRdcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearVRdmaxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearVRdmaxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearVRdrExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearVRdrExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearVRdsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearVRdsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_Sheark1Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_Sheark1Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_ShearkExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_ShearkExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionAkExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionAkExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionTRdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionTRdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionTRdcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionTRdcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionTRdmaxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionTRdmaxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionTRdsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionTRdsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionTRdslExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionTRdslExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionteffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionteffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsEc2_TorsionukExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsEc2_TorsionukExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CrackWidthCombinationExplanationSIA {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CrackWidthCombinationExplanationSIA", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CrackWidthDistanceExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CrackWidthDistanceExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CrackWidthSigmasExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CrackWidthSigmasExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CrackWidthSigmasadmExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CrackWidthSigmasadmExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CrackWidthTypeOfCheck {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CrackWidthTypeOfCheck", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CreepCoefficientBetafcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CreepCoefficientBetafcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CreepCoefficientBetat0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CreepCoefficientBetat0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CreepCoefficientBetatt0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CreepCoefficientBetatt0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_CreepCoefficientPhiRHExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_CreepCoefficientPhiRHExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_InteractionEq_1 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_InteractionEq_1", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_InteractionEq_1Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_InteractionEq_1Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_InteractionEq_2 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_InteractionEq_2", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_InteractionEq_2Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_InteractionEq_2Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointBetaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointBetaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointCExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointCExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointMiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointMiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointName {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointName", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointNameExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointNameExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointVediExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointVediExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointVrdciExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointVrdciExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointVrdiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointVrdiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_JointVrdsiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_JointVrdsiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectAlphaiExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectAlphaiExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectAlphaimExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectAlphaimExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectCExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectCExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectMExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectMExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectlD_Expl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectlD_Expl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectlEpsSdExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectlEpsSdExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectlEpsSd_Expl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectlEpsSd_Expl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectlRotationExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectlRotationExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_SecondOrderEffectle0dExplSia {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_SecondOrderEffectle0dExplSia", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearAlphaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearAlphaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearAngleGammaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearAngleGammaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearCheckZone {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearCheckZone", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearCheckZoneExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearCheckZoneExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearEpsilonvExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearEpsilonvExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearFswdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearFswdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearIntersectionYExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearIntersectionYExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearIntersectionZExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearIntersectionZExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearKcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearKcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearKdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearKdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearLbdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearLbdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearLbdmaxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearLbdmaxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearLbdsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearLbdsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearStirrupBranche {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearStirrupBranche", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearStirrupBrancheCoeff {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearStirrupBrancheCoeff", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearStirrupBrancheCoeffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearStirrupBrancheCoeffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearStirrupBrancheExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearStirrupBrancheExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearTcdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearTcdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearVEdredExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearVEdredExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearVEdtotExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearVEdtotExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearVRdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearVRdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearVRdcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearVRdcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_ShearVRdsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_ShearVRdsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TableNameGeomImperfectionSia {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TableNameGeomImperfectionSia", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TableNameSecondOrderEffectSia {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TableNameSecondOrderEffectSia", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TorsionAkExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TorsionAkExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TorsionTRdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TorsionTRdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TorsionTRdcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TorsionTRdcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TorsionTRdsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TorsionTRdsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TorsionTkExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TorsionTkExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSiaString_TorsionUkExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSiaString_TorsionUkExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_InteractionEq_6_29 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_InteractionEq_6_29", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_InteractionEq_6_29Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_InteractionEq_6_29Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_InteractionEq_6_31 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_InteractionEq_6_31", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_InteractionEq_6_31Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_InteractionEq_6_31Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_ShearVRdcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_ShearVRdcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_ShearVRdmaxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_ShearVRdmaxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_TorsionTRdcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_TorsionTRdcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsSia_TorsionTRdmaxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsSia_TorsionTRdmaxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_AIdealCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_AIdealCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_AsCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_AsCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_AscCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_AscCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_AstCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_AstCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureApExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureApExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureAsinpExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureAsinpExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureAsminExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureAsminExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureAsreqExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureAsreqExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureForces {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureForces", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureLeverArmExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureLeverArmExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureOriginal {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureOriginal", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureReduced {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureReduced", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureReductionFactor {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureReductionFactor", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureReductionFactorExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureReductionFactorExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureResistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureResistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureSigmactExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureSigmactExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_BrittleFailureType {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_BrittleFailureType", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityComponentOfCSS {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityComponentOfCSS", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityComponentOfCSSexplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityComponentOfCSSexplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityFEdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityFEdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityFRd1Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityFRd1Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityFRd2Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityFRd2Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityMEydExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityMEydExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityMEzdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityMEzdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityMRydExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityMRydExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityMRzdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityMRzdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityMyaddExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityMyaddExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityMzaddExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityMzaddExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityNEdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityNEdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CapacityNaddEdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CapacityNaddEdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterLongTermLosses {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterLongTermLosses", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameBrittleFailure {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameBrittleFailure", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameBrittleFailureExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameBrittleFailureExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameCapacity {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameCapacity", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameCapacityEC2Explanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameCapacityEC2Explanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameColumnExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameColumnExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameCrackWidthEC2Explanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameCrackWidthEC2Explanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameCreepandShrinkage {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameCreepandShrinkage", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameDeflection {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameDeflection", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameDeflectionExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameDeflectionExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameDetailing {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameDetailing", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameDetailingExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameDetailingExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameFatigue {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameFatigue", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameInteractionExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameInteractionExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameLongTermLossesExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameLongTermLossesExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameMNKappaDiagramExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameMNKappaDiagramExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameRedistribution {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameRedistribution", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameResponse {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameResponse", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameResponseEC2Explanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameResponseEC2Explanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameShear {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameShear", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameShearExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameShearExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameSlabForcesExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameSlabForcesExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameStiffnessExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameStiffnessExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameTorsion {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameTorsion", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ChapterNameTorsionExplanations {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ChapterNameTorsionExplanations", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CharacteristicSLSMyMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CharacteristicSLSMyMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CharacteristicSLSMzMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CharacteristicSLSMzMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CharacteristicSLSNForce {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CharacteristicSLSNForce", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CheckCondition {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CheckCondition", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteBarExtreme {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteBarExtreme", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteBarExtremeExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteBarExtremeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteCheck {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteCheck", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteComponentType {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteComponentType", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteExploitation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteExploitation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteFiber {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteFiber", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteFibreExtremeExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteFibreExtremeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteForceMyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteForceMyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteForceMzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteForceMzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteForceNExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteForceNExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteLimit {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteLimit", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteMEydExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteMEydExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteMEydFiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteMEydFiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteMEzdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteMEzdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteMEzdFiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteMEzdFiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteNEdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteNEdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteNEdFiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteNEdFiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteReinforcementBar {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteReinforcementBar", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteTEdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteTEdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteTendon {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteTendon", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteTendonExtreme {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteTendonExtreme", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteTendonExtremeExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteTendonExtremeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteTypeOfCheck {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteTypeOfCheck", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ConcreteVEdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ConcreteVEdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackValue {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackValue", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackValueCalc {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackValueCalc", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackValueLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackValueLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthAceffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthAceffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthAseffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthAseffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthCombination {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthCombination", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthCombinationExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthCombinationExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthCoverExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthCoverExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthDecompressionDistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthDecompressionDistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthEps1Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthEps1Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthEps2Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthEps2Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthHceffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthHceffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthK1Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthK1Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthK2Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthK2Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthKtExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthKtExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthLimitDecompressionDistance1992_2 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthLimitDecompressionDistance1992_2", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthProfileExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthProfileExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthRopEffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthRopEffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthSigmasCrackedExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthSigmasCrackedExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthSrmaxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthSrmaxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthTypeOfCheck {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthTypeOfCheck", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthValueCalcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthValueCalcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthValueLimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthValueLimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthWExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthWExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthWLim_7_101N_Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthWLim_7_101N_Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CrackWidthWLim_7_1N_Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CrackWidthWLim_7_1N_Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageAc {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageAc", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageCoefficientRhExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageCoefficientRhExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUse {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUse", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUseGammaLtExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUseGammaLtExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageH0 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageH0", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepAndShrinkageU {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepAndShrinkageU", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepCoefficientBetacExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepCoefficientBetacExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepCoefficientPhi0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepCoefficientPhi0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepCoefficientT0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepCoefficientT0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CreepCoefficientValueExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CreepCoefficientValueExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CurvatureRxExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CurvatureRxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CurvatureRyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CurvatureRyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_CurvatureRzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_CurvatureRzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionKExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionKExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionLambdaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionLambdaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionLambda_dExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionLambda_dExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionLeffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionLeffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionLnExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionLnExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionRo0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionRo0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionRoExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionRoExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionRo_Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionRo_Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DeflectionSigmasExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DeflectionSigmasExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailinGoverning {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailinGoverning", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingCheck {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingCheck", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingGoverningExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingGoverningExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingLimit {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingLimit", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingLimitExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingLimitExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingRatio {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingRatio", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingRatioExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingRatioExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingRatioLongExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingRatioLongExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingRatioPrestressingExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingRatioPrestressingExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingRatioShearExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingRatioShearExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSD0 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSD0", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSalpha_n {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSalpha_n", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSalpha_s {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSalpha_s", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSb0 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSb0", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSbi {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSbi", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSh0 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSh0", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSomega_wd {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSomega_wd", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingStirrupDistBSs {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingStirrupDistBSs", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingSubscriptCalc {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingSubscriptCalc", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingSubscriptLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingSubscriptLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingSubscriptLong {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingSubscriptLong", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingSubscriptPrestressing {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingSubscriptPrestressing", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingSubscriptShear {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingSubscriptShear", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingType {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingType", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingTypeExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingTypeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingValue {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingValue", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingValueCalcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingValueCalcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_DetailingValueLimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_DetailingValueLimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteCheck {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteCheck", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteComponentType {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteComponentType", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteExploitation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteExploitation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteFiber {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteFiber", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteIndex {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteIndex", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteLimit {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteLimit", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteReinforcementBar {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteReinforcementBar", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteTendon {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteTendon", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationConcreteTypeOfCheck {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationConcreteTypeOfCheck", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationDeltaStrain {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationDeltaStrain", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationDeltaStrainMax {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationDeltaStrainMax", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationDepthOfCompressionZoneWater {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationDepthOfCompressionZoneWater", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationEffectiveDepth {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationEffectiveDepth", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationEpsLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationEpsLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationLimitDepthOfCompressionZone {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationLimitDepthOfCompressionZone", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationOfLeverArm {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationOfLeverArm", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationSLSMyMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationSLSMyMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationSLSMzMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationSLSMzMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationSLSNForce {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationSLSNForce", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationSLSStress {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationSLSStress", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationSLSStressLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationSLSStressLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableReinforcementSigma {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableReinforcementSigma", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaAs {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaAs", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaFp {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaFp", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableReinforcementSigmaLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableTensileStrain {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableTensileStrain", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableTensileStrainLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableTensileStrainLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableTensileStrength {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableTensileStrength", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationTableTensileStrengthLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationTableTensileStrengthLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationULSEps {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationULSEps", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationYiCoordination {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationYiCoordination", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExplanationZiCoordination {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExplanationZiCoordination", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ExtremeName {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ExtremeName", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrAcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrAcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrAsExplanation2 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrAsExplanation2", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrWallbExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrWallbExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrWalllambdaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrWalllambdaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrampExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrampExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FramsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FramsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrapExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrapExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrapdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrapdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrasExplanation1 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrasExplanation1", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrasdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrasdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrbExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrbExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrbhExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrbhExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrbwExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrbwExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrdeffExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrdeffExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrequentMEdyzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrequentMEdyzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrequentNEdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrequentNEdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrequentSLSMyMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrequentSLSMyMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrequentSLSMzMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrequentSLSMzMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrequentSLSNForce {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrequentSLSNForce", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FreyzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FreyzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrfcdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrfcdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrfydExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrfydExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrhExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrhExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrhsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrhsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_Frl0fiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_Frl0fiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrlambdafiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrlambdafiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FrnExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FrnExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_FromegaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_FromegaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_HeaderRecalculatedInternalForcesTo {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_HeaderRecalculatedInternalForcesTo", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_HeaderSectionChecks {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_HeaderSectionChecks", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionAslExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionAslExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionAswExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionAswExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionDeltaEpsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionDeltaEpsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionDeltaEpssExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionDeltaEpssExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionDeltaEpstExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionDeltaEpstExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionDeltaFtExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionDeltaFtExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionDeltaFtdsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionDeltaFtdsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionDeltaFtdtExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionDeltaFtdtExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionDeltaSigmaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionDeltaSigmaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionEpsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionEpsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionEpslimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionEpslimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionExtremeInBarExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionExtremeInBarExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionFbExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionFbExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionFslExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionFslExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionFsllimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionFsllimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionFswExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionFswExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionFswlimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionFswlimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionSigmaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionSigmaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionSigmalimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionSigmalimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionStepsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionStepsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionValueVTExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionValueVTExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_InteractionValueVTMExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_InteractionValueVTMExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_IyIdealCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_IyIdealCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_IzIdealCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_IzIdealCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesAcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesAcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesApExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesApExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesDenominatorExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesDenominatorExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesEcmExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesEcmExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesEpExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesEpExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesIycExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesIycExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesIzcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesIzcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesTimeIntervalExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesTimeIntervalExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesYcpExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesYcpExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_LongTermLossesZcpExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_LongTermLossesZcpExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramBottom {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramBottom", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramEIyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramEIyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramEIzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramEIzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramEpsBottomExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramEpsBottomExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramEpsLeftExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramEpsLeftExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramEpsRightExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramEpsRightExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramEpsTopExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramEpsTopExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramKappaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramKappaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramLeft {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramLeft", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramMyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramMyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramMzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramMzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramNExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramNExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramRight {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramRight", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramSigmaBottomExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramSigmaBottomExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramSigmaLeftExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramSigmaLeftExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramSigmaRightExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramSigmaRightExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramSigmaTopExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramSigmaTopExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramTop {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramTop", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramType {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramType", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramTypeExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramTypeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MNKappaDiagramXuExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MNKappaDiagramXuExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MaterialfctmExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MaterialfctmExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_MaterialfykExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_MaterialfykExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_OverallGoverning {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_OverallGoverning", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_QuasiSLSMyMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_QuasiSLSMyMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_QuasiSLSMzMoment {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_QuasiSLSMzMoment", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_QuasiSLSNForce {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_QuasiSLSNForce", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RatioStiffnessEAExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RatioStiffnessEAExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RatioStiffnessEIyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RatioStiffnessEIyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RatioStiffnessEIzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RatioStiffnessEIzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculatedInternalForcesTo {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculatedInternalForcesTo", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculatedInternalForcesToCurrent {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculatedInternalForcesToCurrent", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculatedInternalForcesToEntire {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculatedInternalForcesToEntire", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculationAxis {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculationAxis", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculationM0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculationM0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculationM0edExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculationM0edExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculationM2Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculationM2Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculationMedExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculationMedExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculationNedExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculationNedExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_RecalculationSlenderness {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_RecalculationSlenderness", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ResponseForceComponentsAreaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ResponseForceComponentsAreaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ResponseForceConcrete {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ResponseForceConcrete", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ResponseForceReinforcementInCompression {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ResponseForceReinforcementInCompression", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ResponseForceReinforcementInTension {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ResponseForceReinforcementInTension", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ResponseForceTendons {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ResponseForceTendons", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlABCExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlABCExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlE0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlE0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlE0ExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlE0ExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlE0edExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlE2Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlE2Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlE2ExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlE2ExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlEedExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlEedExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlEedExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlEedExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlL0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlL0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlLExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlLExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlLambdaExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlLambdaExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlLambdaExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlLambdaExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlLambdaLimExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlLambdaLimExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlLambdaLimExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlLambdaLimExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlM0Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlM0Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlM0ExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlM0ExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlM0edExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlM0edExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlM0edExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlM0edExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlM2Explanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlM2Explanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlM2ExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlM2ExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlMedExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlMedExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlMedExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlMedExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlMiExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlMiExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlMiExplanationMainAxes {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlMiExplanationMainAxes", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlNedExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlNedExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SecondOrderEffectlnExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SecondOrderEffectlnExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearAlphaFcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearAlphaFcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearAlphaFtExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearAlphaFtExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearAslExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearAslExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearAswExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearAswExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearAswbExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearAswbExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearCExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearCExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearFcExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearFcExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearFtExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearFtExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearVRdsbExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearVRdsbExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearVccdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearVccdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearVtdExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearVtdExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearbwExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearbwExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearnbExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearnbExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShearncExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShearncExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShrinkageBetattsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShrinkageBetattsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessBetaCoefficient {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessBetaCoefficient", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessCrack {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessCrack", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessDistributionCoefficient {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessDistributionCoefficient", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessEAExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessEAExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessEIyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessEIyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessEIzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessEIzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessResult {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessResult", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessSigmaSrExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessSigmaSrExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessSigmaSsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessSigmaSsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessTyExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessTyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessTypeExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessTypeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessTzExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessTzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StiffnessUnCrack {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StiffnessUnCrack", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StressLimitationStateOfCSS {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StressLimitationStateOfCSS", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_StressLimitationStateOfCSSExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_StressLimitationStateOfCSSExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SyIdealCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SyIdealCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_SzIdealCharacteristicsExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_SzIdealCharacteristicsExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableCapacityType {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableCapacityType", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableCurvature {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableCurvature", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109_110 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109_110", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameBrittleFailureInputParameters6_1_109 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameBrittleFailureInputParameters6_1_109", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameCapacityDesignResistnace {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameCapacityDesignResistnace", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameColumnRecalculationNominalCurvature {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameColumnRecalculationNominalCurvature", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameColumnRecalculationNominalStiffness {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameColumnRecalculationNominalStiffness", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameCreepCoefficient {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameCreepCoefficient", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailedCheckOfConcrete {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailedCheckOfConcrete", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailedCheckOfReinforcement {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailedCheckOfReinforcement", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailedCheckOfTendons {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailedCheckOfTendons", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Creep {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Creep", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Relaxation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Relaxation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Shrinkage {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailedResultsEquation5_46Shrinkage", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailingIntermediateResults {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailingIntermediateResults", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailingProvisionsLongitudinal {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailingProvisionsLongitudinal", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailingProvisionsPrestressing {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailingProvisionsPrestressing", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameDetailingProvisionsShear {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameDetailingProvisionsShear", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameForceInComponents {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameForceInComponents", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameMNKappaDiagramLong {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameMNKappaDiagramLong", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameMNKappaDiagramShort {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameMNKappaDiagramShort", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameMNKappaDiagramULS {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameMNKappaDiagramULS", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNamePlainOfStrainResponse {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNamePlainOfStrainResponse", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameRecalculationInternalForces {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameRecalculationInternalForces", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameRedistribution {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameRedistribution", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForce {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForce", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForceInTaper {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameShearDesignAndResistanceShearForceInTaper", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameShearIntermediateResults {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameShearIntermediateResults", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameShearJointsResults {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameShearJointsResults", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsLong {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsLong", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsShort {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameStiffnessCharacteristicsShort", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameStiffnessIntermediateResultsLong {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameStiffnessIntermediateResultsLong", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameStiffnessIntermediateResultsShort {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameStiffnessIntermediateResultsShort", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameStiffnessLongtterm {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameStiffnessLongtterm", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameStiffnessShortterm {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameStiffnessShortterm", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameTorsionDesignAndResistanceTorsionalMoments {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameTorsionDesignAndResistanceTorsionalMoments", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameTorsionIntermediateResults {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameTorsionIntermediateResults", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNameVestigialResistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNameVestigialResistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableNonconformity {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableNonconformity", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableShearBentUpBars {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableShearBentUpBars", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableShearDetailStirrupBranches {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableShearDetailStirrupBranches", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableShrinkage {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableShrinkage", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableShrinkageExplanationAlfaE {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableShrinkageExplanationAlfaE", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableShrinkageExplanationEpscs {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableShrinkageExplanationEpscs", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableShrinkageExplanationI {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableShrinkageExplanationI", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableShrinkageExplanationS {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableShrinkageExplanationS", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableStiffnessRatio {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableStiffnessRatio", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TableStiffnessType {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TableStiffnessType", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TimeInterval {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TimeInterval", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TorsionAslExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TorsionAslExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TorsionAspExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TorsionAspExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TorsionAswExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TorsionAswExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TwoWaySlabArea {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TwoWaySlabArea", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TwoWaySlabDistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TwoWaySlabDistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TwoWaySlabLayer {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TwoWaySlabLayer", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TwoWaySlabNumber {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TwoWaySlabNumber", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TwoWaySlabPosition {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TwoWaySlabPosition", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_TwoWaySlabSurface {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_TwoWaySlabSurface", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_Utilization {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_Utilization", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_Value {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_Value", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ValueCalc {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ValueCalc", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_ValueLim {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_ValueLim", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_alphaDir {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_alphaDir", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_alphan1 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_alphan1", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_angle {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_angle", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_angleExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_angleExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_biaxialExplanation {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_biaxialExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkBiaxial {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkBiaxial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string under the key DictionaryConcreteResultsString_biaxial.
        /// </summary>
        public static string DictionaryConcreteResultsString_biaxial {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_biaxial", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForces {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForces", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForcesAccidental {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForcesAccidental", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForcesFatigue {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForcesFatigue", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForcesFatigueCyclic {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForcesFatigueCyclic", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForcesFireResistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForcesFireResistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForcesSLSChar {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForcesSLSChar", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForcesSLSFreq {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForcesSLSFreq", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_checkForcesSLSQP {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_checkForcesSLSQP", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableChar {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableChar", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableFireResistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableFireResistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableFreq {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableFreq", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableQP {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableQP", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableULSAccidental {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableULSAccidental", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableULSFatigue {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableULSFatigue", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableULSFatigueCyclic {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableULSFatigueCyclic", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_headerTableULSFundamental {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_headerTableULSFundamental", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_lower {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_lower", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_md {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_md", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_n1 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_n1", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_n2 {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_n2", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_nd {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_nd", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_nlower {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_nlower", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_nsurface {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_nsurface", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_nupper {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_nupper", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcDimForces {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcDimForces", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForces {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForces", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesAccidental {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesAccidental", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesFatigue {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesFatigue", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesFatigueCyclic {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesFatigueCyclic", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesFireResistance {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesFireResistance", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesSLSChar {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesSLSChar", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesSLSFreq {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesSLSFreq", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesSLSQP {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesSLSQP", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_recalcForcesULS {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_recalcForcesULS", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_strutExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_strutExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_surface {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_surface", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_surfaceExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_surfaceExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_surfaceLow {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_surfaceLow", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_typeDir {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_typeDir", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_typeDirExpl {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_typeDirExpl", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_upper {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_upper", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_vd {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_vd", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_virtualStrut {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_virtualStrut", resourceCulture);
            }
        }
        
        public static string DictionaryConcreteResultsString_z {
            get {
                return ResourceManager.GetString("DictionaryConcreteResultsString_z", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_AngularChange {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_AngularChange", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_Begin {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_Begin", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_End {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_End", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_Index {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_Index", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_Length {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_Length", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_MinRadius {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_MinRadius", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_Radius {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_Radius", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_StraightLen {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_StraightLen", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_StraightRelLen {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_StraightRelLen", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_Tendon {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_Tendon", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_Type {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_Type", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_edge {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_edge", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_edgeCover {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_edgeCover", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_endsBarsPosition {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_endsBarsPosition", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_leftCover {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_leftCover", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_numInLayer {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_numInLayer", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_referenceCurve {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_referenceCurve", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_relatedBeginningBeam {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_relatedBeginningBeam", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_relatedBeginningTendon {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_relatedBeginningTendon", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_relatedEdge {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_relatedEdge", resourceCulture);
            }
        }
        
        public static string DictionaryDocTendon_rightCover {
            get {
                return ResourceManager.GetString("DictionaryDocTendon_rightCover", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadFxExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadFxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadFyExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadFyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadFzExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadFzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadIndex {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadIndex", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadIndexExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadIndexExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadMxExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadMxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadMyExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadMyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadMzExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadMzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadTendonname {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadTendonname", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadTendonnameExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadTendonnameExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentConcentratedLoadxExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentConcentratedLoadxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadIndex {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadIndex", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadIndexExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadIndexExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadTendonname {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadTendonname", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadTendonnameExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadTendonnameExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadmxExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadmxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadmyExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadmyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadmzExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadmzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadpxExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadpxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadpyExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadpyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadpzExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadpzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadxbegin {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadxbegin", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadxbeginExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadxbeginExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadxend {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadxend", resourceCulture);
            }
        }
        
        public static string DictionaryEquivalentload_EquivalentDistributedLoadxendExplanation {
            get {
                return ResourceManager.GetString("DictionaryEquivalentload_EquivalentDistributedLoadxendExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedConcentratedLoadFyExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedConcentratedLoadFyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedConcentratedLoadFzExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedConcentratedLoadFzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedConcentratedLoadIndexExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedConcentratedLoadIndexExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedConcentratedLoadMyExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedConcentratedLoadMyExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedConcentratedLoadMzExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedConcentratedLoadMzExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedConcentratedLoadTendonnameExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedConcentratedLoadTendonnameExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedConcentratedLoadxExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedConcentratedLoadxExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadIndex {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadIndex", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadIndexExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadIndexExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadTendonname {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadTendonname", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadTendonnameExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadTendonnameExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadpybExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadpybExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadpyeExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadpyeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadpzbExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadpzbExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadpzeExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadpzeExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadxbegin {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadxbegin", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadxbeginExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadxbeginExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadxend {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadxend", resourceCulture);
            }
        }
        
        public static string DictionaryLoadBalancing_UnbalancedLoadxendExplanation {
            get {
                return ResourceManager.GetString("DictionaryLoadBalancing_UnbalancedLoadxendExplanation", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_Alpha1Expl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_Alpha1Expl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_Alpha2Expl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_Alpha2Expl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_DiameterExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_DiameterExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_Eta1Expl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_Eta1Expl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_Etap1Expl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_Etap1Expl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_FbptExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_FbptExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_FctdExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_FctdExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_LptExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_LptExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_ResultStatusTendonCheck {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_ResultStatusTendonCheck", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_ResultStatusTendonCheck10_3 {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_ResultStatusTendonCheck10_3", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_Sigmapm0Expl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_Sigmapm0Expl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerEc2_StressPm0 {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerEc2_StressPm0", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_ApExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_ApExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_FbdtExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_FbdtExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_FctmExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_FctmExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_GammacExpl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_GammacExpl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_Lbd0Expl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_Lbd0Expl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_ResultStatusTendonCheck {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_ResultStatusTendonCheck", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_ResultStatusTendonCheck10_3 {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_ResultStatusTendonCheck10_3", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_Sigmap0Expl {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_Sigmap0Expl", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesignerSIA_StressPm0 {
            get {
                return ResourceManager.GetString("DictionaryTendonDesignerSIA_StressPm0", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_AnchorageSet {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_AnchorageSet", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_AnchoringStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_AnchoringStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_AngleTurn {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_AngleTurn", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_ArcLength {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_ArcLength", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Area {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Area", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_BeamName {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_BeamName", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_BlanketedLengthBegin {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_BlanketedLengthBegin", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_BlanketedLengthEnd {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_BlanketedLengthEnd", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_ChangeTemperature {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_ChangeTemperature", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Check {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Check", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_CheckValue {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_CheckValue", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Combinations {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Combinations", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_DeforStressingBed {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_DeforStressingBed", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Description {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Description", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_ElasticLoss {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_ElasticLoss", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_ElongationAfterAnch {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_ElongationAfterAnch", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_ElongationBeforeAnch {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_ElongationBeforeAnch", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Friction {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Friction", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Index {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Index", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_InitStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_InitStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_InitTendonStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_InitTendonStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Length {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Length", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_LengthAffectedByAnchorageSet {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_LengthAffectedByAnchorageSet", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_LengthAffectedByAnchorageSetBegin {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_LengthAffectedByAnchorageSetBegin", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_LengthAffectedByAnchorageSetEnd {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_LengthAffectedByAnchorageSetEnd", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_LengthFrictionRangeBegin {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_LengthFrictionRangeBegin", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_LimitStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_LimitStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_LoadCase {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_LoadCase", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_LoadCases {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_LoadCases", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Lset {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Lset", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Material {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Material", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_MaxStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_MaxStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_MaxStressTensioning {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_MaxStressTensioning", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_MaxStressTransfer {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_MaxStressTransfer", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Members {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Members", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_MinStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_MinStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Name {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Name", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_NumStrand {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_NumStrand", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Relaxation {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Relaxation", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Result {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Result", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_ResultStatus {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_ResultStatus", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_ResultStatusOverview {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_ResultStatusOverview", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Rmin {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Rmin", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_SequentialLoss {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_SequentialLoss", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_SigmaAfterRelaxation {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_SigmaAfterRelaxation", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_SigmaRelaxationPassed {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_SigmaRelaxationPassed", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_SigmaRelaxationToBePassed {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_SigmaRelaxationToBePassed", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_SigmaTransfer {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_SigmaTransfer", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_StraightLength {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_StraightLength", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Strands {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Strands", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_StressInTendonPA {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_StressInTendonPA", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_SumMaxStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_SumMaxStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_SumMinStress {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_SumMinStress", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Tendon {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Tendon", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_TendonArea {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_TendonArea", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Tendons {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Tendons", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Time {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Time", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_TotalLength {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_TotalLength", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_TotalPosition {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_TotalPosition", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_TransmissionLengthBegin {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_TransmissionLengthBegin", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_TransmissionLengthEnd {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_TransmissionLengthEnd", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Type {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Type", resourceCulture);
            }
        }
        
        public static string DictionaryTendonDesigner_Valid {
            get {
                return ResourceManager.GetString("DictionaryTendonDesigner_Valid", resourceCulture);
            }
        }
        
        public static string Identification {
            get {
                return ResourceManager.GetString("Identification", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_AggregateSize {
            get {
                return ResourceManager.GetString("MaterialDictionary_AggregateSize", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_Area {
            get {
                return ResourceManager.GetString("MaterialDictionary_Area", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_CementClass {
            get {
                return ResourceManager.GetString("MaterialDictionary_CementClass", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_DiagramType {
            get {
                return ResourceManager.GetString("MaterialDictionary_DiagramType", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpAgt {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpAgt", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpDiagramType {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpDiagramType", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpEcm {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpEcm", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpEp {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpEp", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpEpsc1 {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpEpsc1", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpEpscu {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpEpscu", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpEpsuk {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpEpsuk", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpEr {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpEr", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFck {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFck", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFcm {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFcm", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFctk05 {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFctk05", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFctm {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFctm", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFm {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFm", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFp01 {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFp01", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFp01k {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFp01k", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFpk {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFpk", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFr {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFr", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFtk {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFtk", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpFyk {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpFyk", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpRo1000 {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpRo1000", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpRoInfinity {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpRoInfinity", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_ExpType {
            get {
                return ResourceManager.GetString("MaterialDictionary_ExpType", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_Fabrication {
            get {
                return ResourceManager.GetString("MaterialDictionary_Fabrication", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_Nfactor {
            get {
                return ResourceManager.GetString("MaterialDictionary_Nfactor", resourceCulture);
            }
        }
        
        public static string MaterialDictionary_NumberOfWires {
            get {
                return ResourceManager.GetString("MaterialDictionary_NumberOfWires", resourceCulture);
            }
        }
        
        public static string MprlUserTablesLoadErrorMessage {
            get {
                return ResourceManager.GetString("MprlUserTablesLoadErrorMessage", resourceCulture);
            }
        }
        
        public static string MprlUserTablesLoadErrorTitle {
            get {
                return ResourceManager.GetString("MprlUserTablesLoadErrorTitle", resourceCulture);
            }
        }
        
        public static string OpenHyperLinkError {
            get {
                return ResourceManager.GetString("OpenHyperLinkError", resourceCulture);
            }
        }
        
        public static string OpenMprlEditor {
            get {
                return ResourceManager.GetString("OpenMprlEditor", resourceCulture);
            }
        }
        
        public static string OpenWindowError {
            get {
                return ResourceManager.GetString("OpenWindowError", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Chinese {
            get {
                return ResourceManager.GetString("PreferencesControl_Chinese", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Czech {
            get {
                return ResourceManager.GetString("PreferencesControl_Czech", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Dutch {
            get {
                return ResourceManager.GetString("PreferencesControl_Dutch", resourceCulture);
            }
        }
        
        public static string PreferencesControl_English {
            get {
                return ResourceManager.GetString("PreferencesControl_English", resourceCulture);
            }
        }
        
        public static string PreferencesControl_French {
            get {
                return ResourceManager.GetString("PreferencesControl_French", resourceCulture);
            }
        }
        
        public static string PreferencesControl_German {
            get {
                return ResourceManager.GetString("PreferencesControl_German", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Hungarian {
            get {
                return ResourceManager.GetString("PreferencesControl_Hungarian", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Italian {
            get {
                return ResourceManager.GetString("PreferencesControl_Italian", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Polish {
            get {
                return ResourceManager.GetString("PreferencesControl_Polish", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Romanian {
            get {
                return ResourceManager.GetString("PreferencesControl_Romanian", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Russian {
            get {
                return ResourceManager.GetString("PreferencesControl_Russian", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Slovak {
            get {
                return ResourceManager.GetString("PreferencesControl_Slovak", resourceCulture);
            }
        }
        
        public static string PreferencesControl_Spanish {
            get {
                return ResourceManager.GetString("PreferencesControl_Spanish", resourceCulture);
            }
        }
        
        public static string PretensionedTendonGroupInLinePresenter_BeginPoint {
            get {
                return ResourceManager.GetString("PretensionedTendonGroupInLinePresenter_BeginPoint", resourceCulture);
            }
        }
        
        public static string PretensionedTendonGroupInLinePresenter_EndPoint {
            get {
                return ResourceManager.GetString("PretensionedTendonGroupInLinePresenter_EndPoint", resourceCulture);
            }
        }
        
        public static string PretensionedTendonGroupInLinePresenter_numInLayer {
            get {
                return ResourceManager.GetString("PretensionedTendonGroupInLinePresenter_numInLayer", resourceCulture);
            }
        }
        
        public static string ProjectData_CodeSettingControl_code {
            get {
                return ResourceManager.GetString("ProjectData_CodeSettingControl_code", resourceCulture);
            }
        }
        
        public static string ProjectData_EC2_CodeENDescriptionControl_fatigue {
            get {
                return ResourceManager.GetString("ProjectData_EC2_CodeENDescriptionControl_fatigue", resourceCulture);
            }
        }
        
        public static string ProjectParameters {
            get {
                return ResourceManager.GetString("ProjectParameters", resourceCulture);
            }
        }
        
        public static string Publish_CompanySet {
            get {
                return ResourceManager.GetString("Publish_CompanySet", resourceCulture);
            }
        }
        
        public static string Publish_PrivateSet {
            get {
                return ResourceManager.GetString("Publish_PrivateSet", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_AnchorageLength {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_AnchorageLength", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_Closed {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_Closed", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_DiameterMandrel {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_DiameterMandrel", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_ShearCheck {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_ShearCheck", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_TorsionCheck {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_TorsionCheck", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_angle {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_angle", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_bar {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_bar", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_bentUp {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_bentUp", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_bentUpBars {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_bentUpBars", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_componentCss {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_componentCss", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_componentEdge {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_componentEdge", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_componentOpeningEdge {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_componentOpeningEdge", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_componentOpeningVertex {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_componentOpeningVertex", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_componentVertex {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_componentVertex", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_cssCharacteristics {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_cssCharacteristics", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_distance {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_distance", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_edgeCover {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_edgeCover", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_firstBarDist {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_firstBarDist", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_joint {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_joint", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_joints {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_joints", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_layer {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_layer", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_links {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_links", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_longReinf {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_longReinf", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_massPerConcrete {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_massPerConcrete", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_material {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_material", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_number {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_number", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_openingEdge {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_openingEdge", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_openingVertex {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_openingVertex", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_openings {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_openings", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_ownWeight {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_ownWeight", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_shearReinf {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_shearReinf", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_stirrup {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_stirrup", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_stirrups {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_stirrups", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_tendon {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_tendon", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_tendonDuct {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_tendonDuct", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_tendonDucts {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_tendonDucts", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_tendons {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_tendons", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_totalMass {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_totalMass", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_type {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_type", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_typeOfPrestressing {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_typeOfPrestressing", resourceCulture);
            }
        }
        
        public static string ReinfSectionDictionary_vertex {
            get {
                return ResourceManager.GetString("ReinfSectionDictionary_vertex", resourceCulture);
            }
        }
        
        public static string RibbonControl_IdeaTabName {
            get {
                return ResourceManager.GetString("RibbonControl_IdeaTabName", resourceCulture);
            }
        }
        
        public static string RibbonControl_IdeaTabNameKeyTip {
            get {
                return ResourceManager.GetString("RibbonControl_IdeaTabNameKeyTip", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_DefiningNumberUnit {
            get {
                return ResourceManager.GetString("StressingBedDictionary_DefiningNumberUnit", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_DurationKeepingStress {
            get {
                return ResourceManager.GetString("StressingBedDictionary_DurationKeepingStress", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_DurationShorttermRelaxation {
            get {
                return ResourceManager.GetString("StressingBedDictionary_DurationShorttermRelaxation", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_PercentageOfRelaxation {
            get {
                return ResourceManager.GetString("StressingBedDictionary_PercentageOfRelaxation", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_ProcedureType6 {
            get {
                return ResourceManager.GetString("StressingBedDictionary_ProcedureType6", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_RelaxationCalculation {
            get {
                return ResourceManager.GetString("StressingBedDictionary_RelaxationCalculation", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBed {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBed", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedAnchorageSet {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedAnchorageSet", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedDeformationCalculation {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedDeformationCalculation", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedLengthPrestressingUnits {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedLengthPrestressingUnits", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedNumberOfPrestressingUnits {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedNumberOfPrestressingUnits", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedTemperatureCalculation {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedTemperatureCalculation", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedTemperatureCoeff {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedTemperatureCoeff", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingBedTendonReleasing {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingBedTendonReleasing", resourceCulture);
            }
        }
        
        public static string StressingBedDictionary_StressingType {
            get {
                return ResourceManager.GetString("StressingBedDictionary_StressingType", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDAppCloseMsg {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDAppCloseMsg", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDAppStartMsg {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDAppStartMsg", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDDetailedCheck {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDDetailedCheck", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDDetailedCheckTooltip {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDDetailedCheckTooltip", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDDetailedCheckTooltipHeader {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDDetailedCheckTooltipHeader", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDModelerFileFilter {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDModelerFileFilter", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDModelerName {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDModelerName", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDName {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDName", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDReturnToModeler {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDReturnToModeler", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDReturnToModelerKT {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDReturnToModelerKT", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDReturnToModelerTT {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDReturnToModelerTT", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDSelectMemberFromModelerTT {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDSelectMemberFromModelerTT", resourceCulture);
            }
        }
        
        public static string SyneLinPrestressService_CommonDictionary_TDZennefenWebSite {
            get {
                return ResourceManager.GetString("SyneLinPrestressService_CommonDictionary_TDZennefenWebSite", resourceCulture);
            }
        }
        
        public static string UnrecoverableApplicationError {
            get {
                return ResourceManager.GetString("UnrecoverableApplicationError", resourceCulture);
            }
        }
        
        public static string ValidationMsg_EnterGreaterThen {
            get {
                return ResourceManager.GetString("ValidationMsg_EnterGreaterThen", resourceCulture);
            }
        }
        
        public static string ValidationMsg_EnterInRange {
            get {
                return ResourceManager.GetString("ValidationMsg_EnterInRange", resourceCulture);
            }
        }
        
        public static string ValidationMsg_NotNumber {
            get {
                return ResourceManager.GetString("ValidationMsg_NotNumber", resourceCulture);
            }
        }
        
        public static string WizardDialog_author {
            get {
                return ResourceManager.GetString("WizardDialog_author", resourceCulture);
            }
        }
    }
}
