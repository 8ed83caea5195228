using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Tells whether points lie in a 2D region: inside its outline and outside its openings.
	/// A point on a border within the tolerance counts as inside. Arcs are taken as short chords.
	/// </summary>
	public class PointInsideRegion2D
	{
		/// <summary>
		/// The chords that one arc is divided into.
		/// </summary>
		private const int ArcDivisions = 36;

		private readonly List<IList<Point>> outlines = new List<IList<Point>>();
		private readonly List<IList<Point>> openings = new List<IList<Point>>();

		public PointInsideRegion2D(IRegion2D region)
			: this(new[] { region })
		{
		}

		public PointInsideRegion2D(IEnumerable<IRegion2D> regions)
		{
			foreach (IRegion2D region in regions)
			{
				outlines.Add(ToPoints(region.Outline));
				openings.AddRange(region.Openings.Select(ToPoints));
			}
		}

		public PointInsideRegion2D(IPolygon2D polygon)
		{
			outlines.Add(polygon);
		}

		/// <summary>
		/// The region inside one closed outline, without openings.
		/// </summary>
		public PointInsideRegion2D(IPolyLine2D outline)
		{
			outlines.Add(ToPoints(outline));
		}

		public enum MethodType
		{
			/// <summary>
			/// Counts the borders that a ray from the point crosses: odd is inside.
			/// </summary>
			RayCasting,

			/// <summary>
			/// Adds up the turn of the vector from the point to the border (the winding number): not zero is inside.
			/// </summary>
			IncreasingVectorCount,
		}

		public MethodType Method { get; set; }

		public bool IsInside(ref Point point, double tolerance = 1e-9)
		{
			Point p = point;
			bool useWinding = Method == MethodType.IncreasingVectorCount;
			return outlines.Any(o => IsInPolygon(o, p, tolerance, true, useWinding))
				&& !openings.Any(o => IsInPolygon(o, p, tolerance, false, useWinding));
		}

		/// <summary>The point's test (<see cref="IsInside(ref Point, double)"/>) under the calculator's name.</summary>
		public bool IsPointInside(ref Point point, double tolerance = 1e-9) => IsInside(ref point, tolerance);

		public static bool IsInside(IRegion2D region, ref Point point, bool includeBorder = true)
		{
			Point p = point;
			const double tolerance = 1e-9;
			return IsInPolygon(ToPoints(region.Outline), p, tolerance, includeBorder)
				&& !region.Openings.Any(o => IsInPolygon(ToPoints(o), p, tolerance, !includeBorder));
		}

		/// <summary>
		/// True where the point lies inside the polygon; a point on its border within the tolerance
		/// gives onBorder.
		/// </summary>
		internal static bool IsInPolygon(IList<Point> polygon, Point point, double tolerance, bool onBorder, bool useWinding = false)
		{
			int n = polygon.Count;
			for (int i = 0; i < n; i++)
			{
				if (DistanceToSegment(point, polygon[i], polygon[(i + 1) % n]) <= tolerance)
				{
					return onBorder;
				}
			}

			if (useWinding)
			{
				double turn = 0.0;
				for (int i = 0; i < n; i++)
				{
					Vector a = polygon[i] - point, b = polygon[(i + 1) % n] - point;
					turn += System.Math.Atan2(Vector.CrossProduct(a, b), a * b) * 180.0 / System.Math.PI;
				}

				return System.Math.Abs(turn) > 180.0;
			}

			bool inside = false;
			for (int i = 0, j = n - 1; i < n; j = i++)
			{
				Point a = polygon[i], b = polygon[j];
				if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < ((b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y)) + a.X)
				{
					inside = !inside;
				}
			}

			return inside;
		}

		/// <summary>
		/// The vertices of the closed polyline, each arc divided into chords; the start is not repeated at the end.
		/// </summary>
		internal static IList<Point> ToPoints(IPolyLine2D polyline)
		{
			var points = new List<Point> { polyline.StartPoint };
			Point start = polyline.StartPoint;
			foreach (ISegment2D segment in polyline.Segments)
			{
				if (segment is CircularArcSegment2D)
				{
					for (int i = 1; i < ArcDivisions; i++)
					{
						points.Add(segment.GetPointOnSegment(ref start, (double)i / ArcDivisions));
					}
				}

				points.Add(segment.EndPoint);
				start = segment.EndPoint;
			}

			if (points.Count > 1 && (points[points.Count - 1] - points[0]).Length < 1e-12)
			{
				points.RemoveAt(points.Count - 1);
			}

			return points;
		}

		private static double DistanceToSegment(Point p, Point a, Point b)
		{
			Vector ab = b - a;
			double lengthSquared = ab.LengthSquared;
			double t = lengthSquared > 0.0 ? System.Math.Max(0.0, System.Math.Min(1.0, Vector.Multiply(p - a, ab) / lengthSquared)) : 0.0;
			return (p - (a + (ab * t))).Length;
		}
	}
}
