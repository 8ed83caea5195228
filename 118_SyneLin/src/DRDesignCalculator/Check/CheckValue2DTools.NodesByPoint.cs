/*
 * Snaps each input point to the nearest mesh node or poly-element point on one wall geometry and
 * lists the finite elements that share it. GetNodeByPoint first builds a map from NodeKey to
 * attached elements and records every key's X and Y coordinates in separate lists, which are then
 * sorted for binary search. Each input point searches a window of ±0.1 on both axes, keeps the
 * closest candidate and merges it into the result under that key. It then hands the candidate to
 * CollectConnectedNodes with a radius of 1.5 base mesh sizes.
 */
namespace SyneLin.DRDesignCalculator.Check
{
	using SyneLin.DRDesign;
	using SyneLin.DRDesignCalculator.Result;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;

	/// <summary>
	/// CheckValue2DTools class.
	/// </summary>
	public static partial class CheckValue2DTools
	{
		/// <summary>
		/// GetNodeByPoint.
		/// </summary>
		/// <param name="result">result.</param>
		/// <param name="inputPoints">inputPoints.</param>
		/// <param name="mappedNodes">mappedNodes.</param>
		/// <param name="mappedPoints">mappedPoints.</param>
		/// <param name="baseMeshSize">baseMeshSize.</param>
		/// <returns>Res.</returns>
		public static IDictionary<NodeKey, IList<Tuple<NodeKey, IList<AnalysisModel.IAnalysisElemBase>>>> GetNodeByPoint(
			IDRDResult result,
			IList<Point> inputPoints,
			IDictionary<int, Point> mappedNodes,
			IDictionary<int, Point> mappedPoints,
			double baseMeshSize)
		{
			// Shared out-variable for every TryGetValue below; after each lookup it holds the list
			// stored in quadNodes for that key.
			IList<AnalysisModel.IAnalysisElemBase> elements;
			var res = new Dictionary<NodeKey, IList<Tuple<NodeKey, IList<AnalysisModel.IAnalysisElemBase>>>>();
			// A null or empty input gives an empty dictionary before any model data is read.
			if (inputPoints == null || inputPoints.Count() == 0)
			{
				return res;
			}

			// Only elements whose GeometryIdx equals this id are collected by the three loops
			// below.
			int idx = IdGenerator.GenerateGeometryId(result);

			// Entries are (node id, coordinate); a key's coordinates are recorded only when it is
			// first seen, so each id appears once per list.
			List<Tuple<int, double>> xListOfNodes = new List<Tuple<int, double>>();
			List<Tuple<int, double>> yListOfNodes = new List<Tuple<int, double>>();

			// Corner and structural nodes use NodeKey(id, true) and poly points use NodeKey(id,
			// false), so the same integer id can stand for two separate entries.
			var quadNodes = new Dictionary<NodeKey, IList<AnalysisModel.IAnalysisElemBase>>();
			foreach (AnalysisModel.IFemElement2D femElem in result.Model.FemModel.Elements.Values.Where(e => e is AnalysisModel.IFemElement2D))
			{
				if (femElem.GeometryIdx != idx)
				{
					continue;
				}

				// get first member on the geometry 
				if (!(result.MemberParts.Values.FirstOrDefault(m_ => m_.GeometryIdxList[0] == femElem.GeometryIdx) is Wall2D))
					continue;

				// Quad elements give four corner ids from NodesIdArray and every other 2D element
				// gives three.
				for (int i = 0; i < ((femElem is AnalysisModel.IFemElement2DQuad) ? 4 : 3); i++)
				{
					int idNod = femElem.NodesIdArray[i];
					NodeKey key = new NodeKey(idNod, true);
					if (!quadNodes.TryGetValue(key, out elements))
					{
						elements = new List<AnalysisModel.IAnalysisElemBase>();
						quadNodes.Add(key, elements);
						Point point = mappedNodes[idNod];
						xListOfNodes.Add(Tuple.Create(idNod, point.X));
						yListOfNodes.Add(Tuple.Create(idNod, point.Y));
					}

					elements.Add(femElem);
				}
			}

			foreach (AnalysisModel.IFemElement2DPoly femElem in result.Model.FemModel.Elements.Values.Where(e => e is AnalysisModel.IFemElement2DPoly))
			{
				if (femElem.GeometryIdx != idx)
				{
					continue;
				}

				// get first member on the geometry 
				if (!(result.MemberParts.Values.FirstOrDefault(m_ => m_.GeometryIdxList[0] == femElem.GeometryIdx) is Wall2D))
					continue;

				// A poly element adds its StructuralId as a node key, with coordinates taken from
				// mappedNodes.
				int idNod = femElem.StructuralId;
				NodeKey key = new NodeKey(idNod, true);
				if (!quadNodes.TryGetValue(key, out elements))
				{
					elements = new List<AnalysisModel.IAnalysisElemBase>();
					quadNodes.Add(key, elements);
					Point point = mappedNodes[idNod];
					xListOfNodes.Add(Tuple.Create(idNod, point.X));
					yListOfNodes.Add(Tuple.Create(idNod, point.Y));
				}

				elements.Add(femElem);
			}

			// Sorting by coordinate lets FindRangeInSortedList_BinarySearch locate the index range
			// of a window without scanning the whole list.
			xListOfNodes = xListOfNodes.OrderBy(r => r.Item2).ToList();
			yListOfNodes = yListOfNodes.OrderBy(r => r.Item2).ToList();
			List<Tuple<int, double>> xListOfPoints = new List<Tuple<int, double>>();
			List<Tuple<int, double>> yListOfPoints = new List<Tuple<int, double>>();

			foreach (AnalysisModel.IFemElement2DPoly femElem in result.Model.FemModel.Elements.Values.Where(e => e is AnalysisModel.IFemElement2DPoly))
			{
				if (femElem.GeometryIdx != idx)
				{
					continue;
				}

				// get first member on the geometry 
				if (!(result.MemberParts.Values.FirstOrDefault(m_ => m_.GeometryIdxList[0] == femElem.GeometryIdx) is Wall2D))
					continue;

				// Poly points are looked up in mappedPoints rather than mappedNodes and are keyed
				// with false.
				foreach (int id in femElem.PointIdArray)
				{
					NodeKey key = new NodeKey(id, false);
					if (!quadNodes.TryGetValue(key, out elements))
					{
						elements = new List<AnalysisModel.IAnalysisElemBase>();
						quadNodes.Add(key, elements);
						Point point = mappedPoints[id];
						xListOfPoints.Add(Tuple.Create(id, point.X));
						yListOfPoints.Add(Tuple.Create(id, point.Y));
					}

					elements.Add(femElem);
				}
			}

			xListOfPoints = xListOfPoints.OrderBy(r => r.Item2).ToList();
			yListOfPoints = yListOfPoints.OrderBy(r => r.Item2).ToList();

			// for all the input points
			foreach (Point point in inputPoints)
			{
				int indexX1 = -1;
				int indexX2 = -1;
				int indexY1 = -1;
				int indexY2 = -1;

				IList<int> equalNodeIds = null;
				// A candidate must fall within the window on both axes. For example, a node at
				// (5.05, 3.2) is found for input (5.0, 3.15), but not for input (5.0, 3.0).
				if (CheckValue2DTools.FindRangeInSortedList_BinarySearch(xListOfNodes, point.X - 0.1, point.X + 0.1, out indexX1, out indexX2)
					&& CheckValue2DTools.FindRangeInSortedList_BinarySearch(yListOfNodes, point.Y - 0.1, point.Y + 0.1, out indexY1, out indexY2))
				{
					equalNodeIds = CheckValue2DTools.TwoListIntersection(xListOfNodes, indexX1, indexX2, yListOfNodes, indexY1, indexY2);
				}

				int ciMin = -1;
				double cuMin = double.MaxValue;
				bool isNode = true;
				if (equalNodeIds != null)
				{
					foreach (int neighborId in equalNodeIds)
					{
						Point neighborPoint = mappedNodes[neighborId];
						double distance = (Point.Subtract(point, neighborPoint)).Length;
						// The nearest node in the window by Euclidean distance wins, and equal
						// distances keep the first one listed.
						if (ciMin == -1 || distance < cuMin)
						{
							ciMin = neighborId;
							cuMin = distance;
							isNode = true;
						}
					}
				}

				indexX1 = -1;
				indexX2 = -1;
				indexY1 = -1;
				indexY2 = -1;

				IList<int> equalPointIds = null;
				if (CheckValue2DTools.FindRangeInSortedList_BinarySearch(xListOfPoints, point.X - 0.1, point.X + 0.1, out indexX1, out indexX2)
					&& CheckValue2DTools.FindRangeInSortedList_BinarySearch(yListOfPoints, point.Y - 0.1, point.Y + 0.1, out indexY1, out indexY2))
				{
					equalPointIds = CheckValue2DTools.TwoListIntersection(xListOfPoints, indexX1, indexX2, yListOfPoints, indexY1, indexY2);
				}

				if (equalPointIds != null)
				{
					foreach (int neighborId in equalPointIds)
					{
						Point neighborPoint = mappedPoints[neighborId];
						double distance = (Point.Subtract(point, neighborPoint)).Length;
						// Because the comparison is strict, a point replaces a node only when it
						// is strictly closer. If no node matched, the first point is taken because
						// ciMin is still -1.
						if (ciMin == -1 || distance < cuMin)
						{
							ciMin = neighborId;
							cuMin = distance;
							isNode = false;
						}
					}
				}

				// When nothing lies within 0.1, ciMin stays -1, and the quadNodes indexer throws
				// KeyNotFoundException unless a key with id -1 exists.
				NodeKey nodeKey = new NodeKey(ciMin, isNode);
				// The tuple holds the very list stored in quadNodes, not a copy.
				var newLine = new List<Tuple<NodeKey, IList<AnalysisModel.IAnalysisElemBase>>>
				{
					Tuple.Create(nodeKey, quadNodes[nodeKey])
				};

				// Several input points can snap to the same key; their lines are merged rather
				// than overwritten.
				if (res.ContainsKey(nodeKey))
				{
					IList<Tuple<NodeKey, IList<AnalysisModel.IAnalysisElemBase>>> existingLines = res[nodeKey];
					foreach (var line in newLine)
					{
						NodeKey resultNodeId = line.Item1;
						var existingLine = existingLines.FirstOrDefault(l => l.Item1.Equals(resultNodeId));
						if (existingLine == null)
						{
							existingLines.Add(line);
						}
						else
						{
							foreach (var el in line.Item2)
							{
								// Elements already in the existing line, judged by Equals, are not
								// added again.
								if (existingLine.Item2.FirstOrDefault(e => Equals(e, el)) == null)
								{
									existingLine.Item2.Add(el);
								}
							}
						}
					}
				}
				else
				{
					res[nodeKey] = newLine;
				}

				Point lastBasePoint = point;
				// newLine is placed in res only when the key was new, so anything this call
				// appends to it shows up in res only in that case. For example, a baseMeshSize of
				// 0.4 gives a radius of 0.6.
				CollectConnectedNodes(newLine, nodeKey, ref lastBasePoint, quadNodes, baseMeshSize * 1.5, mappedNodes, mappedPoints);
			}

			return res;
		}
	}
}
