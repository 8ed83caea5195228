namespace SyneLin.WsLibCssService.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string CompositeBeamShapeIgen_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_htf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_htfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_htfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_Name {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_bn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_btf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_btf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_bwh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_bwh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_hn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_htf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_htfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_htfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_Name {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIT_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIT_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_bn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_btf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_btf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_btfl_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_btfl_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_btfr_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_btfr_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_bwh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_bwh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_hn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_htf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_htfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_htfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_Name {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeITAssym_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamShapeITAssym_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_b_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_b_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_bs_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_bs_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_bwh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_bwh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_bwh2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_bwh2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_hf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_hf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_htf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_Name {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeTT_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamShapeTT_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamTLeft_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTLeft_bn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamTLeft_bn2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTLeft_bn2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamTLeft_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTLeft_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamTLeft_bw2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTLeft_bw2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamTLeft_bw3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTLeft_bw3_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamTLeft_bw4_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTLeft_bw4_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamTLeft_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTLeft_h_Tooltip", resourceCulture);
            }
        }
    }
}
