using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// Tells whether the edges of a polygon cross each other: two edges that are not neighbours
	/// meet, or two neighbours overlap.
	/// </summary>
	public class PolygonSelfCrossing
	{
		private const double Tolerance = 1e-9;

		/// <param name="polygon">The vertices in their order.</param>
		/// <param name="closed">True where the last vertex joins back to the first.</param>
		public PolygonSelfCrossing(IPolygonReader polygon, bool closed)
		{
			// A vertex that repeats the one before (or, closed, a last one that repeats the first) adds no edge.
			var points = new List<Point>();
			foreach (Point point in Enumerable.Range(0, polygon.Count).Select(polygon.GetPointByIndex))
			{
				if (points.Count == 0 || (point - points[points.Count - 1]).Length > Tolerance)
				{
					points.Add(point);
				}
			}

			if (closed && points.Count > 1 && (points[points.Count - 1] - points[0]).Length <= Tolerance)
			{
				points.RemoveAt(points.Count - 1);
			}

			int edges = closed ? points.Count : points.Count - 1;
			for (int i = 0; i < edges && !IsCrossing; i++)
			{
				for (int j = i + 1; j < edges && !IsCrossing; j++)
				{
					Point a = points[i], b = points[(i + 1) % points.Count];
					Point c = points[j], d = points[(j + 1) % points.Count];
					bool neighbours = j == i + 1 || (closed && i == 0 && j == edges - 1);
					IsCrossing = neighbours ? Overlap(a, b, c, d) : Meet(a, b, c, d);
				}
			}
		}

		public bool IsCrossing { get; }

		private static double Cross(Point o, Point p, Point q)
		{
			return Vector.CrossProduct(p - o, q - o);
		}

		private static bool OnSegment(Point p, Point a, Point b)
		{
			return System.Math.Abs(Cross(a, b, p)) <= Tolerance
				&& p.X >= System.Math.Min(a.X, b.X) - Tolerance && p.X <= System.Math.Max(a.X, b.X) + Tolerance
				&& p.Y >= System.Math.Min(a.Y, b.Y) - Tolerance && p.Y <= System.Math.Max(a.Y, b.Y) + Tolerance;
		}

		private static bool Meet(Point a, Point b, Point c, Point d)
		{
			double d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
			if (((d1 > Tolerance && d2 < -Tolerance) || (d1 < -Tolerance && d2 > Tolerance))
				&& ((d3 > Tolerance && d4 < -Tolerance) || (d3 < -Tolerance && d4 > Tolerance)))
			{
				return true;
			}

			return OnSegment(a, c, d) || OnSegment(b, c, d) || OnSegment(c, a, b) || OnSegment(d, a, b);
		}

		/// <summary>
		/// Neighbouring edges share one vertex; they cross only where they run back over each other.
		/// </summary>
		private static bool Overlap(Point a, Point b, Point c, Point d)
		{
			Point shared = (b - c).Length <= Tolerance ? b : a;
			Point first = shared == b ? a : b;
			Point second = (c - shared).Length <= Tolerance ? d : c;
			Vector u = first - shared, v = second - shared;
			return System.Math.Abs(Vector.CrossProduct(u, v)) <= Tolerance * u.Length * v.Length && Vector.Multiply(u, v) > 0;
		}
	}
}
