/*
 * Picks node–element pairs near a centre position and, from their stored results, derives a
 * principal-direction angle. Candidates come first from the given nodes whose Gauss points pass
 * the embedment check and whose result maximum is positive, ranked by the second area ratio. If
 * none qualifies, corner nodes of elements around the given nodes, or around the element
 * containing the centre, are ranked by distance to the centre instead. Gauss points are computed
 * per element on demand and added to the caller's map, so later calls reuse them.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using AnalysisModel;
using SyneLin.DRDesignCalculator.Result;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Check
{
	/// <summary>
	/// 2d値の計算用のツール
	/// </summary>
	public static partial class CheckValue2DTools
	{
		/// <summary>
		/// 中心位置の要素を探す
		/// </summary>
		/// <param name="mapGaussNodes">ガウス点ごとの積分点の座標値のマップ</param>
		/// <param name="nodes">節点の値</param>
		/// <param name="result">結果</param>
		/// <param name="mapNodeElements">節点ごとのelementのリストマップ</param>
		/// <param name="mappedPoints">nodeごとの座標位置</param>
		/// <param name="pCentre">中央の位置</param>
		/// <param name="increment">increment</param>
		/// <param name="embedment">埋め込み条件</param>
		/// <param name="baseElementSize">基本の要素サイズ</param>
		/// <param name="angle">主応力の方向の角度</param>
		/// <returns>最も近い節点と要素の組</returns>
		[Obsolete]
		public static IList<Tuple<int, IFemElement2D>> GetClosestNodes1(
			IDictionary<int, IList<Point>> mapGaussNodes,
			IList<int> nodes,
			IDRDResult result,
			IDictionary<int, IList<IFemElement2D>> mapNodeElements,
			IDictionary<int, Point> mappedPoints,
			ref Point pCentre,
			int increment,
			Tuple<Tuple<Point, Vector>, IList<IEmbedmentZone>> embedment,
			double baseElementSize,
			out double angle)
		{
			IList<Point> pntsGauss;
			IList<Point> local;
			List<Tuple<int, IFemElement2D>> elements = new List<Tuple<int, IFemElement2D>>();
			// Smallest ranking key seen so far; pairs whose key lies within 0.0001 of it are kept
			// together as ties.
			double minDistMinOveral = double.MaxValue;

			// 具体的な角度
			angle = 0.0;
			// 合計値を平均する
			double currX = 0.0;
			double currY = 0.0;
			double currZ = 0.0;
			double currMax = 0.0;
			// 有効な結果を持つ節点が見つかった場合はtrueになる
			bool isCenterContain = false;
			// Each candidate holds the element, the node id and the ranking key. The key is the
			// area ratio in the first pass and the centre distance in the fallback pass.
			List<Tuple<IFemElement2D, int, double>> prefList = new List<Tuple<IFemElement2D, int, double>>();
			foreach (var inf in nodes)
			{
				// 今有効なはずのElementを探す
				var infs = mapNodeElements[inf];
				// 配下のリザルトから値を抽出
				var results = result.GetResults(infs, increment);
				foreach (var d in mapNodeElements[inf])
				{
					if (!mapGaussNodes.TryGetValue(d.Id, out pntsGauss))
					{
						pntsGauss = GetSubdividedGaussPoints(d, mappedPoints);
						mapGaussNodes.Add(d.Id, pntsGauss);
					}

					var element = d;

					// The element's subdivided Gauss points are stored in node order, so the
					// node's index selects the point belonging to that node.
					var localPntsGauss = pntsGauss[d.GetNodeIndex(inf)];

					// 埋め込み条件を確認する
					if (IsEmbedded(localPntsGauss, embedment, mappedPoints, baseElementSize, out double areaRatio1, out double areaRatio2) == true)
					{
						// リザルトを参照し値が取れればリザルトの値を使う
						bool pickup = false;
						var resultNodes = results?.Where(res => res.ElementId == element.Id);
						if (resultNodes != null)
						{
							foreach (var resultNode in resultNodes)
							{
								var resNode = resultNode.Nodes.FirstOrDefault(n => n.Id == inf);
								if (resNode != null)
								{
									// Only a node whose result values 5–7 give a positive maximum
									// counts as a usable centre value.
									if (new MainValues(resNode[5], resNode[6], resNode[7]).Max > 0.0)
									{
										pickup = true;
										isCenterContain = true;
										break;
									}
								}
							}
						}

						// 候補に追加する
						if (pickup)
						{
							prefList.Add(Tuple.Create(d, inf, areaRatio2));
						}
					}
				}
			}

			if (!isCenterContain)
			{
				HashSet<int> doneElements;
				// With no nodes given, the corner nodes of the first element found to contain
				// pCentre are used.
				if (nodes.Count == 0)
				{
					// 中心位置を含む要素の節点を使う
					HashSet<int> centreNodes = new HashSet<int>();
					foreach (var e in result.Elements2D.Values)
					{
						if (IsPointInElement2D(e, ref pCentre, mappedPoints, 1e-06))
						{
							centreNodes.Add(e.Node1);
							centreNodes.Add(e.Node2);
							centreNodes.Add(e.Node3);
							if (e.IsQuad)
							{
								centreNodes.Add(e.Node4);
							}

							break;
						}
					}

					// If no element contains the centre, nodes stays empty, no candidates are
					// built and an empty list is returned with angle 0.
					nodes = centreNodes.ToList();
				}

				prefList.Clear();
				// Elements shared by several nodes are visited once, so each corner enters the
				// list only once per element.
				doneElements = new HashSet<int>();
				foreach (var inf in nodes)
				{
					foreach (var d in mapNodeElements[inf])
					{
						if (!doneElements.Contains(d.Id))
						{
							if (!mapGaussNodes.TryGetValue(d.Id, out local))
							{
								local = GetSubdividedGaussPoints(d, mappedPoints);
								mapGaussNodes.Add(d.Id, local);
							}

							// 中心位置からの距離
							prefList.Add(Tuple.Create(d, d.Node1, (local[d.GetNodeIndex(d.Node1)] - pCentre).Length));
							prefList.Add(Tuple.Create(d, d.Node2, (local[d.GetNodeIndex(d.Node2)] - pCentre).Length));
							prefList.Add(Tuple.Create(d, d.Node3, (local[d.GetNodeIndex(d.Node3)] - pCentre).Length));
							if (d.IsQuad)
							{
								prefList.Add(Tuple.Create(d, d.Node4, (local[d.GetNodeIndex(d.Node4)] - pCentre).Length));
							}

							doneElements.Add(d.Id);
						}
					}
				}
			}

			int count = 0;
			foreach (var pref in prefList.OrderBy(t => t.Item3))
			{
				// At most the three lowest-key candidates are read. currX counts matched result
				// nodes, not candidates.
				var resultElements = result.GetResults(new List<IFemElement2D>() { pref.Item1 }, increment);
				if (resultElements != null)
				{
					foreach (var resultElement in resultElements.Where(res => res.ElementId == pref.Item1.Id))
					{
						var resNode = resultElement.Nodes.FirstOrDefault(n => n.Id == pref.Item2);
						if (resNode != null)
						{
							currY += resNode[5];
							currZ += resNode[6];
							currMax += resNode[7];
							currX++;
						}
					}
				}

				// Example: keys 0.5, 0.50005 and 0.7. The first sets the minimum, the second ties
				// within 0.0001 and is added, and the third is skipped.
				if (Math.Abs(pref.Item3 - minDistMinOveral) < 0.0001)
				{
					elements.Add(Tuple.Create(pref.Item2, pref.Item1));
				}
				else if (pref.Item3 < minDistMinOveral)
				{
					minDistMinOveral = pref.Item3;
					elements.Clear();
					elements.Add(Tuple.Create(pref.Item2, pref.Item1));
				}

				count++;
				if (count > 2)
				{
					break;
				}
			}

			if (Math.Abs(currX) >= 1e-09)
			{
				MainValues mainValues = new MainValues((float)(currY / currX), (float)(currZ / currX), (float)(currMax / currX));
				// The averaged angle is converted from degrees to radians and turned a quarter
				// turn. For example, 30° gives 0.5236 + 1.5708 = 2.0944 rad.
				angle = mainValues.Angle * Math.PI / 180.0 + Math.PI / 2.0;
			}

			return elements;
		}
	}
}
