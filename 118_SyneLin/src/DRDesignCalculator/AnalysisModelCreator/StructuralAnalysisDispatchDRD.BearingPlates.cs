/*
 * Spreads beam contact loads onto bearing plates. For each bearing plate in memberPartValues, it
 * scans connection lines joining one column and one beam, and gathers the beam's contact load
 * nodes and eccentricity elements. It keeps the column and beam segments roughly perpendicular to
 * the plate and derives a spreading width from the plate geometry. For each plate mesh node, it
 * then builds an AnalysisFreeLoad contour along the chained beam lines and adds the resulting
 * forces to analysisModel. Pairs of plate node and load node already applied are remembered across
 * all plates, so no pair is added twice.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using IdeaMesher;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private void CollectBearingPlateConnections()
		{
			// Reused as the ref output of every intersection call below.
			Point point = new Point();
			// Declared outside the plate loop, so duplicate suppression spans all bearing plates,
			// not just one.
			IList<Tuple<int, int>> numberedAnalPositions = new List<Tuple<int, int>>();
			foreach (var _ctctResPair in memberPartValues.ToList())
			{
				BearingPlate2D bearingPlate = _ctctResPair.Key as BearingPlate2D;

				if (bearingPlate != null)
				{
					List<IFemElement2D> eccentricityElements = new List<IFemElement2D>();
					List<IPoint3D> connectionLoads = new List<IPoint3D>();
					List<IPoint3D> bearingPlateNodes = new List<IPoint3D>();
					List<ConnectionLineSegment> column = new List<ConnectionLineSegment>();
					List<ConnectionLineSegment> beam = new List<ConnectionLineSegment>();
					foreach (var connLine in model2D.GetAllMembers().OfType<ConnectionLine2D>().Where(n => n.ConnectedItems.Count == 2))
					{
						var membertToLine = connLine.GetMemberToSegments();
						if (membertToLine.Count == 2)
						{
							// First throws if the pair lacks a column entry or a beam entry.
							var col = membertToLine.First(m => (m.Key is ColumnMemberPart2D) || (m.Key is ColumnMember2D));
							var beamm = membertToLine.First(m => (m.Key is BeamMemberPart2D) || (m.Key is BeamMember2D));

							if (memberPartValues.TryGetValue(beamm.Key, out var exitingContZone))
							{
								// Except keeps nodes unique when several connection lines share
								// the same beam.
								connectionLoads.AddRange(exitingContZone.ContactLoads.Nodes.Except(connectionLoads));
								eccentricityElements.AddRange(exitingContZone.Eccentricities);

								foreach (var sgmt in col.Value)
								{
									// AngleBetween is in degrees; after modulo 180 and Abs the
									// value lies in [0, 180), and only segments between 88 and 92
									// degrees, nearly perpendicular to the plate direction, pass.
									double angle = Math.Abs(Vector.AngleBetween(Point.Subtract(sgmt.OriginalPart.GetEnd().ToPoint(), sgmt.StartPoint), bearingPlate.GetDirection()) % 180);
									if (angle > 92 || angle < 88) continue;
									IList<Node> connNodes = _ctctResPair.Value.MeshModel.GetConnectionNodes(sgmt.OriginalPart);
									bearingPlateNodes.AddRange(connNodes.Except(bearingPlateNodes));

									if (column.Any(c => c.IsEqual(sgmt)))
										continue;
									else
										column.Add(sgmt);
								}

								foreach (var sgmt in beamm.Value)
								{
									double angle = Math.Abs(Vector.AngleBetween(Point.Subtract(sgmt.OriginalPart.GetEnd().ToPoint(), sgmt.StartPoint), bearingPlate.GetDirection()) % 180);
									if (angle > 92 || angle < 88) continue;
									if (beam.Any(b => b.IsEqual(sgmt))) continue;
									else
										beam.Add(sgmt);
								}
							}
						}
					}

					// Beam segments are chained into polylines; loads are later spread along these
					// lines.
					IList<IPolyLine2D> contLineSegments = ChainSegmentsToPolyLines(beam);
					// avgLen starts at MaxValue so the first intersection lowers it; minContLen
					// accumulates the total column segment length.
					double avgLen = double.MaxValue, minContLen = 0;

					foreach (var sgmt in column)
					{
						Point startPoint = sgmt.StartPoint;
						minContLen += sgmt.OriginalPart.GetLength(ref startPoint);

						Vector tangent = sgmt.OriginalPart.GetTangentOnSegment(ref startPoint, 0.5);
						Point lineMiddle = sgmt.OriginalPart.GetPointOnSegment(ref startPoint, 0.5);
						// The ray from the segment midpoint along this scaled normal is
						// intersected with each plate edge.
						Vector normal = tangent.Normal() * 100;
						IdaComPoint2D origin = bearingPlate.GetAsPolyline().GetStart();

						foreach (ISegment2D ldline in bearingPlate.GetAsPolyline().Segments)
						{
							// Each edge is passed as the vector from the previous vertex (origin)
							// to its end.
							IntersectionInfo calcRes = Intersection.Calculate(lineMiddle, normal, origin.ToPoint(), Point.Subtract(ldline.GetEnd().ToPoint(), origin.ToPoint()), ref point, 1e-12);
							if (calcRes == IntersectionInfo.Intersection || calcRes == IntersectionInfo.Parallel || calcRes == IntersectionInfo.Hit
								|| calcRes == IntersectionInfo.VerticalLine)
							{
								Vector linePoint = Point.Subtract(point, lineMiddle);
								double len = linePoint.Length;
								if (!Numeric.EqualZero(len, 1e-6))
								{
									avgLen = Math.Min(avgLen, len);
								}
							}

							origin = ldline.GetEnd().ToPoint().ToIdaPoint2D();
						}
					}

					Rect boundSize = bearingPlate.GetAsPolyline().BoundSize();
					// Example: nearest distance 50 and plate bounds 200 by 100 give max(50, 200) =
					// 200, then 300 after ×1.5, and 300 stays if the column length is 250.
					avgLen = Math.Max(avgLen == double.MaxValue ? 0 : avgLen, Math.Max(boundSize.Width, boundSize.Height));

					avgLen *= 1.5;
					avgLen = Math.Max(avgLen, minContLen);

					IdeaMesher.AnalysisFreeLoad analFreeLoad = new IdeaMesher.AnalysisFreeLoad(connectionLoads, eccentricityElements, 2);

					foreach (var connPoint in bearingPlateNodes.OfType<Node>())
					{
						Point connPointP = new Point(connPoint.X, connPoint.Y);
						foreach (IPolyLine2D polyLines in contLineSegments)
						{
							double dist = polyLines.IsCloseToLine(connPointP, 1e-6);
							// A distance below zero skips this polyline; only the first polyline
							// with a non-negative distance is used, then the loop breaks.
							if (!Numeric.GreaterOrEqual(dist, 0, 1e-6))
							{
								if (!Numeric.EqualZero(dist, 1e-6))
									continue;
								if (!Numeric.Equal(polyLines.GetStart(), connPointP.ToIdaPoint2D(), 1e-6))
									continue;
							}

							// Example: dist 40, polyline length 300, avgLen 100 give max(40, 100)
							// = 100 and max(260, 100) = 260, so the half-width is 260 and the
							// contour runs from distance −220 to 300.
							double analysisWidth = Math.Max(dist, avgLen);
							double analLen2 = Math.Max((polyLines.Length() - dist), avgLen);
							double coutour2DWidth = Math.Max(analysisWidth, analLen2);

							bool line1Hit = polyLines.GetPointAtDistance(dist - coutour2DWidth, out Point linePt1);
							bool line2Hit = polyLines.GetPointAtDistance(dist + coutour2DWidth, out Point linePt2);

							Vector lenVect = Point.Subtract(linePt2, linePt1);
							double width = lenVect.Length;

							// A zero-length span falls back to a single loading node.
							if (Numeric.EqualZero(width, 1e-9))
								analFreeLoad.AddLoadingNode(connPoint, 1, 2);
							else
							{
								// The intensity is the reciprocal of the span length, applied
								// equally at both contour ends.
								width = 1 / width;
								analFreeLoad.Set2DContour(new Point3D(linePt1.X, linePt1.Y, 0), new Point3D(linePt2.X, linePt2.Y, 0), width, width, 2);
							}
							break;
						}

						IList<ForceInNode> forceInNodes = analFreeLoad.GetForcesOnPart(2, 1e-05);

						// Iterating a copy lets matching entries be removed from forceInNodes
						// inside the loop.
						var lstForceNode = forceInNodes.ToList();
						foreach (var forceNode in lstForceNode)
						{
							if (numberedAnalPositions.Any(n => n.Item1 == connPoint.Id && n.Item2 == forceNode.NodeOfLoadId))
								forceInNodes.Remove(forceNode);
							else
								numberedAnalPositions.Add(Tuple.Create(connPoint.Id, forceNode.NodeOfLoadId));
						}

						if (forceInNodes.Count != 0)
						{
							// The returned flag is not used here.
							bool vypoctiLise = AddForcesToModel(connPoint, connPoint, forceInNodes, analysisModel, null, true);
						}
						// Loads are cleared before the next node.
						analFreeLoad.ClearLoads(2);
					}

					// Called once after all nodes of this plate are processed.
					analFreeLoad.ReleaseUnmanagedData();
				}
			}
		}
	}
}
