/*
 * Creates welds between the plates of two connected beams, and moves existing welds from newly
 * created plates onto the plates they replaced. WeldBeams pairs the plates of the modified and
 * cutting beams and asks PlanesIntersectionCalculationStrategy which welds are missing between
 * them. It then builds a weld line and a parallel line for each weld it keeps and queues them with
 * copied parameters. ReconstructWelds queues copies of welds whose first contour segment lies on
 * the matching moved plate, then removes the originals. Both hand their queue to
 * CreateModifyedBeamPreviousWeldParams, which creates the welds and adjusts butt weld codes
 * against a bounding box of the modified beam's plates taken at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Stateless helpers; the only object shared between calls is the ClipperController passed to
	/// WeldBeams, which is cleared before each use.
	/// </summary>
	public static class SurfaceCutAllWelds
	{

		/// <summary>
		/// The method goes through the plates of both beams and creates the welds which are missing between them.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="context"></param>
		/// <param name="modifiedBeam"></param>
		/// <param name="cuttingBeam">End plate or the beam which is causing the cut</param>
		/// <param name="weldParam"></param>
		/// <param name="flangesWeldParam"></param>
		/// <param name="weldClipper"></param>
		public static void WeldBeams(IConnectionModel model, IScriptExecutionContext context ,IConnectedBeam modifiedBeam, IConnectedBeam cuttingBeam, IWeldDataParam weldParam, IWeldDataParam flangesWeldParam, ClipperController weldClipper)
		{

			// Plates of the modified beam come first, then those of the cutting beam; the pairs
			// built below follow this order.
			List<IPlate> cuttingPlates = new List<IConnectedBeam>()
			{
				modifiedBeam,
				cuttingBeam
			}.SelectMany(c => c.Plates).ToList();

			// The welds and bolts are taken from the model itself, not from either beam, and are
			// passed by reference to the missing-weld search.
			ICollection<IWeld> modifiedBeamWelds = WeldableHelper.GetWelds((Weldable)model);
			ICollection<IFastenerGrid> modifiedBeamBolts = BoltableHelper.GetBolts((Boltable)model);

			// Offset and angle tolerances handed to the missing-weld search.
			double offsetTol = 0.00001;
			double angleTol = 0.00001;

			// loop through all pairs of plates and try to resolve welding between them
			int firstWeldOrderIndex = 0;
			// Enumerable.Range takes a start and a count. With 4 plates the count is 3, so indices
			// 0, 1 and 2 are each paired with every later plate: 6 pairs, no plate paired with
			// itself and no pair listed twice. With zero or one plate the range is empty. Pairs
			// whose plates share a WeldOrderIndex are dropped.
			int lastWeldOrderIndex = cuttingPlates.Count() <= 0 ? 0 : cuttingPlates.Count() - 1;
			List<MissingWeldInfo> missingWeldInfos = PlanesIntersectionCalculationStrategy.GetMissingWelds(
				Enumerable.Range(firstWeldOrderIndex, lastWeldOrderIndex)
				.Select(i => new { Index = i, Plate = cuttingPlates[i] })
				.SelectMany(c => cuttingPlates.Skip(c.Index + 1), (c, secondPlate) => new { First = c, SecondPlate = secondPlate })
				.Where(c => c.First.Plate.WeldOrderIndex != c.SecondPlate.WeldOrderIndex)
				.Select(c => (c.First.Plate, c.SecondPlate)),
				ref modifiedBeamWelds,
				ref modifiedBeamBolts,
				offsetTol,
				angleTol,
				true).ToList();

			List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)> modifyedBeamPreviousWeldParams = new List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)>();
			// Each result names a first and a second plate. The first is treated as the
			// modified-beam plate and carries the weld line; the second is treated as the cutting
			// plate and carries the parallel line.
			for (int missingWeldIndex = 0; missingWeldIndex < missingWeldInfos.Count(); missingWeldIndex++)
			{
				MissingWeldInfo missingWeldInfo = missingWeldInfos[missingWeldIndex];


				IPlate modifyedBeamPlate = missingWeldInfo.FirstPlate;


				var firstPlateFaceIndex = missingWeldInfo.FirstPlateFaceIndex;
				IPlate cuttingPlatePlate = missingWeldInfo.SecondPlate;
				var secondPlateFaceIndex = missingWeldInfo.SecondPlateFaceIndex;

				// the welds of the flanges have different parameters than the other ones
				IWeldDataParam oldWeldParameters = (IWeldPlatesParameter.IsFlangesPlate(modifyedBeamPlate) ? flangesWeldParam : weldParam);
				// UnWeld and FilletDoubleContinous leave this pair without a weld; every other
				// code produces one. A missing weld reported as Flank overrides the configured
				// code.
				WeldTypeCode typeCode = oldWeldParameters.GetWeldTypeCode();
				switch (typeCode)
				{
					case WeldTypeCode.UnWeld:
					case WeldTypeCode.FilletDoubleContinous:
						break;
					default:
						if (missingWeldInfo.WeldType == WeldTypeCode.Flank)
						{
							typeCode = WeldTypeCode.Flank;
						}

						// Create weld parameters 
						WeldDataParam weldDataParam = new SyneLin.Connections.Param.WeldDataParam();
						// A new parameter object is filled value by value from the chosen one,
						// with only the weld type code possibly changed.
						weldDataParam.SetList(oldWeldParameters.GetSumWeldSize());
						weldDataParam.SetPermissibleStressRatio(oldWeldParameters.GetPermissibleStressRatio());
						weldDataParam.SetMaterialEfficiencyFactor(oldWeldParameters.GetMaterialEfficiencyFactor());
						weldDataParam.SetWaistFactor(oldWeldParameters.GetWaistFactor());
						weldDataParam.SetFatigueCutOffLimit(oldWeldParameters.GetFatigueCutOffLimit());
						weldDataParam.SetNumberOfFatigueCycles(oldWeldParameters.GetNumberOfFatigueCycles());
						weldDataParam.SetWeldTypeCode(typeCode);
						WeldDataParam newWeldParamters = weldDataParam;


						// the weld line is the cut line of the face of the modified beam plate
						(int firstPlateSegmentIndex, ISegment3D cuttingElementCutLine) modyfiedBeamIntersection = modifyedBeamPlate.GetPlateSegments().FirstOrDefault(c => c.Item1 == firstPlateFaceIndex);

						// FirstOrDefault on a value tuple yields (0, null) when no segment has the
						// face index, and this test catches that case; a real match at index 0
						// with a non-null line still passes.
						if (modyfiedBeamIntersection.firstPlateSegmentIndex == 0 && modyfiedBeamIntersection.cuttingElementCutLine == null)
							throw new Exception("Weld cutting failed.");

						IPolyLine3D weldLine = new PolyLine3D(modyfiedBeamIntersection.cuttingElementCutLine);

						IPolyLine3D cuttingLine;
						if (missingWeldInfo.WeldType == WeldTypeCode.Flank)
						{
							// in case of flank weld use the cut line of the face of the cutting plate
							(int secondPlateSegmentIndex, ISegment3D cuttingElementCutLine) cuttingPlateIntersection = cuttingPlatePlate.GetPlateSegments().FirstOrDefault(c => c.Item1 == secondPlateFaceIndex);

							if (cuttingPlateIntersection.secondPlateSegmentIndex == 0 && cuttingPlateIntersection.cuttingElementCutLine == null)
								throw new Exception("Weld cutting failed.");

							cuttingLine = new PolyLine3D(cuttingPlateIntersection.cuttingElementCutLine);
						}
						else
						{
							// project the weld line onto the plane of the cutting plate
							Vector3D verticalDirectionVector = cuttingPlatePlate.Plane.Normal;
							// A line through each end of the weld line along the cutting plate
							// normal meets that plate's plane at the orthogonal projection of the
							// point. The two intersections form the projected segment.
							Point3D firstPointCuttingElementCutLine = modyfiedBeamIntersection.cuttingElementCutLine.GetStartPoint().ToMedia3DPoint();
							Point3D secondPointCuttingElementCutLine = modyfiedBeamIntersection.cuttingElementCutLine.GetEndPoint().ToMedia3DPoint();
							CI.Geometry3D.StraightLine verticalCuttingLine1 = new CI.Geometry3D.StraightLine(ref firstPointCuttingElementCutLine, ref verticalDirectionVector);
							CI.Geometry3D.StraightLine verticalCuttingLine2 = new CI.Geometry3D.StraightLine(ref secondPointCuttingElementCutLine, ref verticalDirectionVector);
							IPoint3D firstCuttingElementalLineCrossSectionIntersection = cuttingPlatePlate.Plane.GetIntersection(ref verticalCuttingLine1).ToIPoint3D();
							IPoint3D secondCuttingElementCrossSectionIntersection = cuttingPlatePlate.Plane.GetIntersection(ref verticalCuttingLine2).ToIPoint3D();
							LineSegment3D cuttingElementSegmentInLcs = new LineSegment3D(firstCuttingElementalLineCrossSectionIntersection, secondCuttingElementCrossSectionIntersection);
							cuttingLine = new PolyLine3D(cuttingElementSegmentInLcs);
							Vector3D cuttingPlateCuttingLineDirection = cuttingElementSegmentInLcs.GetDirection();

							// check that the projected points lie on the cutting plate
							IntersectionResults firstPointPosition = cuttingPlatePlate.Geometry.Outline.IsPointInside(firstCuttingElementalLineCrossSectionIntersection, 1e-05, 0.0001, false);
							IntersectionResults secondPointPosition = cuttingPlatePlate.Geometry.Outline.IsPointInside(secondCuttingElementCrossSectionIntersection, 1e-05, 0.0001, false);
							// Any result other than OutSide or Undefined counts as lying on the
							// plate, so points on the outline edge are accepted.
							bool isFirstPointOnPlate = firstPointPosition != IntersectionResults.OutSide && firstPointPosition != IntersectionResults.Undefined;
							bool isSecondPointOnPlate = secondPointPosition != IntersectionResults.OutSide && secondPointPosition != IntersectionResults.Undefined;
							if (!isFirstPointOnPlate || !isSecondPointOnPlate)
							{
								// clip the projected line by the outline of the cutting plate
								IPoint3D firstPointInPlateLcs = cuttingPlatePlate.LCS.GetPointCsPlanePosition(firstCuttingElementalLineCrossSectionIntersection);
								IPoint3D secondPointInPlateLcs = cuttingPlatePlate.LCS.GetPointCsPlanePosition(secondCuttingElementCrossSectionIntersection);
								Polygon2D projectedLine2D = new Polygon2D(new System.Windows.Point[]
								{
									new System.Windows.Point(firstPointInPlateLcs.X, firstPointInPlateLcs.Y),
									new System.Windows.Point(secondPointInPlateLcs.X, secondPointInPlateLcs.Y)
								});
								IPolyLine2D cuttingPlateOutline2D = cuttingPlatePlate.Geometry.Outline.ConvertTo2D(cuttingPlatePlate.LCS);
								// The shared clipper is cleared first so that paths from an
								// earlier pair don't take part in this intersection.
								weldClipper.Clear();
								weldClipper.AddPath(projectedLine2D, PolyType.ptSubject);
								weldClipper.AddPath(cuttingPlateOutline2D, PolyType.ptClip);
								List<IPolygon2D> clippedPolygons = weldClipper.Intersection().ToList();
								// If the segment doesn't overlap the outline at all, an exception
								// is thrown. If clipping leaves several pieces, the one with the
								// largest area is kept.
								if (clippedPolygons.Count > 0)
								{
									IPolygon2D clippedPolygon = clippedPolygons[0];
									if (clippedPolygons.Count > 1)
									{
										// take the largest part
										clippedPolygon = clippedPolygons.Select(p => (p, p.Area)).OrderByDescending(p => p.Item2).First().Item1;
									}
									cuttingLine = GeometryTools.ConvertTo3D(clippedPolygon, cuttingPlatePlate.LCS) as PolyLine3D;
								}
								else
								{
									throw new Exception("Cutting has ended with error.");
								}

								// Only the first segment of the clipped line is used from here on.
								cuttingElementSegmentInLcs = cuttingLine.Segments[0] as LineSegment3D;
								cuttingPlateCuttingLineDirection = cuttingElementSegmentInLcs.GetDirection();

								// build the planes perpendicular to the cutting line in its end points and trim the weld line by them
								Plane3D firstCuttingPlane = new Plane3D();
								// Two planes, normal to the clipped segment and passing through
								// its ends, are intersected with the original weld line; the weld
								// line is trimmed to the stretch between those two points.
								firstCuttingPlane.SetPoint(cuttingElementSegmentInLcs.GetStartPoint().ToMedia3DPoint());
								firstCuttingPlane.SetNormal(cuttingPlateCuttingLineDirection);
								Plane3D secondCuttingPlane = new Plane3D();
								secondCuttingPlane.SetPoint(cuttingElementSegmentInLcs.GetEndPoint().ToMedia3DPoint());
								secondCuttingPlane.SetNormal(cuttingPlateCuttingLineDirection);
								Point3D firstWeldPoint = firstCuttingPlane.GetIntersection(modyfiedBeamIntersection.cuttingElementCutLine as LineSegment3D);
								Point3D secondWeldPoint = secondCuttingPlane.GetIntersection(modyfiedBeamIntersection.cuttingElementCutLine as LineSegment3D);
								if (!firstWeldPoint.IsUndefined() && !secondWeldPoint.IsUndefined())
								{
									Point3D weldLineStartPoint = modyfiedBeamIntersection.cuttingElementCutLine.GetStartPoint().ToMedia3DPoint();
									Point3D weldLineEndPoint = modyfiedBeamIntersection.cuttingElementCutLine.GetEndPoint().ToMedia3DPoint();
									// GetRelativePosition places each trimmed point along the
									// original weld line. Together, the two range tests cover
									// positions from -1 through 0 to 1, with a tolerance of 1e-06.
									double firstWeldPointPosition = GeomOperation.GetRelativePosition(ref weldLineStartPoint, ref weldLineEndPoint, ref firstWeldPoint);
									double secondWeldPointPosition = GeomOperation.GetRelativePosition(ref weldLineStartPoint, ref weldLineEndPoint, ref secondWeldPoint);
									bool isFirstWeldPointInRange = MathTools.IsInRange(0d, 1d, firstWeldPointPosition, 1e-06) || MathTools.IsInRange(-1d, 0d, firstWeldPointPosition, 1e-06);
									bool isSecondWeldPointInRange = MathTools.IsInRange(0d, 1d, secondWeldPointPosition, 1e-06) || MathTools.IsInRange(-1d, 0d, secondWeldPointPosition, 1e-06);
									IPoint3D[] weldLineEndPoints = new IPoint3D[] { modyfiedBeamIntersection.cuttingElementCutLine.GetStartPoint(), modyfiedBeamIntersection.cuttingElementCutLine.GetEndPoint() };
									// A point that fails the range test is replaced by a weld-line
									// end point equal to it within 1e-05. If no end point matches,
									// the computed point is kept.
									if (!isFirstWeldPointInRange)
									{
										IPoint3D endPoint = weldLineEndPoints.FirstOrDefault(p => p.IsEqual(firstWeldPoint.ToIPoint3D(), 1e-05));
										if (endPoint != null)
										{
											firstWeldPoint = endPoint.ToMedia3DPoint();
										}
									}
									if (!isSecondWeldPointInRange)
									{
										IPoint3D endPoint = weldLineEndPoints.FirstOrDefault(p => p.IsEqual(secondWeldPoint.ToIPoint3D(), 1e-05));
										if (endPoint != null)
										{
											secondWeldPoint = endPoint.ToMedia3DPoint();
										}
									}
									LineSegment3D trimmedWeldSegment = new LineSegment3D();
									trimmedWeldSegment.SetStartPoint(firstWeldPoint.ToIPoint3D());
									trimmedWeldSegment.SetEndPoint(secondWeldPoint.ToIPoint3D());
									weldLine = new PolyLine3D(trimmedWeldSegment);
								}
								else
								{
									// If either plane misses the weld line, the point is undefined
									// and an exception is thrown.
									throw new Exception("Cutting has ended with error.");
								}
							}
						}

						// get the first segments of both lines
						var firstSegmentOfTheModifyedBeamPlate = weldLine.Segments[0];
						var firstSegmentOfTheCuttingPlate = cuttingLine.Segments[0];

						Vector3D firstSegmentOfTheModifyedBeamPlateVector = firstSegmentOfTheModifyedBeamPlate.GetDirection();
						Vector3D firstSegmentOfTheCuttingPlateVector = firstSegmentOfTheCuttingPlate.GetDirection();
						// If the two first segments run in opposite directions, the parallel
						// line is reversed before it is stored.
						if (VectorMath.DotProduct(firstSegmentOfTheModifyedBeamPlateVector,firstSegmentOfTheCuttingPlateVector) < 0)
						{
							cuttingLine = cuttingLine.GetInverted();
						}

						// The weld line becomes the contour and the cutting-plate line the
						// parallel line. The tuple stores the cutting plate first and the
						// modified-beam plate second, which is the element order the weld is later
						// created with.
						WeldGeometry weldGeometry = WeldGeometry.Create();
						weldGeometry.SetContour(weldLine);
						weldGeometry.SetParalelLine(cuttingLine);
						modifyedBeamPreviousWeldParams.Add((cuttingPlatePlate, modifyedBeamPlate, weldGeometry, newWeldParamters, missingWeldInfo));
						break;
				}
			}


			// Create welds according to the received data

			CreateModifyedBeamPreviousWeldParams(modifyedBeamPreviousWeldParams, model, context, modifiedBeam);

		}

		

		/// <summary>
		/// For every moved plate check if its welds lie on the new plate and recreate them
		/// </summary>
		/// <param name="newPlatePairs"></param>
		/// <param name="model"></param>
		/// <param name="context"></param>
		/// <param name="modifiedBeam"></param>
		public static void ReconstructWelds(List<(IPlate movedPlate, IPlate newPlate)> newPlatePairs, IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam)
		{
			// Receives the distance from GetClosestSegment; it is shared by all welds and
			// overwritten by each call.
			double dist = 0;

			// Original welds that were copied onto a moved plate. They are removed only after all
			// pairs are scanned, so the model keeps its welds while each plate's GetWelds is being
			// enumerated.
			List<IWeld> newWelds = new List<IWeld>();
			List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)> modifyedBeamPreviousWeldParams = new List<(IWeldable, IWeldable, WeldGeometry, WeldDataParam, MissingWeldInfo)>();
			// Reconstruct welds connected to new plates
			for (int i = 0; i < newPlatePairs?.Count; i++)
			{
				// The new plate currently holds the welds; matching welds are recreated on the
				// moved plate.
				IPlate modifiedBeamPlate = newPlatePairs[i].newPlate;
				IPlate cuttingElementPlate = newPlatePairs[i].movedPlate;

				var cuttingElementPlateSegments = cuttingElementPlate.Geometry.Outline.Segments;

				// check all welds connected to the new plate
				foreach (var weld in modifiedBeamPlate.GetWelds())
				{
					// Welds created by the current operation are skipped, so welds made earlier in
					// this run stay where they are.
					if (weld.Operation == context.Operation)
					{
						continue;
					}
					// The first element is the partner that the recreated weld keeps.
					var preciveltyConnectedElements = weld.Elements[0];

					// Only welds whose second element is the new plate are considered; all other
					// welds on it stay untouched.
					if (weld.Elements[1] == modifiedBeamPlate)
					{
						// check that the weld lies on the moved plate
						StraightLine weldStraightLine = new StraightLine(weld.GetGeometry().GetContour().Segments[0]);
						// The weld counts as lying on the moved plate when the line of its first
						// contour segment is at zero distance, within 1e-06, from the nearest
						// outline segment of that plate. The sign of the distance is ignored.
						ISegment3D closestElementsPairSegment = GeometryTools.GetClosestSegment(cuttingElementPlateSegments, weldStraightLine, ref dist, 1e-06);
						dist = Math.Abs(dist);
						if (MathTools.IsZero(dist, 1e-06))
						{
							IWeldDataParam weldDataParam = weld.Parameter as IWeldDataParam;


							// UnWeld welds are neither copied nor removed.
							if (weldDataParam.GetWeldTypeCode() != WeldTypeCode.UnWeld)
							{

								// Create weld parameters 
								WeldDataParam weldDataParam2 = new SyneLin.Connections.Param.WeldDataParam();
								weldDataParam2.SetList(weldDataParam.GetSumWeldSize());
								weldDataParam2.SetPermissibleStressRatio(weldDataParam.GetPermissibleStressRatio());
								weldDataParam2.SetMaterialEfficiencyFactor(weldDataParam.GetMaterialEfficiencyFactor());
								weldDataParam2.SetWaistFactor(weldDataParam.GetWaistFactor());
								weldDataParam2.SetFatigueCutOffLimit(weldDataParam.GetFatigueCutOffLimit());
								weldDataParam2.SetNumberOfFatigueCycles(weldDataParam.GetNumberOfFatigueCycles());
								weldDataParam2.SetWeldTypeCode(weldDataParam.GetWeldTypeCode());
								WeldDataParam newWeldParamters = weldDataParam2;

								// New PolyLine3D objects are built from the old contour and
								// parallel line and put into a fresh WeldGeometry.
								PolyLine3D weldContour = new PolyLine3D(weld.GetGeometry().GetContour());
								PolyLine3D weldParalelLine = new PolyLine3D(weld.GetGeometry().GetParalelLine());
								WeldGeometry weldGeometry = WeldGeometry.Create();
								weldGeometry.SetContour(weldContour);
								weldGeometry.SetParalelLine(weldParalelLine);

								// The entry keeps the partner as the first element and puts the
								// moved plate second. Its MissingWeldInfo carries only the weld
								// type, so a Flank weld gets Parallel placement again when it is
								// recreated.
								modifyedBeamPreviousWeldParams.Add((preciveltyConnectedElements, cuttingElementPlate, weldGeometry, newWeldParamters, new MissingWeldInfo() { WeldType = weldDataParam2.GetWeldTypeCode() }));

								newWelds.Add(weld);

							}
						}
					}
				}
			}

			// The originals are removed before their copies are created. With a null or empty pair
			// list the loop condition fails at once, so nothing is removed or queued.
			foreach (var weld in newWelds)
			{
				model.RemoveWeld(weld);
			}

			CreateModifyedBeamPreviousWeldParams(modifyedBeamPreviousWeldParams, model, context, modifiedBeam);
		}

		/// <summary>
		/// Creates the welds from the collected data
		/// </summary>
		/// <param name="modifyedBeamPreviousWeldParams"></param>
		/// <param name="model"></param>
		/// <param name="context"></param>
		/// <param name="modifiedBeam"></param>
		private static void CreateModifyedBeamPreviousWeldParams(List<(IWeldable element1, IWeldable element2, WeldGeometry weldGeometry, WeldDataParam weldParam, MissingWeldInfo missingWeldInfo)> modifyedBeamPreviousWeldParams, IConnectionModel model, IScriptExecutionContext context, IConnectedBeam modifiedBeam)
		{
			// The box covers every outline end point of the modified beam's plates, in the beam's
			// CsLine system. It is computed before any weld in the list is created and is used
			// only to decide butt weld codes.
			BoundingBox3D bBox = new BoundingBox3D();

			// bounding box of the plates of the modified beam in its coordinate system
			foreach (var plate in modifiedBeam.Plates)
			{
				foreach(var segment in plate.Geometry.Outline.Segments)
				{
					var pointItem1_Prev = modifiedBeam.CsLine.GetPointCsPlanePosition(segment.GetStartPoint());
					bBox.Update(pointItem1_Prev);

					var pointItem2_Prev = modifiedBeam.CsLine.GetPointCsPlanePosition(segment.GetEndPoint());
					bBox.Update(pointItem2_Prev);
				}
			}


			// creating the welds
			foreach (var weldData in modifyedBeamPreviousWeldParams)
			{
				// Welds are created in list order, each from its first element, second element and
				// parameters, and then given the geometry built earlier.
				IWeld weld = model.WeldFactory.CreateWeld(context, weldData.element1, weldData.element2, weldData.weldParam);
				weld.SetGeometry(weldData.weldGeometry);

				var weldTypeCode = weldData.weldParam.GetWeldTypeCode();

				// Placement depends on the reported weld type, not on the parameter code, which
				// may differ after the Flank override.
				if (weldData.missingWeldInfo.WeldType == WeldTypeCode.Flank)
				{
					weld.SetPlacement(WeldLinePlacemet.Parallel);
				}
				if (weldTypeCode == WeldTypeCode.Butt || weldTypeCode == WeldTypeCode.ButEdgePrepared)
				{
					CompleteUtlimateJointButt(weld, weldTypeCode, modifiedBeam, bBox);
				}
			}

		}


		/// <summary>
		/// Finds the bounding-box face closest to the weld's midpoint. When that face has index 1,
		/// the method swaps Butt and ButEdgePrepared; for any other index the code stays as it was.
		/// </summary>
		private static void CompleteUtlimateJointButt(IWeld weld, WeldTypeCode weldCode, IConnectedBeam modifiedBeam, BoundingBox3D bBoundingboxBeforeChange)
		{
			var weldPlate = weld.Elements[1] as IPlate;
			var commonPlate = weld.Elements[0];

			// The second element's local Z axis is normalized, turned into the beam's CsLine
			// system, and crossed with the plate's normal to the weldable plane position, giving
			// an offset direction.
			CI.Geometry3D.Vector3D plateAxis = new CI.Geometry3D.Vector3D(weldPlate.LCS.AxisZ);
			CI.Geometry3D.Vector3D v2 = GeomOperation.Normalize(ref plateAxis);
			v2 = modifiedBeam.CsLine.GetVectorCsPlanePosition(v2);
			v2 = VectorMath.CrossProduct(v2, weldPlate.GetNormalToWeldablePlanePosition());

			ISegment3D intersectingWeldSegment = weld.GetGeometry().GetContour().Segments[0];
			var weldPoint1 = intersectingWeldSegment.GetStartPoint().ToMedia3DPoint();
			var weldPoint2 = intersectingWeldSegment.GetEndPoint().ToMedia3DPoint();

			// The midpoint of the first contour segment is moved into the beam's CsLine system,
			// the same system the bounding box was built in.
			IPoint3D intersectionPoint1 = GeomOperation.GetMidPoint(ref weldPoint1, ref weldPoint2).ToIPoint3D();
			intersectionPoint1 = modifiedBeam.CsLine.GetPointCsPlanePosition(intersectionPoint1);
			GeomOperation.Add(intersectionPoint1, v2);

			int indexOfFaceType = bBoundingboxBeforeChange.GetIndexOfFaceClosestToPoint(intersectionPoint1);

			// A Butt weld becomes ButEdgePrepared at face index 1, and the return keeps the check
			// below from switching it back.
			if (weldCode == WeldTypeCode.Butt)
			{
				if (indexOfFaceType == 1)
				{
					weld.SetWeldCode(WeldTypeCode.ButEdgePrepared);
				}
				return;
			}

			if (weldCode == WeldTypeCode.ButEdgePrepared && indexOfFaceType == 1)
			{
				weld.SetWeldCode(WeldTypeCode.Butt);
			}

		}
	}
}
