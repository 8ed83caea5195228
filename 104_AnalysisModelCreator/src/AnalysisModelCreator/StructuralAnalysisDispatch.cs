/*
 * Builds property and constraint records for an analysis model. A beam property is filled from
 * cross-section characteristics, with fixed placeholders when there is no section. A shell
 * property's material id is looked up first in the model's material map and then in a map keyed by
 * material and thickness, and it stores a cubic factor from CalculateShearFactor. Nodes are laid
 * out along a segment at a target element size, and id counters can be reset. The static CreateMpc
 * turns stiffness-weighted nodes into up to six constraints per dependent node and adds them to
 * the model's MPC list.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using CI.ServicesCommon;
using CI.ServicesCommon.StructModelExtensions;
using GALVENO.StructModel.Common.ExtensionMethods;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatch
    {
        /// <summary>
        /// Without a section, every stiffness field is set to 0.1 and no material id is added. With
        /// a section, the material comes only from the first component.
        /// </summary>
        protected PhysicalType1DGeneral FillPhysicalType1D(ICrossSection css, IDictionary<IMaterial, int> mapMaterials, IAnalysisModel analysisModel)
		{
			PhysicalType1D physicalType = new PhysicalType1D();
			if (css != null)
			{
				ICssCharacteristics cssCharacteristics = css.GetProperties2DCssIsoSmart();
				physicalType.AddSectionArea(cssCharacteristics.Area);
				physicalType.AddShearAreaY(cssCharacteristics.ShearAreaY);
				physicalType.AddShearAreaZ(cssCharacteristics.ShearAreaZ);

				physicalType.AddMomentOfInertiaT(cssCharacteristics.TorsionalMomentOfInertia);

				// Iy and Iz are written only for 3D models, and they are skipped when the area is
				// within 1e-10 of 0.001.
				if (analysisModel.Is3D())
				{
					if (!MathHelper.SoftEquals(cssCharacteristics.Area, 0.001, 1e-10))
					{
						physicalType.Iy = cssCharacteristics.MomentOfInertiaYV;
						physicalType.Iz = cssCharacteristics.MomentOfInertiaZV;
					}
				}

				ICssComponent cssComp = css.CssComponents.ElementAt(0);
				int materialId = 0;
				// A material missing from mapMaterials leaves the property without a material id
				// rather than failing.
				if (mapMaterials.TryGetValue(cssComp.Material, out materialId))
				{
					physicalType.AddMaterialID(materialId);
				}
			}
			else
			{
				physicalType.AddSectionArea(0.1);
				physicalType.AddShearAreaY(0.1);
				physicalType.AddShearAreaZ(0.1);
				physicalType.AddMomentOfInertiaT(0.1);
			}
			return physicalType;
		}

        /// <summary>
        /// Builds the same five values as AssignPhysicalType1D, but on a new instance instead of an
        /// existing one.
        /// </summary>
        private PhysicalType1DGeneral CreatePhysicalType1D(double area, double shearAreaY, double shearAreaZ, double torsionalMomentInertia, int materialId)
        {
            PhysicalType1D physicalType = new PhysicalType1D();
            physicalType.AddSectionArea(area);
            physicalType.AddShearAreaY(shearAreaY);
            physicalType.AddShearAreaZ(shearAreaZ);
            physicalType.AddMomentOfInertiaT(torsionalMomentInertia);
            physicalType.AddMaterialID(materialId);
            return physicalType;
        }

        private void AssignPhysicalType1D(PhysicalType1D physicalType, double area, double shearAreaY, double shearAreaZ, double torsionalMomentInertia, int materialId)
        {
            physicalType.AddSectionArea(area);
            physicalType.AddShearAreaY(shearAreaY);
            physicalType.AddShearAreaZ(shearAreaZ);
            physicalType.AddMomentOfInertiaT(torsionalMomentInertia);
            physicalType.AddMaterialID(materialId);
        }

        /// <summary>
        /// Lookup order is amk2's material map first, then mapMaterialsThickness by material and
        /// thickness. If neither matches, the result is null.
        /// </summary>
        private Pshell CreatePshellFromElement2D(IElement2D el, double gwpThickness, AnalysisModelK2 amk2)
        {
            var platePropertyId = 0;
            //vytvorit PlateProperty z loc Plate
            if (amk2.GetMaterialMap().TryGetValue(el.Material, out platePropertyId))
            {
                var plateProperty = AnalysisModelFactory.CreatePshell();
                plateProperty.SetName(el.GetLocalId());
                if (el.Material != null)
                {
                    // Material id and property id both take the mapped id. Steel plates thicker
                    // than 0.04 switch to the thick-steel map's id when that map has the material.
                    plateProperty.SetPSHELL_MID_MAT(platePropertyId);
                    plateProperty.SetPropertyID(platePropertyId);
                    if (el.Material is IMatSteel)
                    {
                        if (el.GetThickness() > 0.04)
                        {
                            int thickPlateMaterialId = 0;
                            if (amk2.GetThickSteelMaterialMap().TryGetValue(el.Material, out thickPlateMaterialId))
                            {
                                plateProperty.SetPSHELL_MID_MAT(thickPlateMaterialId);
                                plateProperty.SetPropertyID(thickPlateMaterialId);
                            }
                        }
                    }
                }
                // Xl always gets the element's own thickness, even when a different thickness was
                // used for the lookup below.
                plateProperty.SetXl(el.GetThickness());
                plateProperty.SetTS_T(0.8333);
                plateProperty.SetNSM(CalculateShearFactor(gwpThickness, el.GetThickness()));
                return plateProperty;
            }
            if (mapMaterialsThickness != null)
            {
                if (mapMaterialsThickness.TryGetValue(el.Material, out var thicknessesPlate))
                {
                    var thickness = el.GetThickness();
                    if (mapThicknessPlateBeams != null)
                    {
                        // An entry for the element's id in mapThicknessPlateBeams replaces the
                        // thickness used as the lookup key.
                        if (mapThicknessPlateBeams.TryGetValue(el.GetLocalId(), out double aHPlate))
                        {
                            thickness = aHPlate;
                        }
                    }
                    // Matching is an exact double key comparison, so a thickness that differs only
                    // by rounding falls through to the first-entry case.
                    if (thicknessesPlate.TryGetValue(thickness, out MaterialIso pp))
                    {
                        var plateProperty = AnalysisModelFactory.CreatePshell();
                        plateProperty.SetName(el.GetLocalId());
                        plateProperty.SetPSHELL_MID_MAT(pp.LocalId);
                        plateProperty.SetPropertyID(pp.LocalId);
                        plateProperty.SetXl(el.GetThickness());
                        plateProperty.SetTS_T(0.8333);
                        plateProperty.SetNSM(CalculateShearFactor(gwpThickness, el.GetThickness()));
                        return plateProperty;
                    }

                    // With no exact thickness match, the first material of the inner dictionary is
                    // used, so the result follows that dictionary's enumeration order.
                    MaterialIso matr = thicknessesPlate.Values.FirstOrDefault();
                    var plateProp = AnalysisModelFactory.CreatePshell();
                    plateProp.SetName(el.GetLocalId());
                    plateProp.SetPSHELL_MID_MAT(matr.LocalId);
                    plateProp.SetPropertyID(matr.LocalId);
                    plateProp.SetXl(el.GetThickness());
                    plateProp.SetTS_T(0.8333);
                    plateProp.SetNSM(CalculateShearFactor(gwpThickness, el.GetThickness()));
                    return plateProp;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns 1 when value is 0.0001 or less. Otherwise it takes r = value / 2 / thickness,
        /// keeps alpha at 1 for r ≤ 10, falls linearly to 0.9 at r = 20, holds 0.9 above that, and
        /// returns alpha cubed. Example: value 0.5 and thickness 0.02 give r = 12.5, alpha = 0.975
        /// and a result of about 0.927.
        /// </summary>
        private double CalculateShearFactor(double value, double thickness)
        {
            double alpha = 1.0;
            if (value > 0.0001)
            {
                double valueTh = value / 2 / thickness;
                if (valueTh > 20)
                {
                    alpha = 0.9;
                }
                else if (valueTh > 10)
                {
                    alpha = 1 - 0.1 * (valueTh - 10.0) / 10.0;
                }
                alpha = alpha * alpha * alpha;
            }
            return alpha;
        }

        /// <summary>
        /// Creates IDA nodes along a <see cref="ISegment3D"/>, adding start and end point and dividing according to division length
        /// </summary>
        public void GetNodesFromSegment(ISegment3D segment, IList<IPoint3D> analysisNodes, IList<IPoint3D> segNodes, double elementSize,
            bool lastNode, IEnumerable<IInitialImperfectionOfPoint> initialImperfections)
        {
            // For example, a length of 2.5 with an element size of 1 gives 3 divisions, a step of
            // 1/3, and interior nodes at 1/3 and 2/3. A zero length is clamped to one division
            // with no interior nodes.
            int numDiv = (int)Math.Ceiling(GeomOperation.GetLength(segment) / elementSize);
            if (numDiv < 1)
            {
                numDiv = 1;
            }
            double step = 1.0 / numDiv;
            double i = 0.0;
            IPoint3D splitNode = new Point3D();
            // The start point goes straight into segNodes. Only the interior points pass through
            // AddNodeWithUniqueId, which also receives analysisNodes.
            segNodes.Add(this.CreatePointWithInitialImperfections(segment.GetIntersectionCoord1(), initialImperfections));
            for (int j = 1; j < numDiv; j++)
            {
                i += step;
                // Parameters for which GetPointOnSegment returns false add no node.
                if (segment.GetPointOnSegment(i, ref splitNode))
                {
                    AddNodeWithUniqueId(splitNode, analysisNodes, segNodes, initialImperfections);
                }
            }
            // With lastNode false, the segment's end point is left out of segNodes.
            if (lastNode)
            {
                segNodes.Add(this.CreatePointWithInitialImperfections(segment.GetIntersectionCoord2(), initialImperfections));
            }
        }

        private void ResetIds()
        {
            // Element ids restart at 1000000 for the origin 1D counter and at 1 for every other
            // counter.
            originElemen1DId = 1000000;
            coord2RId = 1;
            lastElemen1DId = 1;
            lastElementListId = 1;
            lastMaterialId = 1;
            rbeId = 1;
            lastPropertyId = 1;
        }

        public static bool CreateMpc(IPoint3D depNode, IPoint3D transformedNoden, IList<ForceInNode> stiffWeightsNodes,
            IAnalysisModel analysisModel, IDictionary<int, Matrix44> nodeLcss, bool only2D = false)
        {
            //we have independent point, dependent node and stiffnesses in stiffWeightsNodes + lcs, 
            //stiffWeightsNodes.Values has to be converted to a global system and
            //T = the MPC coeficients matrix has to be formed
            //K = TTt * stiffWeightsNodes.Values
            IPoint3D dependentTransformed = transformedNoden.TransformBketa();
            bool ret = false;
            // The offset runs from depNode to the transformed point, and it drives the rotation
            // coupling below.
            Vector3D depNodeOffset = depNode.VectorTo(dependentTransformed);

            // Skew-symmetric matrix of the offset. For example, an offset of (1,0,0) gives rows
            // (0,0,0), (0,0,1) and (0,-1,0).
            GenMatrix offset3x3Trans = new GenMatrix(3, 3);
            offset3x3Trans[0][0] = 0;
            offset3x3Trans[0][1] = depNodeOffset.Z;
            offset3x3Trans[0][2] = -depNodeOffset.Y;

            offset3x3Trans[1][0] = -depNodeOffset.Z;
            offset3x3Trans[1][1] = 0;
            offset3x3Trans[1][2] = depNodeOffset.X;

            offset3x3Trans[2][0] = depNodeOffset.Y;
            offset3x3Trans[2][1] = -depNodeOffset.X;
            offset3x3Trans[2][2] = 0;

            // The 6x6 matrix has identity diagonal blocks, the offset matrix in the upper-right
            // block and zeros in the lower-left. Translations therefore pick up offset-weighted
            // rotations, while rotations pass unchanged.
            GenMatrix transMpc = new GenMatrix(6, 6);

            transMpc[0][0] = 1;
            transMpc[1][1] = 1;
            transMpc[2][2] = 1;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    transMpc[i][j + 3] = offset3x3Trans[i][j];
                }
            }

            transMpc[3][3] = 1;
            transMpc[4][4] = 1;
            transMpc[5][5] = 1;

            IDictionary<int, GenMatrix> transfomedStifnessWeights = new Dictionary<int, GenMatrix>(stiffWeightsNodes.Count);
            foreach (ForceInNode f in stiffWeightsNodes)
            {
                // Each node gets its own copy, so the node-specific LCS transform and
                // multiplication leave transMpc intact for the next node.
                var transCopy = transMpc.GetCopy();
                TransformMatrix36(transCopy, f.NodeId, nodeLcss);
                transCopy.MultiplyTransposed(f.Value);
                // Entries are keyed by NodeId, so a repeated node id keeps only its last matrix.
                transfomedStifnessWeights[f.NodeId] = transCopy;
            }

            HashSet<int> nodalDofs = new HashSet<int>();

            for (int row = 0; row < 6; row++)
            {
                var refrenceNodeId = (depNode as IModelItem).GetLocalId();
                var mpc = AnalysisModelFactory.CreateMpc();
                // Each of the six rows yields at most one MPC, built from that row's coefficients
                // across all weighted nodes.
                mpc.SetDOFDependent(1);
                if (nodalDofs.Contains(row))
                {
                    mpc.AddMPCTerm((depNode as IModelItem).GetLocalId(), row + 1, -1);
                }
                bool referenceNodeUsed = true;
                foreach (var item in transfomedStifnessWeights)
                {
                    for (int k = 0; k < 6; k++)
                    {
                        var value = item.Value[row][k];
                        // Coefficients within 1e-8 of zero add no term.
                        if (!value.SoftEquals(0.0, 1e-8))
                        {
                            if (nodalDofs.Contains(k)) // the dof is supported
                            {
                                mpc.AddMPCTerm(item.Key, k + 1, value);
                                // A term on the reference node itself marks the row so that its
                                // MPC is not added.
                                if (refrenceNodeId == item.Key)
                                {
                                    referenceNodeUsed = false;
                                }
                            }
                        }
                    }
                }
                if (referenceNodeUsed)
                {
                    // An MPC with no terms is dropped. The method returns true once at least one
                    // row's MPC is added.
                    if (mpc.GetPairIdX().Any())
                    {
                        analysisModel.GetMpcs().AddToList(mpc);
                        ret = true;
                    }
                }
            }
            return ret;
        }
	}
}
