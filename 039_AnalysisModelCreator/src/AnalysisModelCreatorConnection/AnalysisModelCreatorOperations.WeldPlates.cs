/*
 * Derives analysis-model inputs from connection parts: it picks the base plate of an anchor grid,
 * splits a weld's joint members into a beam and a plate, collects rod end nodes, and computes
 * plastic resistances of a connected beam's cross-section from its steel yield strength.
 * LoadInteaction combines the forces with those resistances into one factor, the smallest of the
 * per-component ratios. Weld 2D elements share one id scheme: GetProperWeldPlateId and
 * SetUniqueIdPlasticWelds both map a weld to weldStructElem2DStart plus twice its UniqueId, plus
 * one for the second side. CreateWeldPlate builds the 2D plate that receives such an id as
 * magicNo.
 */
using GALVENO.StructModel.Products.StructuralElement.Beam;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using AnalysisModel;
using Operations;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Utils;
using CI.StructuralElements.Products.StructuralElement;
using GALVENO.StructModel.Products.StructuralElement.CrossSection.Plates;
using CI.ElementToolkit;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using SyneLin.Connections.Data.Material;

namespace AnalysisModelCreatorConnection
{
    public static partial class AnalysisModelCreatorOperations
    {
        #region ModelPartsOperations

        /// <summary>
        /// The base plate which is anchored by anchors - it is more complicated than for example welds in anchor's grids
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public static IPlate AnchorBasePlate(IAnchorGrid grid)
        {
            // Purpose is returned only when it is also the LeftPart of one of the grid's parts;
            // otherwise the first part's LeftPart is used, so grid.Parts must hold at least one
            // part.
            if (grid.Purpose != null)
            {
                if (grid.Parts.Select(gp => gp.LeftPart).Contains(grid.Purpose))
                {
                    return grid.Purpose;
                }
            }
            return grid.Parts.FirstOrDefault().LeftPart;
        }

