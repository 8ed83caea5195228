using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// The distances of a point to a line and to a segment of the plane, as the calculator's mesh
	/// sizing measures the clearance of a region's vertices.
	/// </summary>
	public static class GeometryHelper2D
	{
		/// <summary>
		/// The distance (not signed) of the point from the line through the start point in the
		/// given direction; the distance to the start point where the direction is zero.
		/// </summary>
		public static double GetDistanceOfLineFromPoint(Point start, Vector direction, Point point)
		{
			double length = direction.Length;
			if (length == 0.0)
			{
				return (point - start).Length;
			}

			return System.Math.Abs(Vector.CrossProduct(direction, point - start)) / length;
		}

		/// <summary>
		/// Whether the point lies on the segment from start to end, within the tolerance of it.
		/// </summary>
		public static bool IsPointOnLineSegment(Point start, Point end, Point point, double tolerance)
		{
			Vector segment = end - start;
			double lengthSquared = segment.LengthSquared;
			if (lengthSquared == 0.0)
			{
				return (point - start).Length <= tolerance;
			}

			double t = ((point - start) * segment) / lengthSquared;
			t = System.Math.Max(0.0, System.Math.Min(1.0, t));
			Point nearest = start + (segment * t);
			return (point - nearest).Length <= tolerance;
		}
	}
}
