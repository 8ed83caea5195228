/*
 * Finds element-node pairs whose result components 5 to 7 are not all zero and pairs each with an
 * angle taken from the third of those components. A first pass keeps only nodes whose Gauss point
 * passes the section-plane check against the embedment. If that pass yields nothing, a fallback
 * ranks the element corners near the nodes by the distance of their Gauss point from pCentre and
 * keeps the nearest ones that have non-zero values. Gauss points are computed on demand and cached
 * in mapGaussNodes, which the caller supplies and this method adds to.
 */
using AnalysisModel;
using CI.Geometry2D.Algorithms;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Check
{
	public static partial class CheckValue2DTools
	{
		[System.Obsolete]
		public static IList<Tuple<int, IFemElement2D, double>> GetClosestNodes2(IDictionary<int, IList<Point>> mapGaussNodes, IList<int> nodes, IDRDResult result, IDictionary<int, IList<IFemElement2D>> mapNodeElements,
			IDictionary<int, Point> mappedPoints, ref Point pCentre, int increment, Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> embedment, double baseElementSize)
		{
			IList<Point> gaussPoints = null;
			List<Tuple<int, IFemElement2D, double>> closestNodes = new List<Tuple<int, IFemElement2D, double>>();

			// Set once any node passes the plane check with non-zero values; it alone decides
			// whether the fallback runs.
			bool usedPointInPlaneAll = false;

			// Despite its name, this holds (element, node, distance-to-pCentre) candidates for the
			// fallback.
			List<Tuple<IFemElement2D, int, double>> rotAngles = new List<Tuple<IFemElement2D, int, double>>();
			foreach (int nodeId in nodes)
			{
				// Results are fetched once per node for all its elements, then filtered by element
				// key below.
				var resultElements = result.GetElements2DCoords(mapNodeElements[nodeId], increment);
				foreach (IFemElement2D element in mapNodeElements[nodeId])
				{
					if (!mapGaussNodes.TryGetValue(element.Key, out gaussPoints))
					{
						gaussPoints = GetSubdividedGaussPoints(element, mappedPoints);
						mapGaussNodes.Add(element.Key, gaussPoints);
					}

					// The Gauss point list is indexed by the node's position within the element.
					Point ptOnPlane = gaussPoints[element.GetIndexOfNode(nodeId)];
					// The two out values are discarded; only pass or fail matters here.
					if (!CheckElementsSectionPlane(ptOnPlane, embedment, mappedPoints, baseElementSize, out double _, out double _))
						continue;

					if (resultElements != null)
					{
						var resultElems = resultElements.Where(d => d.Key == element.Key);
						foreach (var rEl in resultElems)
						{
							var elN = rEl.Nodes;
							var nne01 = elN.FirstOrDefault(d => d.Id == nodeId);
							if (nne01 != null)
							{
								MainValues nne0MV = new MainValues(nne01[5], nne01[6], nne01[7]);
								if (nne0MV.L2Norm() > 0)
								{
									usedPointInPlaneAll = true;
									// Atan maps Z into (-π/2, π/2), so adding π/2 gives an angle
									// in (0, π); for example Z = 0 gives π/2 and Z = 1 gives 3π/4.
									double angle = Math.Atan(nne0MV.Z) + Math.PI / 2;
									// A node shared by several elements can be added once per
									// element.
									closestNodes.Add(Tuple.Create(nodeId, element, angle));
								}
							}
						}
					}
				}
			}

			if (!usedPointInPlaneAll)
			{
				// With no nodes given, the first element found to contain pCentre within 1e-6
				// supplies its three or four corners; if none contains it, nodes stays empty and
				// the result is empty.
				if (nodes.Count == 0)
				{
					// take the nodes of the element containing the centre point
					HashSet<int> newNodes = new HashSet<int>();
					foreach (IFemElement2D element in result.GetElements2D().Values)
					{
						if (IsPointInElement2D(element, ref pCentre, mappedPoints, 0.000001))
						{
							newNodes.Add(element.I);
							newNodes.Add(element.J);
							newNodes.Add(element.K);

							if (element.IsQuad)
							{
								newNodes.Add(element.L);
							}

							break;
						}
					}

					nodes = newNodes.ToList();
				}

				rotAngles.Clear();
				// Each element is measured only once, even when several of its nodes reach it.
				HashSet<int> usedElements = new HashSet<int>();

				foreach (int nodeId in nodes)
				{
					foreach (IFemElement2D element in mapNodeElements[nodeId])
					{
						if (usedElements.Contains(element.Key))
							continue;

						if (!mapGaussNodes.TryGetValue(element.Key, out gaussPoints))
						{
							gaussPoints = GetSubdividedGaussPoints(element, mappedPoints);
							mapGaussNodes.Add(element.Key, gaussPoints);
						}

						Vector u = gaussPoints[element.GetIndexOfNode(element.I)] - pCentre;
						double v = u.Length;
						rotAngles.Add(Tuple.Create(element, element.I, v));
						u = gaussPoints[element.GetIndexOfNode(element.J)] - pCentre;
						v = u.Length;
						rotAngles.Add(Tuple.Create(element, element.J, v));
						u = gaussPoints[element.GetIndexOfNode(element.K)] - pCentre;
						v = u.Length;
						rotAngles.Add(Tuple.Create(element, element.K, v));
						if (element.IsQuad)
						{
							u = gaussPoints[element.GetIndexOfNode(element.L)] - pCentre;
							v = u.Length;
							rotAngles.Add(Tuple.Create(element, element.L, v));
						}

						usedElements.Add(element.Key);
					}
				}

				// Fallback: nodes are visited by the distance of their point from pCentre, smallest
				// first, so the closest nodes are taken.
				var collisionGroups = rotAngles.OrderBy(f => f.Item3);
				int f1Count = 0;

				foreach (var f in collisionGroups)
				{
					bool found = false;
					// Unlike the first pass, the fallback applies no section-plane check.
					var resultElements = result.GetElements2DCoords(new List<IFemElement2D> { f.Item1 }, increment);
					if (resultElements != null)
					{
						foreach (ResultElement2D e in resultElements.Where(d => d.Key == f.Item1.Key))
						{
							var node = e.Nodes.FirstOrDefault(d => d.Id == f.Item2);
							if (node != null)
							{
								MainValues nodeMV = new MainValues(node[5], node[6], node[7]);
								if (nodeMV.L2Norm() > 0)
								{
									double angle = Math.Atan(nodeMV.Z) + Math.PI / 2;
									closestNodes.Add(Tuple.Create(f.Item2, f.Item1, angle));
									found = true;
								}
							}
						}
					}

					// f1Count counts candidates that produced entries, and the loop stops after
					// the third. One candidate can still add several entries if more than one
					// result element shares its key.
					if (found)
					{
						f1Count++;
						if (f1Count > 2)
							break;
					}
				}
			}

			// The list is empty when no node has non-zero values.
			return closestNodes;
		}
	}
}
