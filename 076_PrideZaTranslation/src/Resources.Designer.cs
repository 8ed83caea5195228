namespace PrideZa.Translation
{
    public partial class Resources {
        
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
    }
}
