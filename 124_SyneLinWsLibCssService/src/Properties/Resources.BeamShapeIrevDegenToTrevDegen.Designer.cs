namespace SyneLin.WsLibCssService.Properties {
    internal partial class Resources {
        
        internal static string BeamShapeIrevDegen_h_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegen_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegen_hbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegen_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegen_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegen_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegen_htfh_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegen_htfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegen_Name {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegen_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegen_ShortName {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegen_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_bbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_btf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_btf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_bw_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_h_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_h2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_hbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_hc_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_htfh_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_htfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_l_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_Name {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_r_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIrevDegenAdd_ShortName {
            get {
                return ResourceManager.GetString("BeamShapeIrevDegenAdd_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_bn_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_bn_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_bn3_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_bn3_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_hc_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_hc2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_hc2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_hc3_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_hc3_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_hn_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_hn_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_hn2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_hn2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_l_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_Name {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_r_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeIZDegen_ShortName {
            get {
                return ResourceManager.GetString("BeamShapeIZDegen_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_bla_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_bla_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_bw_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_bw2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_bw2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_bw3_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_bw3_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_h_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_h2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_Name {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeLDegen_ShortName {
            get {
                return ResourceManager.GetString("BeamShapeLDegen_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeRevU_b_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeRevU_b_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeRevU_h_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeRevU_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeRevU_Name {
            get {
                return ResourceManager.GetString("BeamShapeRevU_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeRevU_ShortName {
            get {
                return ResourceManager.GetString("BeamShapeRevU_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeRevU_tb_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeRevU_tb_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeRevU_tl_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeRevU_tl_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeRevU_tr_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeRevU_tr_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_bbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_bbfh_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_bbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_bbfh2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_bbfh2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_bw_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_h_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_hbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_hbf2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_hbf2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_hbf3_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_hbf3_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_Name {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchD_ShortName {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchD_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_bbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_bbfh2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_bbfh2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_bw_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_h_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_hbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_hbf2_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_hbf2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_hbf3_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_hbf3_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_Name {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevChamferHaunchS_ShortName {
            get {
                return ResourceManager.GetString("BeamShapeTrevChamferHaunchS_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_bbf_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevDegen_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_bbfh_Tooltip {
            get {
                return ResourceManager.GetString("BeamShapeTrevDegen_bbfh_Tooltip", resourceCulture);
            }
        }
    }
}
