/*
 * Turns each model point in pointNodes into analysis-model content. For each point it numbers and
 * adds the point's node, then ties that node to the wall mesh through an RBE3 element whose slave
 * weights come from a unit load spread over the point's width. It can also add free load nodes,
 * and it adds a spring-supported twin node for matching point supports. The wall mesh of all
 * Wall2D members, their united region and a single AnalysisFreeLoad are built once and shared by
 * every point, so the loads are cleared after each RBE3 is built. nodeCounter is set to the
 * largest node Id before and after the loop, so new Ids continue past existing ones.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry2D.Triangulation2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using IdeaMesher;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Distributes the loads of the model points into the analysis mesh and creates the support nodes of the points.
		/// </summary>
		/// <param name="includeFreeLoads">if set to <c>true</c> the free load nodes are created too.</param>
		private void RunStructuralAnalysis(bool includeFreeLoads)
		{
			// Nothing is built, and nodeCounter is left untouched, when there are no point nodes.
			if (pointNodes.Count == 0)
			{
				return;
			}

			// Starts numbering after the largest existing node Id so nodes created below do not
			// reuse an Id.
			nodeCounter = analysisModel.Nodes.Count > 0 ? analysisModel.Nodes.Max(p => p.Id) : 0;

			var meshPoints = new List<IPoint3D>();
			var meshElements = new List<IFemElement2D>();
			foreach (var wall in model2D.Structure.Members.OfType<Wall2D>())
			{
				MeshInputModel meshInput;
				if (memberPartValues.TryGetValue(wall, out meshInput))
				{
					// Except keeps only points not yet collected, so points shared by adjacent
					// walls enter the list once; elements are appended as they come.
					meshPoints.AddRange(meshInput.Points.Except(meshPoints));
					meshElements.AddRange(meshInput.Elements);
				}
			}

			// Cache handed to CreateFreeLoadNodes for every point, keyed by an int and double pair
			// compared through TupleKeyComparer.
			IDictionary<Tuple<int, double>, PhysicalType1DGeneral> physicalTypes = new Dictionary<Tuple<int, double>, PhysicalType1DGeneral>(new TupleKeyComparer());
			// One load distributor over the whole wall mesh serves every point; each use ends with
			// ClearLoads so the loads of one point do not leak into the next.
			var freeLoad = new AnalysisFreeLoad(meshPoints, meshElements, 2);
			// The union of all wall regions supplies the outline and openings along which a
			// point's load is laid.
			IRegion2D region = GeomOperation.Union(model2D.Structure.Members.OfType<Wall2D>().Select(w => w.Region), true, null, null);

			foreach (var entry in pointNodes)
			{
				var state = new NodeState();
				state.supportEntry = entry;
				var point = entry.Key;
				var node = entry.Value;

				// Nodes still carrying -1 get the next free Id; nodes already numbered keep
				// theirs.
				if (node.Id == -1)
				{
					node.Id = ++nodeCounter;
				}

				if (!analysisModel.Nodes.Contains(node))
				{
					analysisModel.Nodes.Add(node);
				}

				// The indexers throw if a point lacks an entry in pointMembers or pointValues, so
				// both must be filled for every point in pointNodes.
				IList<MemberPart2D> members = pointMembers[point];
				double halfWidth = pointValues[point];
				bool loadApplied = false;

				IDictionary<MemberPart2D, IList<ISegment2D>> memberSegments;
				if (pointMemberSegments.TryGetValue(point, out memberSegments) && memberSegments.Count > 0)
				{
					IPolyLine2D polyline = null;
					int segmentIndex = -1;
					// Flattens the segments of all member parts meeting at the point into one list
					// for the edge search.
					var barSegments = memberSegments.SelectMany(kvp => kvp.Value).ToList();

					// Searches the outline first, then each opening; the first region edge segment
					// on which the end point of any bar segment lies, within 1e-06, is taken and
					// the search stops.
					foreach (var candidate in new[] { region.Outline }.Concat(region.Openings))
					{
						if (segmentIndex != -1)
						{
							break;
						}

						var start = candidate.StartPoint;
						for (int i = 0; i < candidate.Segments.Count; i++)
						{
							var segment = candidate.Segments[i];
							bool touches = false;
							foreach (var barSegment in barSegments)
							{
								var end = barSegment.EndPoint;
								double relativePosition = 0d;
								if (GeomOperation.IsPointOnSegment(segment, ref start, ref end, 1e-06, ref relativePosition))
								{
									touches = true;
									break;
								}
							}

							if (touches)
							{
								polyline = candidate;
								segmentIndex = i;
								break;
							}

							// Tracks the start of the next segment, since a segment only carries
							// its end point.
							start = segment.EndPoint;
						}
					}

					if (segmentIndex > -1)
					{
						// Intensity is chosen so the line load over the full length 2 * halfWidth
						// sums to one; for halfWidth 0.25 it is 2, and 2 * 0.5 = 1.
						double intensity = 1d / (halfWidth * 2d);
						var firstSegment = polyline.Segments[segmentIndex];
						var segmentStart = segmentIndex == 0 ? polyline.StartPoint : polyline.Segments[segmentIndex - 1].EndPoint;
						// The tangent at the start of the found segment fixes the edge direction;
						// both walks stop at the first segment whose tangent differs from it by
						// more than Tolerance, so the load does not turn a corner.
						var direction = firstSegment.GetTangentOnSegment(ref segmentStart, 0d);
						var loadPoint = point.ToPoint();
						var loadPoints = new List<Point>();
						loadPoints.Add(loadPoint);

						// walk forward along the edge
						double relativePosition = (loadPoint - segmentStart).Length / firstSegment.GetLength(ref segmentStart);
						// relativePosition is the straight distance from the segment start to the
						// point as a fraction of the segment length; the forward walk adds the
						// remaining part of each segment until halfWidth is covered, wrapping from
						// the last segment to the first.
						double distance = 0d;
						var segment = firstSegment;
						var start = segmentStart;
						int index = segmentIndex;
						while (distance < halfWidth - 1e-10)
						{
							if ((segment.GetTangentOnSegment(ref start, 0d) - direction).Length > Tolerance)
							{
								break;
							}

							double length = segment.GetLength(ref start);
							// Example: halfWidth 0.5, a segment of length 2 and relativePosition
							// 0.15 give reached 1.7, so the end is placed at 0.15 + 0.5 / 2 = 0.4,
							// which is 0.5 past the point.
							double reached = distance + length * (1d - relativePosition);
							if (reached >= halfWidth - 1e-10)
							{
								loadPoints.Add(segment.GetPointOnSegment(ref start, relativePosition + (halfWidth - distance) / length));
								break;
							}

							// When the segment ends before halfWidth is reached, its end becomes
							// an intermediate load point and the walk moves to the next segment.
							loadPoints.Add(segment.EndPoint);
							distance = reached;
							if (index < polyline.Segments.Count - 1)
							{
								index++;
								start = segment.EndPoint;
							}
							else
							{
								index = 0;
								start = polyline.StartPoint;
							}

							segment = polyline.Segments[index];
							relativePosition = 0d;
						}

						// walk backward along the edge
						relativePosition = (loadPoint - segmentStart).Length / firstSegment.GetLength(ref segmentStart);
						// The backward walk mirrors the forward one, inserting at the front so
						// loadPoints stays ordered along the edge; on earlier segments it starts
						// at relativePosition 1, their end.
						distance = 0d;
						segment = firstSegment;
						start = segmentStart;
						index = segmentIndex;
						while (distance < halfWidth - 1e-10)
						{
							if ((segment.GetTangentOnSegment(ref start, 0d) - direction).Length > Tolerance)
							{
								break;
							}

							double length = segment.GetLength(ref start);
							// Continuing the example, reached is 2 * 0.15 = 0.3, below 0.5, so the
							// segment start is inserted and the remaining 0.2 is taken from the
							// preceding segment, ending at 1 - 0.2 / length.
							double reached = distance + length * relativePosition;
							if (reached >= halfWidth - 1e-10)
							{
								loadPoints.Insert(0, segment.GetPointOnSegment(ref start, relativePosition - (halfWidth - distance) / length));
								break;
							}

							loadPoints.Insert(0, start);
							distance = reached;
							if (index > 0)
							{
								index--;
							}
							else
							{
								index = polyline.Segments.Count - 1;
							}

							// Recomputes the start of the preceding segment, using the polyline
							// start for index 0.
							start = index == 0 ? polyline.StartPoint : polyline.Segments[index - 1].EndPoint;
							segment = polyline.Segments[index];
							relativePosition = 1d;
						}

						// More than one point means at least one walk produced a stretch of edge
						// to carry line loads; otherwise the polygon load below is used.
						if (loadPoints.Count > 1)
						{
							var previous = new Point3D(loadPoints[0].X, loadPoints[0].Y, 0d);
							for (int i = 1; i < loadPoints.Count; i++)
							{
								var current = new Point3D(loadPoints[i].X, loadPoints[i].Y, 0d);
								freeLoad.AddLineLoad(previous, current, intensity, intensity, 2);
								previous = current;
							}

							IList<ForceInNode> forces = freeLoad.GetForcesInNodes(2, 1e-05);
							// Each slave weight is its nodal force over this total, so the weights
							// add up to one around the point's master node.
							double totalForce = forces.Sum(f => f.Force);
							IRbe3Advanced rbe3 = new Rbe3Advanced();
							rbe3.MasterNodeId = node.Id;
							rbe3.Name = ResourceStrings.GetText(11667);
							rbe3.Id = bondCalculator.GetNextElementId();
							// The element takes its Id from bondCalculator and is registered there
							// before it joins the analysis model.
							bondCalculator.RegisterElement(rbe3 as AnalysisElemBase, rbe3.Id);
							foreach (var force in forces)
							{
								if (force.IsNonZero(1e-05))
								{
									rbe3.AddSlaveNode(force.NodeId, force.Force / totalForce, ResourceStrings.GetText(11674));
								}
							}

							analysisModel.Elements.Add(rbe3);
							freeLoad.ClearLoads(2);
							loadApplied = true;
						}
					}
				}

				// When no edge stretch was loaded, the unit load is spread over a regular 12-sided
				// polygon of radius halfWidth around the point instead.
				if (!loadApplied)
				{
					double triangleLoad;
					IList<Point> polygonPoints;
					IList<Triangle2D> triangles;
					TriangulateRegularPolygon(point.ToPoint(), halfWidth, 12, out triangleLoad, out polygonPoints, out triangles);
					var points3D = polygonPoints.ToDictionary(p => p, p => new Point3D(p.X, p.Y, 0d));
					foreach (var triangle in triangles)
					{
						freeLoad.AddTriangleLoad(points3D[polygonPoints[triangle.P1]], points3D[polygonPoints[triangle.P2]], points3D[polygonPoints[triangle.P3]], triangleLoad, triangleLoad, triangleLoad, 2);
					}

					IList<ForceInNode> forces = freeLoad.GetForcesInNodes(2, 1e-05);
					// Only positive nodal forces count, both in the total and as slaves, so the
					// kept weights still sum to one.
					double totalForce = forces.Sum(f => f.Force > 0d ? f.Force : 0d);
					IRbe3Advanced rbe3 = new Rbe3Advanced();
					rbe3.MasterNodeId = node.Id;
					rbe3.Name = ResourceStrings.GetText(11667);
					rbe3.Id = bondCalculator.GetNextElementId();
					bondCalculator.RegisterElement(rbe3 as AnalysisElemBase, rbe3.Id);
					foreach (var force in forces)
					{
						if (force.IsNonZero(1e-05))
						{
							if (force.Force > 0d)
							{
								rbe3.AddSlaveNode(force.NodeId, force.Force / totalForce, ResourceStrings.GetText(11667));
							}
						}
					}

					analysisModel.Elements.Add(rbe3);
					freeLoad.ClearLoads(2);
				}

				if (includeFreeLoads)
				{
					PointData pointData;
					if (pointRecords.TryGetValue(point, out pointData))
					{
						// The smallest distance between consecutive mesh nodes on the point's
						// member segments goes to CreateFreeLoadNodes, staying double.MaxValue if
						// no segment has two nodes; the material comes from the first member part.
						if (memberSegments.Count > 0)
						{
							double minDistance = double.MaxValue;
							DRMaterial material = memberSegments.First().Key.Material;
							foreach (var memberEntry in memberSegments)
							{
								MeshInputModel meshInput;
								if (memberPartValues.TryGetValue(memberEntry.Key, out meshInput))
								{
									foreach (var segment in memberEntry.Value)
									{
										IList<Node> segmentNodes = meshInput.Mesh.GetNodesOnSegment(segment);
										if (segmentNodes.Count > 0)
										{
											var previousNode = segmentNodes[0];
											for (int i = 1; i < segmentNodes.Count; i++)
											{
												var currentNode = segmentNodes[i];
												minDistance = Math.Min(minDistance, GeomOperation.Distance(previousNode, currentNode));
												previousNode = currentNode;
											}
										}
									}
								}
							}

							CreateFreeLoadNodes(pointData, minDistance, material, physicalTypes, freeLoad);
						}
					}
				}

				// Supports are first tested with MatchesSupportEntry and then gathered with
				// MatchesSupportEntryTwin, both bound to this point's entry through state.
				if (model2D.Structure.Supports.OfType<PointSupport2D>().Any(state.MatchesSupportEntry))
				{
					var pointSupports = model2D.Structure.Supports.OfType<PointSupport2D>().Where(state.MatchesSupportEntryTwin);
					if (pointSupports.Any())
					{
						IDictionary<SupportDirrection, bool> restraints = new Dictionary<SupportDirrection, bool>();
						restraints.Add(SupportDirrection.X, true);
						restraints.Add(SupportDirrection.Y, true);
						restraints.Add(SupportDirrection.Rz, true);

						// Stiffness is the mean of E times thickness over the member parts at the
						// point, times 100; two parts with E 30e9 and thickness 0.2 give 6e9 each,
						// so 6e11.
						double stiffness = 0d;
						foreach (var member in members)
						{
							stiffness += member.Material.E * member.Thickness;
						}

						stiffness /= members.Count;
						stiffness *= 100d;

						IDictionary<SupportDirrection, double> stiffnesses = new Dictionary<SupportDirrection, double>();
						stiffnesses.Add(SupportDirrection.X, stiffness);
						stiffnesses.Add(SupportDirrection.Y, stiffness);
						stiffnesses.Add(SupportDirrection.Rz, stiffness);

						// A separate node at the same coordinates, with a fresh Id, carries the
						// support; springs in X, Y and Rz join it to the point node.
						var supportNode = new Node(node.X, node.Y, node.Z);
						supportNode.Id = ++nodeCounter;
						analysisModel.Nodes.Add(supportNode);
						CreateSupportSprings(restraints, node.Id, supportNode.Id, stiffnesses);

						foreach (var pointSupport in pointSupports)
						{
							// Every matching point support is mapped to the same single support
							// node.
							supportNodes.Add(pointSupport, new List<Node> { supportNode });
						}
					}
				}
			}

			// Resets nodeCounter to the largest node Id now that all point and support nodes are
			// added.
			freeLoad.Dispose();
			nodeCounter = analysisModel.Nodes.Count > 0 ? analysisModel.Nodes.Max(p => p.Id) : 0;
		}
	}
}
