namespace PrideZa.Translation {
    public partial class Resources {

        public static string CheckViewDictionary_legSizeAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_legSizeAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_legSizeTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_legSizeTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_length {
            get {
                return ResourceManager.GetString("CheckViewDictionary_length", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lengthCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lengthCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lengthElem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lengthElem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lengthElemCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lengthElemCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lengthElemSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lengthElemSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lengthElemSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lengthElemSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lengthElemTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lengthElemTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lengthTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lengthTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_limDef {
            get {
                return ResourceManager.GetString("CheckViewDictionary_limDef", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_limDefTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_limDefTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_limitCheckStatus {
            get {
                return ResourceManager.GetString("CheckViewDictionary_limitCheckStatus", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_limitCheckStatusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_limitCheckStatusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_loadFactor {
            get {
                return ResourceManager.GetString("CheckViewDictionary_loadFactor", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_loadTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_loadTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_loadTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_loadTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_loadVr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_loadVr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_loadw {
            get {
                return ResourceManager.GetString("CheckViewDictionary_loadw", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_locDef {
            get {
                return ResourceManager.GetString("CheckViewDictionary_locDef", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_locDefRatio {
            get {
                return ResourceManager.GetString("CheckViewDictionary_locDefRatio", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_locDefRatioTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_locDefRatioTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_locDefTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_locDefTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_locStrain {
            get {
                return ResourceManager.GetString("CheckViewDictionary_locStrain", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lst {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lst", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_lstTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_lstTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mat {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mat", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_matFuw {
            get {
                return ResourceManager.GetString("CheckViewDictionary_matFuw", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_matProp {
            get {
                return ResourceManager.GetString("CheckViewDictionary_matProp", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_matXu {
            get {
                return ResourceManager.GetString("CheckViewDictionary_matXu", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mftt {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mftt", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mfu {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mfu", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mfuTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mfuTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mfuwTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mfuwTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mfy {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mfy", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mfyFEM {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mfyFEM", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mfyFEM_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mfyFEM_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mfyTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mfyTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mn_cisc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mn_cisc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mn_cisc_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mn_cisc_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_MomentAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_MomentAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_MomentResAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_MomentResAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_MomentResAUSTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_MomentResAUSTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mplrd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mplrd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mplrda {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mplrda", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mplrdaTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mplrdaTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mplrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mplrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mru {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mru", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mry {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mry", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_msg {
            get {
                return ResourceManager.GetString("CheckViewDictionary_msg", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_msgTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_msgTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mtt {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mtt", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_mttTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_mttTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbfSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbfSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbfSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbfSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbpSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbpSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbpSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbpSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nbrd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nbrd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nbrda {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nbrda", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nbrdaTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nbrdaTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nbrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nbrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbsSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbsSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbsSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbsSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbtSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbtSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NbtSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NbtSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NcAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NcAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NcbCHN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NcbCHN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NcbCHN_CodeRef_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NcbCHN_CodeRef_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NcbCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NcbCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NcbgTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NcbgTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ncbr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ncbr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ncbrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ncbrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ncpr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ncpr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ncprTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ncprTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ncTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ncTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nfcisc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nfcisc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nfciscTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nfciscTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NpTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NpTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Nrkc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Nrkc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Nrkcb {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Nrkcb", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NrkcbTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NrkcbTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NrkcTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NrkcTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Nrkp {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Nrkp", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NrkpTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NrkpTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nsar {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nsar", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nsarTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nsarTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nsbr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nsbr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nsbrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nsbrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NsbTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NsbTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nsd_SNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nsd_SNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_nsd_SNIP_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_nsd_SNIP_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NsSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NsSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtbCHN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtbCHN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtbCHN_CodeRef_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtbCHN_CodeRef_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtbCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtbCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtCHN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtCHN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtfForce {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtfForce", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtfRes {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtfRes", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtfResTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtfResTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NtvbCHN_CodeRefPre_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NtvbCHN_CodeRefPre_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NvbCHN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NvbCHN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NvbCHN_CodeRef_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NvbCHN_CodeRef_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NvbCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NvbCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_NvCHN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_NvCHN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_offsetC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_offsetC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_overstrengthFactorTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_overstrengthFactorTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_pbr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_pbr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_pbrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_pbrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_PbSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_PbSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_PbSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_PbSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_plateSigma {
            get {
                return ResourceManager.GetString("CheckViewDictionary_plateSigma", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_plateStrength {
            get {
                return ResourceManager.GetString("CheckViewDictionary_plateStrength", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_plateStrength_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_plateStrength_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_pn_cisc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_pn_cisc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_pn_cisc_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_pn_cisc_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_por {
            get {
                return ResourceManager.GetString("CheckViewDictionary_por", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_porTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_porTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_preForceCHN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_preForceCHN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_preForceCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_preForceCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_PreloadedForceIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_PreloadedForceIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_preShtTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_preShtTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_pro {
            get {
                return ResourceManager.GetString("CheckViewDictionary_pro", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ProofLoadHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ProofLoadHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_pror {
            get {
                return ResourceManager.GetString("CheckViewDictionary_pror", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_prorTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_prorTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_proTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_proTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_pwHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_pwHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_r11 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_r11", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_r11TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_r11TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_r12 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_r12", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_r12AISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_r12AISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_r12TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_r12TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_r12TTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_r12TTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_r12TTCISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_r12TTCISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_RblocSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_RblocSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_RblocSNIP_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_RblocSNIP_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_resSafetyFactorTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_resSafetyFactorTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ryAM {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ryAM", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ryCAN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ryCAN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ryCAN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ryCAN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_s11 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_s11", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_sb1 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_sb1", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shape {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shape", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shapeTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shapeTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ShearCapacityIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ShearCapacityIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ShearForceHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ShearForceHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ShearForceIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ShearForceIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ShearResAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ShearResAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ShearResAUSTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ShearResAUSTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ShearResHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ShearResHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_ShearResTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_ShearResTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shf {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shf", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shf2 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shf2", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shf3 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shf3", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shf4 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shf4", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shfSub {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shfSub", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shfTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shfTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shrCPCurrent {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shrCPCurrent", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_shrCPExtrem {
            get {
                return ResourceManager.GetString("CheckViewDictionary_shrCPExtrem", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_sigma {
            get {
                return ResourceManager.GetString("CheckViewDictionary_sigma", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_sigmaC_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_sigmaC_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_sigmaW_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_sigmaW_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Sigmawf {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Sigmawf", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Sigmawf_max {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Sigmawf_max", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_sir {
            get {
                return ResourceManager.GetString("CheckViewDictionary_sir", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_sirTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_sirTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_slipCoeffCHN {
            get {
                return ResourceManager.GetString("CheckViewDictionary_slipCoeffCHN", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_slipCoeffCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_slipCoeffCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_SlipCoeffIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_SlipCoeffIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_SlipResMiSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_SlipResMiSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_SlipResMiTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_SlipResMiTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_SliResHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_SliResHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_StandoffGap {
            get {
                return ResourceManager.GetString("CheckViewDictionary_StandoffGap", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_StandoffGapTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_StandoffGapTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stfd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stfd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stfdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stfdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stfdTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stfdTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifCl {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifCl", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifClTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifClTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifDx {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifDx", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifDxTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifDxTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stiffTitle {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stiffTitle", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stiffTitleAxial {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stiffTitleAxial", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifKx {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifKx", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifKxTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifKxTT", resourceCulture);
            }
        }
    }
}
