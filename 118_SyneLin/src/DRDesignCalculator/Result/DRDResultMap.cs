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
		private readonly double _tolerance;
		private readonly int _xSize = 20;

		private readonly int _ySize = 10;

		private IDictionary<int, Point> _cachedNodes3D;

		private IDictionary<int, Point> _nodesMap;

		private WeakReference<IAnalysisModel> _refAnalysisModel;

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
		/// Returns the candidate ids for the cell holding the point, or null when the point is
		/// outside the grid or the cell is empty. Note that z selects the row.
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
		/// Despite its name, this is a linear scan over adjacent grid lines with a fixed tolerance.
		/// It returns the first interval i with positions[i] &lt;= d &lt;= positions[i+1], so a
		/// value exactly on an inner grid line lands in the lower cell. It returns -1 below the
		/// first line, above the last one, or when fewer than two positions exist.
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
			// A null model only drops the reference. The grid and cell lists stay in place, but
			// GetConcreteElement and GetElement1D would then throw on _refAnalysisModel.
			if (analysisModel == null)
			{
				_refAnalysisModel = null;
				return;
			}

			IAnalysisModel target;
			// Refilling for the same model instance is skipped, so a model whose geometry changed
			// in place keeps the old index.
			if (_refAnalysisModel != null && _refAnalysisModel.TryGetTarget(out target) && target == analysisModel)
			{
				return;
			}

			_refAnalysisModel = new WeakReference<IAnalysisModel>(analysisModel);
			// Node coordinates are projected onto X and Y only. Queries pass (x, z), so the
			// model's second coordinate is taken to be the vertical one of the 2D section.
			_cachedNodes3D = analysisModel.GetNodes().ToDictionary((IPoint3D o) => (o as IModelItem).Id,
				(IPoint3D o) => new Point(o.X, o.Y));
			_nodesMap = analysisModel.GetVertices().ToDictionary((IVertex o) => (o as IModelItem).Id,
				(IVertex o) => new Point(o.X, o.Y));
			var rect = Rect.Empty;
			var rectangles = new Dictionary<int, Rect>();
			var value = default(IList<IFemElement2D>);
			// Each wall is first tried as quadrilateral/triangular elements with node ids resolved
			// through GetNodes. Only if that fails is it tried as polygonal elements, whose ids
			// are resolved through vertices.
			foreach (var item in model2D.GetWalls().OfType<Wall2D>())
			{
				if (analysisModel.TryGetElementsByInstance(item, out value))
				{
					foreach (var item2 in value)
					{
						var countourRect = Rect.Empty;
						foreach (var item3 in item2.GetNodes())
						{
							countourRect.Union(_cachedNodes3D[item3]);
						}

						rectangles[item2.GetId()] = countourRect;
						rect.Union(countourRect);
					}

					continue;
				}

				var value2 = default(IList<IFemElement2DPoly>);
				if (!analysisModel.TryGetElementsByInstance(item, out value2))
				{
					continue;
				}

				foreach (var item4 in value2)
				{
					var countourRect2 = Rect.Empty;
					foreach (var item5 in item4.GetNodes())
					{
						countourRect2.Union(_nodesMap[item5]);
					}

					rectangles[item4.GetId()] = countourRect2;
					rect.Union(countourRect2);
				}
			}

			var dictionary = new Dictionary<int, Rect>();
			foreach (var reinforcement in model2D.GetAllReinforcementsRecursive())
			{
				var value3 = default(IList<IFemElement1D>);
				if (!analysisModel.TryGetElementsByInstance(reinforcement, out value3))
				{
					continue;
				}

				foreach (var item6 in value3)
				{
					// A bar or tendon element is indexed by the box spanned by its two end nodes.
					// The box is zero-width for horizontal or vertical bars, yet still maps to at
					// least one cell.
					var countourRect3 = new Rect(_cachedNodes3D[item6.NodeI1], _cachedNodes3D[item6.NodeI2]);
					dictionary[item6.GetId()] = countourRect3;
					rect.Union(countourRect3);
				}
			}

			var dictionary2 = new Dictionary<int, Rect>();
			foreach (var tendon in model2D.GetAllTendonsRecursive())
			{
				var value4 = default(IList<IFemElement1D>);
				if (!analysisModel.TryGetElementsByInstance(tendon, out value4))
				{
					continue;
				}

				foreach (var item7 in value4)
				{
					var countourRect4 = new Rect(_cachedNodes3D[item7.NodeI1], _cachedNodes3D[item7.NodeI2]);
					dictionary2[item7.GetId()] = countourRect4;
					rect.Union(countourRect4);
				}
			}

			// Clearing happens only after every bounding box has been collected, so a missing node
			// id throws before the old index is lost.
			_xPositions.Clear();
			_yPositions.Clear();
			_concreteElements.Clear();
			_reinforcementElements.Clear();
			_tendonElements.Clear();
			// The grid covers the combined bounding box enlarged by 10%, with 5% added on each
			// side, so boundary geometry falls strictly inside. Example: a height of 2.0 with
			// _ySize 10 gives a step of 0.22, starting 0.1 below rect.Top.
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

			// An element is listed in every cell its bounding box touches, so a cell list may
			// include elements that do not contain the query point. Callers refine the result with
			// exact tests.
			foreach (var item8 in rectangles)
			{
				var rect2 = item8.Value;
				var yIndex = GetYIndex(rect2.Top);
				rect2 = item8.Value;
				var yIndex2 = GetYIndex(rect2.Bottom);
				rect2 = item8.Value;
				var xIndex = GetXIndex(rect2.Left);
				rect2 = item8.Value;
				var xIndex2 = GetXIndex(rect2.Right);
				for (var k = yIndex; k <= yIndex2; k++)
				{
					for (var l = xIndex; l <= xIndex2; l++)
					{
						var key = new Cell(k, l);
						if (!_concreteElements.TryGetValue(key, out var value5))
						{
							value5 = new List<int>();
							_concreteElements.Add(key, value5);
						}

						value5.Add(item8.Key);
					}
				}
			}

			foreach (var item9 in dictionary)
			{
				var rect2 = item9.Value;
				var yIndex3 = GetYIndex(rect2.Top);
				rect2 = item9.Value;
				var yIndex4 = GetYIndex(rect2.Bottom);
				rect2 = item9.Value;
				var xIndex3 = GetXIndex(rect2.Left);
				rect2 = item9.Value;
				var xIndex4 = GetXIndex(rect2.Right);
				for (var m = yIndex3; m <= yIndex4; m++)
				{
					for (var n = xIndex3; n <= xIndex4; n++)
					{
						var key2 = new Cell(m, n);
						if (!_reinforcementElements.TryGetValue(key2, out var value6))
						{
							value6 = new List<int>();
							_reinforcementElements.Add(key2, value6);
						}

						value6.Add(item9.Key);
					}
				}
			}

			foreach (var item10 in dictionary2)
			{
				var rect2 = item10.Value;
				var yIndex5 = GetYIndex(rect2.Top);
				rect2 = item10.Value;
				var yIndex6 = GetYIndex(rect2.Bottom);
				rect2 = item10.Value;
				var xIndex5 = GetXIndex(rect2.Left);
				rect2 = item10.Value;
				var xIndex6 = GetXIndex(rect2.Right);
				for (var yCell = yIndex5; yCell <= yIndex6; yCell++)
				{
					for (var xCell = xIndex5; xCell <= xIndex6; xCell++)
					{
						var key3 = new Cell(yCell, xCell);
						if (!_tendonElements.TryGetValue(key3, out var value7))
						{
							value7 = new List<int>();
							_tendonElements.Add(key3, value7);
						}

						value7.Add(item10.Key);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first 2D element whose polygon contains the point within _tolerance.
		/// Standard elements are checked before polygonal ones, so where both overlap the standard
		/// element wins.
		/// </summary>
		public IAnalysisElemBase GetConcreteElement(double x, double z)
		{
			var value = default(Point);
			var value2 = default(IAnalysisModel);
			// An off-grid coordinate yields index -1. That key simply misses the dictionary,
			// because Fill never stores negative indices.
			if (!_concreteElements.TryGetValue(new Cell(GetYIndex(z), GetXIndex(x)),
				    out var value3))
			{
				return null;
			}

			value = new Point(x, z);
			if (!_refAnalysisModel.TryGetTarget(out value2))
			{
				return null;
			}

			foreach (var item in from o in value2.GetElements2D()
			         where value3.Contains(o.GetId())
			         select o)
			{
				var points = item.GetNodes();
				var polygon2D = new Polygon2D(points.Select((int o) => _cachedNodes3D[o]));
				polygon2D.CalculateBoundingRectangle();
				var boundingRectangle = polygon2D.BoundingRectangle;
				if (boundingRectangle.Contains(value) &&
				    polygon2D.IsPointInside(ref value, _tolerance))
				{
					return item;
				}
			}

			foreach (var item2 in from o in value2.GetElementPolyElements()
			         where value3.Contains(o.GetId())
			         select o)
			{
				var points = item2.GetNodes();
				var polygon2D = new Polygon2D(points.Select((int o) => _nodesMap[o]));
				polygon2D.CalculateBoundingRectangle();
				var boundingRectangle = polygon2D.BoundingRectangle;
				if (boundingRectangle.Contains(value) &&
				    polygon2D.IsPointInside(ref value, _tolerance))
				{
					return item2;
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
		/// Among the bar elements in the point's cell, this picks the one with the smallest squared
		/// distance to the point. The point must project between the element's end nodes.
		/// </summary>
		private IFemElement1D GetElement1D(IDictionary<Cell, IList<int>> dictionary, double x, double y)
		{
			var yIndex = GetYIndex(y);
			var xIndex = GetXIndex(x);
			var key = new Cell(yIndex, xIndex);
			if (!dictionary.TryGetValue(key, out var value))
			{
				return null;
			}

			var value2 = default(Point);
			value2 = new Point(x, y);
			var value3 = default(IAnalysisModel);
			if (!_refAnalysisModel.TryGetTarget(out value3))
			{
				return null;
			}

			var minDistance = double.MaxValue;
			IFemElement1D result = null;
			foreach (var item in value3.GetElements1D().Where((IFemElement1D o) => value.Contains(o.GetId())))
			{
				var p = _cachedNodes3D[item.NodeI1];
				var p2 = _cachedNodes3D[item.NodeI2];
				var vector = p2 - p;
				var value4 = new Vector(-vector.Y, vector.X).Normalized();
				// The line through the query point runs perpendicular to the element. The
				// resulting intersection is used to test whether it lies between p and p2.
				var intersectionPoint = Vector2DEx.GetIntersectionPoint(p, vector, value2, value4);
				var value5 = p - intersectionPoint;
				var value6 = p2 - intersectionPoint;
				var d = Vector.Multiply(vector, value5);
				var d2 = Vector.Multiply(vector, value6);
				// Opposite signs of the dot products mean the end nodes lie on opposite sides of
				// the intersection, i.e. it falls within the segment. A zero product at an exact
				// end point fails unless the other product is also zero.
				if (Math.Sign(d) != Math.Sign(d2))
				{
					var distance = Vector2DEx.DistanceSquare(ref p, ref vector, ref value2);
					if (distance < minDistance)
					{
						minDistance = distance;
						result = item;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the id of the element node closest to (x, z), or -1 when the element is neither
		/// a 2D nor a polygonal element or has no nodes. Ties keep the earlier node.
		/// </summary>
		public int GetNearestNode(IAnalysisElemBase element, double x, double z)
		{
			var minDistance = double.MaxValue;
			var nearestNode = -1;
			var value = default(Point);
			value = new Point(x, z);
			var elem = element as IFemElement2D;
			if (elem != null)
			{
				using (var enumerator = elem.GetNodes().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						var current = enumerator.Current;
						var value2 = _cachedNodes3D[current];
						var vector = value - value2;
						var distance = vector.LengthSquared;
						if (distance < minDistance)
						{
							nearestNode = current;
							minDistance = distance;
						}
					}

					return nearestNode;
				}
			}

			if (element is IFemElement2DPoly iFemElement2DPoly)
			{
				using (var enumerator2 = iFemElement2DPoly.GetNodes().GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						var current2 = enumerator2.Current;
						var value3 = _nodesMap[current2];
						var vector = value - value3;
						var nodeDistance = vector.LengthSquared;
						if (!(nodeDistance < minDistance))
						{
							continue;
						}

						nearestNode = current2;
						minDistance = nodeDistance;
					}
				}
			}

			return nearestNode;
		}
	}
}
