/*
 * Builds a coarse grid index over the analysis-model elements that belong to a 2D design model's
 * walls, reinforcements and tendons, then answers point queries against it. Fill projects node and
 * vertex coordinates to 2D points (X, Y) and takes each element's bounding box. It spans a 20 by
 * 10 grid over the union of those boxes and records each element id in every cell its box touches,
 * with separate maps for concrete, reinforcement and tendon elements. Queries map (x, z) to a
 * cell, then either return that cell's id list or fetch the candidate elements from the weakly
 * held analysis model and test them exactly. The constructor calls Fill, so the index is ready
 * once the object is created.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Mathematics;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
	public class DRDResultMap
	{
		/// <summary>
		/// Tolerance passed to the point-in-polygon test in GetConcreteElement; the grid interval
		/// lookup uses its own fixed 1E-10.
		/// </summary>
		private readonly double _tolerance;
		/// <summary>
		/// Number of grid columns; _xPositions holds _xSize + 1 ascending boundaries.
		/// </summary>
		private readonly int _xSize = 20;

		/// <summary>
		/// Number of grid rows; _yPositions holds _ySize + 1 ascending boundaries.
		/// </summary>
		private readonly int _ySize = 10;

		/// <summary>
		/// Node id to 2D point built from the node's X and Y, used for FEM 2D and 1D elements; that
		/// Y is the coordinate queries pass as z.
		/// </summary>
		private IDictionary<int, Point> _cachedNodes3D;

		/// <summary>
		/// Vertex id to 2D point, used only for polygon elements, whose GetNodes returns vertex ids
		/// rather than node ids.
		/// </summary>
		private IDictionary<int, Point> _nodesMap;

		/// <summary>
		/// Held weakly so the index does not keep the model alive; queries that need element
		/// objects return null once it is collected, and Fill compares against it to decide whether
		/// to rebuild.
		/// </summary>
		private WeakReference<IAnalysisModel> _refAnalysisModel;

		/// <summary>
		/// Cell to ids of wall elements, FEM 2D and polygon elements together, whose bounding box
		/// touches that cell.
		/// </summary>
		private readonly IDictionary<Cell, IList<int>> _concreteElements =
			new Dictionary<Cell, IList<int>>(new Cell.CellComparer());

		private readonly IDictionary<Cell, IList<int>> _reinforcementElements =
			new Dictionary<Cell, IList<int>>(new Cell.CellComparer());

		private readonly IDictionary<Cell, IList<int>> _tendonElements =
			new Dictionary<Cell, IList<int>>(new Cell.CellComparer());

		private readonly IList<double> _xPositions = new List<double>();

		private readonly IList<double> _yPositions = new List<double>();

		public DRDResultMap(IAnalysisModel analysisModel, IDRModel2D model2D, double tolerance = 1E-05)
		{
			_tolerance = tolerance;
			Fill(analysisModel, model2D);
		}

		public IList<int> GetConcreteElements(double x, double z)
		{
			return GetElements(_concreteElements, x, z);
		}

		public IList<int> GetReinforcementElements(double x, double z)
		{
			return GetElements(_reinforcementElements, x, z);
		}

		public IList<int> GetTendonElements(double x, double z)
		{
			return GetElements(_tendonElements, x, z);
		}

		/// <summary>
		/// Returns the coarse candidate list: elements whose bounding box touches the cell, not
		/// necessarily those containing the point. Null when the point is outside the grid or the
		/// cell has no entry.
		/// </summary>
		private IList<int> GetElements(IDictionary<Cell, IList<int>> dictionary, double x, double z)
		{
			var yIndex = GetYIndex(z);
			var xIndex = GetXIndex(x);
			if (yIndex < 0 || xIndex < 0)
			{
				return null;
			}

			IList<int> value;
			return (dictionary.TryGetValue(new Cell(yIndex, xIndex), out value)) ? value : null;
		}

		private int GetYIndex(double d)
		{
			return BinarySearch(_yPositions, d);
		}

		private int GetXIndex(double d)
		{
			return BinarySearch(_xPositions, d);
		}

		/// <summary>
		/// Scans the intervals in order and returns the first i with positions[i] &lt;= d &lt;=
		/// positions[i+1] within 1E-10, so a value exactly on a shared boundary gets the lower
		/// index; -1 when d lies outside every interval or there are fewer than two positions.
		/// </summary>
		private int BinarySearch(IList<double> positions, double d)
		{
			for (var i = 0; i < positions.Count - 1; i++)
			{
				var lower = positions[i];
				var upper = positions[i + 1];
				if (!d.IsGreaterOrEqual(lower, 1E-10))
				{
					continue;
				}

				if (d.IsLesserOrEqual(upper, 1E-10))
				{
					return i;
				}
			}

			return -1;
		}

		public void Fill(IAnalysisModel analysisModel, IDRModel2D model2D)
		{
			// A null model only drops the weak reference; the grid and the element maps keep their
			// previous contents.
			if (analysisModel == null)
			{
				_refAnalysisModel = null;
				return;
			}

			IAnalysisModel target;
			// The same live instance counts as already indexed, so the rebuild is skipped even if
			// model2D differs.
			if (_refAnalysisModel != null && _refAnalysisModel.TryGetTarget(out target) && target == analysisModel)
			{
				return;
			}

			_refAnalysisModel = new WeakReference<IAnalysisModel>(analysisModel);
			// ToDictionary throws on a duplicate id, so ids must be unique among nodes and among
			// vertices.
			_cachedNodes3D = analysisModel.GetNodes().ToDictionary((IPoint3D o) => (o as IModelItem).Id,
				(IPoint3D o) => new Point(o.X, o.Y));
			_nodesMap = analysisModel.GetVertices().ToDictionary((IVertex o) => (o as IModelItem).Id,
				(IVertex o) => new Point(o.X, o.Y));
			var rect = Rect.Empty;
			var rectangles = new Dictionary<int, Rect>();
			var wallElements = default(IList<IFemElement2D>);
			// A wall maps either to FEM 2D elements (node ids) or to polygon elements (vertex
			// ids); the continue keeps the polygon lookup from running once the first lookup
			// succeeds.
			foreach (var wall in model2D.GetWalls().OfType<Wall2D>())
			{
				if (analysisModel.TryGetElementsByInstance(wall, out wallElements))
				{
					foreach (var element in wallElements)
					{
						var countourRect = Rect.Empty;
						foreach (var nodeId in element.GetNodes())
						{
							countourRect.Union(_cachedNodes3D[nodeId]);
						}

						// Keyed by element id, so a repeated id keeps only the last rectangle.
						rectangles[element.GetId()] = countourRect;
						rect.Union(countourRect);
					}

					continue;
				}

				var wallPolyElements = default(IList<IFemElement2DPoly>);
				if (!analysisModel.TryGetElementsByInstance(wall, out wallPolyElements))
				{
					continue;
				}

				foreach (var polyElement in wallPolyElements)
				{
					var countourRect2 = Rect.Empty;
					foreach (var vertexId in polyElement.GetNodes())
					{
						countourRect2.Union(_nodesMap[vertexId]);
					}

					rectangles[polyElement.GetId()] = countourRect2;
					rect.Union(countourRect2);
				}
			}

			var reinforcementRects = new Dictionary<int, Rect>();
			foreach (var reinforcement in model2D.GetAllReinforcementsRecursive())
			{
				var reinforcementBars = default(IList<IFemElement1D>);
				if (!analysisModel.TryGetElementsByInstance(reinforcement, out reinforcementBars))
				{
					continue;
				}

				foreach (var bar in reinforcementBars)
				{
					// The bar's box spans its two end nodes, so a horizontal or vertical bar gives
					// a zero-height or zero-width box.
					var countourRect3 = new Rect(_cachedNodes3D[bar.NodeI1], _cachedNodes3D[bar.NodeI2]);
					reinforcementRects[bar.GetId()] = countourRect3;
					rect.Union(countourRect3);
				}
			}

			var tendonRects = new Dictionary<int, Rect>();
			foreach (var tendon in model2D.GetAllTendonsRecursive())
			{
				var tendonBars = default(IList<IFemElement1D>);
				if (!analysisModel.TryGetElementsByInstance(tendon, out tendonBars))
				{
					continue;
				}

				foreach (var tendonBar in tendonBars)
				{
					var countourRect4 = new Rect(_cachedNodes3D[tendonBar.NodeI1], _cachedNodes3D[tendonBar.NodeI2]);
					tendonRects[tendonBar.GetId()] = countourRect4;
					rect.Union(countourRect4);
				}
			}

			// An exception above leaves the previous grid and maps untouched, though the node
			// caches and the model reference are already replaced.
			_xPositions.Clear();
			_yPositions.Clear();
			_concreteElements.Clear();
			_reinforcementElements.Clear();
			_tendonElements.Clear();
			// The grid spans the union box enlarged by 5% on each side, so every element box falls
			// inside it. Example: Top 0 and Height 10 give yStep 1.1 and boundaries -0.5, 0.6,
			// ..., 10.5.
			var yStep = rect.Height * 1.1 / _ySize;
			for (var i = 0; i < _ySize + 1; i++)
			{
				_yPositions.Add(rect.Top - rect.Height * 0.05 + i * yStep);
			}

			var xStep = rect.Width * 1.1 / _xSize;
			for (var j = 0; j < _xSize + 1; j++)
			{
				_xPositions.Add(rect.Left - rect.Width * 0.05 + j * xStep);
			}

			// A Rect's Top and Left are its smaller coordinates, so each loop runs from the lower
			// index to the higher one and adds the id to every cell the box touches.
			foreach (var elementRect in rectangles)
			{
				var bounds = elementRect.Value;
				var yIndex = GetYIndex(bounds.Top);
				bounds = elementRect.Value;
				var yIndex2 = GetYIndex(bounds.Bottom);
				bounds = elementRect.Value;
				var xIndex = GetXIndex(bounds.Left);
				bounds = elementRect.Value;
				var xIndex2 = GetXIndex(bounds.Right);
				for (var k = yIndex; k <= yIndex2; k++)
				{
					for (var l = xIndex; l <= xIndex2; l++)
					{
						var concreteCell = new Cell(k, l);
						if (!_concreteElements.TryGetValue(concreteCell, out var cellElements))
						{
							cellElements = new List<int>();
							_concreteElements.Add(concreteCell, cellElements);
						}

						cellElements.Add(elementRect.Key);
					}
				}
			}

			foreach (var reinforcementRect in reinforcementRects)
			{
				var bounds = reinforcementRect.Value;
				var yIndex3 = GetYIndex(bounds.Top);
				bounds = reinforcementRect.Value;
				var yIndex4 = GetYIndex(bounds.Bottom);
				bounds = reinforcementRect.Value;
				var xIndex3 = GetXIndex(bounds.Left);
				bounds = reinforcementRect.Value;
				var xIndex4 = GetXIndex(bounds.Right);
				for (var m = yIndex3; m <= yIndex4; m++)
				{
					for (var n = xIndex3; n <= xIndex4; n++)
					{
						var reinforcementCell = new Cell(m, n);
						if (!_reinforcementElements.TryGetValue(reinforcementCell, out var cellBars))
						{
							cellBars = new List<int>();
							_reinforcementElements.Add(reinforcementCell, cellBars);
						}

						cellBars.Add(reinforcementRect.Key);
					}
				}
			}

			foreach (var tendonRect in tendonRects)
			{
				var bounds = tendonRect.Value;
				var yIndex5 = GetYIndex(bounds.Top);
				bounds = tendonRect.Value;
				var yIndex6 = GetYIndex(bounds.Bottom);
				bounds = tendonRect.Value;
				var xIndex5 = GetXIndex(bounds.Left);
				bounds = tendonRect.Value;
				var xIndex6 = GetXIndex(bounds.Right);
				for (var yCell = yIndex5; yCell <= yIndex6; yCell++)
				{
					for (var xCell = xIndex5; xCell <= xIndex6; xCell++)
					{
						var tendonCell = new Cell(yCell, xCell);
						if (!_tendonElements.TryGetValue(tendonCell, out var cellTendons))
						{
							cellTendons = new List<int>();
							_tendonElements.Add(tendonCell, cellTendons);
						}

						cellTendons.Add(tendonRect.Key);
					}
				}
			}
		}

		public IAnalysisElemBase GetConcreteElement(double x, double z)
		{
			var queryPoint = default(Point);
			var analysisModel = default(IAnalysisModel);
			// An outside coordinate gives index -1, and no stored cell has a negative index, so
			// the lookup fails and null is returned.
			if (!_concreteElements.TryGetValue(new Cell(GetYIndex(z), GetXIndex(x)),
				    out var cellElementIds))
			{
				return null;
			}

			queryPoint = new Point(x, z);
			if (!_refAnalysisModel.TryGetTarget(out analysisModel))
			{
				return null;
			}

			// FEM 2D elements are tested before polygon elements and the first hit wins; the
			// bounding box check rejects cheaply before the exact test with _tolerance.
			foreach (var element in from o in analysisModel.GetElements2D()
			         where cellElementIds.Contains(o.GetId())
			         select o)
			{
				var points = element.GetNodes();
				var polygon2D = new Polygon2D(points.Select((int o) => _cachedNodes3D[o]));
				polygon2D.CalculateBoundingRectangle();
				var boundingRectangle = polygon2D.BoundingRectangle;
				if (boundingRectangle.Contains(queryPoint) &&
				    polygon2D.IsPointInside(ref queryPoint, _tolerance))
				{
					return element;
				}
			}

			foreach (var polyElement in from o in analysisModel.GetElementPolyElements()
			         where cellElementIds.Contains(o.GetId())
			         select o)
			{
				var points = polyElement.GetNodes();
				var polygon2D = new Polygon2D(points.Select((int o) => _nodesMap[o]));
				polygon2D.CalculateBoundingRectangle();
				var boundingRectangle = polygon2D.BoundingRectangle;
				if (boundingRectangle.Contains(queryPoint) &&
				    polygon2D.IsPointInside(ref queryPoint, _tolerance))
				{
					return polyElement;
				}
			}

			return null;
		}

		public IFemElement1D GetReinforcementElement(double x, double z)
		{
			return GetElement1D(_reinforcementElements, x, z);
		}

		public IFemElement1D GetTendonElement(double x, double z)
		{
			return GetElement1D(_tendonElements, x, z);
		}

		/// <summary>
		/// Picks, among the cell's bars, the one closest to the point whose perpendicular foot lies
		/// on the segment; null when no bar qualifies, and there is no upper limit on the distance.
		/// </summary>
		private IFemElement1D GetElement1D(IDictionary<Cell, IList<int>> dictionary, double x, double y)
		{
			var yIndex = GetYIndex(y);
			var xIndex = GetXIndex(x);
			var key = new Cell(yIndex, xIndex);
			if (!dictionary.TryGetValue(key, out var cellElementIds))
			{
				return null;
			}

			var queryPoint = default(Point);
			queryPoint = new Point(x, y);
			var analysisModel = default(IAnalysisModel);
			if (!_refAnalysisModel.TryGetTarget(out analysisModel))
			{
				return null;
			}

			var minDistance = double.MaxValue;
			IFemElement1D result = null;
			foreach (var bar in analysisModel.GetElements1D().Where((IFemElement1D o) => cellElementIds.Contains(o.GetId())))
			{
				var p = _cachedNodes3D[bar.NodeI1];
				var p2 = _cachedNodes3D[bar.NodeI2];
				var vector = p2 - p;
				var normal = new Vector(-vector.Y, vector.X).Normalized();
				// The line through the query point runs perpendicular to the element. The
				// resulting intersection is used to test whether it lies between p and p2.
				var intersectionPoint = Vector2DEx.GetIntersectionPoint(p, vector, queryPoint, normal);
				var toStart = p - intersectionPoint;
				var toEnd = p2 - intersectionPoint;
				var d = Vector.Multiply(vector, toStart);
				var d2 = Vector.Multiply(vector, toEnd);
				// The two dot products have opposite signs only when the foot lies between the
				// ends; at an end one of them is zero, which still counts. Example: p (0,0), p2
				// (4,0) and query (1,3) give foot (1,0), d -4 and d2 12, so the bar is accepted;
				// query (5,3) gives foot (5,0), d -20 and d2 -4, so it is rejected.
				if (Math.Sign(d) != Math.Sign(d2))
				{
					var distance = Vector2DEx.DistanceSquare(ref p, ref vector, ref queryPoint);
					if (distance < minDistance)
					{
						minDistance = distance;
						result = bar;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the id closest to (x, z) by squared distance, with the first one winning ties.
		/// It is a node id for an IFemElement2D (checked first) and a vertex id for an
		/// IFemElement2DPoly, and -1 for any other element or one with no nodes.
		/// </summary>
		public int GetNearestNode(IAnalysisElemBase element, double x, double z)
		{
			var minDistance = double.MaxValue;
			var nearestNode = -1;
			var queryPoint = default(Point);
			queryPoint = new Point(x, z);
			var elem = element as IFemElement2D;
			if (elem != null)
			{
				using (var nodeEnumerator = elem.GetNodes().GetEnumerator())
				{
					while (nodeEnumerator.MoveNext())
					{
						var nodeId = nodeEnumerator.Current;
						var nodePoint = _cachedNodes3D[nodeId];
						var vector = queryPoint - nodePoint;
						var distance = vector.LengthSquared;
						if (distance < minDistance)
						{
							nearestNode = nodeId;
							minDistance = distance;
						}
					}

					return nearestNode;
				}
			}

			if (element is IFemElement2DPoly iFemElement2DPoly)
			{
				using (var vertexEnumerator = iFemElement2DPoly.GetNodes().GetEnumerator())
				{
					while (vertexEnumerator.MoveNext())
					{
						var vertexId = vertexEnumerator.Current;
						var vertexPoint = _nodesMap[vertexId];
						var vector = queryPoint - vertexPoint;
						var nodeDistance = vector.LengthSquared;
						if (!(nodeDistance < minDistance))
						{
							continue;
						}

						nearestNode = vertexId;
						minDistance = nodeDistance;
					}
				}
			}

			return nearestNode;
		}
	}
}
