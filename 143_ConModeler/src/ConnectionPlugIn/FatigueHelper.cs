/*
 * Turns FEM results of a connection model into fatigue data: it reads per-node 2D plate stresses
 * from solver result files, builds section lines across plates (from fatigue work planes, or
 * offset beside welds), and integrates node stresses along those lines into nominal stresses.
 * FatigueStressNodes fills the stress maps that StressDifference and NominalStress use, so a
 * caller reads stresses for the actual and reference cases, subtracts them, and then integrates
 * over the lines from SectionLinesPlanes, SectionLinesWelds or SectionLinesWeldsUncoiled. The
 * diagram and NominalStressValue methods reduce the resulting segment map to plot points or one
 * governing tensor. Static helpers read limits from the analysis model, subtract weld stresses and
 * bolt forces between cases, and fill weld check results. Instances share the FEM item given at
 * construction, and FatigueStressNodes changes that model's Directory.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Results;
using ClipperLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using ConModeler.ConnectionPlugIn.Service.Tools;
using CI.Common;
using GALVENO.Analysis;
using Point3D = CI.Geometry3D.Point3D;
using MediaPoint3D = System.Windows.Media.Media3D.Point3D;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Class responsible for processing of the FEM results on the connection for fatigue checks.
	/// </summary>
	public class FatigueHelper
	{
		/// <summary>
		/// Result file path per calculation case key, copied from conItemFEM at construction;
		/// FatigueStressNodes points the analysis model at the folder of the matching file.
		/// </summary>
		private IDictionary<int, string> nasPaths;
		/// <summary>
		/// Only calculation cases found here produce stresses in FatigueStressNodes; any other key
		/// gives an empty map.
		/// </summary>
		private IDictionary<int, ConnectionCalcCase> calcCasesFiltered;
		/// <summary>
		/// Shared FEM item: its AnalysisModel is read by FatigueStressNodes, NominalStress and
		/// PlateLCSanm, and its Directory is changed by FatigueStressNodes.
		/// </summary>
		private IConItemFEM conItemFEM;
        /// <summary>
        /// Weld sizes are divided by this, which scales them by about 1.414: a size of 5 gives
        /// about 7.07.
        /// </summary>
        private const double cos45 = 0.707;

        /// <summary>
        /// Stores the FEM item and the filtered cases and takes the path map from the FEM item, so
        /// later changes to conItemFEM.NasPaths's dictionary object are seen here while a newly
        /// assigned map is not.
        /// </summary>
        internal FatigueHelper(IConItemFEM conItemFEM, IDictionary<int, ConnectionCalcCase> calcCasesFiltered)
		{
			this.conItemFEM = conItemFEM;
			nasPaths = conItemFEM.NasPaths;
			this.calcCasesFiltered = calcCasesFiltered;
		}

		/// <summary>
		/// Reads the plate's limit through the first 2D FEM element mapped to its UniqueId: element
		/// to Pshell by IdPshell, then Pshell to nonlinear material by IdMaterialBending, returning
		/// that material's Limit. The result is 0 when the plate has no elements or either lookup
		/// fails. Both lookup dictionaries are rebuilt from the model on every call, and
		/// ToDictionary throws if two Pshells or two materials share an ID.
		/// </summary>
		public static double GetPlateFyAnalysisModel(IPlate plate, IAnalysisModel analysisModel)
		{
			double limit = 0;
			if (analysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out IList<IFemElement2D> femElements2D)
			&& femElements2D.Any())
			{
				IFemElement2D elemShell = femElements2D.FirstOrDefault();
				Dictionary<int, IPshell> pshs = analysisModel.PshellsItf.ToDictionary(c => c.ID, c => c);
				Dictionary<int, IMaterialNonlinearity> materialNonlinearity = analysisModel.MaterialsNel.ToDictionary(c => c.ID, c => c);
				if (pshs.TryGetValue(elemShell.IdPshell, out IPshell shell) && materialNonlinearity.TryGetValue(shell.IdMaterialBending, out IMaterialNonlinearity mn))
				{
					return mn.Limit;
				}
			}
			return limit;
		}

		/// <summary>
		/// Returns FLT of the PBush20 referenced by the first 1D FEM element mapped to uniqueId, or
		/// 0 when no element or matching bush exists. The bush table comes from the model viewed as
		/// AnalysisModelK2.
		/// </summary>
		public static double GetTensionLimit(int uniqueId, IAnalysisModel analysisModel)
		{
			if (analysisModel.MapStructuralElem1D.TryGetValue(uniqueId, out IList<IFemElement1D> elems) && elems.Any())
			{
				var elem = elems.FirstOrDefault();
				Dictionary<int, IPBush20> pBushes = (analysisModel as AnalysisModelK2).PBushs20.ToDictionary(c => c.ID, c => c);
				if (pBushes.TryGetValue(elem.IdPhysicalType1D, out IPBush20 pBush))
				{
					return pBush.FLT;
				}
			}
			return 0;
		}

		/// <summary>
		/// Same lookup as GetTensionLimit but returns the bush's FLS value.
		/// </summary>
		public static double GetShearLimit(int uniqueId, IAnalysisModel analysisModel)
		{
			if (analysisModel.MapStructuralElem1D.TryGetValue(uniqueId, out IList<IFemElement1D> elems) && elems.Any())
			{
				var elem = elems.FirstOrDefault();
				Dictionary<int, IPBush20> pBushes = (analysisModel as AnalysisModelK2).PBushs20.ToDictionary(c => c.ID, c => c);
				if (pBushes.TryGetValue(elem.IdPhysicalType1D, out IPBush20 pBush))
				{
					return pBush.FLS;
				}
			}
			return 0;
		}

		/// <summary>
		/// Builds a map from plate UniqueId to the stresses at that plate's FEM nodes for one
		/// calculation case. The map stays empty unless the case is in calcCasesFiltered, a result
		/// path exists for the same key and SolverStatus succeeds. Every plate in
		/// connectionModel.AllPlates gets an entry, even one without node results.
		/// </summary>
		internal IDictionary<int, FatigueStressPlate> FatigueStressNodes(int calcCaseKey, IConnectionModel connectionModel)
		{
			IDictionary<int, FatigueStressPlate> fatigueStressNodes = new Dictionary<int, FatigueStressPlate>();
			if (calcCasesFiltered.TryGetValue(calcCaseKey, out ConnectionCalcCase case1))
			{
				string calcFilename = case1.Name;
				int analysisCaseKey = calcCaseKey;
				string nasFile = string.Empty;
				if (nasPaths.TryGetValue(analysisCaseKey, out nasFile))
				{
					// Points the shared analysis model at the result folder before its solver
					// status is queried and the stress files are opened, so both read that case's
					// files.
					conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(nasFile);
					AnalysisModel.ISolverStatus status;
					if (conItemFEM.AnalysisModel.SolverStatus(out status))
					{
						GALVENO.Results.SolverK2Files resFile = new GALVENO.Results.SolverK2Files();
						// The stress files stay open while every plate is read and are closed only
						// after the loop; an exception inside the loop leaves them open.
						resFile.OpenStress2DFiles(conItemFEM.AnalysisModel);
						foreach (var plate in connectionModel.AllPlates)
						{
							FatigueStressPlate fatigueStressPlate = new FatigueStressPlate();
							// Add throws if two plates share a UniqueId.
							fatigueStressNodes.Add(plate.Value.UniqueId, fatigueStressPlate);
							foreach (var nodeTensions in resFile.GetNodeStress2D(conItemFEM.AnalysisModel, plate.Value.UniqueId))
							{
								// Each node delivers six values: the first three form the Up
								// tensor and the last three the Down tensor, passed in the same
								// Tensor constructor order that NominalStress uses for SigmaX,
								// SigmaY and TauXY.
								FatigueStress fatigueStress = new FatigueStress()
								{
									Up = new Tensor(nodeTensions.Value[0], nodeTensions.Value[1], nodeTensions.Value[2]),
									Down = new Tensor(nodeTensions.Value[3], nodeTensions.Value[4], nodeTensions.Value[5])
								};
								fatigueStressPlate.FatigueStressNode.Add(nodeTensions.Key, fatigueStress);
							}
						}
						resFile.CloseStress2DFiles();
					}
				}
			}
			return fatigueStressNodes;
		}

		/// <summary>
		/// For every work plane whose parameters mark it as fatigue, cuts the beam plates and then
		/// all plates in Parts with that plane and stores the cut lines under the work plane's
		/// UniqueId. Each cut polyline yields two FatigueSectionLine entries with the same
		/// geometry, one with PositiveSide true and one false. Work planes without fatigue
		/// parameters get no entry.
		/// </summary>
		internal IDictionary<int, IList<FatigueSectionLine>> SectionLinesPlanes(IConnectionModel connectionModel)
		{
			IDictionary<int, IList<FatigueSectionLine>> fatigueSectionLines = new Dictionary<int, IList<FatigueSectionLine>>();
			foreach (var workPlane in connectionModel.WorkPlanes)
			{
				IWorkPlane wp = workPlane.Value;
				if ((wp.Parameters as IWorkPlaneParam)?.IsFatigue == true)
				{
					IList<FatigueSectionLine> fatigueSections = new List<FatigueSectionLine>();
					fatigueSectionLines.Add(workPlane.Value.UniqueId, fatigueSections);

					// All fastener grids are passed on so CreatePlatePlaneSectionLine can pick the
					// grids attached to each plate and treat their holes as gaps.
					ICollection<IFastenerGrid> allGrids = connectionModel.ConnectorGrids.Values;

					foreach (var beam in connectionModel.Beams)
					{
						foreach (var plateInArea in beam.Value.Plates)
						{
							IPlate plate = plateInArea.Value;
							var sectionLine = CreatePlatePlaneSectionLine(plate, wp, allGrids);
							foreach (var pl in sectionLine)
							{
								FatigueSectionLine fatigueSectionPositive = new FatigueSectionLine(plate.UniqueId, pl)
								{
									PositiveSide = true
								};
								FatigueSectionLine fatigueSectionNegative = new FatigueSectionLine(plate.UniqueId, pl)
								{
									PositiveSide = false
								};
								fatigueSections.Add(fatigueSectionPositive);
								fatigueSections.Add(fatigueSectionNegative);
							}
						}
					}
					// Every plate among the parts is cut here as well, so a plate that also
					// appears under a beam gets its section lines added a second time.
					IEnumerable<IPlate> plateEdges = connectionModel.Parts.Values.OfType<IPlate>();

					foreach (var ple in plateEdges)
					{
						var sectionLine = CreatePlatePlaneSectionLine(ple, wp, allGrids);
						foreach (var pl in sectionLine)
						{
							FatigueSectionLine fatigueSectionPositive = new FatigueSectionLine(ple.UniqueId, pl)
							{
								PositiveSide = true
							};
							FatigueSectionLine fatigueSectionNegative = new FatigueSectionLine(ple.UniqueId, pl)
							{
								PositiveSide = false
							};
							fatigueSections.Add(fatigueSectionPositive);
							fatigueSections.Add(fatigueSectionNegative);
						}
					}
				}
			}
			return fatigueSectionLines;
		}

		/// <summary>
		/// Returns the intersection polylines of the plate with the work plane. When the plate also
		/// carries fastener grids, each intersection is clipped in the plate's 2D local system
		/// against the plate outline with circular bolt holes, and rebuilt as a chain of straight
		/// segments whose vertices are the end points of the clipped pieces. Without grids or
		/// without any intersection the raw intersections are returned unchanged.
		/// </summary>
		private IEnumerable<IPolyLine3D> CreatePlatePlaneSectionLine(IPlate plate, IWorkPlane workPlane, ICollection<IFastenerGrid> allGrids)
		{
			IEnumerable<IPolyLine3D> planeIntersections = GeometryTools.PlateByPlaneIntersection(plate, workPlane.Plane);

			// get holes in the plate
			var plateGrids = allGrids.Where(g => g.ConnectedParts.Any(p => p.Plate?.Equals(plate) == true));
			if (planeIntersections.Any() && plateGrids.Any())
			{
				// create outer plate body without holes

				List<IPolyLine3D> polyLines = new List<IPolyLine3D>();
				// One clipper instance is reused for every intersection line; Clear is called
				// before each pair of inputs is added.
				ClipperController clipperController = new ClipperController(5, 1e+08, false);
				List<IPolyLine2D> arcOpenings = new List<IPolyLine2D>();
				// add all holes to outer plate with LCS of the plate
				foreach (var grid in plateGrids)
				{
					foreach (var fastener in grid.Fasteners)
					{
						// create center of the fastener in 2D LCS
						Point locationInGrid = fastener.PositionInGrid;
						// The fastener position is given in the grid's 2D system, so it is lifted
						// to 3D with z = 0, moved to global coordinates, and then into the plate's
						// local system to place the hole on the plate.
						MediaPoint3D p = grid.LCS.TransformToGCS(new MediaPoint3D(locationInGrid.X, locationInGrid.Y, 0));
						// LCS of grid is equal to LCS of fastener
						MediaPoint3D circlePoint = plate.LCS.TransformToLCS(p);

						// The hole radius is half the bore hole diameter enlarged by 0.0001; for
						// example a bore hole of 0.022 gives a radius of 0.0111.
						double boltRadius = 0.0001 + (fastener.Properties.BoreHole * 0.5);

						// The hole is a two-segment circular outline whose start point is p1,
						// built from the four points lying one radius away along the local x and y
						// axes.
						PolyLine2D hull = new PolyLine2D(2);
						Point p1 = new Point(circlePoint.X + boltRadius, circlePoint.Y);
						Point p2 = new Point(circlePoint.X - boltRadius, circlePoint.Y);
						Point p3 = new Point(circlePoint.X, circlePoint.Y + boltRadius);
						Point p4 = new Point(circlePoint.X, circlePoint.Y - boltRadius);

						hull.StartPoint = p1;
						hull.Segments.Add(new CircularArcSegment2D(p2, p3));
						hull.Segments.Add(new CircularArcSegment2D(p1, p4));
						arcOpenings.Add(hull);
					}
				}

				// Create 3D outer plate
				Region3D outpoutPlate3D = new Region3D(plate.Geometry);
				foreach (var op in arcOpenings)
				{
					IPolyLine3D openings3D = GeomOperation.ConvertTo3D(op);
					GeomOperation.TransformToGCS(plate.LCS, openings3D);
					outpoutPlate3D.AddOpening(openings3D);
				}

				// Create 2D outer plate
				IRegion2D outpoutPlate2D = GeometryTools.ConvertTo2D(outpoutPlate3D, plate.LCS);

				// Create sectional lines based on plane intersections
				foreach (var planeIntersection in planeIntersections)
				{
					IPolyLine2D intersection2D = GeometryTools.ConvertTo2D(planeIntersection, plate.LCS);

					clipperController.Clear();
					clipperController.Add(intersection2D, PolyType.ptSubject);
					clipperController.Add(outpoutPlate2D, PolyType.ptClip);

					// With the line as subject and the holed plate as clip, each result is one
					// piece of the line lying on solid plate material.
					IPolygon2D[] intersections = clipperController.IntersectionPolygons().ToArray();

					List<Point> twoPoints = new List<Point>();
					for (var i = 0; i < intersections.Length; i++)
					{
						IPolygon2D pgon = intersections[i];
						// Only the first and last point of each piece are kept; a piece with a
						// single point adds nothing.
						if (pgon.Count > 1)
						{
							twoPoints.Add(pgon[0]);
							twoPoints.Add(pgon.Last());
						}
					}

					// Piece end points are ordered by their 3D distance from the start of the
					// intersection line, because the clipper does not return the pieces in order
					// along the line.
					List<(IPoint3D, double)> orderedPoints = new List<(IPoint3D, double)>();
					IdaComPoint2D sp = intersection2D.StartPoint;
					IPoint3D sp3D = plate.LCS.TransformToGCS(new Point3D(sp.X, sp.Y, 0));

					for (int i = 0; i < twoPoints.Count; i++)
					{
						Point twoPoint = twoPoints[i];
						IPoint3D point2D = new Point3D(twoPoint.X, twoPoint.Y, 0);
						point2D = plate.LCS.TransformToGCS(point2D);
						var distFromSp = GeomOperation.Distance(sp3D, point2D);
						orderedPoints.Add((point2D, distFromSp));
					}	
					
					orderedPoints.Sort((x, y) => x.Item2 < y.Item2 ? -1 : x.Item2 > y.Item2 ? 1 : 0);
					List<ISegment3D> sliceSegments = new List<ISegment3D>();
					// Consecutive sorted points are joined, including across holes. For pieces a–b
					// and c–d this gives the segments a–b, b–c and c–d. With fewer than two points
					// the polyline has no segments.
					for (int i = 0; i < orderedPoints.Count - 1; i++)
					{
						LineSegment3D line = new LineSegment3D(orderedPoints[i].Item1, orderedPoints[i + 1].Item1);
						sliceSegments.Add(line);
					}

					IPolyLine3D slice3D = new PolyLine3D(sliceSegments);
					polyLines.Add(slice3D);
				}

				planeIntersections = polyLines;
			}
			return planeIntersections;
		}

		/// <summary>
		/// For each weld that is not an edge weld, builds section lines offset beside every weld
		/// segment on both connected plates and stores them under the weld's UniqueId. The first
		/// connected part is treated as the plate of Line1 and the second as the plate of Line2,
		/// and both must be plates. Add throws if two welds share a UniqueId.
		/// </summary>
		internal IDictionary<int, IList<FatigueSectionLine>> SectionLinesWelds(IConnectionModel connectionModel, double fatigueSectionOffset)
		{
			IList<IWeld> welds = new List<IWeld>();
			ConnectionModelHelper.GetSortedWelds(connectionModel, welds);

			var weldSections = new Dictionary<int, IList<FatigueSectionLine>>();

			// Filled by WeldTools.GetSolidWeldGeometry for each segment and read by GetSideY right
			// after; the lists are shared by reference across all welds and segments.
			IList<IPoint3D> solidPoints = null;
			IList<IPoint3D> hollowPoints = null;
			foreach (var weld in welds)
			{
				// Butt, Top, Size or Root
                if (weld.WeldType.HasFlag(WeldTypeCode.EdgeWeld))
                {
                    continue;
                }

                // Passed on to GetSolidWeldGeometry to shape the solid weld used for the side
                // test.
                var typeOfCuttingNotch = weld.WeldType.HasFlag(WeldTypeCode.NotchingTop);

                var plate1 = weld.ConnectedParts[0] as IPlate;
				var plate2 = weld.ConnectedParts[1] as IPlate;

				var plateStructName1 = ConnectionModelHelper.GetPlateName(plate1, connectionModel);
				var plateStructName2 = ConnectionModelHelper.GetPlateName(plate2, connectionModel);

				// Intermittent welds are split into their individual segments; Line2 is indexed
				// with the same i as Line1, so it needs at least as many segments.
				var wGeometry = weld.WeldType.HasFlag(WeldTypeCode.IntermittentJointType) ? (weld as IIntermittentWeld).GetIntermittentSegments() : weld.Geometry;

                var fatigueSections = new List<FatigueSectionLine>();
                weldSections.Add(weld.UniqueId, fatigueSections);

				var lcsArea = new Matrix44(plate2.LCS);
				var lcsEdge = new Matrix44(plate1.LCS);
				for (int i = 0, numOfSegments = wGeometry.Line1.Count; i < numOfSegments; ++i)
				{
					// The distance from the weld line is the weld size divided by cos45, plus
					// fatigueSectionOffset times that. For Size = 5 and offset 0.5: 7.07 + 3.54 ≈
					// 10.61. For notching welds only the second part is used, about 3.54.
					var offSetSize = weld.Size / cos45 + fatigueSectionOffset* weld.Size / cos45;
					if (weld.WeldType.HasFlag(WeldTypeCode.Notching))
					{
						offSetSize = fatigueSectionOffset * weld.Size / cos45;
					}

					#region Area plate
					IPolyLine3D weldLine1 = new PolyLine3D(new ISegment3D[] { wGeometry.Line1[i] });
                    IWeldGeometry newGeom = new WeldGeometry
                    {
						Line1 = new PolyLine3D(new ISegment3D[] { wGeometry.Line1[i] }),
						Line2 = new PolyLine3D(new ISegment3D[] { wGeometry.Line2[i] }),
						RelatedPltEdge = weld.Geometry.RelatedPltEdge
					};

                    // A clone holding only the current segment's geometry lets
                    // GetSolidWeldGeometry compute the solid points for that segment alone; the
                    // UniqueId is copied back onto the clone.
                    var newWeld = weld.Clone();
					newWeld.Geometry = newGeom;
					newWeld.UniqueId = weld.UniqueId;
                    WeldTools.GetSolidWeldGeometry(newWeld, typeOfCuttingNotch, ref solidPoints, ref hollowPoints);

                    // The local frame starts at the segment's start and runs along it; the third
                    // point lies one unit along plate1's local z from that start, and Plane.XZ
                    // tells GetLCSMatrix which plane those points span. CreateOffset then shifts
                    // lines along this frame's y.
                    lcsEdge.Origin = weldLine1[0].StartPoint;
					IPoint3D xVirtualPoint = lcsEdge.TransformToGCS(new Point3D(0, 0, 1));
					var lcs = GeomOperation.GetLCSMatrix(weldLine1[0].StartPoint, weldLine1[0].EndPoint, xVirtualPoint, Plane.XZ);
					// True when the start of the matching Line2 segment lies on the positive local
					// z side of the Line1 frame.
					var positiveSide = this.PositiveSide(lcs, wGeometry.Line2[i]);

					// Top welds get a line on each side of the weld line, each moved a further
					// half plate thickness, and both carry the same positiveSide flag; neither is
					// checked against the plate.
					if (weld.WeldType.HasFlag(WeldTypeCode.Top))
					{
						var length = GeomOperation.GetLength(weldLine1[0]);
						var weldPlp = CreateOffset(lcs, length, offSetSize + plate1.Thickness*0.5);
						//Get the sectional line
						FatigueSectionLine fatigueSectionPositive = new FatigueSectionLine(plate1.UniqueId, weldPlp)
						{
							PositiveSide = positiveSide,
							StructuralName = plateStructName1
						};
						fatigueSections.Add(fatigueSectionPositive);


						var weldPlpNegative = CreateOffset(lcs, length, -offSetSize - plate1.Thickness * 0.5);
						//Get the sectional line
						FatigueSectionLine fatigueSectionNegative = new FatigueSectionLine(plate1.UniqueId, weldPlpNegative)
						{
							PositiveSide = positiveSide,
							StructuralName = plateStructName1
						};
						fatigueSections.Add(fatigueSectionNegative);
					}
					else // Size & Notching
					{
						// For other welds one line is placed on the side where the solid weld
						// lies, found from the thickness end point's local y: +1 gives a positive
						// offset, -1 a negative one. It is kept only if its cutting plane crosses
						// plate1.
						var side = GetSideY(lcs, solidPoints);
						var length = GeomOperation.GetLength(weldLine1[0]);

                        if (side > 0)
						{
                            var weldPlp = CreateOffset(lcs, length, offSetSize);
                            this.AddSections(fatigueSections, weldPlp, lcs, plate1, plateStructName1);
                        }
						else
						{
                            var weldPlp = CreateOffset(lcs, length, -offSetSize);
                            this.AddSections(fatigueSections, weldPlp, lcs, plate1, plateStructName1);
                        }
					}
					#endregion

					#region Edge plate (direction along the weld)
					IPolyLine3D weldLine2 = new PolyLine3D(new ISegment3D[] { wGeometry.Line2[i] });

					lcsArea.Origin = weldLine2[0].StartPoint;
					IPoint3D xVirtualPoint2 = lcsArea.TransformToGCS(new Point3D(0, 0, 1));
					var lcs2 = GeomOperation.GetLCSMatrix(weldLine2[0].StartPoint, weldLine2[0].EndPoint, xVirtualPoint2, Plane.XZ);
					var length2 = GeomOperation.GetLength(weldLine2[0]);

					// On the Line2 plate, lines on both sides are tried, in a frame built from
					// plate2's local z; AddSections keeps only those whose cutting plane crosses
					// plate2.
					var edgePlpPositive = CreateOffset(lcs2, length2, offSetSize);
					var edgePlpNegative = CreateOffset(lcs2, length2, -offSetSize);

					// The edge plate may not be positioned next to the area plate. Sectional lines missing the plate are skipped.
                    this.AddSections(fatigueSections, edgePlpPositive, lcs2, plate2, plateStructName2);
                    this.AddSections(fatigueSections, edgePlpNegative, lcs2, plate2, plateStructName2);
					#endregion
                }
			}
			return weldSections;
		}

		/// <summary>
		/// Sets LimitCheckStatus for every weld result that has criteria: true, unless the first
		/// criterion value of any node exceeds 0.001, which makes it false. Results without
		/// criteria keep their previous status. Every value must be a WeldCheckResData.
		/// </summary>
		internal static void CheckLimits(IDictionary<int, IBaseCheckResData> weldCheckResults, IDictionary<int, IDictionary<int, float[]>> weldCriteria)
		{
			foreach (var item in weldCheckResults)
			{
				WeldCheckResData wcheckData = item.Value as WeldCheckResData;
				IDictionary<int, float[]> nodeCriteria;
				if (weldCriteria.TryGetValue(item.Key, out nodeCriteria))
				{
					wcheckData.LimitCheckStatus = true;
					foreach (var nodeCriterion in nodeCriteria)
					{
						if (nodeCriterion.Value[0] > 0.001)
						{
							wcheckData.LimitCheckStatus = false;
							break;
						}
					}
				}
			}
		}

        /// <summary>
        /// Builds one WeldCheckResData per weld key in weldStressesDif that is also found in
        /// weldStructData.ConnectionWelds; unknown keys are skipped. Each node's value array must
        /// hold at least eight entries, of which entries 1, 2 and 7 are read.
        /// </summary>
        internal static IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, IDictionary<int, IDictionary<int, float[]>> weldStressesDif, 
			IConnectionSetup connectionAnalysisSetup, string loadCaseName, int loadCaseId, IUnitConverterWrapper unitConverter)
        {
            IDictionary<int, IBaseCheckResData> weldCheckResData = new Dictionary<int, IBaseCheckResData>();
            foreach (var weldStress in weldStressesDif)
            {
                var solverKey = weldStress.Key;
                IOpenWeld weld;
                if (weldStructData.ConnectionWelds.TryGetValue(weldStress.Key, out weld))
				{
					var weldCheckData = new WeldCheckResData(false);
					weldCheckResData.Add(weldStress.Key, weldCheckData);
					weldCheckData.Name = weld.Name;
					weldCheckData.LoadCase = loadCaseName;
					weldCheckData.LoadCaseId = loadCaseId;
					weldCheckData.Length = GeomOperation.GetLength(weld.Geometry.Line1);
					weldCheckData.WeldType2 = weld.WeldType;
					foreach (var nodeCheck in weldStress.Value)
					{
						double normalStress = nodeCheck.Value[1];
						double shearStressX = nodeCheck.Value[2];
						double shearStressY = nodeCheck.Value[7];

						// Combines the normal stress with the y shear; for example 30 and 40 give
						// 50.
						var Sigmawf = Math.Sqrt(Math.Pow(normalStress, 2) + Math.Pow(shearStressY, 2));
						// Keeps the node with the largest combined stress together with its normal
						// and both shear stresses.
						if (weldCheckData.MaxEquivalentStress < Sigmawf)
						{
                            weldCheckData.MaxEquivalentStress = Sigmawf;
                            weldCheckData.SigmaPerpendicular = normalStress;
                            weldCheckData.Taux = shearStressX;
                            weldCheckData.Tauy = shearStressY;
						}
						// Tracked separately: the node with the largest absolute x shear and that
						// node's combined stress, which need not be the same node as above.
						if (Math.Abs(weldCheckData.Tauxwf) < Math.Abs(shearStressX))
						{
							weldCheckData.Tauxwf = shearStressX;
							weldCheckData.Sigmawf = Sigmawf;
						}
					}
				}
            }
            return weldCheckResData;
		}

        /// <summary>
        /// For a beam with a hollow section, returns the plates before and after plateArea in the
        /// beam's plate order, wrapping at both ends. The list is empty when the plate belongs to
        /// no beam or the section is not hollow. NominalStress passes these to the node-weight
        /// search together with the plate.
        /// </summary>
        private IList<IPlate> GetCloseArcs(IConnectionModel connectionModel, IPlate plateArea)
		{
			IList<IPlate> arcs = new List<IPlate>();
			IConnectedBeam beam = BeamByPlate(connectionModel, plateArea);
			if (beam != null && beam.IsHollowSection())
			{
				IPlate frontArc = FrontArc(beam, plateArea);
				IPlate backArc = BackArc(beam, plateArea);
				arcs.Add(frontArc);
				arcs.Add(backArc);
			}
			return arcs;
		}

		/// <summary>
		/// Next plate after plateArea in the beam's plate order, wrapping to the first; with 4
		/// plates, index 3 gives index 0. A beam with one plate returns that same plate.
		/// </summary>
		private IPlate BackArc(IConnectedBeam beam, IPlate plateArea)
		{
			var plates = beam.Plates.Values.ToList();
			int index = plates.FindIndex(p => p.UniqueId == plateArea.UniqueId);
			if (index == plates.Count - 1)
			{
				return plates[0];
			}
			else
			{
				return plates[index + 1];
			}
		}

		/// <summary>
		/// Previous plate before plateArea in the beam's plate order, wrapping to the last; with 4
		/// plates, index 0 gives index 3.
		/// </summary>
		private IPlate FrontArc(IConnectedBeam beam, IPlate plateArea)
		{
            var plates = beam.Plates.Values.ToList();
            int index = plates.FindIndex(p => p.UniqueId == plateArea.UniqueId);
            if (index == 0)
            {
                return plates.Last();
            }
            else
            {
                return plates[index - 1];
            }
		}

        /// <summary>
        /// Returns the first beam whose plates contain plateArea by reference equality, or null
        /// when no beam holds it.
        /// </summary>
        private IConnectedBeam BeamByPlate(IConnectionModel connectionModel, IPlate plateArea)
        {
            foreach (var beam in connectionModel.Beams)
            {
				foreach (var plate in beam.Value.Plates)
				{
					if (plate.Value == plateArea)
					{
						return beam.Value;
					}
				}
            }
            return null;
        }

        /// <summary>
        /// The cutting plane passes through the start of the offset line and is normal to the
        /// segment frame's y axis, so it lies parallel to the weld at the offset distance. If that
        /// plane crosses plateEdge, two entries with the same line are added for plateEdge, one per
        /// side flag; otherwise nothing is added.
        /// </summary>
        private void AddSections(IList<FatigueSectionLine> fatigueSections, IPolyLine3D plp, IMatrix44 lineEdgeSegmentLcs, IPlate plateEdge, string plateEdgeName)
        {
            // check whether section line intersect the second plate. Otherwise, get rid off of the section line.
            Plane3D plane = new Plane3D(GeomOperation.ToMediaPoint(plp[0].StartPoint), GeomOperation.ToMediaVector(lineEdgeSegmentLcs.AxisY));
            if (GeometryTools.PlateByPlaneIntersection(plateEdge, plane).Any())
            {
                //Get the sectional line
                FatigueSectionLine fatigueSectionPositive = new FatigueSectionLine(plateEdge.UniqueId, plp)
                {
                    PositiveSide = true,
                    StructuralName = plateEdgeName
                };
                fatigueSections.Add(fatigueSectionPositive);
                FatigueSectionLine fatigueSectionNegative = new FatigueSectionLine(plateEdge.UniqueId, plp)
                {
                    PositiveSide = false,
                    StructuralName = plateEdgeName
                };
                fatigueSections.Add(fatigueSectionNegative);
            }
        }

        /// <summary>
        /// Same plane test as the other overload, but the line is appended to a caller-owned
        /// FatigueSectionLine and that instance is added to the list. Since the caller reuses one
        /// instance for many segments, the list can hold the same instance several times, each
        /// holding all lines appended so far.
        /// </summary>
        private void AddSections(IList<FatigueSectionLine> fatigueSections, FatigueSectionLine fatigueSection, IPolyLine3D plp, IMatrix44 lineEdgeSegmentLcs, IPlate plateEdge)
        {
            // check whether section line intersect the plate. Otherwise, get rid off of the section line.
            Plane3D plane = new Plane3D(GeomOperation.ToMediaPoint(plp[0].StartPoint), GeomOperation.ToMediaVector(lineEdgeSegmentLcs.AxisY));
            if (GeometryTools.PlateByPlaneIntersection(plateEdge, plane).Any())
            {
                fatigueSection.SectionLines.Add(new Tuple<int, IPolyLine3D>(plateEdge.UniqueId, plp));
                fatigueSection.PositiveSide = true;
                fatigueSections.Add(fatigueSection);
            }
        }

        /// <summary>
        /// Like SectionLinesWelds, but the welds are grouped by connection beam and plate area, and
        /// all weld segments of one group feed four shared FatigueSectionLine objects instead of
        /// one entry per line. Each group is stored under the UniqueId of its first weld, so an
        /// empty group or two groups starting with the same weld would break the Add.
        /// </summary>
        internal IDictionary<int, IList<FatigueSectionLine>> SectionLinesWeldsUncoiled(IConnectionModel connectionModel, double fatigueSectionOffset)
        {
            IList<IWeld> welds = new List<IWeld>();
            var connectionBeamToWelds = ConnectionModelHelper.GetSortedWelds(connectionModel, welds);

            var weldSections = new Dictionary<int, IList<FatigueSectionLine>>();

            IList<IPoint3D> solidPoints = null;
            IList<IPoint3D> hollowPoints = null;
            foreach (var connectionBeamToWeld in connectionBeamToWelds)
            {
                var connectionBeam = connectionBeamToWeld.Key;
                foreach (var plateAreaConWelds in connectionBeamToWeld.Value)
                {
					var fatigueSections = new List<FatigueSectionLine>();
					weldSections.Add(plateAreaConWelds.Value.FirstOrDefault().UniqueId, fatigueSections);

					// Shared1 objects collect lines on the first connected plate and Shared2
					// objects lines on the second; the Shared2 names are fixed to the connection
					// beam's name, the Shared1 names are set per weld.
					FatigueSectionLine arcFStructPosShared1 = new FatigueSectionLine();
					FatigueSectionLine arcFStructNegShared1 = new FatigueSectionLine();
					// due to shared welds
					FatigueSectionLine arcFStructPosShared2 = new FatigueSectionLine()
					{
						StructuralName = connectionBeam.Name
					};
					FatigueSectionLine arcFStructNegShared2 = new FatigueSectionLine()
					{
						StructuralName = connectionBeam.Name
					};

					// When the group's welds run in reverse order, every segment is reversed below
					// so offsets are measured from a consistent start.
					bool reverted = IsReverted(plateAreaConWelds.Value);
					foreach (var conWeld in plateAreaConWelds.Value)
                    {
						// Butt, Top, Size or Root
						if (conWeld.WeldType.HasFlag(WeldTypeCode.EdgeWeld))
                        {
							continue;
                        }

						var typeOfCuttingNotch = conWeld.WeldType.HasFlag(WeldTypeCode.NotchingTop);

						var plate1 = conWeld.ConnectedParts[0] as IPlate;
						var plate2 = conWeld.ConnectedParts[1] as IPlate;

						// Overwritten for each weld, so the Shared1 objects end with the name of
						// the last processed weld's first plate.
						arcFStructPosShared1.StructuralName = ConnectionModelHelper.GetPlateName(plate1, connectionModel); ;
						arcFStructNegShared1.StructuralName = ConnectionModelHelper.GetPlateName(plate1, connectionModel); ;

						var connectionArea1 = BeamByPlate(connectionModel, plate1);
						var connectionArea2 = BeamByPlate(connectionModel, plate2);
						// Each shared line refers to the beam that owns its plate, or to the plate
						// itself when no beam holds it.
						arcFStructPosShared1.ReferencedUID = connectionArea1 == null ? plate1.UniqueId : connectionArea1.UniqueId;
						arcFStructNegShared1.ReferencedUID = connectionArea1 == null ? plate1.UniqueId : connectionArea1.UniqueId;
						arcFStructPosShared2.ReferencedUID = connectionArea2 == null ? plate2.UniqueId : connectionArea2.UniqueId;
						arcFStructNegShared2.ReferencedUID = connectionArea2 == null ? plate2.UniqueId : connectionArea2.UniqueId;

						var wGeometry = conWeld.WeldType.HasFlag(WeldTypeCode.IntermittentJointType) ? (conWeld as IIntermittentWeld).GetIntermittentSegments() : conWeld.Geometry;

						// Unlike SectionLinesWelds, the Line1 frame here takes its z direction
						// from plate1 and the Line2 frame from plate2, matching the plates the
						// lines are tested against.
						Matrix44 lcsEdge = new Matrix44(plate2.LCS);
						Matrix44 lcsArea = new Matrix44(plate1.LCS);

						for (int i = 0, numOfSegments = wGeometry.Line1.Count; i < numOfSegments; ++i)
						{
							// Same offset as in SectionLinesWelds: weld size divided by cos45
							// times (1 + fatigueSectionOffset), or only the fatigueSectionOffset
							// part for notching welds.
							var offSetSize = conWeld.Size / cos45 + fatigueSectionOffset * conWeld.Size / cos45;
							if (conWeld.WeldType.HasFlag(WeldTypeCode.Notching))
							{
								offSetSize = fatigueSectionOffset * conWeld.Size / cos45;
							}

							#region Area plate
							IPolyLine3D weldPli = new PolyLine3D(new ISegment3D[] { wGeometry.Line1[i] });
							if (reverted)
                            {
								weldPli = GeomOperation.Reverse(weldPli);
                            }

							// The clone for the solid weld geometry keeps the segments in their
							// original direction even when weldPli was reversed.
							IWeldGeometry newGeom = new WeldGeometry
							{
								Line1 = new PolyLine3D(new ISegment3D[] { wGeometry.Line1[i] }),
								Line2 = new PolyLine3D(new ISegment3D[] { wGeometry.Line2[i] }),
								RelatedPltEdge = conWeld.Geometry.RelatedPltEdge
							};

							var newWeld = conWeld.Clone();
							newWeld.Geometry = newGeom;
							newWeld.UniqueId = conWeld.UniqueId;

							WeldTools.GetSolidWeldGeometry(newWeld, typeOfCuttingNotch, ref solidPoints, ref hollowPoints);

							lcsArea.Origin = weldPli[0].StartPoint;
							IPoint3D xVirtualPoint = lcsArea.TransformToGCS(new Point3D(0, 0, 1));
							var lcs = GeomOperation.GetLCSMatrix(weldPli[0].StartPoint, weldPli[0].EndPoint, xVirtualPoint, Plane.XZ);
							var positiveSide = PositiveSide(lcs, wGeometry.Line2[i]);

							// For top welds the shared line objects are added to the list once per
							// segment regardless of any plate test, and their PositiveSide is
							// overwritten with the current segment's value.
							if (conWeld.WeldType.HasFlag(WeldTypeCode.Top))
							{
								var length = GeomOperation.GetLength(weldPli[0]);
								var weldPlpPositive = CreateOffset(lcs, length, offSetSize + plate1.Thickness * 0.5);
								//Get the sectional line
								arcFStructPosShared1.SectionLines.Add(new Tuple<int, IPolyLine3D>(plate1.UniqueId, weldPlpPositive));
								arcFStructPosShared1.PositiveSide = positiveSide;
								fatigueSections.Add(arcFStructPosShared1);

								var weldPlpNegative = CreateOffset(lcs, length, -offSetSize - plate1.Thickness * 0.5);
								//Get the sectional line
								arcFStructNegShared1.SectionLines.Add(new Tuple<int, IPolyLine3D>(plate1.UniqueId, weldPlpNegative));
								arcFStructNegShared1.PositiveSide = positiveSide;
								fatigueSections.Add(arcFStructNegShared1);
							}
							else // Size & Notching
							{
								var length = GeomOperation.GetLength(weldPli[0]);
								var side = GetSideY(lcs, solidPoints);
								// One line on the solid weld's side, appended to the matching
								// Shared1 object only if it crosses plate1; AddSections then sets
								// PositiveSide to true.
								if (side > 0)
								{
									var weldPlpPositive = CreateOffset(lcs, length, offSetSize);
									this.AddSections(fatigueSections, arcFStructPosShared1, weldPlpPositive, lcs, plate1);
                                }
								else
								{
									var weldPlpNegative = CreateOffset(lcs, length, -offSetSize);
									this.AddSections(fatigueSections, arcFStructNegShared1, weldPlpNegative, lcs, plate1);
                                }
							}
							#endregion

							#region Edge plate
							IPolyLine3D weldPlp = new PolyLine3D(new ISegment3D[] { wGeometry.Line2[i] });
							if (reverted)
							{
								weldPlp = GeomOperation.Reverse(weldPlp);
							}

							var weldLength = GeomOperation.GetLength(weldPlp[0]);

							lcsEdge.Origin = weldPlp[0].StartPoint;
							IPoint3D xVirtualPoint2 = lcsEdge.TransformToGCS(new Point3D(0, 0, 1));
							var lcs2 = GeomOperation.GetLCSMatrix(weldPlp[0].StartPoint, weldPlp[0].EndPoint, xVirtualPoint2, Plane.XZ);

                            //Get the sectional line
                            IPolyLine3D weldPlpPositive2 = CreateOffset(lcs2, weldLength, offSetSize);
                            this.AddSections(fatigueSections, arcFStructPosShared2, weldPlpPositive2, lcs2, plate2);
							
							IPolyLine3D weldPlpNegative2 = CreateOffset(lcs2, weldLength, -offSetSize);
							this.AddSections(fatigueSections, arcFStructNegShared2, weldPlpNegative2, lcs2, plate2);
							#endregion
						}
                    }
                }
            }
            return weldSections;
        }

        /// <summary>
        /// Treats a group as reversed when the second weld's Line1 ends where the first weld's
        /// Line1 starts, within 0.0001. Only the first two welds are compared; a single weld is
        /// never reversed.
        /// </summary>
        private bool IsReverted(IList<IWeld> welds)
        {
            if (welds.Count > 1)
            {
                var startPoint = welds[0].Geometry.Line1.Segments.First().StartPoint;
                var endPoint = welds[1].Geometry.Line1.Segments.Last().EndPoint;
				if (GeomOperation.IsEqual(startPoint, endPoint, 0.0001))
                {
					return true;
                }
            }
			return false;
        }

		/// <summary>
		/// Returns +1 when the end point from GetThicknessPoints lies on the positive local y side
		/// of the segment frame and -1 otherwise, including exactly on the axis.
		/// </summary>
		private double GetSideY(IMatrix44 lineAreaSegmentLcs, IList<IPoint3D> points)
		{
			AnalysisModelCreatorOperations.GetThicknessPoints(points, out IPoint3D startP, out IPoint3D endP);
			return lineAreaSegmentLcs.TransformToLCS(endP).Y > 0 ? 1 : -1;
		}

		/// <summary>
		/// Returns weld stresses minus reference stresses for each weld key and node key present in
		/// both maps; anything missing from the reference is dropped. Arrays are subtracted element
		/// by element over the first array's length, so [5, 3] minus [2, 1] gives [3, 2], and the
		/// reference array must be at least as long.
		/// </summary>
		internal static IDictionary<int, IDictionary<int, float[]>> Subtract(IDictionary<int, IDictionary<int, float[]>> weldStresses, IDictionary<int, IDictionary<int, float[]>> weldStressesReference)
		{
			IDictionary<int, IDictionary<int, float[]>> retValues = new Dictionary<int, IDictionary<int, float[]>>();
			foreach (var nodeToTensors in weldStresses)
			{
				IDictionary<int, float[]> nodeToTensors2;
				if (weldStressesReference.TryGetValue(nodeToTensors.Key, out nodeToTensors2))
				{
					var retDict = new Dictionary<int, float[]>();
					retValues.Add(nodeToTensors.Key, retDict);
					var dictOut = nodeToTensors.Value;

					foreach (var keyVal in dictOut)
					{
						float[] tensors2;
						if (nodeToTensors2.TryGetValue(keyVal.Key, out tensors2))
						{
							var tensors = keyVal.Value;
							var output = new float[tensors.Length];
							for (int i = 0; i < tensors.Length; i++)
								output[i] = tensors[i] - tensors2[i];

							retDict.Add(keyVal.Key, output);
						}
					}
				}
			}
			return retValues;
		}

		/// <summary>
		/// Subtracts reference bolt forces from actual ones per bolt key and shear plane index,
		/// component by component for all six force values. It returns null when the two results
		/// hold a different number of bolts. Each actual key must exist in the reference, and its
		/// list must have at least as many shear planes.
		/// </summary>
		internal static BoltInternalForces Subtract(BoltInternalForces boltMemberForces, BoltInternalForces boltMemberForcesReference)
		{
			var retValues = new BoltInternalForces();
			if (boltMemberForces.BoltsForces.Count == boltMemberForcesReference.BoltsForces.Count)
			{
				foreach (var keyVal in boltMemberForces.BoltsForces)
				{
					var forceList = keyVal.Value;
					var forceList2 = boltMemberForcesReference.BoltsForces[keyVal.Key];

					var retList = new BoltInternalForcesShearPlanes();
					retValues.BoltsForces.Add(keyVal.Key, retList);
					for (int i = 0; i < forceList.Count; i++)
					{
						var force = forceList[i];
						var force2 = forceList2[i];
						var output = new InternalForce()
						{
							N = force.N - force2.N,
							Qy = force.Qy - force2.Qy,
							Qz = force.Qz - force2.Qz,
							Mx = force.Mx - force2.Mx,
							My = force.My - force2.My,
							Mz = force.Mz - force2.Mz
						};

						retList.Add(output);
					}
				}
				return retValues;
			}
			return null;
		}

		/// <summary>
		/// Subtracts the reference node tensors from the actual ones for each plate and node
		/// present in both maps (actual minus reference), giving the stress ranges NominalStress is
		/// called with. Nothing is returned; nodes that exist only on one side are left as they
		/// are.
		/// </summary>
		internal void StressDifference(IDictionary<int, FatigueStressPlate> actualFatigueStressNodes, IDictionary<int, FatigueStressPlate> referenceFatigueStressNodes)
		{
			foreach (var nodeToTensors in referenceFatigueStressNodes)
			{
				FatigueStressPlate nodeToTensors2;
				if (actualFatigueStressNodes.TryGetValue(nodeToTensors.Key, out nodeToTensors2))
				{
					foreach (var keyVal in nodeToTensors.Value.FatigueStressNode)
					{
						FatigueStress tensors2;
						if (nodeToTensors2.FatigueStressNode.TryGetValue(keyVal.Key, out tensors2))
						{
							var tensors = keyVal.Value;
							tensors2.Up -= tensors.Up;
							tensors2.Down -= tensors.Down;
						}
					}
				}
			}
		}

		/// <summary>
		/// True when the segment's start point has a positive z in the given frame; a point on the
		/// plane counts as false.
		/// </summary>
		private bool PositiveSide(IMatrix44 lineAreaSegmentLcs, ISegment3D segment3D)
		{
			return lineAreaSegmentLcs.TransformToLCS(segment3D.StartPoint).Z > 0;
		}

		/// <summary>
		/// Builds a one-segment line parallel to the frame's x axis, shifted by offsetSize along
		/// its y axis. For length 0.2 and offset 0.01, the local points (0, 0.01, 0) and (0.2,
		/// 0.01, 0) are moved to global coordinates.
		/// </summary>
		private IPolyLine3D CreateOffset(IMatrix44 lineAreaSegmentLcs, double length, double offsetSize)
		{
			Point3D pStart = new Point3D(0, offsetSize, 0);
			Point3D pEnd = new Point3D(length, offsetSize, 0);
			var pStartGCS = lineAreaSegmentLcs.TransformToGCS(pStart);
			var pEndGCS = lineAreaSegmentLcs.TransformToGCS(pEnd);
			LineSegment3D line = new LineSegment3D(pStartGCS, pEndGCS);
			return new PolyLine3D(new ISegment3D[] { line });
		}

		/// <summary>
		/// Integrates node stresses along each section line into one Up and Down tensor per line
		/// segment. Node weights come from the analysis model for the plate and its neighbouring
		/// hollow-section plates; each node tensor is scaled by its ForceX weight, rotated from the
		/// FEM element system into the segment's frame, and summed. Segments whose nodes have no
		/// stresses still get an entry, and Add throws if a segment object appears twice.
		/// </summary>
		internal IDictionary<ISegment3D, FatigueStress> NominalStress(IDictionary<int, FatigueStressPlate> referenceFatigueStressNodes, IList<Tuple<int, IPolyLine3D>> sectionLines, IConnectionModel connectionModel)
		{
			IDictionary<ISegment3D, FatigueStress> retValues = new Dictionary<ISegment3D, FatigueStress>();
			double accuracy = 0.003;
			foreach (var keyVal in sectionLines)
			{
				IPolyLine3D singleCut = keyVal.Item2;
				// The indexer throws if the section line names a plate missing from AllPlates.
				IPlate plateArea = connectionModel.AllPlates[keyVal.Item1];
				IList<IPlate> arcs = GetCloseArcs(connectionModel, plateArea);
				FatigueStressPlate nodeStresses;
				if (referenceFatigueStressNodes.TryGetValue(plateArea.UniqueId, out nodeStresses))
				{
					// Splits the cut into segments and lists the weighted FEM nodes of each; the
					// 0.003 accuracy is passed on unchanged.
					IDictionary<ISegment3D, IList<ForceInNode>> segmentToWeights = AnalysisModelCreatorOperations.GetNodeWeightSection(conItemFEM.AnalysisModel, plateArea, arcs, singleCut, accuracy);
					Matrix44 lcsEdge = new Matrix44(plateArea.LCS);
					IMatrix44 lcsEdgeAnm = this.PlateLCSanm(plateArea);
					foreach (var keyVal2 in segmentToWeights)
					{
						ISegment3D segmentLine = keyVal2.Key;
						FatigueStress fatigueStress = new FatigueStress()
						{
							Down = new Tensor(),
							Up = new Tensor()
						};
						retValues.Add(segmentLine, fatigueStress);
						lcsEdge.Origin = segmentLine.StartPoint;
						IPoint3D xVirtualPoint = lcsEdge.TransformToGCS(new Point3D(0, 0, 1));
						// The segment frame is built like the weld frames: x along the segment,
						// the third point one unit along the plate's local z from the start.
						var lcs = GeomOperation.GetLCSMatrix(segmentLine.StartPoint, segmentLine.EndPoint, xVirtualPoint, Plane.XZ);
						foreach (var nodeForce in keyVal2.Value)
						{
							FatigueStress fatigueStressNode;
							if (nodeStresses.FatigueStressNode.TryGetValue(nodeForce.IdNode, out fatigueStressNode))
							{
								var outDown = new Tensor(fatigueStressNode.Down.SigmaX * nodeForce.ForceX, fatigueStressNode.Down.SigmaY * nodeForce.ForceX, fatigueStressNode.Down.TauXY * nodeForce.ForceX);
								var outUp = new Tensor(fatigueStressNode.Up.SigmaX * nodeForce.ForceX, fatigueStressNode.Up.SigmaY * nodeForce.ForceX, fatigueStressNode.Up.TauXY * nodeForce.ForceX);
								// The rotation angle is the angle between the y axis of the FEM
								// element system and the segment frame's y axis; it depends only
								// on the segment, so every node of a segment uses the same angle.
								var angle = GeomOperation.GetAngle(lcsEdgeAnm.AxisY, lcs.AxisY);
								var transformedTensorDown = outDown.Transformation(angle);
								var transformedTensorUp = outUp.Transformation(angle);
								fatigueStress.Down += transformedTensorDown;
								fatigueStress.Up += transformedTensorUp;
							}
						}
					}
				}
			}
			return retValues;
		}

		/// <summary>
		/// Samples the section line into WPF points, using GeomOperation.ConvertPolylineToPointList
		/// with the settings shown.
		/// </summary>
		internal List<MediaPoint3D> SectionLineToPoints(IPolyLine3D sectionLine)
		{
			List<MediaPoint3D> ret = new List<MediaPoint3D>();
			IList<IPoint3D> points = new List<IPoint3D>();
			GeomOperation.ConvertPolylineToPointList(sectionLine, points, true, 15);
			foreach (var pointI in points)
			{
				var point3D = GeomOperation.ToMediaPoint(pointI);
				ret.Add(point3D);
			}
			return ret;
		}

		/// <summary>
		/// Rebuilds the local system of the plate's first FEM element from its CORD2R record: z
		/// points from the origin to PointZ, x points from the origin to PointZX projected onto the
		/// plane normal to z, and y comes from the product of z and x. Without elements or a
		/// matching record the identity matrix is returned; the record dictionary is rebuilt on
		/// every call.
		/// </summary>
		private IMatrix44 PlateLCSanm(IPlate plate)
		{
			IMatrix44 lcs = new Matrix44();
			lcs.SetToIdentity();
			Dictionary<int, ICord2R> cord2R = conItemFEM.AnalysisModel.Cord2Rs.ToDictionary(b => b.ID, b => b);
			IList<IFemElement2D> femE;
			if (conItemFEM.AnalysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out femE))
			{
				var femElement2D = femE.FirstOrDefault();
				ICord2R cExact0;
				if (femElement2D != null && cord2R.TryGetValue(femElement2D.Mcid, out cExact0))
				{
					var zdir = GeomOperation.Subtract(cExact0.PointZ, cExact0.PointOrigin).Normalize;
					IMatrix44 lcs1 = GeomOperation.GetLCSMatrix(zdir);
					lcs1.Origin = cExact0.PointOrigin;
					var projectedToXZ = lcs1.TransformToLCS(cExact0.PointZX);
					projectedToXZ.Z = 0;
					var prXZGCS = lcs1.TransformToGCS(projectedToXZ);
					var xdir = GeomOperation.Subtract(prXZGCS, cExact0.PointOrigin).Normalize;
					var ydir = zdir * xdir;
					lcs = new Matrix44(cExact0.PointOrigin, xdir, ydir);
				}
			}
			return lcs;
		}

		/// <summary>
		/// Appends a step diagram of Up TauXY along the section: each segment adds two points at
		/// its start and end distance with the same value. Segments of length 0.1 and 0.2 with
		/// values 5 and 8 give (0, 5), (0.1, 5), (0.1, 8), (0.3, 8). Distances follow the map's
		/// enumeration order, and the list is not cleared first.
		/// </summary>
		internal void ShearStressDiagramUpx(IDictionary<ISegment3D, FatigueStress> nominalStress, List<double[]> stressDiagram)
		{
			double lastLength = 0;
			double singleLength = 0;
			foreach (var pairSegStress in nominalStress)
			{
				singleLength += GeomOperation.GetLength(pairSegStress.Key);
				var startSegPoint = new double[2]{
					lastLength,
					pairSegStress.Value.Up.TauXY
				};
				stressDiagram.Add(startSegPoint);

				var endSegPoint = new double[2]{
					singleLength,
					pairSegStress.Value.Up.TauXY
				};
				stressDiagram.Add(endSegPoint);
				lastLength = singleLength;
			}
		}

		/// <summary>
		/// Same step diagram as ShearStressDiagramUpx, using the Down TauXY values.
		/// </summary>
		internal void ShearStressDiagramDnx(IDictionary<ISegment3D, FatigueStress> nominalStress, List<double[]> stressDiagram)
		{
			double lastLength = 0;
			double singleLength = 0;
			foreach (var pairSegStress in nominalStress)
			{
				singleLength += GeomOperation.GetLength(pairSegStress.Key);
				var startSegPoint = new double[2]{
					lastLength,
					pairSegStress.Value.Down.TauXY
				};
				stressDiagram.Add(startSegPoint);

				var endSegPoint = new double[2]{
					singleLength,
					pairSegStress.Value.Down.TauXY
				};
				stressDiagram.Add(endSegPoint);
				lastLength = singleLength;
			}
		}


		/// <summary>
		/// Same step diagram as ShearStressDiagramUpx, using the Up SigmaY values.
		/// </summary>
		internal void NormalStressDiagramUpx(IDictionary<ISegment3D, FatigueStress> nominalStress, List<double[]> stressDiagram)
		{
			double lastLength = 0;
			double singleLength = 0;
			foreach (var pairSegStress in nominalStress)
			{
				singleLength += GeomOperation.GetLength(pairSegStress.Key);
				var startSegPoint = new double[2]{
					lastLength,
					pairSegStress.Value.Up.SigmaY
				};
				stressDiagram.Add(startSegPoint);

				var endSegPoint = new double[2]{
					singleLength,
					pairSegStress.Value.Up.SigmaY
				};
				stressDiagram.Add(endSegPoint);
				lastLength = singleLength;
			}
		}

		/// <summary>
		/// Same step diagram as ShearStressDiagramUpx, using the Down SigmaY values.
		/// </summary>
		internal void NormalStressDiagramDnx(IDictionary<ISegment3D, FatigueStress> nominalStress, List<double[]> stressDiagram)
		{
			double lastLength = 0;
			double singleLength = 0;
			foreach (var pairSegStress in nominalStress)
			{
				singleLength += GeomOperation.GetLength(pairSegStress.Key);
				var startSegPoint = new double[2]{
					lastLength,
					pairSegStress.Value.Down.SigmaY
				};
				stressDiagram.Add(startSegPoint);

				var endSegPoint = new double[2]{
					singleLength,
					pairSegStress.Value.Down.SigmaY
				};
				stressDiagram.Add(endSegPoint);
				lastLength = singleLength;
			}
		}

		/// <summary>
		/// Picks the governing Up stress: one tracker keeps the largest positive SigmaY, the other
		/// the most negative non-positive SigmaY, each with its TauXY. The one with the larger
		/// absolute SigmaY wins, and a tie goes to the positive one. For SigmaY values 40, -60 and
		/// 10 the trackers end at 40 and -60, and -60 with its shear is returned. Both trackers
		/// start as parameterless Tensors.
		/// </summary>
		internal Tensor NominalStressValueUp(IDictionary<ISegment3D, FatigueStress> nominalStress)
		{
			Tensor output = new Tensor();
			Tensor output2 = new Tensor();
			foreach (var pairSegStress in nominalStress)
			{
				if (pairSegStress.Value.Up.SigmaY > 0)
				{
					if (output.SigmaY < pairSegStress.Value.Up.SigmaY)
					{
						output.SigmaY = pairSegStress.Value.Up.SigmaY;
						output.TauXY = pairSegStress.Value.Up.TauXY;
					}
				}
				else
				{
					if (output2.SigmaY > pairSegStress.Value.Up.SigmaY)
					{
						output2.SigmaY = pairSegStress.Value.Up.SigmaY;
						output2.TauXY = pairSegStress.Value.Up.TauXY;
					}
				}
			}
			if (Math.Abs(output.SigmaY) < Math.Abs(output2.SigmaY))
			{
				return output2;
			}
			else
			{
				return output;
			}
		}

		/// <summary>
		/// Same selection as NominalStressValueUp but on Up TauXY, returning the governing shear
		/// together with the SigmaY of the same segment.
		/// </summary>
		internal Tensor NominalStressValueUp2(IDictionary<ISegment3D, FatigueStress> nominalStress)
		{
			Tensor output = new Tensor();
			Tensor output2 = new Tensor();
			foreach (var pairSegStress in nominalStress)
			{
				if (pairSegStress.Value.Up.TauXY > 0)
				{
					if (output.TauXY < pairSegStress.Value.Up.TauXY)
					{
						output.SigmaY = pairSegStress.Value.Up.SigmaY;
						output.TauXY = pairSegStress.Value.Up.TauXY;
					}
				}
				else
				{
					if (output2.TauXY > pairSegStress.Value.Up.TauXY)
					{
						output2.SigmaY = pairSegStress.Value.Up.SigmaY;
						output2.TauXY = pairSegStress.Value.Up.TauXY;
					}
				}
			}
			if (Math.Abs(output.TauXY) < Math.Abs(output2.TauXY))
			{
				return output2;
			}
			else
			{
				return output;
			}
		}

		/// <summary>
		/// Same selection as NominalStressValueUp, applied to the Down tensors.
		/// </summary>
		internal Tensor NominalStressValueDn(IDictionary<ISegment3D, FatigueStress> nominalStress)
		{
			Tensor output = new Tensor();
			Tensor output2 = new Tensor();
			foreach (var pairSegStress in nominalStress)
			{
				if (pairSegStress.Value.Down.SigmaY > 0)
				{
					if (output.SigmaY < pairSegStress.Value.Down.SigmaY)
					{
						output.SigmaY = pairSegStress.Value.Down.SigmaY;
						output.TauXY = pairSegStress.Value.Down.TauXY;
					}
				}
				else
				{
					if (output2.SigmaY > pairSegStress.Value.Down.SigmaY)
					{
						output2.SigmaY = pairSegStress.Value.Down.SigmaY;
						output2.TauXY = pairSegStress.Value.Down.TauXY;
					}
				}
			}
			if (Math.Abs(output.SigmaY) < Math.Abs(output2.SigmaY))
			{
				return output2;
			}
			else
			{
				return output;
			}
		}

		/// <summary>
		/// Same selection as NominalStressValueUp2, applied to the Down tensors: the governing
		/// TauXY with its SigmaY.
		/// </summary>
		internal Tensor NominalStressValueDn2(IDictionary<ISegment3D, FatigueStress> nominalStress)
		{
			Tensor output = new Tensor();
			Tensor output2 = new Tensor();
			foreach (var pairSegStress in nominalStress)
			{
				if (pairSegStress.Value.Down.TauXY > 0)
				{
					if (output.TauXY < pairSegStress.Value.Down.TauXY)
					{
						output.SigmaY = pairSegStress.Value.Down.SigmaY;
						output.TauXY = pairSegStress.Value.Down.TauXY;
					}
				}
				else
				{
					if (output2.TauXY > pairSegStress.Value.Down.TauXY)
					{
						output2.SigmaY = pairSegStress.Value.Down.SigmaY;
						output2.TauXY = pairSegStress.Value.Down.TauXY;
					}
				}
			}
			if (Math.Abs(output.TauXY) < Math.Abs(output2.TauXY))
			{
				return output2;
			}
			else
			{
				return output;
			}
		}
    }
}
