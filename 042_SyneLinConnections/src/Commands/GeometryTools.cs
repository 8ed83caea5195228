using System;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Takes the connection parts' outlines between the global system and a plate's (or a
	/// block's) local x-y plane, and measures between outlines.
	/// </summary>
	public static class GeometryTools
	{
		/// <summary>The polyline in the x-y plane of the local system: the local x and y of its points.</summary>
		public static IPolyLine2D ConvertTo2D(IPolyLine3D polyline, IMatrix44 lcs)
		{
			return GeomOperation.ConvertTo2D(lcs, polyline);
		}

		/// <summary>The region (outline and openings) in the x-y plane of the local system.</summary>
		public static IRegion2D ConvertTo2D(IRegion3D region, IMatrix44 lcs)
		{
			return new Region2D(ConvertTo2D(region.Outline, lcs), region.Openings.Select(o => ConvertTo2D(o, lcs)));
		}

		/// <summary>The polyline of the local x-y plane in the global system.</summary>
		public static IPolyLine3D ConvertTo3D(IPolyLine2D polyline, IMatrix44 lcs)
		{
			return lcs.TransformToGCS(GeomOperation.ConvertTo3D(polyline));
		}

		/// <summary>
		/// The least distance between two polylines (zero where they cross), their arcs cut into
		/// 16 chords each.
		/// </summary>
		public static double GetDistanceBetweenPolylines3D(IPolyLine3D first, IPolyLine3D second)
		{
			var a = GeomOperation.GetDividedArcSegments(first, 16).Segments.ToList();
			var b = GeomOperation.GetDividedArcSegments(second, 16).Segments.ToList();
			double distance = double.MaxValue;
			foreach (ISegment3D s in a)
			{
				foreach (ISegment3D t in b)
				{
					distance = Math.Min(distance, SegmentDistance(s.StartPoint, s.EndPoint, t.StartPoint, t.EndPoint));
				}
			}

			return distance;
		}

		/// <summary>
		/// Reorders a closed outline made from another (a clipped copy of it) to follow that one:
		/// it runs the same way round as the original and starts at its point nearest the
		/// original's start point, so that its edges are counted from a stable start.
		/// </summary>
		public static void SortSegments(IPolyLine2D outline, IPolyLine2D original)
		{
			if (outline.Segments.Count < 2 || !outline.IsClosed)
			{
				return;
			}

			if (Math.Sign(SignedArea(outline)) * Math.Sign(SignedArea(original)) < 0)
			{
				Reverse(outline);
			}

			// The outline's points: its start (the same as its last segment's end) and each segment's end.
			int count = outline.Segments.Count;
			int nearest = count - 1;
			double best = double.MaxValue;
			for (int i = 0; i < count; i++)
			{
				double distance = (outline.Segments[i].EndPoint - original.StartPoint).LengthSquared;
				if (distance < best)
				{
					best = distance;
					nearest = i;
				}
			}

			var rotated = outline.Segments.Skip(nearest + 1).Concat(outline.Segments.Take(nearest + 1)).ToList();
			outline.StartPoint = outline.Segments[nearest].EndPoint;
			outline.Segments.Clear();
			foreach (ISegment2D segment in rotated)
			{
				outline.Segments.Add(segment);
			}
		}

		/// <summary>Twice the signed area of a closed outline (positive counterclockwise); an arc counts through its middle point.</summary>
		private static double SignedArea(IPolyLine2D outline)
		{
			double area = 0.0;
			System.Windows.Point last = outline.StartPoint;
			foreach (ISegment2D segment in outline.Segments)
			{
				if (segment is CircularArcSegment2D arc)
				{
					area += (last.X * arc.Point.Y) - (arc.Point.X * last.Y);
					last = arc.Point;
				}

				area += (last.X * segment.EndPoint.Y) - (segment.EndPoint.X * last.Y);
				last = segment.EndPoint;
			}

			return area;
		}

		/// <summary>Runs the outline the other way round, from its last point back to its start.</summary>
		private static void Reverse(IPolyLine2D outline)
		{
			var points = new System.Collections.Generic.List<System.Windows.Point> { outline.StartPoint };
			points.AddRange(outline.Segments.Select(s => s.EndPoint));
			var segments = outline.Segments.ToList();
			outline.Segments.Clear();
			outline.StartPoint = points[points.Count - 1];
			for (int i = segments.Count - 1; i >= 0; i--)
			{
				ISegment2D segment = segments[i] is CircularArcSegment2D arc
					? new CircularArcSegment2D(points[i], arc.Point)
					: new LineSegment2D(points[i]);
				outline.Segments.Add(segment);
			}
		}

		/// <summary>The least distance between the segments p1-q1 and p2-q2 (closest points of two segments).</summary>
		private static double SegmentDistance(IPoint3D p1, IPoint3D q1, IPoint3D p2, IPoint3D q2)
		{
			double[] d1 = { q1.X - p1.X, q1.Y - p1.Y, q1.Z - p1.Z };
			double[] d2 = { q2.X - p2.X, q2.Y - p2.Y, q2.Z - p2.Z };
			double[] r = { p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z };
			double a = Dot(d1, d1), e = Dot(d2, d2), f = Dot(d2, r);
			double s, t;
			const double eps = 1e-12;
			if (a <= eps && e <= eps)
			{
				s = t = 0.0;
			}
			else if (a <= eps)
			{
				s = 0.0;
				t = Clamp(f / e);
			}
			else
			{
				double c = Dot(d1, r);
				if (e <= eps)
				{
					t = 0.0;
					s = Clamp(-c / a);
				}
				else
				{
					double b = Dot(d1, d2);
					double denom = a * e - b * b;
					s = denom > eps ? Clamp((b * f - c * e) / denom) : 0.0;
					t = (b * s + f) / e;
					if (t < 0.0)
					{
						t = 0.0;
						s = Clamp(-c / a);
					}
					else if (t > 1.0)
					{
						t = 1.0;
						s = Clamp((b - c) / a);
					}
				}
			}

			double dx = r[0] + d1[0] * s - d2[0] * t;
			double dy = r[1] + d1[1] * s - d2[1] * t;
			double dz = r[2] + d1[2] * s - d2[2] * t;
			return Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		private static double Dot(double[] u, double[] v) => u[0] * v[0] + u[1] * v[1] + u[2] * v[2];

		private static double Clamp(double value) => Math.Max(0.0, Math.Min(1.0, value));
	}
}
