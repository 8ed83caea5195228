namespace SyneLin.WsLibCssService.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Intermediate zone width.
        /// </summary>
        internal static string CompositeBeamTrevResI1_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResI1.hc.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length of the intermediate zone.
        /// </summary>
        internal static string CompositeBeamTrevResI1_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResI1.l.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intermediate zone.
        /// </summary>
        internal static string CompositeBeamTrevResI1_Name {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResI1.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance of the intermediate zone from the support.
        /// </summary>
        internal static string CompositeBeamTrevResI1_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResI1.r.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I1.
        /// </summary>
        internal static string CompositeBeamTrevResI1_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResI1.ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the bottom flange in the construction stage.
        /// </summary>
        internal static string CompositeBeamTrevResR_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.bbf.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the top flange in the construction stage.
        /// </summary>
        internal static string CompositeBeamTrevResR_btf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.btf.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beam width.
        /// </summary>
        internal static string CompositeBeamTrevResR_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.bw.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of cross section.
        /// </summary>
        internal static string CompositeBeamTrevResR_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.h.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the upper element.
        /// </summary>
        internal static string CompositeBeamTrevResR_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.h2.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of the bottom profile.
        /// </summary>
        internal static string CompositeBeamTrevResR_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.hbf.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of the bottom haunch.
        /// </summary>
        internal static string CompositeBeamTrevResR_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.hbfh.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the concrete deck.
        /// </summary>
        internal static string CompositeBeamTrevResR_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.hc.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of the web hole.
        /// </summary>
        internal static string CompositeBeamTrevResR_htfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.htfh.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length of the extreme region of the steel beam.
        /// </summary>
        internal static string CompositeBeamTrevResR_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.l.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extreme zone.
        /// </summary>
        internal static string CompositeBeamTrevResR_Name {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance of the extreme region of the steel beam from the support.
        /// </summary>
        internal static string CompositeBeamTrevResR_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.r.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R.
        /// </summary>
        internal static string CompositeBeamTrevResR_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR.ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the bottom flange in the construction stage.
        /// </summary>
        internal static string CompositeBeamTrevResR1_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.bbf.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of shear connector (bottom flange) in the operational stage.
        /// </summary>
        internal static string CompositeBeamTrevResR1_bbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.bbfh.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the upper reinforcement.
        /// </summary>
        internal static string CompositeBeamTrevResR1_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.bc.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the slab (effective width).
        /// </summary>
        internal static string CompositeBeamTrevResR1_bc2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.bc2.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beam web width.
        /// </summary>
        internal static string CompositeBeamTrevResR1_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.bw.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of cross section.
        /// </summary>
        internal static string CompositeBeamTrevResR1_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.h.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the concrete cover.
        /// </summary>
        internal static string CompositeBeamTrevResR1_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.h2.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the composite slab.
        /// </summary>
        internal static string CompositeBeamTrevResR1_h3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.h3.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the bottom flange of the beam.
        /// </summary>
        internal static string CompositeBeamTrevResR1_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.hbf.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of the beam&apos;s bottom haunch.
        /// </summary>
        internal static string CompositeBeamTrevResR1_hbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.hbfh.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extreme zone.
        /// </summary>
        internal static string CompositeBeamTrevResR1_Name {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R.
        /// </summary>
        internal static string CompositeBeamTrevResR1_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamTrevResR1.ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the bottom flange in the construction stage.
        /// </summary>
        internal static string CompositeBeamTrevT_bbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.bbf.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of shear connector (bottom flange) in the operational stage.
        /// </summary>
        internal static string CompositeBeamTrevT_bbfh_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.bbfh.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of shear connector (bottom flange) in the operational stage.
        /// </summary>
        internal static string CompositeBeamTrevT_bbfh2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.bbfh2.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the upper reinforcement.
        /// </summary>
        internal static string CompositeBeamTrevT_bc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.bc.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width of the additional bottom flange of the beam.
        /// </summary>
        internal static string CompositeBeamTrevT_bn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.bn.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beam web width.
        /// </summary>
        internal static string CompositeBeamTrevT_bw_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.bw.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of cross section.
        /// </summary>
        internal static string CompositeBeamTrevT_h_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.h.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the concrete cover.
        /// </summary>
        internal static string CompositeBeamTrevT_h2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.h2.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height of the bottom profile.
        /// </summary>
        internal static string CompositeBeamTrevT_hbf_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.hbf.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the bottom flange.
        /// </summary>
        internal static string CompositeBeamTrevT_hbf2_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.hbf2.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the additional bottom flange.
        /// </summary>
        internal static string CompositeBeamTrevT_hbf3_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.hbf3.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness of the composite slab.
        /// </summary>
        internal static string CompositeBeamTrevT_hc_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.hc.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concrete distance.
        /// </summary>
        internal static string CompositeBeamTrevT_hn_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.hn.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length of the cross-section with a shifted position of the neutral axis.
        /// </summary>
        internal static string CompositeBeamTrevT_l_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.l.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intermediate zone.
        /// </summary>
        internal static string CompositeBeamTrevT_Name {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance of the cross-section with a shifted position of the neutral axis.
        /// </summary>
        internal static string CompositeBeamTrevT_r_Tooltip {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.r.Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to T.
        /// </summary>
        internal static string CompositeBeamTrevT_ShortName {
            get {
                return ResourceManager.GetString("CompositeBeamTrevT.ShortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string Concrete {
            get {
                return ResourceManager.GetString("Concrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-Section Characteristics.
        /// </summary>
        internal static string CssCharacteristics {
            get {
                return ResourceManager.GetString("CssCharacteristics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-Section Components.
        /// </summary>
        internal static string CssComponents {
            get {
                return ResourceManager.GetString("CssComponents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-Section Design Data.
        /// </summary>
        internal static string CssDesignData {
            get {
                return ResourceManager.GetString("CssDesignData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string CssName {
            get {
                return ResourceManager.GetString("CssName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name of the table including all associated parameters.
        /// </summary>
        internal static string CssNameTT {
            get {
                return ResourceManager.GetString("CssNameTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-Section Stress Results.
        /// </summary>
        internal static string CssResultsInStressPoints {
            get {
                return ResourceManager.GetString("CssResultsInStressPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-Section Stresses.
        /// </summary>
        internal static string CssResultsInStressPoints1 {
            get {
                return ResourceManager.GetString("CssResultsInStressPoints1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-Section Stress Points.
        /// </summary>
        internal static string CssStressPoints {
            get {
                return ResourceManager.GetString("CssStressPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rolled Steel Shape.
        /// </summary>
        internal static string DatabaseRolledShape {
            get {
                return ResourceManager.GetString("DatabaseRolledShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Steel Plate.
        /// </summary>
        internal static string DatabaseSteelPlate {
            get {
                return ResourceManager.GetString("DatabaseSteelPlate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string Depth {
            get {
                return ResourceManager.GetString("Depth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design Nonconformity.
        /// </summary>
        internal static string DesignNonconformity {
            get {
                return ResourceManager.GetString("DesignNonconformity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagonal Head Diameter.
        /// </summary>
        internal static string DiagonalHeadDiam {
            get {
                return ResourceManager.GetString("DiagonalHeadDiam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameter.
        /// </summary>
        internal static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length of a Discretisation segment.
        /// </summary>
        internal static string DiscretisationAngle {
            get {
                return ResourceManager.GetString("DiscretisationAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance.
        /// </summary>
        internal static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance must be greater than Zero!.
        /// </summary>
        internal static string DistanceGTZ {
            get {
                return ResourceManager.GetString("DistanceGTZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selection does not create a continuous planar sketch!.
        /// </summary>
        internal static string DxfSelectionIsNotContinuouse {
            get {
                return ResourceManager.GetString("DxfSelectionIsNotContinuouse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string EdgeWebPartHeight {
            get {
                return ResourceManager.GetString("EdgeWebPartHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elongation to center of gravity.
        /// </summary>
        internal static string Elongation {
            get {
                return ResourceManager.GetString("Elongation", resourceCulture);
            }
        }
    }
}
