using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.ConnectionCalculator
{
	/// <summary>
	/// Plain vector geometry the connection checks share: vectors from points and segments,
	/// distances, angles and outlines laid flat into their own plane.
	/// </summary>
	public static class AnalyticGeometryCalculator
	{
		/// <summary>
		/// A position in a grid's plane as a point with zero Z.
		/// </summary>
		public static IPoint3D ConvertPointToIPoint3D(this System.Windows.Point point)
		{
			return new Point3D(point.X, point.Y, 0.0);
		}

		/// <summary>
		/// A new point with the same coordinates, so the caller never shares the instance.
		/// </summary>
		public static IPoint3D ConvertPointToIPoint3D(IPoint3D point)
		{
			return new Point3D(point.X, point.Y, point.Z);
		}

		/// <summary>
		/// The segments with their Z dropped, each as a straight segment between its end points.
		/// </summary>
		public static IList<ISegment3D> FlattenSegments(IList<ISegment3D> segments)
		{
			return segments.Select(s => (ISegment3D)new LineSegment3D(new Point3D(s.StartPoint.X, s.StartPoint.Y, 0.0), new Point3D(s.EndPoint.X, s.EndPoint.Y, 0.0))).ToList();
		}

		public static Vector3D GetVectorFromPoints(IPoint3D start, IPoint3D end)
		{
			return new Vector3D(end.X - start.X, end.Y - start.Y, end.Z - start.Z);
		}

		public static Vector3D GetVectorFromSegment(ISegment3D segment)
		{
			return GetVectorFromPoints(segment.StartPoint, segment.EndPoint);
		}

		/// <summary>
		/// The angle between two vectors, 0 to pi in radians, or 0 to 180 in degrees.
		/// </summary>
		public static double GetAngleBetweenVectors(Vector3D first, Vector3D second, bool inRadians = true)
		{
			double lengths = first.Magnitude * second.Magnitude;
			if (lengths <= 0.0)
			{
				return 0.0;
			}

			double cos = Math.Max(-1.0, Math.Min(1.0, Vector3D.DotProduct(first, second) / lengths));
			double angle = Math.Acos(cos);
			return inRadians ? angle : angle * 180.0 / Math.PI;
		}

		/// <summary>
		/// The angle in radians, from -pi to pi, that turns the first vector onto the second about the
		/// Z axis of the given coordinate system (positive counter-clockwise seen from Z).
		/// </summary>
		public static double GetSignedAngleBetweenVectors(Vector3D from, Vector3D to, IMatrix44 lcs)
		{
			Vector3D normal = lcs.AxisZ;
			double sin = Vector3D.DotProduct(Vector3D.CrossProduct(from, to), normal) / Math.Max(normal.Magnitude, double.Epsilon);
			double cos = Vector3D.DotProduct(from, to);
			return Math.Atan2(sin, cos);
		}

		public static double Point2PointDistanceIn2D(this IPoint3D first, IPoint3D second)
		{
			double dx = second.X - first.X;
			double dy = second.Y - first.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		public static double Point2PointDistanceIn3D(IPoint3D first, IPoint3D second)
		{
			return GetVectorFromPoints(first, second).Magnitude;
		}

		/// <summary>
		/// The distance from the point to the line through a and b, when the point's perpendicular
		/// projection falls between them; false otherwise.
		/// </summary>
		public static bool Point2LineProjectionDistanceIn3D(this IPoint3D point, IPoint3D a, IPoint3D b, ref double distance)
		{
			Vector3D direction = GetVectorFromPoints(a, b);
			double lengthSq = Vector3D.DotProduct(direction, direction);
			if (lengthSq <= 0.0)
			{
				return false;
			}

			Vector3D toPoint = GetVectorFromPoints(a, point);
			double t = Vector3D.DotProduct(toPoint, direction) / lengthSq;
			if (t < 0.0 || t > 1.0)
			{
				return false;
			}

			distance = (toPoint - direction * t).Magnitude;
			return true;
		}

		/// <summary>
		/// The distance from the point to the nearest point of each segment.
		/// </summary>
		public static IDictionary<ISegment3D, double> Point2SegmentsDistances(IPoint3D point, IList<ISegment3D> segments)
		{
			var distances = new Dictionary<ISegment3D, double>();
			foreach (var segment in segments)
			{
				Vector3D direction = GetVectorFromSegment(segment);
				Vector3D toPoint = GetVectorFromPoints(segment.StartPoint, point);
				double lengthSq = Vector3D.DotProduct(direction, direction);
				double t = lengthSq > 0.0 ? Math.Max(0.0, Math.Min(1.0, Vector3D.DotProduct(toPoint, direction) / lengthSq)) : 0.0;
				distances[segment] = (toPoint - direction * t).Magnitude;
			}

			return distances;
		}
	}
}
