namespace PrideZa.Translation {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string CheckViewDictionary_stifKyz {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifKyz", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifKyzTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifKyzTT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_stifMjrd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifMjrd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifMjrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifMjrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifMyz {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifMyz", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifMyzTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifMyzTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifNjRd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifNjRd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifNjRdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifNjRdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifNx {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifNx", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifNxTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifNxTT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_stifPinned {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifPinned", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifPinnedTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifPinnedTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifRigid {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifRigid", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifRigidTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifRigidTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifRyz {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifRyz", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifRyzc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifRyzc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifRyzcTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifRyzcTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifRyzTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifRyzTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifSecant {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifSecant", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_stifSecantTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_stifSecantTT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_Tauwf {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Tauwf", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Tauwf_max {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Tauwf_max", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_taux {
            get {
                return ResourceManager.GetString("CheckViewDictionary_taux", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tauxT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tauxT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tauxTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tauxTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tauy {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tauy", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tauyTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tauyTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb1 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb1", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb2 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb2", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb2AISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb2AISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb3 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb3", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb4 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb4", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb5 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb5", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb6 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb6", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tb7 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tb7", resourceCulture);
            }
        }

        public static string CheckViewDictionary_tbAnchors {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tbAnchors", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tbAnchorsCompression {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tbAnchorsCompression", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tbFrictionBolts {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tbFrictionBolts", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tbPreBolts {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tbPreBolts", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tbSlipBolts {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tbSlipBolts", resourceCulture);
            }
        }

        public static string CheckViewDictionary_TearOut {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TearOut", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_TearOutTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TearOutTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_TensileCapacityIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TensileCapacityIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_TensileForceHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TensileForceHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_TensileForceIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TensileForceIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_TensileResTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TensileResTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_TensResHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TensResHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Tf {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Tf", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_theoLength {
            get {
                return ResourceManager.GetString("CheckViewDictionary_theoLength", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_theoLengthTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_theoLengthTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_thicknessCHN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_thicknessCHN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_thicknessHK_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_thicknessHK_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_tot {
            get {
                return ResourceManager.GetString("CheckViewDictionary_tot", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Tr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Tr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_TrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_TrTT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_unc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_unc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_uncTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_uncTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utb {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utb", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utbm {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utbm", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utbmTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utbmTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utbTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utbTT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_utc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utcb {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utcb", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utConcreteStandoff {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utConcreteStandoff", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utConcreteStandoffEN_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utConcreteStandoffEN_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utConcreteStandoffTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utConcreteStandoffTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utcTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utcTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utilSteelTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utilSteelTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_uts {
            get {
                return ResourceManager.GetString("CheckViewDictionary_uts", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utSteelStandoff {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utSteelStandoff", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utSteelStandoffTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utSteelStandoffTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utsTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utsTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utt {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utt", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_uttb {
            get {
                return ResourceManager.GetString("CheckViewDictionary_uttb", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utts {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utts", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_uttsCompBendTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_uttsCompBendTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_uttsTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_uttsTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utTT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_uttTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_uttTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utw {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utw", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utwc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utwc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utwcTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utwcTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utwm {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utwm", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utwmTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utwmTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utwTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utwTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_utwTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_utwTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Vb {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Vb", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VbAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VbAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VbTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VbTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vcb {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vcb", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VcbgTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VcbgTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vcbr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vcbr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vcbrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vcbrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vcbTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vcbTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VceAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VceAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vcpr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vcpr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vcprTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vcprTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VcpTTAISC {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VcpTTAISC", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vcrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vcrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VdpbIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VdpbIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Vf {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Vf", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VfAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VfAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VfForce {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VfForce", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VForceAUS {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VForceAUS", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VfRes {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VfRes", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VfResTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VfResTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vn_cisc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vn_cisc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vn_cisc_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vn_cisc_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Vr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Vr", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Vrkc {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Vrkc", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Vrkcp {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Vrkcp", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VrkcpTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VrkcpTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VrkcTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VrkcTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VrsRes {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VrsRes", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_Vs {
            get {
                return ResourceManager.GetString("CheckViewDictionary_Vs", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vsar {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vsar", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vsarTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vsarTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VsfForce {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VsfForce", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VsfRes {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VsfRes", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VShearLugAusTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VShearLugAusTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vSimple {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vSimple", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_VsTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_VsTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vxTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vxTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_vyTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_vyTT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_w11 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w11", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w11t {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w11t", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w11TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w11TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w12 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w12", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w12t {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w12t", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w12TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w12TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w13 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w13", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w13TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w13TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w14 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w14", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w14TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w14TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w15 {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w15", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_w15TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_w15TT", resourceCulture);
            }
        }

        public static string CheckViewDictionary_weldForceSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldForceSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldForceSNIPTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldForceSNIPTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldLengthSNIP {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldLengthSNIP", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldLongitudinalCapacity_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldLongitudinalCapacity_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldLongitudinalForce_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldLongitudinalForce_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldTransverseCapacity_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldTransverseCapacity_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldTransverseForce_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldTransverseForce_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldUtIS_TT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldUtIS_TT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldVr {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldVr", resourceCulture);
            }
        }

        public static string CheckViewDictionary_weldVrTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldVrTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldVw {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldVw", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldVwRes {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldVwRes", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldVwResTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldVwResTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_weldVwTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_weldVwTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_wplrd {
            get {
                return ResourceManager.GetString("CheckViewDictionary_wplrd", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_wplrda {
            get {
                return ResourceManager.GetString("CheckViewDictionary_wplrda", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_wplrdaTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_wplrdaTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_wplrdTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_wplrdTT", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_wtype {
            get {
                return ResourceManager.GetString("CheckViewDictionary_wtype", resourceCulture);
            }
        }
        
        public static string CheckViewDictionary_wtypeTT {
            get {
                return ResourceManager.GetString("CheckViewDictionary_wtypeTT", resourceCulture);
            }
        }

        public static string CircularGridControl_AngularSpacingLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_AngularSpacingLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_AngularSpacingTooltip {
            get {
                return ResourceManager.GetString("CircularGridControl_AngularSpacingTooltip", resourceCulture);
            }
        }

        public static string CircularGridControl_BothLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_BothLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_BubbleOffsetToolTip {
            get {
                return ResourceManager.GetString("CircularGridControl_BubbleOffsetToolTip", resourceCulture);
            }
        }

        public static string CircularGridControl_BubblePositionToolTip {
            get {
                return ResourceManager.GetString("CircularGridControl_BubblePositionToolTip", resourceCulture);
            }
        }

        public static string CircularGridControl_CoordinateLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_CoordinateLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_EndLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_EndLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_InsertionToolTip {
            get {
                return ResourceManager.GetString("CircularGridControl_InsertionToolTip", resourceCulture);
            }
        }

        public static string CircularGridControl_NameTooltip {
            get {
                return ResourceManager.GetString("CircularGridControl_NameTooltip", resourceCulture);
            }
        }

        public static string CircularGridControl_NoneLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_NoneLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_RadialSpacingLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_RadialSpacingLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_RadialSpacingTooltip {
            get {
                return ResourceManager.GetString("CircularGridControl_RadialSpacingTooltip", resourceCulture);
            }
        }

        public static string CircularGridControl_RotationToolTip {
            get {
                return ResourceManager.GetString("CircularGridControl_RotationToolTip", resourceCulture);
            }
        }

        public static string CircularGridControl_SpacingTypeLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_SpacingTypeLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_SpacingTypeTooltip {
            get {
                return ResourceManager.GetString("CircularGridControl_SpacingTypeTooltip", resourceCulture);
            }
        }

        public static string CircularGridControl_SpanLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_SpanLabel", resourceCulture);
            }
        }

        public static string CircularGridControl_StartLabel {
            get {
                return ResourceManager.GetString("CircularGridControl_StartLabel", resourceCulture);
            }
        }

        public static string CIServiceOnePresentation_StatusBar___StatusBarControl_statusBarTxt_Text {
            get {
                return ResourceManager.GetString("CIServiceOnePresentation_StatusBar___StatusBarControl_statusBarTxt_Text", resourceCulture);
            }
        }

        public static string CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_cancelBtn_Content {
            get {
                return ResourceManager.GetString("CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_cancelBtn_Conte" +
                        "nt", resourceCulture);
            }
        }
        
        public static string CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_clearBtn_ToolTip {
            get {
                return ResourceManager.GetString("CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_clearBtn_ToolT" +
                        "ip", resourceCulture);
            }
        }
        
        public static string CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_invertBtn_ToolTip {
            get {
                return ResourceManager.GetString("CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_invertBtn_ToolT" +
                        "ip", resourceCulture);
            }
        }
        
        public static string CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_okBtn_Content {
            get {
                return ResourceManager.GetString("CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_okBtn_Content", resourceCulture);
            }
        }
        
        public static string CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_rectBtn_ToolTip {
            get {
                return ResourceManager.GetString("CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_rectBtn_ToolTip" +
                        "", resourceCulture);
            }
        }
        
        public static string CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_rectInsideBtn_ToolTip {
            get {
                return ResourceManager.GetString("CIServicePresentationManager_Selection_SelectionCommand____SelectionToolbarWindow_rectInsideBtn_T" +
                        "oolTip", resourceCulture);
            }
        }
    }
}
