/*
 * Builds and caches one analysis node for a point link, tying together the reinforcement bars that
 * start or end at the link's points. Each linked point found in pointLinkNodes and matched to a
 * bar yields a bar node and an outward bar direction. An Rbe2 makes those bar nodes depend on a
 * new primary node at the link point. A second node at Z 0 collects load through an Rbe3 weighted
 * by free loads on the member-part meshes the bars cross. A CBush stiffened from the bars' E·A and
 * G·A joins the two nodes along the averaged crossing tangent.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using IdeaMesher;
using SyneLin.DRDesign;
using SyneLin.WsBaseCore;
using PrideZa.Diagnostics;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Returns null when pointLink is null or no bar starts or ends near any linked point;
		/// fibreDirection then stays (1,0) and processedMemberParts stays empty.
		/// </summary>
		private AnalysisModel.Node BuildLinkNode(Point2DLink pointLink, bool addMissingMatrix2PBarHbar,
			bool useSprings, out Vector fibreDirection,
			out IList<MemberPart2D> processedMemberParts)
		{
			var linkSupportMatcher = new LinkSupportMatcher();
			linkSupportMatcher.link = pointLink;
			fibreDirection = new Vector(1, 0);
			processedMemberParts = new List<MemberPart2D>();
			AnalysisModel.Node primaryNode = null;

			if (pointLink is not null)
			{
				// On a cache hit the stored primary node and fibre direction come back, but
				// processedMemberParts stays empty, so only the first build reports the member
				// parts.
				if (linkVectors.TryGetValue(pointLink, out var tag))
				{
					fibreDirection = tag.Item2;
					return tag.Item1;
				}

				IList<Tuple<AnalysisModel.Node, Vector, IReinforcement2D>> structuralRetults = new List<Tuple<AnalysisModel.Node, Vector, IReinforcement2D>>();

				foreach (var linkedPoint in pointLink.Points)
				{
					var pointMatcher = new ReinforcementPointMatcher();
					pointMatcher.point = linkedPoint;
					if (pointLinkNodes.TryGetValue(linkedPoint.Point, out var linkNodes))
					{
						// A bar starting near the point wins; a bar ending there is searched only
						// when none starts there.
						var reinforcement = model2D.Model.Reinforcement.FirstOrDefault(pointMatcher.StartsNearPoint);
						if (reinforcement != null)
						{
							var startPoint = (Point)reinforcement.Geometry.StartPoint;
							var reinfVector = GeomOperation.GetTangentOnSegment(reinforcement.Geometry.Segments[0], ref startPoint, 0);
							reinfVector.Normalize();
							var firstReinfNode = linkNodes.Item1;
							// With tension stiffening the bar's existing node is used directly;
							// otherwise CreateReinforcementNode supplies a separate node along the
							// bar direction.
							if (!IncludeTensionStiffening)
							{
								firstReinfNode = CreateReinforcementNode(linkNodes.Item1, reinfVector, reinforcement);
							}

							// The start tangent runs into the bar, so it is negated; at a bar end
							// the tangent already points outward, so both cases give a direction
							// leaving the bar.
							structuralRetults.Add(Tuple.Create(firstReinfNode, reinfVector * -1, reinforcement));
						}
						else
						{
							reinforcement = model2D.Model.Reinforcement.FirstOrDefault(pointMatcher.EndsNearPoint);
							if (reinforcement != null)
							{
								var segments = reinforcement.Geometry.Segments;
								var endSegmentStart = (Point)reinforcement.Geometry.StartPoint;
								// The tangent on the last segment needs that segment's start: the
								// geometry start for a single segment, else the previous segment's
								// end point.
								if (segments.Count > 1)
								{
									endSegmentStart = (Point)segments[segments.Count - 2].EndPoint;
								}

								var reinfVector = GeomOperation.GetTangentOnSegment(segments.Last(), ref endSegmentStart, 1);
								reinfVector.Normalize();
								var lastReinfNode = linkNodes.Item1;
								if (!IncludeTensionStiffening)
								{
									lastReinfNode = CreateReinforcementNode(linkNodes.Item1, reinfVector, reinforcement);
								}

								structuralRetults.Add(Tuple.Create(lastReinfNode, reinfVector, reinforcement));
							}
						}
					}
				}

				if (structuralRetults.Count == 0)
				{
					return null;
				}

				var point = pointLink.Point.Point;

				// The primary node takes the Z of the first bar node, and the pre-incremented
				// nodeCounter gives it the next unused id.
				primaryNode = new AnalysisModel.Node(point.X, point.Y, structuralRetults[0].Item1.Z);
				primaryNode.Id = ++nodeCounter;
				analysisModel.Nodes.Add(primaryNode);

				var rbe2 = new AnalysisModel.Rbe2();
				rbe2.SetPrimaryNode(primaryNode.Id);
				rbe2.Dofs = ResourceStrings.GetText(11679);
				rbe2.AddMaterial(bondCalculator.GetMaterialId());
				bool success = bondCalculator.AddElement(rbe2, rbe2.Id);
				analysisModel.Rbe2.Add(rbe2);

				// Two springs with fixed K 1000, on Dof 4 and Dof 5, are added only when springs
				// are requested and addMissingMatrix2PBarHbar is false.
				if (useSprings && !addMissingMatrix2PBarHbar)
				{
					var spring = new AnalysisModel.Spring();
					spring.Dof = 4;
					spring.AddNode(primaryNode.Id);
					spring.K = 1000;
					spring.AddMaterial(bondCalculator.GetMaterialId());
					success = bondCalculator.AddElement(spring, spring.Id);
					analysisModel.Springs.Add(spring);

					spring = new AnalysisModel.Spring();
					spring.Dof = 5;
					spring.AddNode(primaryNode.Id);
					spring.K = 1000;
					spring.AddMaterial(bondCalculator.GetMaterialId());
					success = bondCalculator.AddElement(spring, spring.Id);
					analysisModel.Springs.Add(spring);
				}

				point = pointLink.Point.Point;

				// Same XY as the primary node but at Z 0; it becomes the Rbe3 dependent node and
				// the CBush's node B.
				var secondNode = new AnalysisModel.Node(point.X, point.Y, 0);
				secondNode.Id = ++nodeCounter;
				analysisModel.Nodes.Add(secondNode);

				var averageDirection = new Vector();

				List<AnalysisModel.IFemElement2D> fe2DElements = new List<AnalysisModel.IFemElement2D>();
				List<IPoint3D> iPoints = new();

				List<Tuple<Point, Point>> barEnds = new();
				// Keyed by member part, it holds each part's mesh size range and marks parts whose
				// mesh was already gathered, so a part shared by several bars adds its elements
				// and points once.
				IDictionary<MemberPart2D, Tuple<double, double>> segmentRelativeLocations = new Dictionary<MemberPart2D, Tuple<double, double>>();

				foreach (var reinf in structuralRetults)
				{
					var barPoint = new Point(reinf.Item1.X, reinf.Item1.Y);
					var barDirection = reinf.Item2;

					rbe2.DependentNodes.Add(reinf.Item1.Id);
					AddCordAtNode(reinf.Item1, barDirection);

					var memberParts = reinf.Item3.GetMemberParts(model2D.Model);
					Tuple<double, double> meshSizes = null;
					IntersectionData crossing = null;

					foreach (var memberPart in memberParts)
					{
						if (!processedMemberParts.Contains(memberPart))
						{
							processedMemberParts.Add(memberPart);
						}

						meshSizes = null;
						if (memberPartValues.TryGetValue(memberPart, out var meshInput))
						{
							if (!segmentRelativeLocations.ContainsKey(memberPart))
							{
								fe2DElements.AddRange(meshInput.Elements);
								// Except drops points already collected, and also duplicates
								// within this part's own points.
								iPoints.AddRange(meshInput.Points.Except(iPoints));
							}

							if (!segmentRelativeLocations.TryGetValue(memberPart, out meshSizes))
							{
								meshSizes = meshInput.Mesh.GetSizeRange();
								segmentRelativeLocations.Add(memberPart, meshSizes);
							}
						}

						// A ray from the bar point along the bar direction is intersected with the
						// part; only a valid intersection within 1e-6 of the bar point counts as
						// the crossing, and the first part with one ends the search, so meshSizes
						// belongs to that part.
						var intersections = new SegmentIntersector().Intersect(memberPart.Geometry, ref barPoint, ref barDirection);
						var validIntersections = intersections != null ? intersections.Where(DelegateCache.ForceSelectors.IsIntersectionValid).ToList() : null;
						if (validIntersections != null && validIntersections.Count > 0)
						{
							var origin = barPoint;
							foreach (var intersection in validIntersections)
							{
								if ((origin - intersection.Point).Length < 1e-6)
								{
									crossing = intersection;
									break;
								}
							}
						}

						if (crossing != null)
						{
							break;
						}
					}

					if (crossing != null)
					{
						var segmentStart = crossing.StartPoint;
						var tangent = GeomOperation.GetTangentOnSegment(crossing.Segment, ref segmentStart, crossing.RelativePosition);
						// Only bars with a crossing add a tangent, yet every bar counts in the
						// divisor below.
						averageDirection += tangent;

						if (meshSizes != null)
						{
							// The load patch width is the larger of twice the first mesh size
							// value and ten bar diameters, clamped to the segment. E.g. size 0.05
							// and diameter 0.016 give width 0.16; on a segment of length 2 crossed
							// at 0.5, the patch runs from 0.46 to 0.54.
							double meshWidth = meshSizes.Item1 * 2;
							double barWidth = reinf.Item3.Diameter * 10;
							double loadWidth = Math.Max(meshWidth, barWidth);
							double segmentLength = GeomOperation.GetLength(crossing.Segment, ref segmentStart);
							double relativePosition = Math.Max(segmentLength * crossing.RelativePosition - loadWidth / 2, 0) / segmentLength;
							var loadStart = GeomOperation.GetPointOnSegment(crossing.Segment, ref segmentStart, relativePosition);
							relativePosition = Math.Min(segmentLength * crossing.RelativePosition + loadWidth / 2, segmentLength) / segmentLength;
							var loadEnd = GeomOperation.GetPointOnSegment(crossing.Segment, ref segmentStart, relativePosition);
							barEnds.Add(Tuple.Create(loadStart, loadEnd));
						}
					}
				}

				var sum = structuralRetults.Count;
				if (sum > 0)
				{ averageDirection /= sum; }

				// Vector.AngleBetween works in degrees; an average exactly perpendicular to the
				// initial (1,0) direction is negated.
				if (Math.Abs(Math.Abs(Vector.AngleBetween(fibreDirection, averageDirection)) - 90) < 1e-10)
				{
					averageDirection *= -1;
				}

				fibreDirection = averageDirection;
				AddCordAtNode(secondNode, fibreDirection);

				// Cached here, so later calls for the same link return early.
				tag = Tuple.Create(primaryNode, fibreDirection);
				linkVectors.Add(pointLink, tag);

				// Rbe3 is used for transferring the load
				AnalysisModel.IRbe3Advanced rbe3 = new AnalysisModel.Rbe3();
				rbe3.DependentNode = secondNode.Id;
				rbe3.Dofs = ResourceStrings.GetText(11667);
				rbe3.AddMaterial(bondCalculator.GetMaterialId());
				success = bondCalculator.AddElement(rbe3 as AnalysisModel.AnalysisElemBase, rbe3.Id);
				analysisModel.Rbe3.Add(rbe3);

				// Each patch is a line load of equal end intensity 1/n for n patches, spread onto
				// the gathered mesh nodes.
				IdeaMesher.AnalysisFreeLoad afl = new(iPoints, fe2DElements, 2);
				var lengthFactor = (1d / barEnds.Count());

				foreach (var barEnd in barEnds)
				{
					afl.AddLineLoad(new CI.Geometry3D.Point3D(barEnd.Item1.X, barEnd.Item1.Y, 0),
						new CI.Geometry3D.Point3D(barEnd.Item2.X, barEnd.Item2.Y, 0), lengthFactor, lengthFactor, 0);
				}

				var freeLoads = afl.ComputeLoads(0, 1e-5);

				foreach (var fl in freeLoads)
				{
					// Only nodal loads above 1e-5 become Rbe3 nodes, weighted by their Fx.
					if (fl.IsNonZero(1e-5))
					{
						rbe3.AddNode(fl.NodeId, fl.Fx, ResourceStrings.GetText(11674));
					}
				}

				afl.Clear(0);
				afl.Dispose();

				// Axial and shear stiffness are summed E·A and G·A over all bars, both scaled by
				// 100; components 1, 3 and 4 take the E·A value and 5 the G·A value.
				double normalNominalXdir = 0;
				double normalNominalYDir = 0;

				foreach (var structuralRetult in structuralRetults.Select((t) => t.Item3))
				{
					normalNominalXdir += structuralRetult.Material.E * structuralRetult.Area;
					normalNominalYDir += structuralRetult.Material.G * structuralRetult.Area;
				}
				normalNominalXdir *= 100;
				normalNominalYDir *= 100;

				var pBush = new AnalysisModel.PBush();
				pBush.SetStiffness(1, normalNominalXdir);
				pBush.SetStiffness(5, normalNominalYDir);
				pBush.SetStiffness(4, normalNominalXdir);
				pBush.SetStiffness(3, normalNominalXdir);
				// The property goes to Tracer, while the other elements here go to bondCalculator.
				pBush.AddMaterial(Tracer.GetMaterialId());
				success = Tracer.AddElement(pBush, pBush.Id);
				analysisModel.PBush.Add(pBush);

				var cBush = new AnalysisModel.CBush();
				cBush.PropertyId = pBush.Id;
				cBush.NodeA = primaryNode.Id;
				cBush.NodeB = secondNode.Id;
				cBush.OrientationX = fibreDirection.X;
				cBush.OrientationY = fibreDirection.Y;
				cBush.OrientationZ = 0;
				cBush.AddMaterial(bondCalculator.GetMaterialId());
				success = bondCalculator.AddElement(cBush, cBush.Id);
				analysisModel.CBush.Add(cBush);
				// The cord's z axis points up and its in-plane axis is the fibre direction turned
				// by -90 degrees; fibre (1,0) gives (0,-1,0).
				cBush.Cord = CreateCord(primaryNode, new Vector3D(0, 0, 1), new Vector3D(fibreDirection.Y, -fibreDirection.X, 0));

				// Only the first matching support's angle sets an extra cord at the primary node,
				// and only when that angle is at least 1e-9; every matching support maps to the
				// primary node.
				var linkSupports = model2D.Model.Supports.OfType<PointSupport2D>().Where(linkSupportMatcher.IsLinkSupport);
				if (linkSupports.Any())
				{
					if (Math.Abs(linkSupports.First().Angle) >= 1e-9)
					{
						var supportDirection = new Vector(1, 0);
						supportDirection = GeomOperation.Rotate(supportDirection, linkSupports.First().Angle);
						supportDirection.Normalize();
						AddCordAtNode(primaryNode, supportDirection);
					}

					foreach (var pointSupport in linkSupports)
					{
						supportNodes.Add(pointSupport, new List<AnalysisModel.Node> { primaryNode });
					}
				}
			}

			return (primaryNode);
		}
	}
}
