using System.Collections.Generic;
using System.Windows;
using CI.GiCL2D;

namespace CI.Geometry2D
{
	/// <summary>
	/// Turns the geometry of a region or a polyline into the path that a 2D scene draws: line
	/// segments stay lines and arcs stay arcs.
	/// </summary>
	public static class ConvertorGeometry2DToPath2D
	{
		/// <summary>
		/// The path of the region's outline and its openings, one polyline each; with closed, a
		/// border that is not closed gets its closing segment.
		/// </summary>
		public static Path2D Convert(IRegion2D region, bool closed = false)
		{
			return new Path2D(region, closed);
		}

		/// <summary>
		/// The path of the polyline; with closed, a polyline that is not closed gets its closing segment.
		/// </summary>
		public static Path2D Convert(IPolyLine2D polyline, bool closed = false)
		{
			var path = new Path2D();
			path.AddPolyline(Path2D.FromPolyLine(polyline, closed));
			return path;
		}

		/// <summary>
		/// The polyline with each corner between two straight segments rounded by an arc of the
		/// radius (less where a segment is too short for it), as a bent bar's mandrel rounds it.
		/// </summary>
		public static Path2D ConvertAndRounded(IPolyLine2D polyline, double radius)
		{
			Path2D.Polyline source = Path2D.FromPolyLine(polyline, false);
			var points = new List<Point> { source.Begin };
			points.AddRange(source.Segments.ConvertAll(x => x.End));
			int n = source.Segments.Count;
			bool closed = n > 1 && (points[n] - points[0]).Length < 1e-12;
			var corners = new Path2D.ArcSegment[n + 1];
			var ends = new Point?[n + 1];
			for (int i = closed ? 0 : 1; i < n && radius > 0; i++)
			{
				int before = i == 0 ? n - 1 : i - 1;
				if (source.Segments[i] is Path2D.LineSegment && source.Segments[i == 0 ? n - 1 : i - 1] is Path2D.LineSegment)
				{
					corners[i] = Fillet(points[before], points[i], points[i + 1], radius, out Point t1);
					ends[i] = corners[i] != null ? t1 : null;
				}
			}

			var result = new Path2D.Polyline(corners[0]?.End ?? points[0]);
			for (int i = 1; i <= n; i++)
			{
				int corner = i == n && closed ? 0 : i;
				Path2D.Segment segment = source.Segments[i - 1];
				result.Segments.Add(segment is Path2D.ArcSegment arc ? new Path2D.ArcSegment(arc.Middle, arc.End) : new Path2D.LineSegment(ends[corner] ?? points[i]));
				if (corners[corner] != null && (i < n || closed))
				{
					result.Segments.Add(corners[corner]);
				}
			}

			var path = new Path2D();
			path.AddPolyline(result);
			return path;
		}

		private static Path2D.ArcSegment Fillet(Point previous, Point corner, Point next, double radius, out Point begin)
		{
			begin = corner;
			Vector u = previous - corner, v = next - corner;
			double lu = u.Length, lv = v.Length;
			if (lu < 1e-12 || lv < 1e-12)
			{
				return null;
			}

			u /= lu;
			v /= lv;
			double angle = System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, u * v)));
			if (angle < 1e-6 || System.Math.PI - angle < 1e-6)
			{
				return null;
			}

			double half = System.Math.Tan(angle / 2);
			double t = System.Math.Min(radius / half, System.Math.Min(lu, lv) / 2);
			double r = t * half;
			Vector w = u + v;
			w.Normalize();
			Point center = corner + w * (r / System.Math.Sin(angle / 2));
			begin = corner + u * t;
			return new Path2D.ArcSegment(center - w * r, corner + v * t);
		}
	}
}
