#pragma warning disable 1591

namespace SyneLin.WsLibCssService.Properties {
    internal partial class Resources {
        internal static string CompositeBeamBox_hf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox_hf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox_hf2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox_hf2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox_htf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox_Name {
            get {
                return ResourceManager.GetString("CompositeBeamBox_Name", resourceCulture);
            }
        }
        internal static string CompositeBeamBox_o_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox_o_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamBox_ShortName", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_bc_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_bw_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_bw2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_bw2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_bw3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_bw3_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_c_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_c_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_c2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_c2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_h_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_h2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_h3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_h3_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_hf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_hf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_hf2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_hf2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_htf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_htf2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_htf2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_Name {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_Name", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_o_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_o_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamBox1_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamBox1_ShortName", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_bbf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_bc_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_bn_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_btf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_btf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_bw_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_h_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_h2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_hbf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_hbfh_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_hc_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_hn_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_htf_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_htfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_htfh_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_l_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_Name {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_Name", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_r_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamIgenT_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamIgenT_ShortName", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_bn_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_bn2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_bn2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_bw_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_bw2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_bw2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_h_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_hc_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_hn_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_l_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_Name {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_Name", resourceCulture);
            }
        }
        internal static string CompositeBeamLLeft_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamLLeft_ShortName", resourceCulture);
            }
        }
        internal static string CompositeBeamPlate_b_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamPlate_b_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamPlate_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamPlate_h_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamPlate_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamPlate_hc_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamPlate_Name {
            get {
                return ResourceManager.GetString("CompositeBeamPlate_Name", resourceCulture);
            }
        }
        internal static string CompositeBeamPlate_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamPlate_ShortName", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_b_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_b_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_bn_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_bn2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_bn2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_bn3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_bn3_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_h_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_hc_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_hc2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_hc2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_hn_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_hn2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_hn2_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_hn3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_hn3_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_l_Tooltip", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_Name {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_Name", resourceCulture);
            }
        }
        internal static string CompositeBeamRResT_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_r_Tooltip", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
