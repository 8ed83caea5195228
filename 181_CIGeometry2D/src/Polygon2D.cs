using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A 2D polygon as the list of its vertices.
	/// </summary>
	public class Polygon2D : List<Point>, IPolygon2D
	{
		public Polygon2D()
		{
		}

		public Polygon2D(int capacity)
			: base(capacity)
		{
		}

		public Polygon2D(IEnumerable<Point> points)
			: base(points)
		{
		}

		public double Area => System.Math.Abs(SignedArea(this));

		public Rect Bounds
		{
			get
			{
				if (Count == 0)
				{
					return Rect.Empty;
				}

				var bounds = new Rect(this[0], this[0]);
				foreach (Point point in this)
				{
					bounds.Union(point);
				}
				return bounds;
			}
		}

		public void AddPoint(Point point)
		{
			Add(point);
		}

		public void AddVertexChecked(Point point)
		{
			if (Count == 0 || (this[Count - 1] - point).Length > 1e-12)
			{
				Add(point);
			}
		}

		/// <summary>
		/// Repeats the first vertex at the end, unless the last one is that vertex already.
		/// </summary>
		public void Close()
		{
			if (Count > 0 && (this[Count - 1] - this[0]).Length > 1e-12)
			{
				Add(this[0]);
			}
		}

		public Point GetPoint(int index)
		{
			return this[index];
		}

		/// <summary>
		/// True where the point lies inside the polygon or on its border within the tolerance.
		/// </summary>
		public bool IsPointInside(ref Point point, double tolerance)
		{
			return PointInsideRegion2D.IsInPolygon(this, point, tolerance, true);
		}

		/// <summary>
		/// The shoelace area of the vertices: positive where they run counterclockwise.
		/// </summary>
		internal static double SignedArea(IList<Point> points)
		{
			double twice = 0.0;
			for (int i = 0, n = points.Count; i < n; i++)
			{
				Point a = points[i], b = points[(i + 1) % n];
				twice += (a.X * b.Y) - (b.X * a.Y);
			}

			return twice / 2.0;
		}
	}
}
