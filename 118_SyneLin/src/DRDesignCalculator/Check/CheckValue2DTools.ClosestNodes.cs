/*
 * Computes one direction angle for a location on a 2D mesh by averaging three result components
 * (indices 5, 6 and 7) over nearby element nodes and points, weighting each by a share of its
 * element's area. It first uses only the given nodes and element points whose gauss points pass
 * the vertical embedment test. If none of them yields a result, it falls back to the three
 * candidates nearest pCentre, searching the mesh for candidates when none were given. The caller's
 * mapGaussNodes and mapElementArea dictionaries are filled here as caches and can be reused across
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Check
{
	public static partial class CheckValue2DTools
	{
		/// <summary>
		/// Returns an empty list when no area is gathered, otherwise one tuple of (node or point
		/// id, true for a node, its element, angle). Every id in nodes and points must be a key of
		/// mapNodeElements or mapPointElements, or the indexer throws.
		/// </summary>
		public static IList<Tuple<int, bool, IAnalysisElemBase, double>> GetClosestNodes(IDictionary<int, IList<Point>> mapGaussNodes, IList<int> nodes, IList<int> points, IDRDResult result, IDictionary<int, IList<IAnalysisElemBase>> mapNodeElements, IDictionary<int, IList<IAnalysisElemBase>> mapPointElements, IDictionary<int, Point> mappedNodes, IDictionary<int, Point> mappedPoints, IDictionary<IFemElement2D, double> mapElementArea, ref Point pCentre, int increment, Tuple<Tuple<Point, Vector>,IList<IEmbedmentZone>> embedment, double baseElementSize)
		{
			var closestNodes = new List<Tuple<int, bool, IAnalysisElemBase, double>>();
			// Running area-weighted sums of the three components plus the total weight, shared by
			// both passes and the fallback.
			double areaSum = 0.0;
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			bool nodeValueFound = false;
			bool pointValueFound = false;
			// Each entry holds (element, node or point id, true for a node, relative embedment or,
			// in the fallback, distance to pCentre).
			var tupleList = new List<Tuple<IAnalysisElemBase, int, bool, double>>();
			IList<Point> gaussPoints;
			double nodeArea;
			if (nodes != null)
			{
				foreach (var node in nodes)
				{
					// This may return null; the ?. below then skips the result lookup, but the
					// node can still be recorded.
					IEnumerable<ResultElement2D> source1 = result.GetElementsForPointResult(mapNodeElements[node], increment);
					foreach (var analysisElemBase in mapNodeElements[node])
					{
						IFemElement2D key = analysisElemBase as IFemElement2D;
						if (key != null)
						{
							// The cache is keyed only by element Id, so whichever helper fills an
							// entry first decides the list that later lookups get.
							if (!mapGaussNodes.TryGetValue(key.Id, out gaussPoints))
							{
								gaussPoints = GetSubdividedGaussPoints(key, mappedNodes);
								mapGaussNodes.Add(key.Id, gaussPoints);
							}

							// The gauss point is picked by the node's local index in the element,
							// so the list must keep node order.
							if (IsVerticalEmbeded(gaussPoints[key.GetNodeIndex(node)], embedment, mappedNodes, baseElementSize, out _, out var relativeEmbedment))
							{
								var source2 = source1?.Where(e => e.Id == key.Id);
								if (source2 != null)
								{
									foreach (var resultElement2d in source2)
									{
										IList<ResultElement2DNode> source3 = resultElement2d.RequestedLCResultsFlatten();
										ResultElement2DNode source4 = source3.FirstOrDefault(f => f.StressSamplingPointID == node);
										if (source4 != null)
										{
											// The dictionary keeps the whole element area; the
											// division below changes only the local copy.
											if (!mapElementArea.TryGetValue(key, out nodeArea))
											{
												nodeArea = GetElementArea(analysisElemBase, mappedNodes, mappedPoints);
												mapElementArea.Add(key, nodeArea);
											}

											// The area is split evenly over the corners: a quad of
											// area 8 gives 2 per node, a triangle of area 6 also
											// gives 2.
											nodeArea /= key.IsQuad() ? 4.0 : 3.0;
											x += source4.GetValue(5) * nodeArea;
											y += source4.GetValue(6) * nodeArea;
											z += source4.GetValue(7) * nodeArea;
											areaSum += nodeArea;
											nodeValueFound = true;
										}
									}
								}

								// The candidate is recorded once it passes the embedment test,
								// even if no matching result entry was found.
								tupleList.Add(Tuple.Create((IAnalysisElemBase) key, node, true, relativeEmbedment));
							}
						}
						else
						{
							var polyElement = analysisElemBase as IFemElement2DPoly;
							if (polyElement != null)
							{
								if (!mapGaussNodes.TryGetValue(polyElement.Id, out gaussPoints))
								{
									gaussPoints = ListCellCentroids(polyElement, mappedNodes, mappedPoints);
									mapGaussNodes.Add(polyElement.Id, gaussPoints);
								}

								// For polygon elements the test uses the first centroid for every
								// node.
								if (IsVerticalEmbeded(gaussPoints[0], embedment, mappedNodes, baseElementSize, out _, out var relativeEmbedment))
								{
									var source2 = source1?.Where(e => e.Id == polyElement.Id);
									if (source2 != null)
									{
										foreach (var resultElement2d in source2)
										{
											IList<ResultElement2DNode> source3 = resultElement2d.RequestedLCResultsFlatten();
											ResultElement2DNode source4 = source3.FirstOrDefault(f => f.StressSamplingPointID == node);
											if (source4 != null)
											{
												// Polygon areas are recomputed each time rather than
												// stored in mapElementArea, then shared equally
												// among the element's points.
												nodeArea = GetElementArea(analysisElemBase, mappedNodes, mappedPoints);
												nodeArea /= polyElement.GetPointIdOrder().Count;
												x += source4.GetValue(5) * nodeArea;
												y += source4.GetValue(6) * nodeArea;
												z += source4.GetValue(7) * nodeArea;
												areaSum += nodeArea;
												nodeValueFound = true;
											}
										}
									}

									tupleList.Add(Tuple.Create(analysisElemBase, node, true, relativeEmbedment));
								}
							}
						}
					}
				}
			}

			if (points != null)
			{
				foreach (var point in points)
				{
					IEnumerable<ResultElement2D> source1 = result.GetElementsForPointResult(mapPointElements[point], increment);
					foreach (var analysisElemBase in mapPointElements[point])
					{
						// Only polygon elements contribute in the point pass; other element kinds
						// attached to a point are skipped.
						var key = analysisElemBase as IFemElement2DPoly;
						if (key != null)
						{
							if (!mapGaussNodes.TryGetValue(key.Id, out gaussPoints))
							{
								gaussPoints = ListCellCentroids(key, mappedNodes, mappedPoints);
								mapGaussNodes.Add(key.Id, gaussPoints);
							}

							// The point must appear in the element's point order, because IndexOf
							// returns -1 otherwise and the indexer throws.
							var idxOfGaussPoint = key.GetPointIdOrder().IndexOf(point);
							if (IsVerticalEmbeded(gaussPoints[idxOfGaussPoint], embedment, mappedNodes, baseElementSize, out _, out var relativeEmbedment))
							{
								if (source1 != null)
								{
									foreach (var resultElement2d in source1.Where(e => e.Id == key.Id))
									{
										IList<ResultElement2DNode> source2 = resultElement2d.RequestedLCResultsFlatten();
										ResultElement2DNode source3 = source2.FirstOrDefault(f => f.StressSamplingPointID == point);
										if (source3 != null)
										{
											double pointArea = GetElementArea(analysisElemBase, mappedNodes, mappedPoints);
											pointArea /= key.GetPointIdOrder().Count;
											x += source3.GetValue(5) * pointArea;
											y += source3.GetValue(6) * pointArea;
											z += source3.GetValue(7) * pointArea;
											areaSum += pointArea;
											pointValueFound = true;
										}
									}
								}

								tupleList.Add(Tuple.Create(analysisElemBase, point, false, relativeEmbedment));
							}
						}
					}
				}
			}

			// The fallback runs when neither pass gathered a value, including when candidates
			// passed the embedment test but had no results.
			if (!nodeValueFound && !pointValueFound)
			{
				// With no candidates given, the first triangle or quad and the first polygon that
				// have pCentre on a vertex or edge within 1e-06 supply them.
				if ((nodes == null || nodes.Count == 0) && (points == null || points.Count == 0))
				{
					var intSet1 = new HashSet<int>();
					var intSet2 = new HashSet<int>();
					foreach (var femElement in result.Model.Elements2D)
					{
						// pCentre goes by reference, so any change this call makes to it carries
						// into the distance checks below and back to the caller.
						if (femElement.IsVertexOrEdge(ref pCentre, mappedNodes, mappedPoints, 1e-06))
						{
							intSet1.Add(femElement.Node1);
							intSet1.Add(femElement.Node2);
							intSet1.Add(femElement.Node3);
							if (femElement.IsQuad())
							{
								intSet1.Add(femElement.Node4);
							}

							break;
						}
					}

					foreach (var elementPoly in result.Model.Elements2DPoly)
					{
						if (elementPoly.IsVertexOrEdge(ref pCentre, mappedNodes, mappedPoints, 1e-06))
						{
							intSet1.Add(elementPoly.CentreNode);
							foreach (var current in elementPoly.GetPointIdOrder())
							{
								intSet2.Add(current);
							}

							break;
						}
					}

					// If no element matched, both lists end up empty and the method returns an
					// empty list.
					nodes = intSet1.ToList();
					points = intSet2.ToList();
				}

				// The embedment-based candidates are discarded; intSet makes sure each element is
				// expanded only once, even when several given ids share it.
				tupleList.Clear();
				var intSet = new HashSet<int>();
				if (nodes != null)
				{
					foreach (var node in nodes)
					{
						foreach (var analysisElemBase in mapNodeElements[node])
						{
							if (!intSet.Contains(analysisElemBase.Id))
							{
								if (!mapGaussNodes.TryGetValue(analysisElemBase.Id, out gaussPoints))
								{
									// For polygon elements this list is read with the centroid at
									// index 0 and each point at its order index plus one.
									gaussPoints = GetElementGaussPoints(analysisElemBase, mappedNodes, mappedPoints);
									mapGaussNodes.Add(analysisElemBase.Id, gaussPoints);
								}

								if (analysisElemBase is IFemElement2D femElement2D)
								{
									// The fallback ranks every node of the element by the distance
									// from its gauss point to pCentre and applies no embedment
									// test.
									var vector = gaussPoints[femElement2D.GetNodeIndex(femElement2D.Node1)] - pCentre;
									var length1 = vector.Length;
									tupleList.Add(Tuple.Create((IAnalysisElemBase) femElement2D, femElement2D.Node1, true, length1));
									vector = gaussPoints[femElement2D.GetNodeIndex(femElement2D.Node2)] - pCentre;
									length1 = vector.Length;
									tupleList.Add(Tuple.Create((IAnalysisElemBase) femElement2D, femElement2D.Node2, true, length1));
									vector = gaussPoints[femElement2D.GetNodeIndex(femElement2D.Node3)] - pCentre;
									length1 = vector.Length;
									tupleList.Add(Tuple.Create((IAnalysisElemBase) femElement2D, femElement2D.Node3, true, length1));
									if (femElement2D.IsQuad())
									{
										vector = gaussPoints[femElement2D.GetNodeIndex(femElement2D.Node4)] - pCentre;
										length1 = vector.Length;
										tupleList.Add(Tuple.Create((IAnalysisElemBase) femElement2D, femElement2D.Node4, true, length1));
									}
								}
								else if (analysisElemBase is IFemElement2DPoly femElement2DPoly)
								{
									var vector = gaussPoints[0] - pCentre;
									var length = vector.Length;
									tupleList.Add(Tuple.Create((IAnalysisElemBase) femElement2DPoly, femElement2DPoly.CentreNode, true, length));
									for (int index = 0; index < femElement2DPoly.GetPointIdOrder().Count; ++index)
									{
										vector = gaussPoints[index + 1] - pCentre;
										length = vector.Length;
										tupleList.Add(Tuple.Create((IAnalysisElemBase) femElement2DPoly, femElement2DPoly.GetPointIdOrder()[index], false, length));
									}
								}

								intSet.Add(analysisElemBase.Id);
							}
						}
					}
				}

				if (points != null)
				{
					foreach (var point in points)
					{
						foreach (var analysisElemBase in mapPointElements[point])
						{
							if (!intSet.Contains(analysisElemBase.Id))
							{
								if (!mapGaussNodes.TryGetValue(analysisElemBase.Id, out gaussPoints))
								{
									gaussPoints = GetElementGaussPoints(analysisElemBase, mappedNodes, mappedPoints);
									mapGaussNodes.Add(analysisElemBase.Id, gaussPoints);
								}

								if (analysisElemBase is IFemElement2DPoly key)
								{
									var vector = gaussPoints[0] - pCentre;
									var length = vector.Length;
									tupleList.Add(Tuple.Create((IAnalysisElemBase) key, key.CentreNode, true, length));
									for (int index = 0; index < key.GetPointIdOrder().Count; ++index)
									{
										vector = gaussPoints[index + 1] - pCentre;
										length = vector.Length;
										tupleList.Add(Tuple.Create((IAnalysisElemBase) key, key.GetPointIdOrder()[index], false, length));
									}
								}

								intSet.Add(analysisElemBase.Id);
							}
						}
					}
				}

				// Entries sort by distance to pCentre (Item4), and OrderBy keeps the insertion
				// order for equal distances. Only the first three entries are summed, because the
				// loop stops once visited reaches 3.
				var orderedEnumerable = tupleList.OrderBy(f => f.Item4);
				var visited = 0;
				foreach (var tuple in orderedEnumerable)
				{
					// Results are fetched per candidate, because the fallback candidates were
					// gathered without a shared result query.
					IEnumerable<ResultElement2D> source1 = result.GetElementsForPointResult(new List<IAnalysisElemBase>
					{
						tuple.Item1
					}, increment);
					if (source1 != null)
					{
						foreach (var resultElement2d in source1.Where(e => e.Id == tuple.Item1.Id))
						{
							IList<ResultElement2DNode> source2 = resultElement2d.RequestedLCResultsFlatten();
							ResultElement2DNode source3 = source2.FirstOrDefault(f => f.StressSamplingPointID == tuple.Item2);
							if (source3 != null)
							{
								double elementArea = GetElementArea(tuple.Item1, mappedNodes, mappedPoints);
								if (tuple.Item1 is IFemElement2D femElement2D)
								{
									elementArea /= femElement2D.IsQuad() ? 4.0 : 3.0;
								}
								else if (tuple.Item1 is IFemElement2DPoly femElement2DPoly)
								{
									elementArea /= femElement2DPoly.GetPointIdOrder().Count;
								}

								x += source3.GetValue(5) * elementArea;
								y += source3.GetValue(6) * elementArea;
								z += source3.GetValue(7) * elementArea;
								areaSum += elementArea;
							}
						}
					}

					// The counter advances whether or not a result matched, so fewer than three
					// entries may actually contribute.
					++visited;
					if (visited > 2)
						break;
				}
			}

			// The 1e-09 threshold treats a near-zero total weight as no data, which avoids
			// dividing by it.
			if (Math.Abs(areaSum) > 1.0E-09)
			{
				// Example: two node shares of area 2 with components (1,0,0) and (0,1,0) give
				// (0.5,0.5,0), normalized to (0.707,0.707,0), and the angle of that direction plus
				// a quarter turn is stored.
				double angle = GetDirectionAngle(new Vector3F((float)(x / areaSum), (float)(y / areaSum), (float)(z / areaSum)).Normalize()) + Math.PI / 2;
				// Ordering by the negated flag puts node entries before point entries, and the
				// sort keeps insertion order within each group. The pick therefore uses
				// tupleList's insertion order, not the distance order used above.
				var elementDir = tupleList.OrderBy(f => !f.Item3).FirstOrDefault();
				if (elementDir != null)
				{
					closestNodes.Add(Tuple.Create(elementDir.Item2, elementDir.Item3, elementDir.Item1, angle));
				}
			}

			// The list holds at most one tuple.
			return closestNodes;
		}
	}
}
