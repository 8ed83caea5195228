namespace SyneLin.WsLibCssService.Properties {
    internal partial class Resources {
        
        internal static string CompositeBeamRResT_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamRResT_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_b_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_b_Tooltip", resourceCulture);
            }
        }

        internal static string CompositeBeamRResT1_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_bn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_bn2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_bn2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_bn3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_bn3_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_hc2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_hc2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_hc3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_hc3_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_hn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_hn2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_hn2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_Name {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRResT1_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamRResT1_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_bn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_hn_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_Name {
            get {
                return ResourceManager.GetString("CompositeBeamRT_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamRT_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamRT_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamRT_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_btf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_btf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_bwh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_bwh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_htf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_htfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_htfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_Name {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamf_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamf_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_btf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_btf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_btfl_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_btfl_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_btfr_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_btfr_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_bwh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_bwh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_htf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_htf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_htfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_htfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_Name {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_Name", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeChamfAssym_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamShapeChamfAssym_ShortName", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_bbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_btf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_btf_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamShapeIgen_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamShapeIgen_h2_Tooltip", resourceCulture);
            }
        }
    }
}
