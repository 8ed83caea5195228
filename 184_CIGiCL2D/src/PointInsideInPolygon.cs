using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace CI.GiCL2D
{
	/// <summary>
	/// Tells whether points lie inside a polygon; a point on its border counts as inside.
	/// </summary>
	public class PointInsideInPolygon
	{
		private readonly PointInsideRegion2D inside;
		private readonly IList<Point> points;

		public PointInsideInPolygon(IPolygonReader polygon)
		{
			this.points = Enumerable.Range(0, polygon.Count).Select(polygon.GetPointByIndex).ToList();
			this.inside = new PointInsideRegion2D(new Polygon2D(this.points));
		}

		public bool PointIsInside(double x, double y)
		{
			var point = new Point(x, y);
			return this.inside.IsInside(ref point);
		}

		/// <summary>Whether the point lies inside: <see cref="PointIsInside"/> under the name 008's bar drawing asks it by.</summary>
		public bool PointsInside(double x, double y) => this.PointIsInside(x, y);

		/// <summary>
		/// Where the other polygon lies to this one: inside (its vertices inside or on the border and
		/// no edges crossing), outside (no vertex of either inside the other and no edges crossing),
		/// or partly inside (the callers' crossing).
		/// </summary>
		public int TestInside(PointInsideInPolygon other)
		{
			int insideCount = other.points.Count(p => PointIsInside(p.X, p.Y));
			bool crossing = EdgesCross(this.points, other.points);
			if (insideCount == other.points.Count && !crossing)
			{
				return PositionPointToPolygon.PointIsInside;
			}

			return insideCount == 0 && !crossing && !this.points.Any(p => other.PointIsInside(p.X, p.Y)) ? PositionPointToPolygon.PointIsOutside : PositionPointToPolygon.PointIsPartlyInside;
		}

		/// <summary>
		/// True where an edge of one closed polygon crosses an edge of the other (touching or running
		/// along it is no crossing).
		/// </summary>
		private static bool EdgesCross(IList<Point> a, IList<Point> b)
		{
			for (int i = 0; i < a.Count; i++)
			{
				Point p1 = a[i], p2 = a[(i + 1) % a.Count];
				for (int j = 0; j < b.Count; j++)
				{
					Point q1 = b[j], q2 = b[(j + 1) % b.Count];
					if (Side(q1, q2, p1) * Side(q1, q2, p2) < 0.0 && Side(p1, p2, q1) * Side(p1, p2, q2) < 0.0)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>The signed distance of the point from the line through a and b; zero within 1e-9.</summary>
		private static double Side(Point a, Point b, Point point)
		{
			double length = (b - a).Length;
			double distance = length > 0.0 ? Vector.CrossProduct(b - a, point - a) / length : 0.0;
			return System.Math.Abs(distance) <= 1e-9 ? 0.0 : distance;
		}
	}
}