        public static IPlate AnchorBasePlateFoundation(IAnchorGrid grid)
        {
            // Purpose is returned only when both Purpose and Foundation are set and the contact is
            // not SlipInside; a null BasePlateType counts as not SlipInside, and every other case
            // gives null.
            if (grid.Purpose != null)
            {
                if (grid.Foundation != null)
                {
                    if (grid.BasePlateType != null)
                    {
                        if (grid.BasePlateType.Contact == BasePlateContactType.SlipInside)
                        {
                            return null;
                        }
                    }

                    return grid.Purpose;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// help function for MRdParts return beam and plate
        /// </summary>
        /// <param name="weld"></param>
        /// <param name="connectedBeam"></param>
        /// <param name="plateArea"></param>
        /// <returns>true if beam and plate exist</returns>
        public static bool GetRODparts(IWeld weld, ref IConnectedBeam connectedBeam, ref IPlate plateArea)
        {
            // Only the first two joint members are examined, so the weld must have at least two.
            // The beam is looked for at index 0 first and the plate at index 1 first, so either
            // order of beam and plate is accepted.
            connectedBeam = weld.GetJointMember()[0] as IConnectedBeam;
            if (connectedBeam == null) connectedBeam = weld.GetJointMember()[1] as IConnectedBeam;
            plateArea = weld.GetJointMember()[1] as IPlate;
            if (plateArea == null) plateArea = weld.GetJointMember()[0] as IPlate;

            // False when the pair is not a beam and a plate, for example two plates; callers then
            // treat the weld as one between plates.
            return (connectedBeam != null && plateArea != null);
        }

        //needed beaca structure element 2D creation
        public static IList<IPoint3D> GetRodNodes(IAnalysisModel analysisModel, IList<IFemElement1D> femRods)
        {
            IList<CI.Geometry3D.IPoint3D> ret = new List<CI.Geometry3D.IPoint3D>();
            for (int i = 0; i < femRods.Count; i++)
            {
                CI.Geometry3D.IPoint3D p;
                IFemElement1D rod = femRods[i];
                // Only the second end node of each rod is looked up, and rods whose node is not
                // found are skipped, so the result can be shorter than femRods and its indices
                // need not match the rods.
                if (AnalysisModelTopology.GetBeamEndNode(analysisModel.Geometry, rod.EndNode2, out p))
                {
                    ret.Add(p);
                }                
            }
            return ret;
        }

        /// <summary>
        /// Vyuziva se v radiuspodkladu, kdy se vzdy urci koeficient a promenne nakonec znasobi vrati se podklad
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        public static double MaxPlasticMoment(IConnectedBeam connectedBeam)
        {                     
            // Default yield strength, kept when the first cross-section member's material is not
            // steel.
            double fy = 235000000.0;
            GALVENO.StructModel.Libraries.Material.IMaterial mat = connectedBeam.CrossSection.CrossSectionMembersBasic[0].Material.Value;
            if (mat is IMatSteel) fy = (mat as IMatSteel).GetFy();

            double wt_min = 0.0;
            // The loop keeps the greatest PlateThickness among the beam's plate areas, starting
            // from 0.0.
            foreach (KeyValuePair<int, IPlate> p in connectedBeam.PlateAreas)
            {
                if (wt_min < p.Value.PlateThickness) wt_min = p.Value.PlateThickness;
            }

            return connectedBeam.CrossSection.Characteristics.Wpl_x * fy / wt_min;
        }

        public static double PlasticMoment(IConnectedBeam connectedBeam, int component)
        {
            if (connectedBeam != null)
            {
                double area = 0.0;
                // Default yield strength, replaced by the steel's thickness-dependent value taken
                // at the beam's plate thickness.
                double fy = 235000000.0;
                GALVENO.StructModel.Libraries.Material.IMatSteel matsteel = connectedBeam.CrossSection.CrossSectionMembersBasic[0].Material.Value as GALVENO.StructModel.Libraries.Material.IMatSteel;
                if (matsteel != null)
                {
                    double thickness = GetPlateThickness(connectedBeam);
                    fy = matsteel.GetFy(thickness);
                }

                // When the section is rotated by a quarter turn either way (|Alpha| within 0.0001
                // of π/2), the local y and z axes swap roles, so the requested component is
                // swapped too; for example component 5 with Alpha = -π/2 is computed from the y
                // moduli.
                if (Comparing.IsEqual(Math.Abs(connectedBeam.CrossSection.Characteristics.Alpha), Math.PI / 2, 0.0001))
                {
                    component = SwapComponent(component);
                }

                // Only components 4 and 5 give a result; any other component leaves 0.0, unless
                // the section is rotated, because SwapComponent turns every component other than 4
                // into 4.
                switch (component)
                {
                    // The plastic modulus is used when it exceeds 1e-7; otherwise the elastic
                    // modulus stands in, so a section without plastic values still gets a moment.
                    case 4: area = ((connectedBeam.CrossSection.Characteristics.Wpl_y > 0.0000001) ? connectedBeam.CrossSection.Characteristics.Wpl_y : connectedBeam.CrossSection.Characteristics.Wel_y) * fy; break;
                    case 5: area = ((connectedBeam.CrossSection.Characteristics.Wpl_z > 0.0000001) ? connectedBeam.CrossSection.Characteristics.Wpl_z : connectedBeam.CrossSection.Characteristics.Wel_z) * fy; break;

                }                
   
                return area;
            }           
            return 0.0;
        }

        private static int SwapComponent(int component)
        {
            // Maps 4 to 5 and every other value to 4.
            if (component == 4)
            {
                return 5;
            }
            return 4;
        }
       
        public static double Vply(IConnectedBeam connectedBeam)
        {
            if (connectedBeam != null)
            {
                double fy = 235000000.0;
                GALVENO.StructModel.Libraries.Material.IMatSteel matsteel = connectedBeam.CrossSection.CrossSectionMembersBasic[0].Material.Value as GALVENO.StructModel.Libraries.Material.IMatSteel;
                if (matsteel != null)
                {
                    double thickness = GetPlateThickness(connectedBeam);
                    fy = matsteel.GetFy(thickness);
                }

                // Plastic shear resistance along y: shear area Av_y times fy divided by √3; a null
                // beam gives 0.0, as in the two methods below.
                return connectedBeam.CrossSection.Characteristics.Av_y * fy / Math.Sqrt(3.0);
            }
            return 0.0;
        }

        public static double PlasticShearZ(IConnectedBeam connectedBeam)
        {
            if (connectedBeam != null)
            {
               double fy = 235000000.0;
                GALVENO.StructModel.Libraries.Material.IMatSteel matsteel = connectedBeam.CrossSection.CrossSectionMembersBasic[0].Material.Value as GALVENO.StructModel.Libraries.Material.IMatSteel;
                if (matsteel != null)
                {
                    double thickness = GetPlateThickness(connectedBeam);
                    fy = matsteel.GetFy(thickness);
                }
               
                // Same as Vply but with the shear area along z.
                return connectedBeam.CrossSection.Characteristics.Av_z * fy / Math.Sqrt(3.0);
            }
            return 0.0;
        }
        public static double PlasticNormalForce(IConnectedBeam connectedBeam)
        {
            if (connectedBeam != null)
            {
                double fy = 235000000.0;
                GALVENO.StructModel.Libraries.Material.IMatSteel matsteel = connectedBeam.CrossSection.CrossSectionMembersBasic[0].Material.Value as GALVENO.StructModel.Libraries.Material.IMatSteel;
                if (matsteel != null)
                {
                    double thickness = GetPlateThickness(connectedBeam);
                    fy = matsteel.GetFy(thickness);
                }

                // Axial resistance: full area A times fy.
                return connectedBeam.CrossSection.Characteristics.A * fy;
            }
            return 0.0;
        }

        public static double LoadInteaction(double nx, double my, double mz,
                                                   double nplx, double mply, double mplz)
        {
            // Each factor starts at 2000, which is returned for a component that has no load.
            double fx = 2000;
            double fy = 2000;
            double fz = 2000;

           
            // The normal-force factor is only computed for pure axial load; when either moment is
            // present, nx is ignored. Example: nx = 100, my = mz = 0, nplx = 1000 gives fx = 10
            // and result 10; with my = 50 and mply = 500 instead, fy = 10 and fx stays 2000.
            if (!Comparing.IsEqual(nx, 0))
            {
                if (Comparing.IsEqual(my, 0))
                {
                    if (Comparing.IsEqual(mz, 0))
                    {                        
                        fx = Math.Abs(nplx / nx);
                    }                    
                }
            }
            if (!Comparing.IsEqual(my, 0)) fy = Math.Abs(mply / my);
            if (!Comparing.IsEqual(mz, 0)) fz = Math.Abs(mplz / mz);

          
            // Result is the smallest ratio of resistance to load; with all loads zero it is 2000.
            return Math.Min(fx, Math.Min(fy, fz));
        }


        /// <param name="wld"></param>
        /// <param name="opositeSide">0attahed main/ 1 attached second main</param>
        public static int GetProperWeldPlateId(IWeld wld, bool opositeSide)
        {            
            return GetProperWeldPlateId(wld.UniqueId, opositeSide);
        }

        public static int GetProperWeldPlateId(int uniqueId, bool opositeSide)
        {
            // Each weld reserves two consecutive ids: for weldStructElem2DStart plus 6 when
            // uniqueId is 3, and one more for the opposite side. This must match the keys built by
            // SetUniqueIdPlasticWelds.
            int magicNo = weldStructElem2DStart + uniqueId * 2;           
            if (opositeSide) magicNo++;
  
            return magicNo;
        }

        /// <summary>
        /// The keys of items are not used; each id is built from the weld's UniqueId with the same
        /// scheme as GetProperWeldPlateId.
        /// </summary>
        public static void SetUniqueIdPlasticWelds(IDictionary<int, IWeld> items, IDictionary<int, IWeld> uniqueidWelds)
        {
            int magicNo = weldStructElem2DStart;
            foreach (KeyValuePair<int, IWeld> p in items)
            {
                IWeld wld = p.Value;

                // A plate-end-welded weld gets both sides' ids, since it yields two 2D plates.
                if (wld.WeldType.HasFlag(WeldTypeCode.WeldType_PlateEndWelded))
                {
                    int tmpId = magicNo + wld.UniqueId * 2;                   
                    int tmpId1 = magicNo + wld.UniqueId * 2 + 1;

                    uniqueidWelds.Add(tmpId, wld);
                    uniqueidWelds.Add(tmpId1, wld);
                }
                else
                {
                    int tmpId = magicNo + wld.UniqueId * 2;
                    // A backing weld is registered under the opposite-side id only.
                    if (wld.WeldType.HasFlag(WeldTypeCode.WeldType_Backing)) tmpId++;
                    // With a standard Dictionary, Add throws when two welds map to the same id,
                    // for example two welds with an equal UniqueId.
                    uniqueidWelds.Add(tmpId, wld);
                }
            }
        }

        /// <param name="wld">not null</param>
        /// <param name="opositeSide">1 =otherside; 0= first side</param>
        private static void CreateWeldPlate(IWeld wld, bool opositeSide,
                                                            IList<IPlate> analysisElements_2D, int magicNo)
        {
            IPlate secProp2d = FemModelFactory.CreatePlateProperties();
            // The id is the caller's magicNo, expected from GetProperWeldPlateId for the same weld
            // and side; the throat becomes the plate thickness.
            secProp2d.SetId(magicNo);
            secProp2d.Thickness = wld.Throat;
            secProp2d.SetMaterial(wld.Material);

            IList<IPoint3D> points = null;
            IList<IPoint3D> points1 = null;
            // Edge points of the chosen side; both lists must be non-null for a plate to be
            // created.
            AnalysisModelTopology.GetWeldEdgePoints(wld, opositeSide, out points, out points1);
            IConnectedBeam cbOwner = null;
            IPlate plateArea = null;
            bool ret = GetRODparts(wld, ref cbOwner, ref plateArea);

            // When either edge point list is null, nothing is added to analysisElements_2D and the
            // new plate properties are dropped.
            if (points != null)
            {
                if (points1 != null)
                {
                    CI.Geometry3D.IRegion3D polyReg = CIOperations.CreateEmptyRegion();

                    // A beam-to-plate weld builds its polygon with the weld's local coordinate
                    // system; any other weld uses the polygon built from the two edge lists alone.
                    if (ret) polyReg.Add(GetCWeldPoly(points, points1, wld.LCS));
                    else polyReg.Add(GetAFweldPoly(points, points1));

                    // The outline is checked and rebuilt before the normal is taken from the
                    // region.
                    polyReg.Outline.CheckAndReconstruct();
                    secProp2d.AddRegion(polyReg);
                    secProp2d.Normal = CIOperations.GetNormal(polyReg);
                    secProp2d.LCS = wld.LCS;
                    // The plate keeps a link back to its weld, so results on the element can be
                    // traced to the weld.
                    secProp2d.Link.Weld = wld;

                    //magic list of 2 neighbour weld's surfaces
                    analysisElements_2D.Add(secProp2d);
                }
            }
        }        
    }
}
