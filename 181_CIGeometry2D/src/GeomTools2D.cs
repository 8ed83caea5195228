using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// Tools of the 2D geometry: crossings of lines and positions along polylines.
	/// </summary>
	public static class GeomTools2D
	{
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
	}
}
