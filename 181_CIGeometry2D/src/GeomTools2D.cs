using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Tools of the 2D geometry: crossings of lines and positions along polylines.
	/// </summary>
	public static class GeomTools2D
	{
		/// <summary>
		/// How finely a polyline is divided into straight tiles (what PolyLine2DDiscretizator is set to).
		/// </summary>
		public class DiscretizationParam
		{
			public int NumberOfTiles { get; set; } = 1;

			public double LengthOfTile { get; set; } = double.MaxValue;

			/// <summary>
			/// The largest angle (degrees) that one tile of an arc may turn.
			/// </summary>
			public double Angle { get; set; } = 5.0;
		}

		/// <summary>
		/// Gets the angle between two vectors in radians, from 0 (same direction) to pi (opposite).
		/// </summary>
		public static double AngleBetweenVectors(Vector first, Vector second)
		{
			return System.Math.Abs(Vector.AngleBetween(first, second)) * System.Math.PI / 180.0;
		}

		/// <summary>
		/// How two lines meet.
		/// </summary>
		public enum IntersectionType
		{
			Parallel,
			OneIntersectionPoint
		}

		/// <summary>
		/// The crossing of the line through p1 along v1 with the line through p2 along v2, and
		/// whether there is one.
		/// </summary>
		public static IntersectionType LineIntersection(Point p1, Vector v1, Point p2, Vector v2, out Point intersection)
		{
			intersection = LineIntersection(p1, v1, p2, v2);
			return double.IsNaN(intersection.X) ? IntersectionType.Parallel : IntersectionType.OneIntersectionPoint;
		}

		/// <summary>
		/// The first (StartPoint, CrossBegin) or last (EndPoint, CrossEnd) crossing, along the
		/// direction, of the line through begin with the polyline; arcs are followed by 36 chords.
		/// With halfLine only the crossings ahead of begin count. Gives the crossed segment and the
		/// point where that segment starts; false where the line misses the polyline.
		/// </summary>
		public static bool GetIntersectionWithPolyline(Point begin, Vector direction, IPolyLine2D polyline, CI.Geometry2D.IntersectionType type, bool halfLine, out Point intersection, out Point segmentStart, out ISegment2D segment)
		{
			bool first = type == CI.Geometry2D.IntersectionType.StartPoint || type == CI.Geometry2D.IntersectionType.CrossBegin;
			bool found = false;
			double best = 0.0;
			intersection = begin;
			segmentStart = polyline.StartPoint;
			segment = null;
			Point start = polyline.StartPoint;
			foreach (ISegment2D item in polyline.Segments)
			{
				var chord = new List<Point> { start };
				int parts = item is LineSegment2D ? 1 : 36;
				for (int i = 1; i <= parts; i++)
				{
					chord.Add(i == parts ? item.EndPoint : item.GetPointOnSegment(ref start, (double)i / parts));
				}

				for (int i = 1; i < chord.Count; i++)
				{
					Vector side = chord[i] - chord[i - 1];
					double denominator = Vector.CrossProduct(direction, side);
					if (System.Math.Abs(denominator) < 1e-15 * direction.Length * side.Length)
					{
						continue;
					}

					double t = Vector.CrossProduct(chord[i - 1] - begin, side) / denominator;
					double s = Vector.CrossProduct(chord[i - 1] - begin, direction) / denominator;
					if (s < -1e-12 || s > 1.0 + 1e-12 || (halfLine && t < 0.0))
					{
						continue;
					}

					if (!found || (first ? t < best : t > best))
					{
						found = true;
						best = t;
						intersection = begin + (direction * t);
						segmentStart = start;
						segment = item;
					}
				}

				start = item.EndPoint;
			}

			return found;
		}

		/// <summary>
		/// The crossing of the line through p1 along v1 with the line through p2 along v2; a point
		/// of NaN coordinates where they run parallel.
		/// </summary>
		public static Point LineIntersection(Point p1, Vector v1, Point p2, Vector v2)
		{
			double denominator = Vector.CrossProduct(v1, v2);
			if (System.Math.Abs(denominator) < 1e-15 * v1.Length * v2.Length)
			{
				return new Point(double.NaN, double.NaN);
			}

			double t = Vector.CrossProduct(p2 - p1, v2) / denominator;
			return p1 + (v1 * t);
		}

		/// <summary>
		/// The point at the relative position of the polyline's length.
		/// </summary>
		public static bool GetPointOnPolyLine(IPolyLine2D polyline, double relativePosition, ref Point point)
		{
			double distance = relativePosition * polyline.Length;
			Point start = polyline.StartPoint;
			for (int i = 0; i < polyline.Segments.Count; i++)
			{
				ISegment2D segment = polyline.Segments[i];
				double length = segment.GetLength(ref start);
				if (distance <= length || i == polyline.Segments.Count - 1)
				{
					point = segment.GetPointOnSegment(ref start, length > 0.0 ? System.Math.Min(1.0, System.Math.Max(0.0, distance / length)) : 0.0);
					return true;
				}

				distance -= length;
				start = segment.EndPoint;
			}

			return false;
		}

		/// <summary>
		/// The polyline with its arcs divided into straight tiles of the angle (degrees) and the length at most.
		/// </summary>
		public static IPolyLine2D GetDiscretizedPolyline(IPolyLine2D polyline, double angle, double lengthOfTile)
		{
			IPolygon2D points = null;
			new PolyLine2DDiscretizator { Angle = angle, LengthOfTile = lengthOfTile }.Discretize(polyline, ref points, null);
			var result = new PolyLine2D(points);
			if (polyline.IsClosed)
			{
				result.Close();
			}

			return result;
		}

		/// <summary>
		/// The other names under which the callers read a region's outlines.
		/// </summary>
		extension(IRegion2D region)
		{
			public IPolyLine2D OuterBoundary { get => region.Outline; set => region.Outline = value; }

			public IPolyLine2D OuterProfile => region.Outline;

			public IList<IPolyLine2D> InnerBoundaries => region.Openings;

			public IList<IPolyLine2D> InnerOutlines => region.Openings;

			public IList<IPolyLine2D> HoleContours => region.Openings;

			public IPolyLine2D GetOuterPolyLine2D() => region.Outline;
		}

		extension(IPolyLine2D polyline)
		{
			public Rect GetBounds() => polyline.Bounds;
		}

		extension(Vector vector)
		{
			public double Norm() => vector.Length;
		}

		extension(ISegment2D segment)
		{
			public Point End { get => segment.EndPoint; set => segment.EndPoint = value; }
		}

		/// <summary>
		/// Tells whether two regions have the same geometry: their outlines and openings, in order,
		/// have segments of the same kinds whose start, middle and end points lie within the
		/// tolerance.
		/// </summary>
		public static bool CompareRegion2DGeometry(IRegion2D first, IRegion2D second, double tolerance)
		{
			if (first == null || second == null)
			{
				return first == second;
			}

			var firstLines = new List<IPolyLine2D> { first.Outline };
			var secondLines = new List<IPolyLine2D> { second.Outline };
			firstLines.AddRange(first.Openings ?? new List<IPolyLine2D>());
			secondLines.AddRange(second.Openings ?? new List<IPolyLine2D>());
			if (firstLines.Count != secondLines.Count)
			{
				return false;
			}

			for (int i = 0; i < firstLines.Count; i++)
			{
				IPolyLine2D a = firstLines[i], b = secondLines[i];
				if (a == null || b == null)
				{
					if (a != b)
					{
						return false;
					}

					continue;
				}

				if (a.Segments.Count != b.Segments.Count || (a.StartPoint - b.StartPoint).Length > tolerance)
				{
					return false;
				}

				Point startA = a.StartPoint, startB = b.StartPoint;
				for (int j = 0; j < a.Segments.Count; j++)
				{
					ISegment2D segA = a.Segments[j], segB = b.Segments[j];
					if (segA.GetType() != segB.GetType()
						|| (segA.EndPoint - segB.EndPoint).Length > tolerance
						|| (segA.GetPointOnSegment(ref startA, 0.5) - segB.GetPointOnSegment(ref startB, 0.5)).Length > tolerance)
					{
						return false;
					}

					startA = segA.EndPoint;
					startB = segB.EndPoint;
				}
			}

			return true;
		}
	}
}
