/*
 * Turns every tendon of the 2D model into 1D tendon elements on their own nodes, joined to the
 * combined wall mesh that the free-load helper covers. Each tendon's segment pieces are first
 * deduplicated and chained into one working polyline. That polyline is cut into points, and
 * stresses known at some points are spread linearly over the rest. Nodes and elements are created
 * next, each tied to the concrete by a bond element or, when bond elements are off, by bush
 * springs. Post-tensioned tendons also get RBE3 spreaders at their anchorages, and tendons with a
 * tendon force get initial nodal strains. Node ids come from the shared nodeCounter, and the free
 * load is completed only after every tendon is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using IdeaMesher;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Returns before touching the analysis model when no wall has mesh input, so the free load
		/// is never completed and the mesh is not updated in that case.
		/// </summary>
		private void BuildTendonElements(DRCalcCase drdesignCalcCase, bool createBondElements, bool updatePrestress, SolverLoadCase analysisResultsLoadCase)
		{
			// Tile length starts at the mesh size but is overwritten for each tendon from the
			// element size limits of the parts it crosses.
			PolyLine2DDiscretizator polyLine2DDiscretizator = new PolyLine2DDiscretizator();
			polyLine2DDiscretizator.LengthOfTile = analysisSetup.MeshSize;
			polyLine2DDiscretizator.NumberOfTiles = 1;
			polyLine2DDiscretizator.MinNumberOfTiles = 1;
			// Physical types are shared across all tendons and keyed by (isotropic material id,
			// area), so tendons with equal material and area reuse one type.
			IDictionary<Tuple<int, double>, PhysicalType1DGeneral> physicalTypes = new Dictionary<Tuple<int, double>, PhysicalType1DGeneral>(new TupleKeyComparer());
			// Caches each member part's element size limits so they are read once per part, not
			// once per tendon segment.
			IDictionary<MemberPart2D, Tuple<double, double>> steelLimits = new Dictionary<MemberPart2D, Tuple<double, double>>();
			IList<IPoint3D> meshNodes = null;
			IList<IFemElement2D> meshElements = null;
			// Collects the nodes and elements of every meshed wall into one set that all tendons
			// and the free load work on.
			foreach (Wall2D wall in model2D.Model.Members.OfType<Wall2D>())
			{
				MeshInputModel meshInput;
				if (memberPartValues.TryGetValue(wall, out meshInput))
				{
					if (meshNodes == null)
					{
						meshNodes = meshInput.Nodes;
					}
					else
					{
						// Except keeps only nodes not already gathered, so nodes shared by
						// neighbouring walls appear once.
						meshNodes = meshNodes.Concat(meshInput.Nodes.Except(meshNodes)).ToList();
					}
					if (meshElements == null)
					{
						meshElements = meshInput.Elements;
					}
					else
					{
						meshElements = meshElements.Concat(meshInput.Elements.Except(meshElements)).ToList();
					}
				}
			}
			if (meshNodes == null || meshNodes.Count == 0 || meshElements == null || meshElements.Count == 0)
			{
				return;
			}
			// BottomUp is used when the model carries no Member2DAttribute.
			DirectionOfConcreting directionOfConcreting = DirectionOfConcreting.BottomUp;
			Member2DAttribute attribute = ((Model2DBase)model2D.Model).GetAttribute<Member2DAttribute>();
			if (attribute != null)
			{
				directionOfConcreting = attribute.DirectionOfConcreting;
			}
			BondPlacementContext bondContext = new BondPlacementContext(directionOfConcreting, model2D.Model, analysisSetup.MeshSize);
			AnalysisFreeLoad freeLoad = new AnalysisFreeLoad(meshNodes, meshElements, 2);
			foreach (ITendon2D tendon in model2D.Model.Tendons)
			{
				TendonContext tendonContext = new TendonContext();
				tendonContext.Tendon = tendon;
				SegmentOffsetCalculator offsetCalculator = new SegmentOffsetCalculator();
				// Geometry findings go into nonConformities, and the tendon is still processed
				// afterwards.
				tendon.CheckGeometry(nonConformities);
				PolyLine2D workingPolyLine = new PolyLine2D();
				Dictionary<ISegment2D, MemberPart2D> memberBySegment = new Dictionary<ISegment2D, MemberPart2D>();
				double minElementLength = double.MaxValue;
				IList<SegmentInfo> rebarSegments = tendon.GetSegmentInfos(model2D.Model);
				// Segments in parts without mesh input are skipped here and add no size limit.
				foreach (SegmentInfo segmentInfo in rebarSegments)
				{
					Tuple<double, double> limits;
					if (!steelLimits.TryGetValue(segmentInfo.MemberPart, out limits))
					{
						MeshInputModel limitsInput;
						if (!memberPartValues.TryGetValue(segmentInfo.MemberPart, out limitsInput))
						{
							continue;
						}
						limits = limitsInput.Settings.GetElementSizeLimits();
						steelLimits.Add(segmentInfo.MemberPart, limits);
					}
					// The target length is the mean of a part's min and max element size, e.g.
					// limits 0.05 and 0.15 give 0.1. The smallest such mean over the tendon wins.
					double offsetAlongElement = (limits.Item1 + limits.Item2) / 2.0;
					minElementLength = Math.Min(minElementLength, offsetAlongElement);
				}
				workingPolyLine.StartPoint = tendon.Geometry.StartPoint;
				// Maps each segment of the tendon geometry to its index, so pieces can be grouped
				// by the segment they come from.
				offsetCalculator.SegmentIndexMap = tendon.Geometry.Segments.ToDictionary<ISegment2D, ISegment2D, int>(s => s, tendonContext.IndexOfSegmentInTendon);
				Dictionary<int, List<int>> indicesBySegment = new Dictionary<int, List<int>>();
				double length = tendon.Geometry.Length;
				List<SegmentInfo> sortedSegments = rebarSegments.OrderBy<SegmentInfo, double>(offsetCalculator.ComputeSegmentOffset).ToList();
				int i2 = 0;
				// Drops segment infos that repeat an earlier one on the same segment with start
				// and end within 0.0001 after scaling by tendon length. With length 10, starts 0.2
				// and 0.20000001 both give 2.0. The inner loop runs backwards so removals do not
				// shift the indices still to be checked.
				while (i2 < sortedSegments.Count)
				{
					SegmentInfo segmentInfo = sortedSegments[i2];
					for (int j = sortedSegments.Count - 1; j > i2; j--)
					{
						SegmentInfo segmentInfo2 = sortedSegments[j];
						if (segmentInfo.Segment == segmentInfo2.Segment && Utilities.ApproximatelyEqual(segmentInfo.StartInDistance * length, segmentInfo2.StartInDistance * length, 0.0001) && Utilities.ApproximatelyEqual(segmentInfo.EndInDistance * length, segmentInfo2.EndInDistance * length, 0.0001))
						{
							sortedSegments.RemoveAt(j);
						}
					}
					i2++;
				}
				foreach (SegmentInfo segmentInfo3 in sortedSegments)
				{
					int segmentIndex = offsetCalculator.SegmentIndexMap[segmentInfo3.Segment];
					List<int> segmentIndices;
					if (!indicesBySegment.TryGetValue(segmentIndex, out segmentIndices))
					{
						segmentIndices = new List<int>();
						indicesBySegment.Add(segmentIndex, segmentIndices);
					}
					// A piece that reaches the segment end adds the whole segment, once only. Any
					// other piece adds a clone whose end point is moved to the piece's end, so the
					// working polyline follows only the covered parts.
					if (Utilities.ApproximatelyEqual(segmentInfo3.EndInDistance, 1.0, 1E-09))
					{
						if (!memberBySegment.ContainsKey(segmentInfo3.Segment))
						{
							segmentIndices.Add(workingPolyLine.Segments.Count);
							workingPolyLine.Segments.Add(segmentInfo3.Segment);
							memberBySegment.Add(segmentInfo3.Segment, segmentInfo3.MemberPart);
						}
					}
					else
					{
						ISegment2D partOfSegment = segmentInfo3.Segment.Clone() as ISegment2D;
						partOfSegment.EndPoint = Utilities.ToPoint2D(segmentInfo3.EndPoint);
						segmentIndices.Add(workingPolyLine.Segments.Count);
						workingPolyLine.Segments.Add(partOfSegment);
						memberBySegment.Add(partOfSegment, segmentInfo3.MemberPart);
					}
				}
				// The factor of 1.0 keeps the minimum target length unchanged as the tile length.
				polyLine2DDiscretizator.LengthOfTile = minElementLength * 1.0;
				MaterialIso materialIso;
				// A tendon whose material has no isotropic material is skipped completely, with no
				// nodes or elements.
				if (!isoMaterials.TryGetValue(tendon.Material, out materialIso))
				{
					continue;
				}
				PhysicalType1DGeneral physicalType;
				if (!physicalTypes.TryGetValue(Tuple.Create(materialIso.Id, tendon.Area), out physicalType))
				{
					physicalType = new PhysicalType1DGeneral();
					physicalType.Id = Tracer.GetNextId();
					physicalType.MaterialId = materialIso.Id;
					physicalType.Area = tendon.Area;
					analysisModel.PhysicalTypes1D.Add(physicalType);
					Tracer.Register(physicalType, physicalType.Id);
					physicalTypes.Add(Tuple.Create(materialIso.Id, tendon.Area), physicalType);
				}
				PhysicalType1DGeneral anchoragePhysicalType = null;
				// An anchorage physical type is prepared only when some piece lies in a wall,
				// using the material paired with the tendon's material. If that paired material
				// has no isotropic material, the whole tendon is skipped.
				if (rebarSegments.Any(DelegateCache.ForceSelectors.IsWallSegmentInfo))
				{
					DRMaterial anchorageMaterial;
					if (materialPairs.TryGetValue(tendon.Material, out anchorageMaterial))
					{
						if (!isoMaterials.TryGetValue(anchorageMaterial, out materialIso))
						{
							continue;
						}
						if (!physicalTypes.TryGetValue(Tuple.Create(materialIso.Id, tendon.Area), out anchoragePhysicalType))
						{
							anchoragePhysicalType = new PhysicalType1DGeneral();
							anchoragePhysicalType.Id = Tracer.GetNextId();
							anchoragePhysicalType.MaterialId = materialIso.Id;
							anchoragePhysicalType.Area = tendon.Area;
							analysisModel.PhysicalTypes1D.Add(anchoragePhysicalType);
							Tracer.Register(anchoragePhysicalType, anchoragePhysicalType.Id);
							physicalTypes.Add(Tuple.Create(materialIso.Id, tendon.Area), anchoragePhysicalType);
						}
					}
				}
				offsetCalculator.Points = new List<Point>();
				IList<int> segmentOfPoint = new List<int>();
				// Discretize fills the point list and, for each point, the index of its segment in
				// the working polyline.
				polyLine2DDiscretizator.Discretize(workingPolyLine, ref offsetCalculator.Points, segmentOfPoint);
				IDictionary<int, double> stressAtPoint = new Dictionary<int, double>();
				IDictionary<int, double> distanceFromKnown = new Dictionary<int, double>();
				double distance = 0.0;
				PointLoop pointLoop = new PointLoop();
				pointLoop.Context = offsetCalculator;
				pointLoop.Index = 0;
				// Walks the points and matches each against the tendon's known stress points. At a
				// match, the stress is stored along with the arc length since the previous match,
				// and the running length resets. Elsewhere the running length since the last match
				// is stored.
				while (pointLoop.Index < offsetCalculator.Points.Count)
				{
					PointDistanceMatcher matcher = new PointDistanceMatcher();
					matcher.Parent = pointLoop;
					matcher.Found = false;
					KeyValuePair<Point, double> knownStress = tendon.StressInPoints.FirstOrDefault<KeyValuePair<Point, double>>(matcher.IsNearPointWithinTolerance);
					if (matcher.Found)
					{
						stressAtPoint[pointLoop.Index] = knownStress.Value;
						distanceFromKnown[pointLoop.Index] = distance;
						distance = 0.0;
					}
					else
					{
						Vector step = Point.Subtract(offsetCalculator.Points[pointLoop.Index], offsetCalculator.Points[pointLoop.Index - 1]);
						distance += step.Length;
						distanceFromKnown[pointLoop.Index] = distance;
					}
					pointLoop.Index++;
				}
				int lastKnownIndex = -1;
				double lastKnownStress = 0.0;
				// Fills the gaps between matched points linearly by arc length. With stress 100 at
				// point 0, 200 at point 4, and distances 1,2,3,4 at points 1 to 4, the gradient is
				// 25 and point 2 gets 150. Points before the first match ramp up from 0. Points
				// after the last match get no stress. The loop reads a copy because it writes into
				// stressAtPoint.
				foreach (KeyValuePair<int, double> keyValuePair in stressAtPoint.ToDictionary(kvp => kvp.Key, kvp => kvp.Value).OrderBy(kvp => kvp.Key))
				{
					int key = keyValuePair.Key;
					double value = keyValuePair.Value;
					if (lastKnownIndex + 1 < key)
					{
						double span = distanceFromKnown[key];
						double gradient = (value - lastKnownStress) / span;
						for (int index = lastKnownIndex + 1; index < key; index++)
						{
							stressAtPoint[index] = lastKnownStress + gradient * distanceFromKnown[index];
						}
					}
					lastKnownIndex = key;
					lastKnownStress = value;
				}
				// For a closed polyline the first point is put on the first segment.
				if (workingPolyLine.IsClosed && segmentOfPoint.Count > 0)
				{
					segmentOfPoint[0] = 0;
				}
				// Lists the point indices of each segment, with the segment's first point's
				// predecessor added. For example, segment indices 0,0,0,1,1 give segment 0 the
				// points {0,1,2} and segment 1 the points {2,3,4}, so adjacent segments share
				// their joint point.
				IDictionary<ISegment2D, IList<int>> pointsBySegment = new Dictionary<ISegment2D, IList<int>>();
				for (int k = 0; k < segmentOfPoint.Count; k++)
				{
					ISegment2D iSegment2D = workingPolyLine.Segments[segmentOfPoint[k]];
					IList<int> pointIndices;
					if (!pointsBySegment.TryGetValue(iSegment2D, out pointIndices))
					{
						pointIndices = new List<int>();
						pointsBySegment.Add(iSegment2D, pointIndices);
						if (k > 0)
						{
							pointIndices.Add(k - 1);
						}
					}
					pointIndices.Add(k);
				}
				IList<Tuple<Node, Vector3D>> bondDirections = new List<Tuple<Node, Vector3D>>();
				IList<IFemElement1D> tendonElements = new List<IFemElement1D>();
				Node previousNode = null;
				Node nextNode = null;
				IDictionary<int, int> nodeIdByPoint = new Dictionary<int, int>();
				Node startNode = null;
				Node endNode = null;
				NodeLoop nodeLoop = new NodeLoop();
				nodeLoop.Index = 0;
				// Each pass creates the node for the following point ahead of time and reuses it
				// as the current node on the next pass. Only point 0 creates its own node.
				// nodeIdByPoint maps every point index to its node id.
				while (nodeLoop.Index < offsetCalculator.Points.Count)
				{
					Point point = offsetCalculator.Points[nodeLoop.Index];
					Node node = nextNode;
					if (node == null)
					{
						node = new Node(point.X, point.Y, 0.0);
						node.Id = ++nodeCounter;
						analysisModel.Nodes.Add(node);
						nodeIdByPoint.Add(nodeLoop.Index, node.Id);
					}
					nextNode = null;
					if (nodeLoop.Index < offsetCalculator.Points.Count - 1)
					{
						Point nextPoint = offsetCalculator.Points[nodeLoop.Index + 1];
						nextNode = new Node(nextPoint.X, nextPoint.Y, 0.0);
						nextNode.Id = ++nodeCounter;
						analysisModel.Nodes.Add(nextNode);
						nodeIdByPoint.Add(nodeLoop.Index + 1, nextNode.Id);
					}
					if (nodeLoop.Index == 0)
					{
						startNode = node;
					}
					else if (nodeLoop.Index == offsetCalculator.Points.Count - 1)
					{
						endNode = node;
					}
					// An element joins the previous node to the current one, so n points give n-1
					// elements. Pretensioned or post-tensioned is chosen by the tendon type.
					if (nodeLoop.Index > 0)
					{
						FemElement1D element = new FemElement1D(FemElement1DType.Tendon);
						element.Id = bondCalculator.GetNextId();
						element.PrestressingType = (tendon is PreTendon2D) ? PrestressingType.Pretensioned : PrestressingType.Posttensioned;
						element.Node1Id = previousNode.Id;
						element.Node2Id = node.Id;
						element.PhysicalTypeId = physicalType.Id;
						element.Lcs = Utilities.CreateLcs(previousNode, node);
						analysisModel.Elements1D.Add(element);
						bondCalculator.Register(element, element.Id);
						tendonElements.Add(element);
						// Each node gets one direction entry: the first element gives its
						// direction to both of its nodes, and each later pass gives the next node
						// the direction of the element that will end there.
						if (nodeLoop.Index == 1)
						{
							Vector3D firstDirection = Utilities.GetVector(node, previousNode);
							bondDirections.Add(Tuple.Create(previousNode, firstDirection));
							bondDirections.Add(Tuple.Create(node, firstDirection));
						}
						if (nextNode != null)
						{
							Vector3D nextDirection = Utilities.GetVector(nextNode, node);
							bondDirections.Add(Tuple.Create(nextNode, nextDirection));
						}
						ISegment2D segment = null;
						// The segment for this element is found through nodeLoop's predicates over
						// the point lists. Its member part decides whether the element sits in an
						// anchorage wall.
						if (pointsBySegment.Any(nodeLoop.ListHasIndexWithPrior))
						{
							segment = pointsBySegment.First(nodeLoop.ListHasPriorIndex).Key;
						}
						MemberPart2D memberPart = null;
						if (segment != null && memberBySegment.ContainsKey(segment))
						{
							memberPart = memberBySegment[segment];
						}
						// Elements in anchorage walls are flagged 0 in TendonActivity and take the
						// anchorage physical type when one was built. All others are flagged 1.
						int activeInConcrete = 1;
						if (memberPart != null)
						{
							Wall2D wall2D = memberPart as Wall2D;
							if (wall2D != null && wall2D.IsAnchorage)
							{
								if (anchoragePhysicalType != null)
								{
									element.PhysicalTypeId = anchoragePhysicalType.Id;
								}
								activeInConcrete = 0;
							}
						}
						// The bond element is always given a single bond length of 0.0.
						List<double> bondLengths = new List<double>();
						if (bondLengths.Count == 0)
						{
							bondLengths.Add(0.0);
						}
						if (createBondElements)
						{
							double transferDistance = double.NaN;
							double prestress = 0.0;
							// For pretensioned tendons the prestress and transfer distance come
							// from the recorded distances. A point below half of the last point's
							// recorded distance uses the previous point's stress and distance.
							// Otherwise the distance is counted back from that end, e.g. a total
							// of 10 and a distance of 8 give 2. Post-tensioned tendons keep NaN
							// and 0.
							if (tendon is PreTendon2D)
							{
								stressAtPoint.TryGetValue(nodeLoop.Index, out prestress);
								transferDistance = distanceFromKnown[nodeLoop.Index];
								double totalDistance = distanceFromKnown[offsetCalculator.Points.Count - 1];
								if (transferDistance < totalDistance / 2.0)
								{
									stressAtPoint.TryGetValue(nodeLoop.Index - 1, out prestress);
									transferDistance = distanceFromKnown[nodeLoop.Index - 1];
								}
								else
								{
									transferDistance = totalDistance - transferDistance;
								}
							}
							ConcreteReinforcementBondElement bondElement = CreateReinforcementBond(previousNode, node, node, previousNode, bondContext, directionOfConcreting, memberPart, memberBySegment, bondLengths, tendon, drdesignCalcCase, freeLoad, bondDirections, transferDistance, prestress);
							// Links the tendon element id to its bond element id.
							analysisModel.TendonBondElements.Add(element.Id, bondElement.Id);
						}
						analysisModel.TendonActivity.Add(element.Id, activeInConcrete);
					}
					previousNode = node;
					nodeLoop.Index++;
				}
				PostTendon2D postTendon2D = tendon as PostTendon2D;
				if (postTendon2D != null)
				{
					IList<Node> loadNodes = null;
					// When the start anchorage has a location, load nodes are taken from the
					// free-load mesh under the tendon's first partially loaded area, using the
					// material of the member found for the anchor segment. If none are found, or
					// if there is no location, nodes are laid out from the start node along the
					// anchorage direction.
					if (postTendon2D.StartAnchorage.IsDefined && postTendon2D.StartAnchorage.Location != null)
					{
						ISegment2D anchorSegment = null;
						if (pointsBySegment.Any(DelegateCache.ForceSelectors.HasBothEndNodes))
						{
							anchorSegment = pointsBySegment.First(DelegateCache.ForceSelectors.HasNodePair).Key;
						}
						MemberPart2D anchorMember = null;
						if (anchorSegment != null && memberBySegment.ContainsKey(anchorSegment))
						{
							anchorMember = memberBySegment[anchorSegment];
						}
						PointData pointData = new PointData();
						pointData.Location = postTendon2D.StartAnchorage.Location;
						IEnumerable<PartiallyLoadedArea3D> areas = (tendon as Model2DBase).GetAttributesOfType<PartiallyLoadedArea3D>();
						pointData.Area = areas.FirstOrDefault();
						loadNodes = CreateFreeLoadNodes(pointData, postTendon2D.StartAnchorage.Length, anchorMember.Material, physicalTypes, freeLoad);
						if (loadNodes.Count == 0)
						{
							loadNodes = CreateNodesAlongDirection(startNode, postTendon2D.StartAnchorage.Direction, postTendon2D.StartAnchorage.Length, freeLoad);
						}
					}
					else
					{
						loadNodes = CreateNodesAlongDirection(startNode, postTendon2D.StartAnchorage.Direction, postTendon2D.StartAnchorage.Length, freeLoad);
					}
					if (loadNodes != null && loadNodes.Count > 0)
					{
						Rbe3 rbe = new Rbe3();
						rbe.MasterNodeId = startNode.Id;
						// Weights follow the trapezoidal rule, with end nodes at half weight. Five
						// nodes give a step of 0.25 and weights 0.125, 0.25, 0.25, 0.25, 0.125,
						// which sum to 1.
						double weightStep = 1.0 / (loadNodes.Count - 1);
						for (int s = 0; s < loadNodes.Count; s++)
						{
							double weight;
							if (s != 0 && s != loadNodes.Count - 1)
							{
								weight = weightStep;
							}
							else
							{
								weight = weightStep / 2.0;
							}
							rbe.AddSlaveNode(loadNodes[s].Id, weight);
						}
						rbe.Name = ResourceStrings.GetText(11667);
						rbe.Id = bondCalculator.GetNextId();
						bondCalculator.Register(rbe, rbe.Id);
						analysisModel.Rbe3Elements.Add(rbe);
					}
					loadNodes = null;
					// The end anchorage mirrors the start one, but uses the last partially loaded
					// area and the end node as master.
					if (postTendon2D.EndAnchorage.IsDefined && postTendon2D.EndAnchorage.Location != null)
					{
						ISegment2D anchorSegment2 = null;
						if (pointsBySegment.Any(DelegateCache.ForceSelectors.IsNodePairValid))
						{
							anchorSegment2 = pointsBySegment.First(DelegateCache.ForceSelectors.IsNodePairConnected).Key;
						}
						MemberPart2D anchorMember2 = null;
						if (anchorSegment2 != null && memberBySegment.ContainsKey(anchorSegment2))
						{
							anchorMember2 = memberBySegment[anchorSegment2];
						}
						PointData pointData2 = new PointData();
						pointData2.Location = postTendon2D.EndAnchorage.Location;
						IEnumerable<PartiallyLoadedArea3D> areas2 = (tendon as Model2DBase).GetAttributesOfType<PartiallyLoadedArea3D>();
						pointData2.Area = areas2.LastOrDefault();
						loadNodes = CreateFreeLoadNodes(pointData2, postTendon2D.EndAnchorage.Length, anchorMember2.Material, physicalTypes, freeLoad);
						if (loadNodes.Count == 0)
						{
							loadNodes = CreateNodesAlongDirection(endNode, postTendon2D.EndAnchorage.Direction, postTendon2D.EndAnchorage.Length, freeLoad);
						}
					}
					else
					{
						loadNodes = CreateNodesAlongDirection(endNode, postTendon2D.EndAnchorage.Direction, postTendon2D.EndAnchorage.Length, freeLoad);
					}
					if (loadNodes != null && loadNodes.Count > 0)
					{
						Rbe3 rbe2 = new Rbe3();
						rbe2.MasterNodeId = endNode.Id;
						double weightStep2 = 1.0 / (loadNodes.Count - 1);
						for (int s = 0; s < loadNodes.Count; s++)
						{
							double weight;
							if (s != 0 && s != loadNodes.Count - 1)
							{
								weight = weightStep2;
							}
							else
							{
								weight = weightStep2 / 2.0;
							}
							rbe2.AddSlaveNode(loadNodes[s].Id, weight);
						}
						rbe2.Name = ResourceStrings.GetText(11667);
						rbe2.Id = bondCalculator.GetNextId();
						bondCalculator.Register(rbe2, rbe2.Id);
						analysisModel.Rbe3Elements.Add(rbe2);
					}
				}
				// Stores the tendon's elements under its id, including for tendons without a
				// post-tensioned anchorage.
				analysisModel.TendonElements.Add(tendon.Id, tendonElements);
				// Without bond elements the tendon is tied to the concrete by one bush whose
				// stiffness comes from the bond-slip law of the first member's concrete diagram
				// for this diameter. The same stiffness is set on all six degrees of freedom.
				if (!createBondElements && bondDirections.Count > 0)
				{
					ConcreteMatch concreteMatch = new ConcreteMatch();
					double diameter = tendon.Diameter;
					KeyValuePair<ISegment2D, MemberPart2D> firstMember = memberBySegment.First();
					concreteMatch.MemberId = firstMember.Value.Material;
					double stiffness = drdesignCalcCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault(concreteMatch.IsMaterialOfConcrete).GetBondStiffness(analysisSetup.BondSlip, diameter);
					PBush pbush = new PBush();
					for (int dof = 0; dof < 6; dof++)
					{
						pbush.SetStiffness(dof, stiffness);
					}
					pbush.Id = Tracer.GetNextId();
					analysisModel.PBushes.Add(pbush);
					Tracer.Register(pbush, pbush.Id);
					AssignLoadsWithBushReinforcement(freeLoad, bondDirections, pbush.Id);
				}
				// Initial strain per node is sign × stress / E × the case's tendon force factor.
				// For example, stress 1000, E 200000 and factor 1.0 give 0.005, or -0.005 for a
				// pretensioned tendon. Nodes without an interpolated stress get no strain.
				Tuple<ITendon2D, double> tendonForce = drdesignCalcCase.TendonForces.FirstOrDefault<Tuple<ITendon2D, double>>(tendonContext.IsTendonTuple);
				if (tendonForce != null)
				{
					double sign = (tendon is PreTendon2D) ? -1.0 : 1.0;
					foreach (KeyValuePair<int, int> pointNode in nodeIdByPoint)
					{
						double stress;
						if (!stressAtPoint.TryGetValue(pointNode.Key, out stress))
						{
							continue;
						}
						InitialStrainNode initialStrainNode = new InitialStrainNode();
						initialStrainNode.LoadCaseId = analysisResultsLoadCase.Id;
						initialStrainNode.NodeId = pointNode.Value;
						initialStrainNode.Strain = sign * (stress / tendon.Material.E) * tendonForce.Item2;
						analysisResultsLoadCase.InitialStrains.Add(initialStrainNode);
					}
				}
			}
			// The free load is completed and the mesh updated once, after all tendons have added
			// their nodes.
			freeLoad.Complete();
			analysisModel.Mesh.Update();
		}
	}
}
