namespace SyneLin.DRDesignCalculator.Result
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using GALVENO;
	using SyneLin.DRDesign;
	using SyneLin.DRDesign.Result;
	using AnalysisModel;
	using CI.BasicTypes;
	using CI.Geometry3D;
	using SyneLin.DRDesign.Loads;
	using System.Windows.Media;
	using SyneLin.DRDesignCalculator.Geometry;
	using PrideZa.Plugin.Utilities;

	/// <summary>
	/// Tools for aggregation results.
	/// </summary>
	public static partial class ResultElement2DTools
	{
		/// <summary>
		/// Gets the main strains.
		/// </summary>
		/// <param name="val_x">strain in x.</param>
		/// <param name="val_y">strain in y.</param>
		/// <param name="val_xy">strain in xy</param>
		/// <returns>The main strains values.</returns>
		public static MainValues TransformStrainToMainValues(float val_x, float val_y, float val_xy)
		{
			// Strain transformation with engineering shear strain, so val_xy is halved. For
			// example, x = 2, y = 0, xy = 0 gives a = -1, p = 1, epsi3 = 2 and epsi1 = 0.
			double a = (val_y / 2d) - (val_x / 2d);
			// p is the radius of Mohr's circle. Both principal values are the mean of x and y plus
			// or minus p.
			double p = Math.Sqrt(a * a + val_xy * val_xy / 4d);
			float epsi3 = (float)((0.5 * (val_x + val_y)) + p), epsi1 = (float)((0.5 * (val_x + val_y)) - p);
			double betta = 0;
			// The angle stays 0 unless MathF.AreEqual finds p distinct from 1e-09. This guard
			// protects the divisions by p below.
			if (!MathF.AreEqual(p, 1e-09))
			{
				// Cos and Sin are the cosine and sine of twice the principal angle on Mohr's
				// circle.
				double Cos = (val_x - (0.5 * (val_x + val_y))) / p;
				double Sin = (val_xy / (2 * p));
				// asin(Sin / norm) with norm = |(1 + Cos, Sin)| gives half of the double angle.
				// This avoids a separate quadrant check: Cos = 1 and Sin = 0 yield 0.
				double norm = Math.Sqrt(((1 + Cos) * (1 + Cos)) + (Sin * Sin));
				betta = MathF.AcosGrad(Math.Asin(Sin / norm));
			}
			return new MainValues(epsi3, epsi1, betta);
		}

		/// <summary>
		/// Gets the main stresses.
		/// </summary>
		/// <param name="val_x">stress in x.</param>
		/// <param name="val_y">stress in y.</param>
		/// <param name="val_xy">stress in xy</param>
		/// <returns>The main stresses values.</returns>
		public static MainValues TransformStressToMainValues(float val_x, float val_y, float val_xy)
		{
			// Same construction as the strain version, but val_xy enters Mohr's radius and Sin
			// without the factor of one half.
			double a = (val_y / 2d) - (val_x / 2d);
			double p = Math.Sqrt((a * a) + (val_xy * val_xy));
			float epsi3 = (float)((0.5 * (val_x + val_y)) + p), epsi1 = (float)((0.5 * (val_x + val_y)) - p);
			double betta = 0;
			if (!MathF.AreEqual(p, 1e-09))
			{
				double Cos = (val_x - (0.5 * (val_x + val_y))) / p;
				double Sin = val_xy / p;
				double norm = Math.Sqrt(((1 + Cos) * (1 + Cos)) + (Sin * Sin));
				betta = MathF.AcosGrad(Math.Asin(Sin / norm));
			}
			return new MainValues(epsi3, epsi1, betta);
		}


		/// <summary>
		/// Aggregates the MIN and MAX results.
		/// </summary>
		/// <param name="values">The results.</param>
		/// <param name="elementMap">The map of element identifications.</param>
		/// <param name="min">Out min result.</param>
		/// <param name="max">Out max result.</param>
		public static void AverageTheValuesInNodes(IEnumerable<ResultElement2D> values, IDictionary<int, int> elementMap, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			// The outputs stay null when values is empty.
			min = null;
			max = null;
			// dictionary cuts nodes of member_id -> node -> nodes with the same identification
			Dictionary<int, Dictionary<ResultElement2DNode, List<ResultElement2DNode>>> cuts = new Dictionary<int, Dictionary<ResultElement2DNode, List<ResultElement2DNode>>>();
			// Pass 1 groups every nodal copy by member, then by node identity (Id plus IsFemNode).
			// Copies from neighbouring elements of the same member fall into one list.
			foreach (var valuesPart in values)
			{
				// Every element id in values must be present in elementMap, otherwise the indexer
				// throws.
				var member = elementMap[valuesPart.ResultElement.ElementId];
				if (!cuts.TryGetValue(member, out var dict))
				{
					dict = new Dictionary<ResultElement2DNode, List<ResultElement2DNode>>(new NodeEqualityComparer());
					cuts.Add(member, dict);
				}
				foreach (var node in valuesPart.Nodes)
				{
					if (!dict.TryGetValue(node, out var list))
					{
						list = new List<ResultElement2DNode>();
						dict.Add(node, list);
					}
					list.Add(node);
				}
			}

			foreach (var cut in cuts)
			{
				foreach (var nodeRelatedInOneCut in cut.Value)
				{
					// The clone keeps the identity of the first copy. Its values are cleared so
					// the sum starts from zero.
					ResultElement2DNode resNode = nodeRelatedInOneCut.Value[0].Clone() as ResultElement2DNode;
					resNode.ClearValues();
					// count includes every copy of the node, so the mean is taken over all
					// adjacent elements of the cut.
					int count = nodeRelatedInOneCut.Value.Count;
					foreach (var nodeResValue in nodeRelatedInOneCut.Value)
					{
						// There is no explicit length. The index loops over result slots until the
						// node indexer returns NaN, and every loop in this class relies on that
						// sentinel.
						for (int i = 0; ; i++)
						{
							float val = nodeResValue[i];
							if (float.IsNaN(val)) break;
							resNode[i] = resNode[i] + val;
						}
					}
					
					for (int i = 0; ; i++)
					{
						float val = resNode[i];
						if (float.IsNaN(val)) break;
						resNode[i] = val/ count;
					}

					// The list is replaced by the single averaged node. Pass 3 then hands this
					// same instance to every element that shares the node.
					nodeRelatedInOneCut.Value.Clear();
					nodeRelatedInOneCut.Value.Add(resNode);

					if (min == null)
					{
						min = resNode.Clone() as ResultElement2DNode;
					}
					else
					{
						// Min and max are componentwise over all averaged nodes. A slot stops the
						// scan as soon as either side is NaN.
						for (int i = 0; ; i++)
						{
							float val = resNode[i];
							if (float.IsNaN(val)) break;
							float minValue = min[i];
							if (float.IsNaN(minValue)) break;
							if (val < minValue)
							{
								min[i] = val;
							}
						}
					}

					if (max == null)
					{
						max = resNode.Clone() as ResultElement2DNode;
					}
					else
					{
						for (int i = 0; ; i++)
						{
							float val = resNode[i];
							if (float.IsNaN(val)) break;
							float maxValue = max[i];
							if (float.IsNaN(maxValue)) break;
							if (val > maxValue)
							{
								max[i] = val;
							}
						}
					}
				}

				// Node order inside each element is preserved. Only nodes found in this cut's
				// dictionary are re-added, and that is all of them, because pass 1 collected them
				// from the same elements.
				foreach (var valuesPart in values)
				{
					if (elementMap[valuesPart.ResultElement.ElementId] == cut.Key)
					{
						List<ResultElement2DNode> valuesNodes = valuesPart.Nodes.ToList();
						valuesPart.Nodes.Clear();
						foreach (var node in valuesNodes)
						{
							if (cut.Value.TryGetValue(node, out var res))
							{
								valuesPart.Nodes.Add(res[0]);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Aggregates the MIN and MAX results programatically.
		/// </summary>
		/// <param name="values">The results.</param>
		/// <param name="min">Out min result.</param>
		/// <param name="max">Out max result.</param>
		public static void AverageTheValuesInElement(IEnumerable<ResultElement2D> values, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			min = null;
			max = null;
			// Each element's nodes are all overwritten with the element mean. Min and max are
			// taken over these per-element means.
			foreach (var resElement in values)
			{
				bool isFirstTime = true;
				ResultElement2DNode average = null;
				// This counter starts at 1 because the first node is cloned rather than added. An
				// element with three nodes divides its sum by 3.
				float averagedec = 1;
				foreach (var node in resElement.Nodes)
				{
					// Each element needs at least one node; otherwise average stays null.
					if (isFirstTime)
					{
						average = node.Clone() as ResultElement2DNode;
						isFirstTime = false;
						continue;
					}
					for (int i = 0; ; i++)
					{
						float val = node[i];
						if (float.IsNaN(val)) break;
						average[i] = average[i] + val;
					}
					averagedec++;
				}

				for (int i = 0; ; i++)
				{
					float valOfAverange = average[i];
					if (float.IsNaN(valOfAverange)) break;
					average[i] = valOfAverange / averagedec;
				}

				if (min == null)
				{
					min = average.Clone() as ResultElement2DNode;
				}
				else
				{
					for (int i = 0; ; i++)
					{
						float val = average[i];
						if (float.IsNaN(val)) break;
						float minValue = min[i];
						if (float.IsNaN(minValue)) break;
						if (val < minValue)
						{
							min[i] = val;
						}
					}
				}

				if (max == null)
				{
					max = average.Clone() as ResultElement2DNode;
				}
				else
				{
					for (int i = 0; ; i++)
					{
						float val = average[i];
						if (float.IsNaN(val)) break;
						float maxValue = max[i];
						if (float.IsNaN(maxValue)) break;
						if (val > maxValue)
						{
							max[i] = val;
						}
					}
				}

				foreach (var node in resElement.Nodes)
				{

					for (int i = 0; ; i++)
					{
						float valOfAverange = average[i];
						if (float.IsNaN(valOfAverange)) break;
						node[i] = valOfAverange;
					}
				}
			}
		}

		/// <summary>
		/// Aggregates the MIN and MAX results programatically with RC average calibration for RC strains.
		/// </summary>
		/// <param name="values">The results.</param>
		/// <param name="min">Out min result.</param>
		/// <param name="max">Out max result.</param>
		public static void AverageTheValuesInElementCSA(IEnumerable<ResultElement2D> values, IEnumerable<ResultElement2D> valuesForMain, IDictionary<int, CI.Geometry3D.IPoint3D> mappedNodes, IDictionary<int, CI.Geometry3D.IPoint3D> mappedPoints, double radiusOfAveraging, double minimalRatioOfEllipseRadiuses, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			// All averaging work and the min and max results come from the processor.
			// ProcessResults must run before MinNode and MaxNode are read.
			var averagingProcessor = new ConcreteStrainAveragingProcessor(values, valuesForMain, mappedNodes, mappedPoints, radiusOfAveraging, minimalRatioOfEllipseRadiuses);
			ProcessResults(averagingProcessor);
			min = averagingProcessor.MinNode;
			max = averagingProcessor.MaxNode;
		}
		
		/// <summary>
		/// Aggregates the MAX results programatically.
		/// </summary>
		/// <param name="values">The results.</param>
		/// <param name="min">Out min result.</param>
		/// <param name="max">Out max result.</param>
		/// <remarks>
		/// For each element finds max values and return them for each node.
		/// </remarks>
		public static void MaxTheValuesInElement(IEnumerable<ResultElement2D> values, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			MaxMinTheValuesInElement(values, true, out min, out max);
		}

		/// <summary>
		/// Aggregates the MIN results programatically.
		/// </summary>
		/// <param name="values">The results.</param>
		/// <param name="min">Out min result.</param>
		/// <param name="max">Out max result.</param>
		/// <remarks>
		/// For each element finds min values and return them for each node.
		/// </remarks>
		public static void MinTheValuesInElement(IEnumerable<ResultElement2D> values, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			MaxMinTheValuesInElement(values, false, out min, out max);
		}

		/// <summary>
		/// maxCalculation selects the largest magnitude when true and the smallest magnitude when
		/// false. The signed value is kept, so -5 wins over 3 for max, and 3 wins over -5 for min.
		/// </summary>
		private static void MaxMinTheValuesInElement(IEnumerable<ResultElement2D> values, bool maxCalculation, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			min = null;
			max = null;
			foreach (var resElement in values)
			{
				bool isFirstTime = true;
				ResultElement2DNode result = null;
				int averageDec = 0;
				foreach (var node in resElement.Nodes)
				{
					if (isFirstTime)
					{
						result = node.Clone() as ResultElement2DNode;
						isFirstTime = false;
						continue;
					}
					// The slot index is reset for each node, because the scan variable is shared
					// with the min and max passes below.
					averageDec = 0;
					for (;; averageDec++)
					{
						float val = node[averageDec];
						if (float.IsNaN(val)) break;
						if (maxCalculation)
						{
							// Comparison is by absolute value, while min and max further down
							// compare signed values.
							if (Math.Abs(val) > Math.Abs(result[averageDec]))
							{
								result[averageDec] = val;
							}
						}
						else
						{
							if (Math.Abs(val) < Math.Abs(result[averageDec]))
							{
								result[averageDec] = val;
							}
						}
					}
				}
				// Reset before the signed min scan. The max and write-back loops reset it
				// themselves.
				averageDec = 0;
				if (min == null)
				{
					min = result.Clone() as ResultElement2DNode;
				}
				else
				{
					for (;; averageDec++)
					{
						float val = result[averageDec];
						if (float.IsNaN(val)) break;
						float minValue = min[averageDec];
						if (float.IsNaN(minValue)) break;
						if (val < minValue)
						{
							min[averageDec] = val;
						}
					}
				}

				if (max == null)
				{
					max = result.Clone() as ResultElement2DNode;
				}
				else
				{
					for (averageDec = 0;; averageDec++)
					{
						float val = result[averageDec];
						if (float.IsNaN(val)) break;
						float maxValue = max[averageDec];
						if (float.IsNaN(maxValue)) break;
						if (val > maxValue)
						{
							max[averageDec] = val;
						}
					}
				}

				// Every node of the element receives the same extreme values.
				foreach (var node in resElement.Nodes)
				{
					for (averageDec = 0;; averageDec++)
					{
						float val = result[averageDec];
						if (float.IsNaN(val)) break;
						node[averageDec] = val;
					}
				}
			}
		}

		/// <summary>
		/// Aggregates the MIN and MAX result nodal results programatically. Nodal results are averaged over all elements in which the node is contained.
		/// </summary>
		/// <param name="values">The results.</param>
		/// <param name="elementMap">The map of element identifications.</param>
		/// <param name="min">Out min result.</param>
		/// <param name="max">Out max result.</param>
		public static void MaxTheValuesInNodes(IEnumerable<ResultElement2D> values, IDictionary<int, int> elementMap, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			MaxMinTheValuesInNodes(values, elementMap, true, out min, out max);
		}

		public static void MinTheValuesInNodes(IEnumerable<ResultElement2D> values, IDictionary<int, int> elementMap, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			MaxMinTheValuesInNodes(values, elementMap, false, out min, out max);
		}

		/// <summary>
		/// Same grouping by member and node identity as AverageTheValuesInNodes, but each shared
		/// node keeps the signed value with the largest or smallest magnitude instead of the mean.
		/// </summary>
		private static void MaxMinTheValuesInNodes(IEnumerable<ResultElement2D> values, IDictionary<int, int> elementMap, bool maxCalculation, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			min = null;
			max = null;
			// dictionary cuts nodes of member_id -> node -> nodes with the same identification
			Dictionary<int, Dictionary<ResultElement2DNode, List<ResultElement2DNode>>> cuts = new Dictionary<int, Dictionary<ResultElement2DNode, List<ResultElement2DNode>>>();
			foreach (var valuesPart in values)
			{
				var member = elementMap[valuesPart.ResultElement.ElementId];
				if (!cuts.TryGetValue(member, out var dict))
				{
					dict = new Dictionary<ResultElement2DNode, List<ResultElement2DNode>>(new NodeEqualityComparer());
					cuts.Add(member, dict);
				}
				foreach (var node in valuesPart.Nodes)
				{
					if (!dict.TryGetValue(node, out var list))
					{
						list = new List<ResultElement2DNode>();
						dict.Add(node, list);
					}
					list.Add(node);
				}

			}
			foreach (var cut in cuts)
			{
				foreach (var nodeRelatedInOneCut in cut.Value)
				{
					// The clone of the first copy is the starting value, so a node met once keeps
					// its own values.
					ResultElement2DNode resNode = nodeRelatedInOneCut.Value[0].Clone() as ResultElement2DNode;
					int averageDec = 0;
					foreach (var nodeResValue in nodeRelatedInOneCut.Value)
					{
						averageDec = 0;
						for (;; averageDec++)
						{
							float val = nodeResValue[averageDec];
							if (float.IsNaN(val)) break;
							if (maxCalculation)
							{
								if (Math.Abs(val) > Math.Abs(resNode[averageDec]))
								{
									resNode[averageDec] = val;
								}
							}
							else
							{
								if (Math.Abs(val) < Math.Abs(resNode[averageDec]))
								{
									resNode[averageDec] = val;
								}
							}
						}
					}
					averageDec = 0;

					// One shared instance replaces all copies, so elements of the same member end
					// up with identical node objects.
					nodeRelatedInOneCut.Value.Clear();
					nodeRelatedInOneCut.Value.Add(resNode);

					if (min == null)
					{
						min = resNode.Clone() as ResultElement2DNode;
					}
					else
					{
						for (;; averageDec++)
						{
							float val = resNode[averageDec];
							if (float.IsNaN(val)) break;
							float minValue = min[averageDec];
							if (float.IsNaN(minValue)) break;
							if (val < minValue)
							{
								min[averageDec] = val;
							}
						}
					}

					if (max == null)
					{
						max = resNode.Clone() as ResultElement2DNode;
					}
					else
					{
						for (averageDec = 0;; averageDec++)
						{
							float val = resNode[averageDec];
							if (float.IsNaN(val)) break;
							float maxValue = max[averageDec];
							if (float.IsNaN(maxValue)) break;
							if (val > maxValue)
							{
								max[averageDec] = val;
							}
						}
					}
				}

				foreach (var valuesPart in values)
				{
					if (elementMap[valuesPart.ResultElement.ElementId] == cut.Key)
					{
						List<ResultElement2DNode> valuesNodes = valuesPart.Nodes.ToList();
						valuesPart.Nodes.Clear();
						foreach (var node in valuesNodes)
						{
							if (cut.Value.TryGetValue(node, out var res))
							{
								valuesPart.Nodes.Add(res[0]);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Inner class to find easily about the identification of the node.
		/// </summary>
		/// <seealso cref="System.Collections.Generic.IEqualityComparer{ResultElement2DNode}" />
		internal class NodeEqualityComparer : IEqualityComparer<ResultElement2DNode>
		{
			/// <summary>
			/// Determines whether the specified objects are equal - based on Id of the node.
			/// </summary>
			/// <param name="x">The first object.</param>
			/// <param name="y">The second object.</param>
			/// <returns>
			///   <c>true</c> if <paramref name="x" /> and <paramref name="y" /> have the same identification and kind; 
			///   otherwise, <c>false</c>.
			///   </returns>
			public bool Equals(ResultElement2DNode x, ResultElement2DNode y)
			{
				// Nodes match only when both Id and IsFemNode agree. A FEM node and a non-FEM
				// point with the same Id stay distinct.
				if (x.Id == y.Id)
					return x.IsFemNode == y.IsFemNode;
				return false;
			}

			/// <summary>
			/// Returns the hash code based on Id of node.
			/// </summary>
			/// <param name="obj">The obj.</param>
			/// <returns>Hash.</returns>
			public int GetHashCode(ResultElement2DNode obj)
			{
				// The 1 << 30 offset gives the same Id different hashes for the two kinds of node.
				// This is consistent with Equals.
				return obj.Id + (obj.IsFemNode ? 0 : 1 << 30);
			}
		}

		/// <summary>
		/// Gets the centre of gravity for the element.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="nodes"></param>
		/// <param name="points"></param>
		/// <returns></returns>
		public static Point GetCentreOfGravity(IAnalysisElemBase element, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points)
		{
			// Only IFemElement2D and IFemElement2DPoly are supported. Any other element type
			// throws.
			if (element is IFemElement2D fem2d)
			{
				return GetCentreOfGravity(fem2d, nodes);
			}

			if (element is IFemElement2DPoly poly2d)
			{
				return GetCentreOfGravity(poly2d, nodes, points);
			}

			throw new ArgumentOutOfRangeException(nameof(element));
		}

		/// <summary>
		/// Gets the centre of gravity for the element.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="nodes"></param>
		/// <returns></returns>
		private static Point GetCentreOfGravity(IFemElement2D element, IDictionary<int, IPoint3D> nodes)
		{
			var p1 = nodes[element.Node1];
			var p2 = nodes[element.Node2];
			var p3 = nodes[element.Node3];
			// The centre is the plain vertex mean, not the area centroid. The two agree for
			// triangles and parallelograms.
			if (element.IsQuadrilateral)
			{
				var p4 = nodes[element.Node4];
				return new Point((p1.X + p2.X + p3.X + p4.X) / 4D, (p1.Y + p2.Y + p3.Y + p4.Y) / 4D);
			}

			return new Point((p1.X + p2.X + p3.X) / 3D, (p1.Y + p2.Y + p3.Y) / 3D);
		}

		/// <summary>
		/// Gets the centre of gravity for the element.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="nodes"></param>
		/// <param name="points"></param>
		/// <returns></returns>
		private static Point GetCentreOfGravity(IFemElement2DPoly element, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points)
		{
			// Polygon centroid by the shoelace formula over the vertex ring, which closes back to
			// vertex 0. For the unit square (0,0), (1,0), (1,1), (0,1): S = 1, sumX = 3, sumY = 3,
			// giving (0.5, 0.5).
			double S = 0;
			double sumX = 0;
			double sumY = 0;
			for (int i = 0, l = element.Vertices.Count; i < l; i++)
			{
				IPoint3D p0 = points[element.Vertices[i]];
				IPoint3D p1 = i < l - 1 ? points[element.Vertices[i + 1]] : points[element.Vertices[0]];

				double subVal = p0.X * p1.Y - p1.X * p0.Y;
				sumX += (p0.X + p1.X) * subVal;
				sumY += (p0.Y + p1.Y) * subVal;

				S += subVal;
			}

			// S is the signed area. Clockwise order makes it negative, but it cancels in the
			// ratio. A degenerate polygon with S = 0 divides by zero.
			S /= 2;
			// cY holds the X coordinate and cX holds the Y coordinate. They are passed to Point in
			// that order.
			var cY = 1 / (6 * S) * sumX;
			var cX = 1 / (6 * S) * sumY;

			return new Point(cY, cX);
		}

		/// <summary>
		/// Gets the centre of gravity for the element.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="nodes"></param>
		/// <param name="points"></param>
		/// <returns></returns>
		public static Point GetCentreOfGravity(IAnalysisElemBase element, IDictionary<int, Point> nodes, IDictionary<int, Point> points)
		{
			if (element is IFemElement2D fem2d)
			{
				return GetCentreOfGravity(fem2d, nodes);
			}

			if (element is IFemElement2DPoly poly2d)
			{
				return GetCentreOfGravity(poly2d, nodes, points);
			}

			throw new ArgumentOutOfRangeException(nameof(element));
		}

		/// <summary>
		/// Gets the centre of gravity for the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <returns>The centre of gravity.</returns>
		public static Point GetCentreOfGravity(IFemElement2D element, IDictionary<int, Point> nodes)
		{
			var p1 = nodes[element.Node1];
			var p2 = nodes[element.Node2];
			var p3 = nodes[element.Node3];
			if (element.IsQuadrilateral)
			{
				var p4 = nodes[element.Node4];
				return new Point((p1.X + p2.X + p3.X + p4.X) / 4D, (p1.Y + p2.Y + p3.Y + p4.Y) / 4D);
			}

			return new Point((p1.X + p2.X + p3.X) / 3D, (p1.Y + p2.Y + p3.Y) / 3D);
		}

		/// <summary>
		/// Gets the centre of gravity for the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <param name="points">The points.</param>
		/// <returns>The centre of gravity.</returns>
		public static Point GetCentreOfGravity(IFemElement2DPoly element, IDictionary<int, Point> nodes, IDictionary<int, Point> points)
		{
			// Same shoelace centroid as the IPoint3D overload. The unit square gives (0.5, 0.5).
			double S = 0;
			double sumX = 0;
			double sumY = 0;
			for (int i = 0, l = element.Vertices.Count; i < l; i++)
			{
				Point p0 = points[element.Vertices[i]];
				Point p1 = i < l - 1 ? points[element.Vertices[i + 1]] : points[element.Vertices[0]];

				double subVal = p0.X * p1.Y - p1.X * p0.Y;
				sumX += (p0.X + p1.X) * subVal;
				sumY += (p0.Y + p1.Y) * subVal;

				S += subVal;
			}

			S /= 2;
			var cY = 1 / (6 * S) * sumX;
			var cX = 1 / (6 * S) * sumY;

			return new Point(cY, cX);
		}
		
		/// <summary>
		/// Gets the tenzors length.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <param name="points">The points.</param>
		/// <param name="centre">The centre of element.</param>
		/// <returns>
		/// The tenzors.
		/// </returns>
		public static Tuple<double, double> GetBaseTenzorLength(IAnalysisElemBase element, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, out Point centre)
		{
			if (element is IFemElement2D fem2d)
			{
				return GetBaseTenzorLength(fem2d, nodes, out centre);
			}

			if (element is IFemElement2DPoly poly2d)
			{
				return GetBaseTenzorLength(poly2d, nodes, points, out centre);
			}

			throw new ArgumentOutOfRangeException(nameof(element));
		}

		/// <summary>
		/// Gets the tenzors length.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <param name="centre">The centre of element.</param>
		/// <returns>
		/// The tenzors.
		/// </returns>
		private static Tuple<double, double> GetBaseTenzorLength(IFemElement2D element, IDictionary<int, IPoint3D> nodes, out Point centre)
		{
			// The pair returned is (minimum, maximum) over the distances from the centre to the
			// edge lines and to the vertices. The minimum starts at double.MaxValue, the maximum at 0.
			centre = GetCentreOfGravity(element, nodes);
			var p1 = nodes[element.Node1];
			var p2 = nodes[element.Node2];
			var p3 = nodes[element.Node3];
			Point _p1 = new Point(p1.X, p1.Y);
			Point _p2 = new Point(p2.X, p2.Y);
			Point _p3 = new Point(p3.X, p3.Y);
			double xY = double.MaxValue;
			double yX = 0;
			var vector = Point.Subtract(_p2, _p1);
			var dist = Vector2D.DistPointLined(ref _p1, ref vector, ref centre);
			xY = Math.Min(dist, xY);
			yX = Math.Max(dist, yX);
			vector = Point.Subtract(_p3, _p2);
			dist = Vector2D.DistPointLined(ref _p2, ref vector, ref centre);
			xY = Math.Min(dist, xY);
			yX = Math.Max(dist, yX);
			vector = Point.Subtract(centre, _p1);
			xY = Math.Min(vector.Length, xY);
			yX = Math.Max(vector.Length, yX);
			vector = Point.Subtract(centre, _p2);
			xY = Math.Min(vector.Length, xY);
			yX = Math.Max(vector.Length, yX);
			vector = Point.Subtract(centre, _p3);
			xY = Math.Min(vector.Length, xY);
			yX = Math.Max(vector.Length, yX);
			if (element.IsQuadrilateral)
			{
				var p4 = nodes[element.Node4];
				Point _p4 = new Point(p4.X, p4.Y);
				vector = Point.Subtract(_p4, _p3);
				dist = Vector2D.DistPointLined(ref _p3, ref vector, ref centre);
				xY = Math.Min(dist, xY);
				yX = Math.Max(dist, yX);
				vector = Point.Subtract(_p1, _p4);
				dist = Vector2D.DistPointLined(ref _p4, ref vector, ref centre);
				xY = Math.Min(dist, xY);
				yX = Math.Max(dist, yX);
				vector = Point.Subtract(centre, _p4);
				xY = Math.Min(vector.Length, xY);
				yX = Math.Max(vector.Length, yX);
			}
			else
			{
				// The closing edge of a triangle runs from p3 back to p1. A quadrilateral closes
				// from p4 to p1 instead.
				vector = Point.Subtract(_p1, _p3);
				dist = Vector2D.DistPointLined(ref _p3, ref vector, ref centre);
				xY = Math.Min(dist, xY);
				yX = Math.Max(dist, yX);
			}

			return Tuple.Create(xY, yX);
		}

		/// <summary>
		/// Gets the tenzors length.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <param name="points">The points.</param>
		/// <param name="centre">The centre of element.</param>
		/// <returns>
		/// The tenzors.
		/// </returns>
		private static Tuple<double, double> GetBaseTenzorLength(IFemElement2DPoly element, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, out Point centre)
		{
			// Only the edge-line distances of the polygon are considered, not the vertex
			// distances. The minimum starts at double.MaxValue, the maximum at 0.
			centre = GetCentreOfGravity(element, nodes, points);
			double xY = double.MaxValue;
			double yX = 0;
			for (int i = 0, l = element.Vertices.Count; i < l; i++)
			{
				IPoint3D p00 = points[element.Vertices[i]];
				IPoint3D p01 = i < l - 1 ? points[element.Vertices[i + 1]] : points[element.Vertices[0]];
				Point p0 = new Point(p00.X, p00.Y);
				Point p1 = new Point(p01.X, p01.Y);
				var vector = Point.Subtract(p1, p0);
				var dist = Vector2D.DistPointLined(ref p0, ref vector, ref centre);
				xY = Math.Min(dist, xY);
				yX = Math.Max(dist, yX);
			}
			return Tuple.Create(xY, yX);
		}

		/// <summary>
		/// Gets the averaged results in nodes with consider of concrete 
		/// </summary>
		/// <param name="values">The values, ordered by identification attribute - important for each other list related to this.</param>
		/// <param name="result">The results object.</param>
		/// <param name="radiusOfAveraging">Radius of averaging.</param>
		/// <param name="minimalRatioOfEllipseRadiuses">Minimal ratio of ellipse radiuses.</param>
		/// <remarks>
		/// Averaging follows these rules:
		/// the node with compressive minimal principal strain gets a weighted average of minimal principal strains of nodes of elements in the reachable area;
		/// only nodes lying inside an ellipse around the node, rotated by the principal direction, are taken;
		/// the weight is a portion of element area adjacent to the node multiplied by the relative distance inside the ellipse.
		/// </remarks>
		public static void AverageTheValuesEps2InNodes(IEnumerable<ResultElement2D> values, IDRDResultNonLinear result, double radiusOfAveraging, double minimalRatioOfEllipseRadiuses)
		{
			IDictionary<int, Point> nodes = result.ResultNodes.ToDictionary(x => x.Key, x => new Point(x.Value.X, x.Value.Y));
			Dictionary<int, Point> points = result.Element2DVertices.ToDictionary(x => x.Id, x => new Point(x.X, x.Y));
			// Despite their names, these lists hold node ids with node X (minimalXByY) and node Y
			// (maximalXByY), sorted below so a coordinate window can be cut out of them. The two
			// YByX lists collect polygon vertices.
			List<Tuple<int, double>> minimalXByY = new List<Tuple<int, double>>(); //use to relate only one element which is in the reachable area
			List<Tuple<int, double>> maximalXByY = new List<Tuple<int, double>>(); //use to relate only one element which is in the reachable area
			List<Tuple<int, double>> minimalYByX = new List<Tuple<int, double>>(); //use to relate only one element which is in the reachable area
			List<Tuple<int, double>> maximalYByX = new List<Tuple<int, double>>(); //use to relate only one element which is in the reachable area

			Dictionary<int, ResultElement2D> valuesDic = values.ToDictionary(x => x.ResultElement.ElementId, x => x);
			Dictionary<int, IList<IAnalysisElemBase>> relations = new Dictionary<int, IList<IAnalysisElemBase>>();
			Dictionary<int, IDictionary<int, Tuple<float, float>>> newMainValuesDecreaseForPrincipal = new Dictionary<int, IDictionary<int, Tuple<float, float>>>();
			Dictionary<int, IList<Point>> elementPoints = new Dictionary<int, IList<Point>>();
			Dictionary<int, double> areasOfElements = new Dictionary<int, double>();
			foreach (var item in values)
			{
				if (item.ResultElement is IFemElement2D fem)
				{
					// relations maps each FEM node to every element that uses it, so a reachable
					// node can expand to its elements.
					for (int i = 0; i < (fem.IsQuadrilateral ? 4 : 3); i++)
					{
						var nodeId = fem[i];
						if (!relations.TryGetValue(nodeId, out var list))
						{
							list = new List<IAnalysisElemBase>();
							relations.Add(nodeId, list);
							var node = nodes[nodeId];
							minimalXByY.Add(Tuple.Create(nodeId, node.X));
							maximalXByY.Add(Tuple.Create(nodeId, node.Y));
						}

						list.Add(item.ResultElement);
					}
				}
				else if (item.ResultElement is IFemElement2DPoly poly)
				{
					for (int i = 0, l = poly.Vertices.Count; i < l; ++i)
					{
						var pointId = poly.Vertices[i];
						var point = points[pointId];
						minimalYByX.Add(Tuple.Create(pointId, point.X));
						maximalYByX.Add(Tuple.Create(pointId, point.Y));
					}
				}
			}

			// Sorting is required: IsBetweenMinAndMax scans forward and assumes ascending
			// coordinates.
			minimalXByY = minimalXByY.OrderBy(x => x.Item2).ToList();
			maximalXByY = maximalXByY.OrderBy(x => x.Item2).ToList();
			minimalYByX = minimalYByX.OrderBy(x => x.Item2).ToList();
			maximalYByX = maximalYByX.OrderBy(x => x.Item2).ToList();

			foreach (var val in values)
			{
				if (val.ResultElement is IFemElement2D fem)
				{
					Dictionary<int, Tuple<float, float>> localDic = new Dictionary<int, Tuple<float, float>>();
					newMainValuesDecreaseForPrincipal.Add(fem.ElementId, localDic);
					foreach (var nodeResult in val.Nodes)
					{
						MainValues mainValuesAtNode = TransformStrainToMainValues(nodeResult[5], nodeResult[6], nodeResult[7]);
						// A node with no compression keeps its first principal value and gets 0 as
						// the second.
						if (mainValuesAtNode.Epsilon2 >= 0)
						{
							localDic.Add(nodeResult.Id, Tuple.Create(mainValuesAtNode.Epsilon1, 0f));
							continue;
						}

						if (!elementPoints.TryGetValue(fem.ElementId, out var localPoints))
						{
							localPoints = GetElementPoints(fem, nodes, points);
							elementPoints.Add(fem.ElementId, localPoints);
						}

						Point nodePoint = localPoints[fem.GetNodeIndex(nodeResult.Id)];
						int minXIndex = -1;
						int maxXIndex = -1;
						int minYIndex = -1;
						int maxYIndex = -1;
						// Both coordinate windows, node ± radiusOfAveraging in X and in Y, must be
						// non-empty before reachable nodes are collected.
						bool isInArea = IsBetweenMinAndMax(minimalXByY, nodePoint.X - radiusOfAveraging, nodePoint.X + radiusOfAveraging, out minXIndex, out maxXIndex)
							&& IsBetweenMinAndMax(maximalXByY, nodePoint.Y - radiusOfAveraging, nodePoint.Y + radiusOfAveraging, out minYIndex, out maxYIndex);
						IList<int> reachableNodes = null;
						if (isInArea)
						{
							reachableNodes = GetIndexesOfReachableArea(minimalXByY, minXIndex, maxXIndex, maximalXByY, minYIndex, maxYIndex);
						}

						HashSet<IAnalysisElemBase> reachableElements = new HashSet<IAnalysisElemBase>();
						if (reachableNodes != null)
						{
							foreach (var reachableNodeId in reachableNodes)
							{
								foreach (var reachableElement in relations[reachableNodeId])
								{
									reachableElements.Add(reachableElement);
								}
							}
						}

						// The matrix rotates by 90 degrees plus the principal angle and moves to
						// the node. After Invert it maps world points into the ellipse frame,
						// centred on the node.
						System.Windows.Media.Matrix rotatingMatrix = new System.Windows.Media.Matrix();
						rotatingMatrix.Rotate(90 + mainValuesAtNode.Angle);
						rotatingMatrix.OffsetX = nodePoint.X;
						rotatingMatrix.OffsetY = nodePoint.Y;
						// With no tension the second radius is radiusOfAveraging ×
						// minimalRatioOfEllipseRadiuses. Otherwise the ratio grows toward 1 with
						// Epsilon1 / Epsilon2. For example, ratio 0.5, Epsilon1 = -1 and Epsilon2
						// = -2 give 0.5 + 0.5 × 0.5 = 0.75 of the radius.
						double ellipseRadius = radiusOfAveraging * (mainValuesAtNode.Epsilon1 >= 0 ? minimalRatioOfEllipseRadiuses : minimalRatioOfEllipseRadiuses + ((1 - minimalRatioOfEllipseRadiuses) * (mainValuesAtNode.Epsilon1 / mainValuesAtNode.Epsilon2)));
						rotatingMatrix.Invert();

						double weightedEps2 = 0;
						double sumOfWeights = 0;
						// Only triangle and quadrilateral elements contribute. Polygon elements
						// found through shared nodes are skipped.
						foreach (var reachableFem in reachableElements.OfType<IFemElement2D>())
						{
							if (!elementPoints.TryGetValue(reachableFem.ElementId, out var reachablePoints))
							{
								reachablePoints = GetElementPoints(reachableFem, nodes, points);
								elementPoints.Add(reachableFem.ElementId, reachablePoints);
							}

							if (!areasOfElements.TryGetValue(reachableFem.ElementId, out var area))
							{
								area = GetArea(reachableFem, nodes, points);
								areasOfElements.Add(reachableFem.ElementId, area);
							}

							ResultElement2D reachableResult = valuesDic[reachableFem.ElementId];
							for (int i = 0; i < (reachableFem.IsQuadrilateral ? 4 : 3); i++)
							{
								if (IsPointInEllipse(rotatingMatrix, radiusOfAveraging, ellipseRadius, reachablePoints[i], out var crushingRatio))
								{
									int reachableNodeId = reachableFem[i];
									ResultElement2DNode reachableNode = reachableResult.Nodes.FirstOrDefault(x => x.Id == reachableNodeId);
									if (reachableNode != null)
									{
										MainValues reachableMainValues = TransformStrainToMainValues(reachableNode[5], reachableNode[6], reachableNode[7]);
										// Each corner carries an equal share of the element area:
										// a third for a triangle, a quarter for a quadrilateral.
										double areaPortion = area / (reachableFem.IsQuadrilateral ? 4D : 3D);
										// The weight is the area share times the crushing ratio.
										// That ratio is 1 at the node and falls to 0 at the
										// ellipse boundary.
										weightedEps2 += reachableMainValues.Epsilon2 * crushingRatio * areaPortion;
										sumOfWeights += crushingRatio * areaPortion;
									}
								}
							}
						}

						if (sumOfWeights > 0)
						{
							weightedEps2 /= sumOfWeights;
						}
						else
						{
							weightedEps2 = mainValuesAtNode.Epsilon2;
						}

						// The smoothed value is clamped so it can never turn tensile.
						weightedEps2 = Math.Min(weightedEps2, 0);
						localDic.Add(nodeResult.Id, Tuple.Create(mainValuesAtNode.Epsilon1, (float)weightedEps2));
					}
				}
			}

			// Writing happens only after every node is computed. This way slots 0 and 1 are
			// replaced together, and the ellipse weights are built only from slots 5 to 7.
			foreach (var val in values)
			{
				if (!newMainValuesDecreaseForPrincipal.TryGetValue(val.ResultElement.ElementId, out var decrDict))
				{
					continue;
				}
				foreach (var nodeResult in val.Nodes)
				{
					var decrValues = decrDict[nodeResult.Id];
					nodeResult[0] = decrValues.Item1;
					nodeResult[1] = decrValues.Item2;
				}
			}
		}

		/// <summary>
		/// Determines whether [is between min and max].
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="from">From.</param>
		/// <param name="minValue">The minimum value.</param>
		/// <param name="maxValue">The maximum value.</param>
		/// <param name="minIndex">Index of the minimum.</param>
		/// <param name="maxIndex">Index of the maximum.</param>
		/// <returns></returns>
		private static bool IsBetweenMinAndMax<T>(IList<Tuple<int, T>> from, T minValue, T maxValue, out int minIndex, out int maxIndex)
			where T : IComparable
		{
			// Linear scan over a list sorted ascending by Item2. minIndex ends at the first entry
			// ≥ minValue, and maxIndex at the first entry > maxValue, so the window is half-open.
			// For [1, 3, 5, 7] with bounds 2 and 5, the indices are 1 and 3.
			minIndex = 0;
			maxIndex = -1;
			while (minIndex < from.Count && minValue.CompareTo(from[minIndex].Item2) > 0)
			{
				minIndex++;
			}
			// No entry reaches minValue, so the window is empty and maxIndex is left at -1.
			if (minIndex == from.Count)
			{
				return false;
			}

			maxIndex = minIndex;
			while (maxIndex < from.Count && maxValue.CompareTo(from[maxIndex].Item2) >= 0)
			{
				maxIndex++;
			}

			return minIndex < maxIndex;
		}

		/// <summary>
		/// Gets the indexes of reachable area for the node.
		/// </summary>
		/// <param name="xOrder">The x order.</param>
		/// <param name="xOrderMinIndex">The x order minimum index.</param>
		/// <param name="xOrderMaxIndex">The x order maximum index.</param>
		/// <param name="yOrder">The y order.</param>
		/// <param name="yOrderMinIndex">The y order minimum index.</param>
		/// <param name="yOrderMaxIndex">The y order maximum index.</param>
		/// <returns></returns>
		/// <remarks>
		/// xOrder and yOrder represent lists with identification of points ordered by coordinations in X(Y) axis as a order selector.
		/// </remarks>
		private static IList<int> GetIndexesOfReachableArea(IList<Tuple<int, double>> xOrder, int xOrderMinIndex, int xOrderMaxIndex, IList<Tuple<int, double>> yOrder, int yOrderMinIndex, int yOrderMaxIndex)
		{
			// The two windows are the candidates in X and in Y. An id is collected when it is
			// found in both, by walking the windows in step and searching ahead when the ids at a
			// position differ.
			List<int> returnValue = new List<int>();

			int minListLength = Math.Min(xOrderMaxIndex - xOrderMinIndex, yOrderMaxIndex - yOrderMinIndex);
			int i = 0;

			for (; i < minListLength; i++)
			{
				int xI = xOrderMinIndex + i;
				int yI = yOrderMinIndex + i;
				int elIdX = xOrder[xI].Item1;
				int elIdY = yOrder[yI].Item1;
				if (elIdX == elIdY)
				{
					returnValue.Add(elIdX);
					continue;
				}
				bool found = false;
				for (int j = yI; j < yOrderMaxIndex; j++)
				{
					int elId = yOrder[j].Item1;
					if (elId == elIdX)
					{
						returnValue.Add(elId);
						found = true;
						break;
					}
				}
				if (!found)
				{
					for (int j = xI; j < xOrderMaxIndex; j++)
					{
						int elId = xOrder[j].Item1;
						if (elId == elIdY)
						{
							returnValue.Add(elId);
							found = true;
							break;
						}
					}
				}
				// The paired walk stops at the first id that cannot be matched in either
				// direction. The remainder is handled below.
				if (!found)
				{
					break;
				}
			}

			bool xOut = i == xOrderMaxIndex - xOrderMinIndex;
			bool yOut = i == yOrderMaxIndex - yOrderMinIndex;
			if (!xOut && !yOut)
			{
				int elId = xOrder[xOrderMinIndex + i].Item1;
				for (; i < yOrderMaxIndex - yOrderMinIndex; i++)
				{
					if (elId == yOrder[yOrderMinIndex + i].Item1)
					{
						break;
					}
				}
				yOut = yOrderMaxIndex - yOrderMinIndex == i;
			}

			// The remaining range is compared position by position. An id is added only when both
			// lists hold the same id at the same index.
			var startIndex = xOut ? (yOut ? xOrderMinIndex : yOrderMinIndex + i) : (xOrderMinIndex + i);
			var endIndex = xOut ? yOut ? yOrderMaxIndex : xOrderMaxIndex : (yOut ? yOrderMaxIndex : xOrderMaxIndex);
			for (int j = startIndex; j < endIndex; j++)
			{
				var point = xOrder[j];
				var matchingPoint = yOrder[j];
				if (point.Item1 == matchingPoint.Item1)
				{
					returnValue.Add(point.Item1);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Gets a value indicating whether the point lies inside the ellipse.
		/// </summary>
		/// <param name="rotatingMatrix">The matrix transforming the point into the ellipse coordinate system.</param>
		/// <param name="radius">The first ellipse radius.</param>
		/// <param name="elipsLongerDiameter">The second ellipse radius.</param>
		/// <param name="node">The node.</param>
		/// <param name="crushingRatio">The relative position of the point inside the ellipse.</param>
		/// <returns>
		///   <c>true</c> if the point lies inside the ellipse; otherwise, <c>false</c>.
		/// </returns>
		internal static bool IsPointInEllipse(System.Windows.Media.Matrix rotatingMatrix, double radius, double elipsLongerDiameter, Point node, out double crushingRatio)
		{
			// The point is in ellipse coordinates with the node at the origin, so its distance
			// from the origin can be compared with the ellipse radius in that direction.
			Point point = rotatingMatrix.Transform(node);
			double nodeLength = Math.Sqrt(point.X * point.X + point.Y * point.Y);
			double ellipseRadius = radius;
			if (!MathF.AreEqual(nodeLength, 1e-09))
			{
				double sin = point.Y / nodeLength;
				double cos = point.X / nodeLength;
				// This is the polar radius of an ellipse whose X semi-axis is radius and Y
				// semi-axis is elipsLongerDiameter. At sin = 0 it equals radius, and at cos = 0 it
				// equals elipsLongerDiameter.
				ellipseRadius = radius * elipsLongerDiameter / Math.Sqrt(Math.Pow(radius * sin, 2) + Math.Pow(elipsLongerDiameter * cos, 2));
			}

			if (MathF.IsLessOrEqual(nodeLength, ellipseRadius, 1e-10))
			{
				// 1 - (r/R)² gives 1 at the centre, 0.75 at half the radius and 0 on the boundary.
				crushingRatio = 1 - Math.Pow(nodeLength / ellipseRadius, 2);
				return true;
			}
			else
			{
				crushingRatio = 0;
				return false;
			}
		}
		/// <summary>
		/// Gets the area of the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The Nodes.</param>
		/// <param name="points">The points.</param>
		/// <returns>Area.</returns>
		public static double GetArea(IAnalysisElemBase element, IDictionary<int, Point> nodes, IDictionary<int, Point> points)
		{
			if (element is IFemElement2D fem2d)
			{
				return GetArea(fem2d, nodes);
			}

			if (element is IFemElement2DPoly poly2d)
			{
				return GetArea(poly2d, nodes, points);
			}

			throw new ArgumentOutOfRangeException(nameof(element));
		}

		/// <summary>
		/// Gets the area of the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <returns>The area.</returns>
		private static double GetArea(IFemElement2D element, IDictionary<int, Point> nodes)
		{
			double returnValue;
			var p1 = nodes[element.Node1];
			var p2 = nodes[element.Node2];
			var p3 = nodes[element.Node3];
			if (element.IsQuadrilateral)
			{
				var p4 = nodes[element.Node4];
				// Shoelace formula for four vertices in order. The sign follows the winding and is
				// dropped at the end. The unit square gives 1.
				returnValue = 0.5 * (p1.X * (p2.Y - p4.Y) + p2.X * (p3.Y - p1.Y) + p3.X * (p4.Y - p2.Y) + p4.X * (p1.Y - p3.Y));
			}
			else
			{
				returnValue = 0.5 * (p1.X * p2.Y + p2.X * p3.Y + p3.X * p1.Y - p1.X * p3.Y - p2.X * p1.Y - p3.X * p2.Y);
			}

			return returnValue > 0 ? returnValue : -returnValue;
		}

		/// <summary>
		/// Gets the area of the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <param name="points">The points.</param>
		/// <returns>The area.</returns>
		private static double GetArea(IFemElement2DPoly element, IDictionary<int, Point> nodes, IDictionary<int, Point> points)
		{
			double returnValue = 0;
			// The polygon area is the sum of the triangle fan from CentralNode to each edge, with
			// every triangle taken as absolute. This matches the shoelace area only when the
			// central node lies inside the polygon.
			var p = nodes[element.CentralNode];
			for (int i = 0, l = element.Vertices.Count; i < l; i++)
			{
				Point p1 = points[element.Vertices[i]];
				Point p2 = points[element.Vertices[i < l - 1 ? i + 1 : 0]];
				var dval = 0.5 * (p.X * p1.Y + p1.X * p2.Y + p2.X * p.Y - p.X * p2.Y - p1.X * p.Y - p2.X * p1.Y);
				returnValue += dval > 0 ? dval : -dval;

			}
			return returnValue;
		}

		/// <summary>
		/// Gets the area of the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The Nodes.</param>
		/// <param name="points">The points.</param>
		/// <returns>The area.</returns>
		public static double GetArea(IAnalysisElemBase element, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points)
		{
			if (element is IFemElement2D fem2d)
			{
				return GetArea(fem2d, nodes);
			}

			if (element is IFemElement2DPoly poly2d)
			{
				return GetArea(poly2d, nodes, points);
			}

			throw new ArgumentOutOfRangeException(nameof(element));
		}

		/// <summary>
		/// Gets the area of the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <returns>The area.</returns>
		private static double GetArea(IFemElement2D element, IDictionary<int, IPoint3D> nodes)
		{
			double returnValue;
			var p1 = nodes[element.Node1];
			var p2 = nodes[element.Node2];
			var p3 = nodes[element.Node3];
			if (element.IsQuadrilateral)
			{
				var p4 = nodes[element.Node4];
				returnValue = 0.5 * (p1.X * (p2.Y - p4.Y) + p2.X * (p3.Y - p1.Y) + p3.X * (p4.Y - p2.Y) + p4.X * (p1.Y - p3.Y));
			}
			else
			{
				returnValue = 0.5 * (p1.X * p2.Y + p2.X * p3.Y + p3.X * p1.Y - p1.X * p3.Y - p2.X * p1.Y - p3.X * p2.Y);
			}

			return returnValue > 0 ? returnValue : -returnValue;
		}

		/// <summary>
		/// Gets the area of the element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="nodes">The nodes.</param>
		/// <param name="points">The points.</param>
		/// <returns>The area.</returns>
		private static double GetArea(IFemElement2DPoly element, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points)
		{
			// Same fan of triangles around CentralNode as the Point overload.
			double returnValue = 0;
			var p = nodes[element.CentralNode];
			for (int i = 0, l = element.Vertices.Count; i < l; i++)
			{
				var p1 = points[element.Vertices[i]];
				var p2 = points[element.Vertices[i < l - 1 ? i + 1 : 0]];
				var dval = 0.5 * (p.X * p1.Y + p1.X * p2.Y + p2.X * p.Y - p.X * p2.Y - p1.X * p.Y - p2.X * p1.Y);
				returnValue += dval > 0 ? dval : -dval;
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the mapping of members identifications to element identifications.
		/// </summary>
		/// <param name="parts">Parts of members.</param>
		/// <returns>Map of members identifications to element identifications</returns>
		/// <remarks>
		/// Member identification starts with 1. 
		/// </remarks>
		public static IDictionary<MemberPart2D, int> GetMemberPartIdentifications(IEnumerable<MemberPart2D> parts)
		{
			// Parts whose polylines are equal in 3D within 1e-05 and that share
			// IsReinforcementArea get the same number. Every other part gets the current maximum +
			// 1, so numbers start at 1 and have no gaps. Each part is compared with all parts
			// already numbered, so cost grows quadratically.
			Dictionary<MemberPart2D, int> returnValue = new Dictionary<MemberPart2D, int>();

			foreach (var part in parts)
			{
				int member = -1;
				foreach (var item in returnValue)
				{
					if (GALVENO.PolylineExtensionMethods.Is3DEqual(part.Polyline, item.Key.Polyline, 1E-05d))
					{
						if (part.IsReinforcementArea == item.Key.IsReinforcementArea)
						{
							member = item.Value;
							break;
						}
					}
				}
				if (member < 0)
				{
					member = 1;
					if (returnValue.Count > 0)
					{
						member = returnValue.Values.Max() + 1;
					}
				}
				// Adding the same part instance again overwrites its entry with the same number.
				returnValue[part] = member;

			}

			return returnValue;
		}
	}
}
