namespace SyneLin.WsLibCssService.Properties
{
    internal partial class Resources
    {
        internal static string BeamShapeTrevDegen_bc2_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegen_bc2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_bw_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegen_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_h_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegen_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_hbf_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegen_hbf_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_hbfh_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegen_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_Name
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegen_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegen_ShortName
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegen_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_bc_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_bc2_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_bc2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_bw_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_h_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_h3_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_h3_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_hbfh_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_hbfh_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_Name
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeTrevDegenAdd_ShortName
        {
            get
            {
                return ResourceManager.GetString("BeamShapeTrevDegenAdd_ShortName", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_bn_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_bn_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_hc_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_hc_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_hc2_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_hc2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_hn_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_hn_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_hn2_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_hn2_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_hn3_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_hn3_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_l_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_l_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_Name
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_Name", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_r_Tooltip
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_r_Tooltip", resourceCulture);
            }
        }
        
        internal static string BeamShapeZDegen_ShortName
        {
            get
            {
                return ResourceManager.GetString("BeamShapeZDegen_ShortName", resourceCulture);
            }
        }
        
        internal static string BFlange
        {
            get
            {
                return ResourceManager.GetString("BFlange", resourceCulture);
            }
        }
        
        internal static string bLength
        {
            get
            {
                return ResourceManager.GetString("bLength", resourceCulture);
            }
        }
        
        internal static string bLgrid
        {
            get
            {
                return ResourceManager.GetString("bLgrid", resourceCulture);
            }
        }
        
        internal static string bLstandard
        {
            get
            {
                return ResourceManager.GetString("bLstandard", resourceCulture);
            }
        }
        
        internal static string bolt
        {
            get
            {
                return ResourceManager.GetString("bolt", resourceCulture);
            }
        }
        
        internal static string boltGrade
        {
            get
            {
                return ResourceManager.GetString("boltGrade", resourceCulture);
            }
        }
        
        internal static string BoltKeyDiam
        {
            get
            {
                return ResourceManager.GetString("BoltKeyDiam", resourceCulture);
            }
        }
        
        internal static string BoreHole
        {
            get
            {
                return ResourceManager.GetString("BoreHole", resourceCulture);
            }
        }
        
        internal static string BottomDeckThickness
        {
            get
            {
                return ResourceManager.GetString("BottomDeckThickness", resourceCulture);
            }
        }
        
        internal static string BottomFlangeHaunch
        {
            get
            {
                return ResourceManager.GetString("BottomFlangeHaunch", resourceCulture);
            }
        }
        
        internal static string BottomFlangeThickness
        {
            get
            {
                return ResourceManager.GetString("BottomFlangeThickness", resourceCulture);
            }
        }
        
        internal static string BottomFlangeWidth
        {
            get
            {
                return ResourceManager.GetString("BottomFlangeWidth", resourceCulture);
            }
        }
        
        internal static string BottomWidth
        {
            get
            {
                return ResourceManager.GetString("BottomWidth", resourceCulture);
            }
        }
        
        internal static string bTnormal
        {
            get
            {
                return ResourceManager.GetString("bTnormal", resourceCulture);
            }
        }
        
        internal static string bTpresstres
        {
            get
            {
                return ResourceManager.GetString("bTpresstres", resourceCulture);
            }
        }
        
        internal static string BucklingCurveFor
        {
            get
            {
                return ResourceManager.GetString("BucklingCurveFor", resourceCulture);
            }
        }
        
        internal static string BucklingCurves
        {
            get
            {
                return ResourceManager.GetString("BucklingCurves", resourceCulture);
            }
        }
        
        internal static string CalcDependentVal
        {
            get
            {
                return ResourceManager.GetString("CalcDependentVal", resourceCulture);
            }
        }
        
        internal static string CanNotCreateClosedArea
        {
            get
            {
                return ResourceManager.GetString("CanNotCreateClosedArea", resourceCulture);
            }
        }
        
        internal static string Center
        {
            get
            {
                return ResourceManager.GetString("Center", resourceCulture);
            }
        }
        
        internal static string Centerline
        {
            get
            {
                return ResourceManager.GetString("Centerline", resourceCulture);
            }
        }
        
        internal static string CF2CoTT
        {
            get
            {
                return ResourceManager.GetString("CF2CoTT", resourceCulture);
            }
        }
        
        internal static string CFCtt
        {
            get
            {
                return ResourceManager.GetString("CFCtt", resourceCulture);
            }
        }
        
        internal static string CFLgentt
        {
            get
            {
                return ResourceManager.GetString("CFLgentt", resourceCulture);
            }
        }
        
        internal static string CFLtt
        {
            get
            {
                return ResourceManager.GetString("CFLtt", resourceCulture);
            }
        }
        
        internal static string CFOmegaTT
        {
            get
            {
                return ResourceManager.GetString("CFOmegaTT", resourceCulture);
            }
        }
        
        internal static string CFRegPolTT
        {
            get
            {
                return ResourceManager.GetString("CFRegPolTT", resourceCulture);
            }
        }
        
        internal static string CFRhstt
        {
            get
            {
                return ResourceManager.GetString("CFRhstt", resourceCulture);
            }
        }
        
        internal static string CFSigmaTT
        {
            get
            {
                return ResourceManager.GetString("CFSigmaTT", resourceCulture);
            }
        }
        
        internal static string CFUtt
        {
            get
            {
                return ResourceManager.GetString("CFUtt", resourceCulture);
            }
        }
        
        internal static string CFZedTT
        {
            get
            {
                return ResourceManager.GetString("CFZedTT", resourceCulture);
            }
        }
        
        internal static string CFZtt
        {
            get
            {
                return ResourceManager.GetString("CFZtt", resourceCulture);
            }
        }
        
        internal static string Circle
        {
            get
            {
                return ResourceManager.GetString("Circle", resourceCulture);
            }
        }
        
        internal static string Component1
        {
            get
            {
                return ResourceManager.GetString("Component1", resourceCulture);
            }
        }
        
        internal static string Component2
        {
            get
            {
                return ResourceManager.GetString("Component2", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_bc_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_bc_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_bw_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_bw_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_bw2_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_bw2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_bw3_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_bw3_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_c_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_c_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_c2_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_c2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_h_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_h_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_h2_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_h2_Tooltip", resourceCulture);
            }
        }
        
        internal static string CompositeBeamBox_h3_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CompositeBeamBox_h3_Tooltip", resourceCulture);
            }
        }
    }
}
