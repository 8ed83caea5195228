/*
 * Derives bolt bearing inputs and resistances, plus related bolt shear and strength values, for
 * the plates of a connection check. GetBoltMemberForces fills the shared resultData selection,
 * reads FEM results and returns a force-vector list per fastener id. CalculateBearingAlfab turns
 * those vectors into one [alpha, second value, k1] triple per connected part. To do so it locates
 * bolts in global coordinates, builds a frame aligned with each plate's shear force, and searches
 * plate edges and neighbouring bolts in that frame. BearingResistance and BearingResistances read
 * those triples back by fastener id and by the part's position in ConnectedParts, so both sides
 * must walk ConnectedParts in the same order.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using CI.Offsets;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using CI.ServicesCommon;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Translators.FEM.Connections;
using CI.StructuralElements.Helper;
using CI.TsdsStructuralAnalysis;
using ConItemForAnalysersPlugin;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionBasicTypes;
using ResultsConnection;
using ResultsReader;
using StructureCondition;
using Tools;
using SyneLin.ConnectionCalculator;
using SyneLin.WsLibCssService;
using System;
using CI.Math;
using CI.Geometry3D.IAMath;
using CI.Geometry2D;
using System.Linq;
using System.Windows.Documents;
using System.Collections.Generic;
using Tools.Timings;
using CI.DataModel;
using SyneLin.ResultsConnection;
using PrideZa.ConnectionChecks;

namespace ConModeler.ConnectionPlugIn
{
	public partial class CheckDispatcher
    {
		/// <summary>
		/// Returns the gap from the outermost bolt to the plate's bounding box, plus an offset,
		/// along X when dim is 0 or Y when dim is 1; any other dim returns 0. Bolt points are taken
		/// into the plate LCS first. The sign of force picks which side is measured.
		/// </summary>
		private double DistanceToEdge(IPlate plate, IList<IPoint3D> boltGcss, int dim, double force,Offset offsets)
		{
			IPoint3D upperoffset = plate.GetBoundingBox().MaximumValue;
			IPoint3D bottomoffset = plate.GetBoundingBox().MinimumValue;
			double bottom = bottomoffset.X; //Left
			double top = upperoffset.X; //Right
			double buttom = bottomoffset.Y; //Bottom
			double upper = upperoffset.Y; //Top
			double bolttop = 1;
			double boltbottom = -1;
			double boltupper = 1;
			double boltbuttom = -1;
			// Tracks the bolt extents in the plate LCS: bolttop and boltupper collect minima,
			// boltbottom and boltbuttom collect maxima.
			foreach (IPoint3D point in boltGcss)
			{
				IPoint3D poinLcs = plate.LCS.TransformToLCS(point);
				bolttop = Math.Min(bolttop, poinLcs.X);
				boltbottom = Math.Max(boltbottom, poinLcs.X);
				boltupper = Math.Min(boltupper, poinLcs.Y);
				boltbuttom = Math.Max(boltbuttom, poinLcs.Y);
			}
			double distance = 0;

			//if force>0 I calculate right/top ditance, so I change the bolttop/upper and left/buttom
			double leftoffset = offsets.Bottom;
			double rightoffset = offsets.Right;
			double bolt1=boltbottom, bolt2=boltupper;
			double edge1 = top, edge2 = buttom;
			// For force <= 0, dim 0 pairs the box maximum X with the largest bolt X and
			// offsets.Right, and dim 1 pairs the box minimum Y with the smallest bolt Y and
			// offsets.Bottom. A positive force swaps in the opposite extremes, with offsets.Left
			// for dim 0 and offsets.Top for dim 1.
			if (force>0)
			{
				edge1 = bottom;
				edge2 = upper;
				bolt1 = bolttop;
				bolt2 = boltbuttom;
				leftoffset = offsets.Top;
				rightoffset = offsets.Left;
			}

			switch (dim)
			{
				case 0:
					distance = Math.Abs(edge1 - bolt1);
					distance = distance + rightoffset;
					break;
				case 1:
					distance = Math.Abs(edge2 - bolt2);
					distance = distance + leftoffset;
					break;
			}

            return Math.Abs(distance);
		}

		/// <summary>
		/// Returns the smallest BoltBearingResistance over the grid's non-null plates and fills
		/// criticalBearingData with the inputs of that plate. alfaBs is keyed by fastener id. Its
		/// list holds one triple per ConnectedParts entry, so j counts null plates too to stay
		/// aligned with it.
		/// </summary>
		private double BearingResistance(ICalculator connectionCalculator, int partUniqueId, IDictionary<int, IList<double[]>> alfaBs, IFastenerGrid grid, IConnector bolt, ref BearingData criticalBearingData)
		{
			criticalBearingData = new BearingData();
		    double fBrd = 0;
			double alfab = 1;
			double alfab1 = 1;
			double k1 = 2.5;
			IList<double[]> partAlfaB = null;
			alfaBs.TryGetValue(partUniqueId, out partAlfaB);
			int j = 0;
            foreach (var item in grid.ConnectedParts)
            {
                var plate = item.Plate;
                if (plate != null)
                {
                    #region GetDatafrom Dict
                    // Falls back to alpha 1, second value 1 and k1 2.5 when the fastener has no
                    // list or the list is shorter than the part index.
                    if (partAlfaB != null && j < partAlfaB.Count)
                    {
                        double[] values = partAlfaB[j];
                        alfab = values[0];
                        alfab1 = values[1];
                        k1 = values[2];
                    }
                    else
                    {
                        alfab = 1;
                        alfab1 = 1;
                        k1 = 2.5;
                    }
                    #endregion
                    // Only the first connected part is treated as having a slotted hole, and only
                    // when SizeFactor exceeds 1.
                    bool slottedHole = j == 0 && bolt.Properties.SizeFactor > 1;
                    double fu = AnalysisModelCreatorOperations.GetMaterialFu(plate.Material, plate.Thickness);
                    double fbrd = connectionCalculator.BoltBearingResistance(bolt.Properties.Diameter, fu, plate.Thickness, alfab, alfab1, k1, slottedHole);
                    // fBrd starts at 0, so the first plate always sets it. After that a plate wins
                    // only if it gives a smaller value, or if the value held so far is 0.001 or
                    // less.
                    if (fBrd > fbrd || fBrd <= 0.001)
                    {
                        fBrd = fbrd;
                        criticalBearingData.Alpha_b = alfab;
                        criticalBearingData.Alpha_b1 = alfab1;
                        criticalBearingData.D_fbrd = bolt.Properties.Diameter;
                        criticalBearingData.Fbrd = fbrd;
                        criticalBearingData.Fu = fu;
                        criticalBearingData.Th_fbrd = plate.Thickness;
                        criticalBearingData.K1 = k1;
                        criticalBearingData.SlottedHole = slottedHole;
                    }
                }
                j++;
			}

			return fBrd;
		}
		/// <summary>
		/// Builds one BearingData per non-null plate, in ConnectedParts order. Null plates add no
		/// entry, so the result's indexes can drift from ConnectedParts positions while j still
		/// follows them. Plates whose UniqueId is in plateNotConnected get default inputs instead
		/// of the stored triple.
		/// </summary>
		private IList<BearingData> BearingResistances(ICalculator connectionCalculator, int partUniqueId, IDictionary<int, IList<double[]>> alfaBs, IFastenerGrid grid, IConnector bolt, IList<int> plateNotConnected)
		{
			IList<BearingData> bearingResistances = new List<BearingData>();
			double alfab = 1;
			double alfab1 = 1;
			double k1 = 2.5;
			IList<double[]> partAlfaB = null;
			alfaBs.TryGetValue(partUniqueId, out partAlfaB);
			int j = 0;
            foreach (var item in grid.ConnectedParts)
            {
                var plate = item.Plate;
                if (plate != null)
                {
                    #region GetDatafrom Dict
                    if (partAlfaB != null && j < partAlfaB.Count)
                    {
                        double[] values = partAlfaB[j];
                        alfab = values[0];
                        alfab1 = values[1];
                        k1 = values[2];
                    }
                    else
                    {
                        alfab = 1;
                        alfab1 = 1;
                        k1 = 2.5;
                    }
                    #endregion

                    BearingData bearingData = new BearingData();
                    bearingData.D_fbrd = bolt.Properties.Diameter;
                    bearingData.Th_fbrd = plate.Thickness;
                    bearingData.Alpha_b = alfab;
                    bearingData.Alpha_b1 = alfab1;
                    double fu = AnalysisModelCreatorOperations.GetMaterialFu(plate.Material, plate.Thickness);
                    bearingData.Fu = fu;
                    bearingData.K1 = k1;
                    bearingData.SlottedHole = j == 0 && bolt.Properties.SizeFactor > 1;
                    // Kt stays 1 except for thin plates. For example, a thickness of 0.001 gives
                    // tnom 1 and Kt (0.8·1 + 1.5) / 2.5 = 0.92.
                    bearingData.Kt = 1;
                    if (plate.Thickness <= 0.00125)
                    {
                        // for plates with thickness up to 1.25mm
                        double tnom = plate.Thickness * 1000;
                        bearingData.Kt = (0.80 * tnom + 1.5) / 2.5;
                    }
                    if (!plateNotConnected.Contains(plate.UniqueId))
                    {
                        bearingData.Fbrd = connectionCalculator.BoltBearingResistance(bolt.Properties.Diameter, fu, plate.Thickness, alfab, alfab1, k1, bearingData.SlottedHole);
                        // Below 0.003 thickness the first result is replaced by
                        // BoltBearingResistance3mm. K1 is reset to 2.5 for that call, and Kt is
                        // passed in.
                        if (plate.Thickness < 0.003)
                        {
                            bearingData.K1 = 2.5;
                            bearingData.Fbrd = connectionCalculator.BoltBearingResistance3mm(bolt.Properties.Diameter, fu, plate.Thickness, bearingData.K1, alfab, bearingData.Kt);
                        }
                        bearingResistances.Add(bearingData);
                    }
                    else
                    {
                        // Unconnected plates get a resistance computed with thickness 1, alpha
                        // values 1 and k1 2.5. Alpha_b and K1 are reset to match, while Alpha_b1
                        // keeps the stored value.
                        bearingData.Fbrd = connectionCalculator.BoltBearingResistance(bolt.Properties.Diameter, fu, 1, 1, 1, 2.5, bearingData.SlottedHole);
                        bearingData.Alpha_b = 1;
                        bearingData.K1 = 2.5;
                        bearingResistances.Add(bearingData);
                    }
				}
				j++;
			}
			return bearingResistances;

		}

		/// <summary>
		/// Returns the bolt's fy when it lies between 1000 and fu. Otherwise it returns fu times a
		/// factor chosen by grade name. For example, grade "8.8" with fu 800e6 gives 0.8 · 800e6 =
		/// 640e6. Grade names that are not listed keep the factor 1.0 and return fu.
		/// </summary>
		private double BoltFy(IConnector bolt)
		{
			if (bolt.Properties.fy > 1000 && bolt.Properties.fy < bolt.Properties.fu)
				return bolt.Properties.fy;
			string[] split = bolt.Properties.GradeName.Split(' ');
			string gradeName = bolt.Properties.GradeName;
			// Only the first word of the grade name is matched, except for the rebar grades.
			if (split.Count() > 1 && !new[] { "B400 S", "B500 S", "B400 SD", "B500 SD" }.Contains(gradeName))
				gradeName = split[0];
			double numFy = 1.0;
			switch (gradeName)
			{
				case "A307":
				case "A307M":
				case "4.6":
					numFy = 0.6;
					break;
				case "4.8":
					numFy = 0.8;
					break;
				case "5.6":
					numFy = 0.6;
					break;
				case "5.8":
					numFy = 0.8;
					break;
				case "6.8":
					numFy = 0.8;
					break;
				case "A325":
				case "A325M":
				case "8.8":
					numFy = 0.8;
					break;
				case "10.9":
				case "A490":
				case "A490M":
					numFy = 0.9;
					break;

				case "B400 S":
				case "B500 S":
					numFy = 0.9;
					break;

				case "B400 SD":
				    numFy = 0.83;
					break;
				case "B500 SD":
					numFy = 0.86;
					break;


			}
			return bolt.Properties.fu * numFy;
		}

		/// <summary>
		/// Sets BoltShearForce to the largest resultant of the Y and Z components (indexes 1 and 2)
		/// over all vectors. For example, [_, 3, 4] gives 5. An empty list leaves BoltShearForce
		/// unchanged.
		/// </summary>
		private void SetMaxShearPlanes(BoltCheckResData boltCheckResData, IList<float[]> vecs)
		{
			if (vecs.Count > 0)
			{
				float[] values = vecs[0];
				double forceY = values[1];
				double forceZ = values[2];
				double shearForceA = Math.Sqrt(forceY * forceY + forceZ * forceZ);
				boltCheckResData.BoltShearForce = shearForceA;
			}

			for (int i = 0; i < vecs.Count; i++)
			{
				float[] values = vecs[i];
				double forceY = values[1];
				double forceZ = values[2];
				double shearForceA = Math.Sqrt(forceY * forceY + forceZ * forceZ);
				if (boltCheckResData.BoltShearForce < shearForceA)
				{
					boltCheckResData.BoltShearForce = shearForceA;
				}
			}
		}

		/// <summary>
		/// Writes the Y/Z shear resultant of each vector into BoltShearForces at the same index, so
		/// that array must have at least vecs.Count slots.
		/// </summary>
		private void SetDataShearPlanes(BoltCheckResData boltCheckResData, IList<float[]> vecs)
		{
			for (int i = 0; i < vecs.Count; i++)
			{
				float[] values = vecs[i];
				double forceY = values[1];
				double forceZ = values[2];
				double shearForceA = Math.Sqrt(forceY * forceY + forceZ * forceZ);
				boltCheckResData.BoltShearForces[i] = shearForceA;
			}
		}
		/// <summary>
		/// Same per-plane resultant as the overload above, written into the timber result data.
		/// </summary>
		private void SetDataShearPlanes(BoltCheckResDataTimber boltCheckResData, IList<float[]> vecs)
		{
			for (int i = 0; i < vecs.Count; i++)
			{
				float[] values = vecs[i];
				double forceY = values[1];
				double forceZ = values[2];
				double shearForceA = Math.Sqrt(forceY * forceY + forceZ * forceZ);
				boltCheckResData.BoltShearForces[i] = shearForceA;
			}
		}
		/// <summary>
		/// Returns, for each fastener that has member forces, one triple per connected part:
		/// [alpha, second value, k1]. A part gets the default {1, 1, 2.5} when its plate is null,
		/// its shear resultant is 10 or less, or no bolt or edge lies ahead in the shear frame.
		/// When the check is off, the dictionary stays empty, so later readers fall back to the
		/// defaults.
		/// </summary>
		private IDictionary<int, IList<double[]>> CalculateBearingAlfab(bool applyBearingCheck, IDictionary<int, IFastenerGrid> connectorGrids, IDictionary<int, IList<float[]>> boltMemberForces, IAnalysisModel analysisModel)
        {
			IDictionary<int, IList<double[]>> bearingAlfaBAll = new Dictionary<int, IList<double[]>>();
            // The timber design code always computes these values, whatever applyBearingCheck
            // says.
            if (DesignCode == CodeType.Timber_EC5)
            {
                applyBearingCheck = true;
            }
			if (applyBearingCheck)
			{
				// Global positions of every fastener in every grid, keyed by fastener id; the edge
				// and neighbour searches below read from it.
				Dictionary<int, IPoint3D> boltlocations = BoltLocations(connectorGrids);
				foreach (var node in connectorGrids)
				{
					if (node.Value != null)
					{
						IFastenerGrid grid = node.Value as IFastenerGrid;
						IPlate firstPlate = grid.ConnectedParts[0].Plate;
						foreach (var bolt in node.Value.Fasteners)
						{
							IFastenerGrid indGrid = node.Value as IFastenerGrid;
							int partBoltUniqueId = bolt.UniqueId;
							IPoint3D boltLocationGCS = boltlocations[partBoltUniqueId];
							double borehole = indGrid.FastenerProperties.BoreHole;
							IList<float[]> memberResults = null;


							if (boltMemberForces.TryGetValue(partBoltUniqueId, out memberResults))
							{

								IList<double[]> values = new List<double[]>(grid.ConnectedParts.Count);
								// Dictionary.Add throws if a fastener id is met a second time
								// across grids.
								bearingAlfaBAll.Add(partBoltUniqueId, values);
								for (int plIndx = 0; plIndx < grid.ConnectedParts.Count; plIndx++)
                                {
                                    var plate = grid.ConnectedParts[plIndx].Plate;
									if (plate == null)
									{
										values.Add(new double[] { 1, 1, 2.5 });
										continue;
									}
									// plateMemResults holds this part's force vector, while
									// PlateMemResults on the next line holds the locations of
									// bolts attached to this plate; the two differ only by case.
									var plateMemResults = ShearForcesPlate(memberResults, plIndx);

									var PlateMemResults = PlateBoltlocations(plate, connectorGrids, boltlocations);

                                    double fY = plateMemResults[1];
                                    double fZ = plateMemResults[2];
                                    // Here fu is the plate's shear resultant, not a strength. At
                                    // 10 or less, a default entry is added for this plate.
                                    var fu = Math.Sqrt(fY * fY + fZ * fZ);
                                    var plMat = AnalysisModelCreatorOperations.GetMaterialFu(firstPlate.Material, firstPlate.Thickness);
                                    // Caps alpha at the ratio of fastener fu to the first plate's
                                    // fu, never above 1. For example, fastener fu 800 and plate fu
                                    // 360 give min(2.22, 1) = 1.
                                    double factorBearingvbi = Math.Min(indGrid.FastenerProperties.fu / plMat, 1);

                                    if (fu>10)
                                    {
										double ex = 0;
										// The frame's X axis follows this part's shear force and
										// its origin is the bolt, so the searches below measure
										// "ahead" along the force.
										var boltShearSystemOriolo = BoltShearSystem(partBoltUniqueId, analysisModel, plateMemResults, boltLocationGCS);
										double k1 = 2.5;

										double e1;
										// Distance to the nearest edge sideways in Y sets k1. For
										// example, e1 0.02 with borehole 0.018 gives 2.8·1.111 −
										// 1.7 ≈ 1.41; e1 0.03 gives 2.97, which is capped at 2.5.
										if (GetEdgeInBearingDirectionY(plate, partBoltUniqueId, boltShearSystemOriolo, PlateMemResults, out e1))
										{
											k1 = 2.8 * (e1 / borehole) - 1.7;
											k1= Math.Min(k1, 2.5);
										}
										double p1;

										// A neighbouring bolt sideways lowers k1 further. For
										// example, p1 0.05 with borehole 0.018 gives 1.4·2.778 −
										// 1.7 ≈ 2.19, and the smaller of the two k1 values is
										// kept.
										if (GetBoltInBearingDirectionY(indGrid,partBoltUniqueId, boltShearSystemOriolo, PlateMemResults, out p1))
										{
											double k12 = 1.4*(p1/borehole)-1.7;
											k1 = Math.Min(k1, k12);
										}

										// A bolt ahead along the force takes precedence over the
										// edge ahead. For example, ex 0.05 with borehole 0.018
										// gives alpha 0.05/0.054 − 0.25 ≈ 0.676 and second value
										// 0.05 − 0.018 = 0.032.
										if (GetBoltInBearingDirection(indGrid,partBoltUniqueId, boltShearSystemOriolo, PlateMemResults, out ex))
										{
											double bearingAlfaB_ex = ex / (3 * borehole) - 0.25;
											bearingAlfaB_ex = Math.Min(bearingAlfaB_ex, 1.0d);
											bearingAlfaB_ex = Math.Min(bearingAlfaB_ex, factorBearingvbi);
											double bearingAlfaB_ex1 = ex - borehole;
											double[] newParameters = new double[] { bearingAlfaB_ex, bearingAlfaB_ex1, k1 };
											values.Add(newParameters);
										}
										else
										{
											// If neither a bolt nor an edge is found ahead, a
											// default entry is added for this plate.
											double ey = 0.0d;
											// With no bolt ahead, the edge ahead sets alpha
											// without the 0.25 deduction. For example, ey 0.03
											// with borehole 0.018 gives 0.03/0.054 ≈ 0.556 and
											// second value 0.03 − 0.009 = 0.021.
											if (GetEdgeInBearingDirectionX(plate, partBoltUniqueId, boltShearSystemOriolo, PlateMemResults, out ey))
											{
												double bearingAlfaB_ey;
												bearingAlfaB_ey = ey / (3 * borehole);
												bearingAlfaB_ey = Math.Min(bearingAlfaB_ey, 1.0d);
												bearingAlfaB_ey = Math.Min(bearingAlfaB_ey, factorBearingvbi);
												double bearingAlfaB_ey1 = ey - borehole * 0.5;
												double[] newParameters = new double[] { bearingAlfaB_ey, bearingAlfaB_ey1, k1};
												values.Add(newParameters);
											}
											else
											{
												values.Add(new double[] { 1, 1, 2.5 });
											}
										}
									}
									else
									{
										values.Add(new double[] { 1, 1, 2.5 });
									}


								}
							}
						}
					}
				}
			}
			return bearingAlfaBAll;
		}
		/// <summary>
		/// Returns the shear forces transferred by the connected plate with the given index.
		/// </summary>
		/// <param name="vecs"></param>
		/// <param name="pl"></param>
		/// <returns></returns>
		private float[] ShearForcesPlate(IList<float[]> vecs, int pl)
		{
				// Part 0 gets its member vector unchanged. An index past the end gets the last
				// vector with Y and Z negated. Any other index gets the difference of adjacent
				// vectors. For example, vecs [_, 10, 0] and [_, 4, 0] give part 1 Y = −10 + 4 =
				// −6, and part 2 Y = −4. An empty vecs throws.
				if (pl == 0)
				return vecs[pl];
			if (vecs.Count <= pl)
            {
				var fMem = vecs[vecs.Count - 1];
				return new float[] { 0, -1 * fMem[1], -1 * fMem[2] };
            }
			var fMem1 = vecs[pl - 1];
			var fMem2 = vecs[pl];
			float fy = -fMem1[1] + fMem2[1];
			float fz = -fMem1[2] + fMem2[2];
			return new float[] { 0, fy, fz };
		}
		/// <summary>
		/// //returns bolts with attachetd part from list of all bolts - in grid, not all bolts have to be connected to that grid
		/// </summary>
		/// <param name="actualPlate"></param>
		/// <param name="connectorGrids"></param>
		/// <param name="boltlocations"></param>
		/// <returns></returns>
		private Dictionary<int, IPoint3D> PlateBoltlocations(IPlate actualPlate, IDictionary<int, IFastenerGrid> connectorGrids, Dictionary<int, IPoint3D> boltlocations)
		{
			// Collects every fastener, from any grid, whose grid lists this plate among its
			// connected parts, using its global position from boltlocations. The first entry is
			// kept when a fastener repeats, and fasteners missing from boltlocations are left out.
			Dictionary<int, IPoint3D> PlateBoltlocations = new Dictionary<int, IPoint3D>();
			foreach (var node in connectorGrids)
			{
				// loop on connectorslist for this grid
				if (node.Value != null)
				{
					foreach (var bolt in node.Value.Fasteners)
					{
						IFastenerGrid grid = node.Value as IFastenerGrid;
						int partBoltUniqueId = bolt.UniqueId;
						foreach (var connectedpart in grid.ConnectedParts)
						{
							if (connectedpart.Plate != null && connectedpart.Plate.UniqueId == actualPlate.UniqueId)
							{
								IPoint3D boltLocationGCS = null;
								if (boltlocations.TryGetValue(partBoltUniqueId, out boltLocationGCS))
								{

									if (!PlateBoltlocations.ContainsKey(partBoltUniqueId))
									{
										PlateBoltlocations.Add(partBoltUniqueId, boltLocationGCS);
									}
								}
							}
						}
					}
				}
			}
			return PlateBoltlocations;
		}
		// compute boltlocations form Gridlocation and translate it to the GCS
		internal static Dictionary<int, IPoint3D> BoltLocations(IDictionary<int, IFastenerGrid> connectorGrids)
		{
			// Fastener ids must be unique across all grids because Add throws on a repeat.
			Dictionary<int, IPoint3D> boltlocations = new Dictionary<int, IPoint3D>();
			foreach (var node in connectorGrids)
			{
				if (node.Value != null)
				{
					IFastenerGrid grid = node.Value as IFastenerGrid;
					foreach (var bolt in node.Value.Fasteners)
					{
						int partBoltUniqueId = bolt.UniqueId;
						// PositionInGrid is a 2D point in the grid's LCS, placed at Z = 0 before
						// it is moved to global coordinates.
						System.Windows.Point position = bolt.PositionInGrid;
                        CI.Geometry3D.Point3D pointLCS = new CI.Geometry3D.Point3D(position.X, position.Y, 0);
						IPoint3D boltLocationGCS = grid.LCS.TransformToGCS(pointLCS);
						boltlocations.Add(partBoltUniqueId, boltLocationGCS);
					}
				}
			}
			return boltlocations;
		}
		/// <summary>
		/// Element system from Load determination, must be always projcted to the LCS
		/// </summary>
		/// <param name="partUniqueId"></param>
		/// <param name="analysisModel"></param>
		/// <returns></returns>
		public static Matrix44 BoltCBushSystem(int partUniqueId, IAnalysisModel analysisModel, IPoint3D origin)
		{
			// Uses only the first FEM element mapped to the part. The method returns null when
			// that part, or either node of the element, is not mapped.
			IList<IFemElement1D> element1Ds;
			if (analysisModel.MapStructuralElem1D.TryGetValue(partUniqueId, out element1Ds))
			{

				IFemElement1D element1D = element1Ds[0];
				IPoint3D beginPoint;
				IPoint3D endPoint;
				if (analysisModel.MapedNodes.TryGetValue(element1D.IdBeginNode, out beginPoint))
				{
					if (analysisModel.MapedNodes.TryGetValue(element1D.IdEndNode, out endPoint))
					{
						// Builds the frame from the element's begin-to-end axis and its stored
						// local direction vector.
						Vector3D DirectionZVectorEl = GeomOperation.Subtract(endPoint, beginPoint).Normalize;
						Vector3D localAxis = new Vector3D(element1D.DirectionX, element1D.DirectionY, element1D.DirectionZ);
						return new Matrix44(DirectionZVectorEl, localAxis);
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Returns a frame at origin whose X axis is the part's Y/Z shear force turned from the
		/// element frame into global coordinates. Its other vector is the product of the element
		/// axis and that shear direction. The method returns null when the element or its nodes are
		/// not mapped.
		/// </summary>
		private Matrix44 BoltShearSystem(int partUniqueId, IAnalysisModel analysisModel,float[] vec, IPoint3D origin)
		{
			{
				IList<IFemElement1D> element1Ds;
				if (analysisModel.MapStructuralElem1D.TryGetValue(partUniqueId, out element1Ds))
				{
					IFemElement1D element1D = element1Ds[0];

					IPoint3D beginPoint;
					IPoint3D endPoint;

					// Only indexes 1 and 2 of vec are used; the axial component is dropped.
					Vector3D shearforceVector = new Vector3D(0, vec[1], vec[2]);
					if (analysisModel.MapedNodes.TryGetValue(element1D.IdBeginNode, out beginPoint))
					{
						if (analysisModel.MapedNodes.TryGetValue(element1D.IdEndNode, out endPoint))
						{
							Vector3D DirectionZVectorEl = GeomOperation.Subtract(endPoint, beginPoint).Normalize;
							Vector3D localAxis = new Vector3D(element1D.DirectionX, element1D.DirectionY, element1D.DirectionZ);

							Matrix44 elementBearingLCS1 = new Matrix44(DirectionZVectorEl, localAxis);
							Vector3D elementZVectorLcs = new Vector3D(0, shearforceVector.DirectionY, shearforceVector.DirectionZ);
							Vector3D asdasd = elementBearingLCS1.TransformToGCS(elementZVectorLcs.Normalize);

							Vector3D element3Z = DirectionZVectorEl*(asdasd);

							Matrix44 shearSystemBCS = new Matrix44(origin, asdasd, element3Z);

							return shearSystemBCS;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Casts a ray from the bolt along +X of boltLCS, 3 units long, against the plate outline.
		/// Arcs are split into 10 pieces, and each segment is flattened to Z = 0 in that frame.
		/// Among hits with X &gt; 0 the nearest is kept; for example, hits at 0.04 and 0.25 give e1
		/// = 0.04. The method returns true only when e1 exceeds 0.01.
		/// </summary>
		private bool GetEdgeInBearingDirectionX(IPlate plate, int partUniqueId, Matrix44 boltLCS, Dictionary<int, IPoint3D> boltlocations, out double e1)
		{
			e1 = 0;
			IPoint3D boltCenterGcs = boltlocations[partUniqueId];
			IPoint3D startpoint = new Point3D(0, 0, 0);
			IPoint3D endpoint = new Point3D(3, 0, 0);
			ILineSegment3D lineSegmentE1 = new LineSegment3D(startpoint, endpoint);
			IList<ISegment3D> plateLineSegment3Ds = GeomOperation.GetDividedArcSegments(plate.Geometry.Outline, 10).Segments.ToList();

			foreach (ISegment3D item in plateLineSegment3Ds)
			{
				IPoint3D pstart = new Point3D(item.StartPoint);
				IPoint3D pend = new Point3D(item.EndPoint);

				pstart = boltLCS.TransformToLCS(pstart);
				pend = boltLCS.TransformToLCS(pend);
				pstart.Z = 0;
				pend.Z = 0;
				ILineSegment3D lnsg = new LineSegment3D(pstart, pend);

				IPoint3D intersectionPoint = null;
				if (GeomOperation.IntersectSegment(lineSegmentE1, lnsg, ref intersectionPoint))
				{
					if (intersectionPoint.X > 0)
					{

						// e1 still near 0 means no hit has been kept yet, so the first hit is
						// taken as is.
						if (e1 < 0.000001)
						{
							e1 = intersectionPoint.X;
						}
						else
						{
							e1 = Math.Min(e1, intersectionPoint.X);
						}
					}
				}
			}
			return e1 > 0.01 ? true : false;
		}
		/// <summary>
		/// Same outline search, but along a segment from Y = −2 to Y = 2, so the nearest edge on
		/// either side counts. The distance is |Y| of the hit, and the method returns true only
		/// when it exceeds 0.01.
		/// </summary>
		private bool GetEdgeInBearingDirectionY(IPlate plate, int partUniqueId, Matrix44 boltLCS, Dictionary<int, IPoint3D> boltlocations, out double e1)
		{
			e1 = 0;
			IPoint3D boltCenterGcs = boltlocations[partUniqueId];
			IPoint3D startpoint = new Point3D(0, -2, 0);
			IPoint3D endpoint = new Point3D(0, 2, 0);
			ILineSegment3D lineSegmentE1 = new LineSegment3D(startpoint, endpoint);
			IList<ISegment3D> plateLineSegment3Ds = GeomOperation.GetDividedArcSegments(plate.Geometry.Outline, 10).Segments.ToList();

			foreach (ISegment3D item in plateLineSegment3Ds)
			{
				IPoint3D pstart = new Point3D(item.StartPoint);
				IPoint3D pend = new Point3D(item.EndPoint);

				pstart = boltLCS.TransformToLCS(pstart);
				pend = boltLCS.TransformToLCS(pend);
				pstart.Z = 0;
				pend.Z = 0;
				ILineSegment3D lnsg = new LineSegment3D(pstart, pend);
				IPoint3D intersectionPoint = null;
				if (GeomOperation.IntersectSegment(lineSegmentE1, lnsg, ref intersectionPoint))
				{
					double distance2Edge = Math.Abs(intersectionPoint.Y);
					if (distance2Edge > 0)
					{

						if (e1 < 0.000001)
						{
							e1 = distance2Edge;
						}
						else
						{
							e1 = Math.Min(e1, distance2Edge);
						}
					}
				}
			}
			return e1 > 0.01 ? true : false;
		}
		/// <summary>
		/// Looks for the nearest neighbouring bolt sideways. A neighbour qualifies when it lies in
		/// the frame's Z = 0 plane, has a Y clearly off 0, has X within ±0.49 of its own diameter,
		/// and belongs to the same grid. The distance is radial, the nearest neighbour is kept, and
		/// the method returns true only above 0.01.
		/// </summary>
		private bool GetBoltInBearingDirectionY(IFastenerGrid grid, int partUniqueId, Matrix44 boltLCS, Dictionary<int, IPoint3D> boltlocations, out double p1)
		{
			p1 = 0;
			IPoint3D boltCenterGcs = boltlocations[partUniqueId];
			IDictionary<int, IConnector> connectors = grid.Fasteners.ToDictionary(g => g.UniqueId); // for fast search
			//iterate all bolts and find the nearest within the region of influence
			foreach (KeyValuePair<int, IPoint3D> item in boltlocations)
			{
				if (item.Key != partUniqueId)
				{
					IPoint3D neighborBoltLocation = boltLCS.TransformToLCS(item.Value);
					if (GALVENO.Extension.IsEqual(neighborBoltLocation.Z, 0, 0.001) && !GALVENO.Extension.IsEqual(neighborBoltLocation.Y, 0, 0.001))
					{
						IConnector bolt = null;
						if (connectors.TryGetValue(item.Key, out bolt))
						{
							double influenceRegionDistancce = bolt.Properties.Diameter * 0.49;
							if ((-influenceRegionDistancce < neighborBoltLocation.X && neighborBoltLocation.X < influenceRegionDistancce))
							{
								double dist = Math.Sqrt(Math.Pow(neighborBoltLocation.Y, 2) + Math.Pow(neighborBoltLocation.X, 2));
								if (p1 < 0.000001)
								{
									p1 = dist;
								}
								else
								{
									p1 = Math.Min(p1, dist);
								}
							}
						}
					}
				}
			}
			return p1 > 0.01 ? true : false;
		}

		/// <summary>
		/// Like the sideways search, but only bolts ahead count: X must exceed 0.001 and Y must lie
		/// within ±0.49 of the neighbour's diameter. Bolts from other grids are skipped by the
		/// connectors lookup.
		/// </summary>
		private bool GetBoltInBearingDirection(IFastenerGrid grid, int partUniqueId, Matrix44 boltLCS, Dictionary<int, IPoint3D> boltlocations, out double p1)
		{
			p1 = 0;
			IPoint3D boltCenterGcs = boltlocations[partUniqueId];
			IDictionary<int, IConnector> connectors = grid.Fasteners.ToDictionary(g => g.UniqueId); // for fast search
			//iterate all bolts and find the nearest within the region of influence
			foreach (KeyValuePair<int, IPoint3D> item in boltlocations)
			{
				if (item.Key != partUniqueId)
				{
					IPoint3D neighborBoltLocation = boltLCS.TransformToLCS(item.Value);
					if (GALVENO.Extension.IsEqual(neighborBoltLocation.Z, 0, 0.001) && neighborBoltLocation.X > 0.001)
					{
						IConnector bolt = null;
						if (connectors.TryGetValue(item.Key, out bolt))
						{
							//is in direction of the element
							double influenceRegionDistancce = bolt.Properties.Diameter * 0.49;
							if ((-influenceRegionDistancce < neighborBoltLocation.Y && neighborBoltLocation.Y < influenceRegionDistancce))
							{
								double dist = Math.Sqrt(Math.Pow(neighborBoltLocation.Y, 2) + Math.Pow(neighborBoltLocation.X, 2));
								if (p1 < 0.000001)
								{
									p1 = dist;
								}
								else
								{
									p1 = Math.Min(p1, dist);
								}
							}
						}
					}
				}
			}
			return p1 > 0.01 ? true : false;
		}
		// returns forces from LCS (of the grid) into the LCS for the common CS
		private float[] GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId)
		{
			// A six-component vector that the reader fills in place, using the current shared
			// result settings.
			float[] forceBaseMember = new float[6];
			IGeneralResultsReader generalResulltReader = conItemFEM.ResultManagerFEM.GetReader(TypeResults.ConFemElement1DStress);
			generalResulltReader.ResultSettings = resultData.ResultsSettings;

			generalResulltReader.GetBaseShearForces(analysisModel, shearPlateId, ref forceBaseMember);
			return forceBaseMember;
		}

		private IDictionary<int, IList<float[]>> GetBoltMemberForces(IAnalysisModel analysisModel)
		{
			IDictionary<int, IList<float[]>> boltMemberForces = new Dictionary<int, IList<float[]>>();

			// Rewrites the shared resultData selection to hold every member created from the
			// analysis model, so selection and result type must be set before the provider reads.
			resultData.ResultsSettings.SelectionItemList.ClearUI(true);

			IDictionary<int, IMember1D> memberCreated = AnalysisModelCreatorOperations.CreateMembersFromAm(analysisModel);
			foreach (var item in memberCreated)
			{
				resultData.ResultsSettings.SelectionItemList.AddItemToSelectionUI(item.Value);
			}
			resultData.ResultsSettings.TypeResults = TypeResults.ConFemElement1DStress;
			var resultsProvider = conItemFEM.ResultManagerFEM.GetResultProvider(null, TypeResults.ConFemElement1DStress);

			resultData.ClearValues();
			if (resultsProvider != null)
			{
				resultsProvider.ResultsSettings = resultData.ResultsSettings;
				resultsProvider.ClearTemporaryResultsInProvider();
				resultsProvider.ReadResultsConnection(resultData.ResultsSettings, analysisModel, conItemFEM.ResultManagerFEM);
			// Extremes are prepared only after the read, because they depend on the values just
			// loaded.
			resultData.PrepareExtremes();

				IDictionary<int, IList<float[]>> dictOfBolts = new Dictionary<int, IList<float[]>>();
				// BeamEndForces fills dictOfBolts, which is copied into the returned dictionary.
				// When no provider exists, the method returns an empty dictionary.
				ResultsBeamDataCreator.BeamEndForces(analysisModel, memberCreated, resultData, resultsProvider, dictOfBolts);

				foreach (var item in dictOfBolts)
				{
					IList<float[]> vecList = item.Value;
					boltMemberForces.Add(item.Key, vecList);
				}
			}
			return boltMemberForces;

		}
		/// <summary>
		/// Returns the points of the first group that contains the id, or null when no group does.
		/// </summary>
		private IList<IPoint3D> AnchorGroup(int partUniqueId, IList<IDictionary<int, IPoint3D>> anchorGroups)
        {
			foreach (var group in anchorGroups)
            {
				if (group.ContainsKey(partUniqueId))
					return group.Values.ToList();
            }
			return null;
        }
	}
}
