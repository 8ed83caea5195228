using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// Functions of the plane geometry: distances, directions and polygon orientation.
	/// </summary>
	public static class Funcs2D
	{
		public static double Distance(Point a, Point b)
		{
			return (b - a).Length;
		}

		/// <summary>
		/// The unit vector from the first point towards the second; a zero vector where they coincide.
		/// </summary>
		public static Vector UnitVector(this Point from, Point to)
		{
			Vector v = to - from;
			double length = v.Length;
			return length > 0.0 ? v / length : new Vector();
		}

		/// <summary>
		/// The position of the point's foot on the line through the line point along the direction,
		/// as a ratio of the direction's length: 0 at the line point, 1 at its end.
		/// </summary>
		public static double PointToLine(Point linePoint, Vector direction, Point point)
		{
			double lengthSquared = direction.LengthSquared;
			return lengthSquared > 0.0 ? Vector.Multiply(point - linePoint, direction) / lengthSquared : 0.0;
		}

		/// <summary>
		/// True where the vertices of the polygon run clockwise (y up): its shoelace area is negative.
		/// </summary>
		public static bool PolygonIsClockwise(IList<Point> polygon)
		{
			double twice = 0.0;
			for (int i = 0, n = polygon.Count; i < n; i++)
			{
				Point a = polygon[i], b = polygon[(i + 1) % n];
				twice += (a.X * b.Y) - (b.X * a.Y);
			}

			return twice < 0.0;
		}

		public static bool PolygonIsClockwise(this IPolygonReader polygon)
		{
			return PolygonIsClockwise(Enumerable.Range(0, polygon.Count).Select(polygon.GetPointByIndex).ToList());
		}
	}
}
