/*
 * Draws the deformed finite-element mesh of a 2D model for one load increment. Node displacements
 * from the result are scaled to a fraction of the model size and added to the undeformed point
 * coordinates. The moved points are transformed by the view matrix when needed and joined into
 * polylines for each element of every part. The scale covers both the given increment and the last
 * one, so it stays the same while stepping through increments.
 */
using AnalysisModel;
using CI.Geometry3D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>Presenter of <see cref="IDRDResultNonLinear"/> results for 2D model.</summary>
	public static partial class DRResult2DPresenter
	{
		/// <summary>Draws deformed mesh.</summary>
		/// <param name="scene">Two-dimensional scene with incremental deformed shape of modal <paramref name="model"/>.</param>
		/// <param name="model">Model.</param>
		/// <param name="result">Result of model.</param>
		/// <param name="parts">Parts of model.</param>
		/// <param name="coeff">Coefficient of scale shown deformations.</param>
		/// <param name="matrix">Transform matrix from global coordinate system to system of sroll of view.</param>
		/// <param name="increment">Increment of load.</param>
		public static void DrawDeformedMesh(Scene2D scene, IDRModel2D model, IDRDResultNonLinear result, IList<MemberPart2D> parts, double coeff, Matrix matrix, int increment)
		{
			// Null scene, model, parts or result draws nothing.
			if (scene == null)
			{
				return;
			}

			if (model == null || parts == null)
			{
				return;
			}

			if (result == null)
			{
				return;
			}

			// Nodes from both GetNodes and GetMinNodes are gathered; a null list from either is
			// skipped.
			var lastNodes = new List<ResultNode>();
			foreach (var part in parts)
			{
				var nodes = result.GetNodes(part, increment);
				if (nodes != null)
				{
					lastNodes.AddRange(nodes);
				}

				nodes = result.GetMinNodes(part, increment);
				if (nodes != null)
				{
					lastNodes.AddRange(nodes);
				}
			}

			// Despite the names, both bounds track node[0] and node[1], so they bound displacement
			// in either direction.
			var minY = double.PositiveInfinity;
			var maxY = double.NegativeInfinity;
			foreach (var node in lastNodes)
			{
				minY = System.Math.Min(node[1], minY);
				minY = System.Math.Min(node[0], minY);
				maxY = System.Math.Max(node[1], maxY);
				maxY = System.Math.Max(node[0], maxY);
			}

			// Extending the range with the last increment keeps one scale for every earlier
			// increment.
			if (increment < result.Count - 1)
			{
				foreach (var part in parts)
				{
					var nodes = result.GetNodes(part, result.Count - 1);
					if (nodes != null)
					{
						foreach (var node in nodes)
						{
							minY = System.Math.Min(node[1], minY);
							minY = System.Math.Min(node[0], minY);
							maxY = System.Math.Max(node[1], maxY);
							maxY = System.Math.Max(node[0], maxY);
						}
					}

					nodes = result.GetMinNodes(part, result.Count - 1);
					if (nodes != null)
					{
						foreach (var node in nodes)
						{
							minY = System.Math.Min(node[1], minY);
							minY = System.Math.Min(node[0], minY);
							maxY = System.Math.Max(node[1], maxY);
							maxY = System.Math.Max(node[0], maxY);
						}
					}
				}
			}

			var boundingBox = new Rect2D();

			foreach (var vertex in result.FemModel.Points)
			{
				boundingBox.Merge(new Point(vertex.X, vertex.Y));
			}

			foreach (var edge in result.FemModel.Vertices)
			{
				boundingBox.Merge(new Point(edge.X, edge.Y));
			}

			// The largest model extent divided by 20 is the drawn size of the largest
			// displacement, e.g. extent 10 gives 0.5.
			var size = System.Math.Max(boundingBox.Right - boundingBox.Left, boundingBox.Top - boundingBox.Bottom);
			size /= 20;

			var old = System.Math.Max(System.Math.Abs(minY), System.Math.Abs(maxY));

			// Example: size 0.5, largest displacement 0.002 and coeff 1 give coeff 250. Near-zero
			// displacements keep coeff unchanged rather than dividing by zero.
			if (System.Math.Abs(old) > 1e-9)
			{
				coeff = size / old * coeff;
			}

			// An identity matrix needs no transform, so it is skipped.
			bool deformedLess0 = !matrix.IsIdentity;
			var coords = new Dictionary<NodeInfo, Point>(new NodeInfoComparer());
			foreach (var vertex in result.FemModel.Points)
			{
				// Linear search per vertex where the first equal node wins; a vertex with no
				// matching node gets no entry in coords.
				var node = lastNodes.FirstOrDefault(n => n.Equals(vertex));
				if (node != null)
				{
					Point relCoord = new Point(
						vertex.X + node[0] * coeff,
						vertex.Y + node[1] * coeff);
					if (deformedLess0)
					{
						relCoord = matrix.Transform(relCoord);
					}

					coords.Add(new NodeInfo(node.Index, node.Label), relCoord);
				}
			}

			foreach (var edge in result.FemModel.Vertices)
			{
				var node = lastNodes.FirstOrDefault(n => n.Equals(edge));
				if (node != null)
				{
					Point relCoord = new Point(
						edge.X + node[0] * coeff,
						edge.Y + node[1] * coeff);
					if (deformedLess0)
					{
						relCoord = matrix.Transform(relCoord);
					}

					coords.Add(new NodeInfo(node.Index, node.Label), relCoord);
				}
			}

			var penDef = new Scene2D.Pen(Colors.Black, -1E-4);
			var pen = new Path2D();
			foreach (var part in parts)
			{
				// The coords indexer throws when an element references an index with no entry, so
				// every element point must have a matched node. Points go in initial, end,
				// central, then optional fourth order.
				if (result.FemModel.Elements2D.TryGetValue(part.Id, out IList<IFemElement2D> elements))
				{
					foreach (var element in elements)
					{
						var points = new List<Point>();
						points.Add(coords[new NodeInfo(element.InitialPointIndex, true)]);

						points.Add(coords[new NodeInfo(element.EndPointIndex, true)]);
						points.Add(coords[new NodeInfo(element.CentralPointIndex, true)]);
						if (element.HasFourthPointIndex)
						{
							points.Add(coords[new NodeInfo(element.FourthPointIndex, true)]);
						}

						var polyline = new Path2D.Polyline(points, true, null);
						pen.Add(polyline);
					}
				}

				if (result.FemModel.ElementsPoly.TryGetValue(part.Id, out IList<IFemElement2DPoly> elements2D))
				{
					foreach (var element in elements2D)
					{
						var points = new List<Point>();
						foreach (var vertInd in element.Vertices)
						{
							// Polygon vertices are looked up with the false label, unlike the
							// two-dimensional elements above, which use true.
							points.Add(coords[new NodeInfo(vertInd, false)]);
						}

						var polyline = new Path2D.Polyline(points, true, null);
						pen.Add(polyline);
					}
				}
			}

			// All element polylines go into the scene as one path drawn with a single pen.
			scene.Add(pen, penDef, null);
		}
	}
}
