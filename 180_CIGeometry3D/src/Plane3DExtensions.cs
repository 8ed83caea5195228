using Media3D = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	public static class Plane3DExtensions
	{
		/// <summary>
		/// The signed distance of the point from the plane, positive on the side the normal points to.
		/// </summary>
		public static double GetPointDistance(this Plane3D plane, IPoint3D point)
		{
			Media3D.Vector3D normal = plane.NormalVector;
			normal.Normalize();
			return Media3D.Vector3D.DotProduct(new Media3D.Point3D(point.X, point.Y, point.Z) - plane.PointOnPlane, normal);
		}

		/// <summary>
		/// The point where the line through the point in the direction meets the plane; a point of
		/// NaN coordinates where the line runs parallel to the plane.
		/// </summary>
		public static Media3D.Point3D GetIntersection(this Plane3D plane, Media3D.Point3D point, Media3D.Vector3D direction)
		{
			double denominator = Media3D.Vector3D.DotProduct(plane.NormalVector, direction);
			if (System.Math.Abs(denominator) < 1e-12 * plane.NormalVector.Length * direction.Length)
			{
				return new Media3D.Point3D(double.NaN, double.NaN, double.NaN);
			}

			double t = Media3D.Vector3D.DotProduct(plane.NormalVector, plane.PointOnPlane - point) / denominator;
			return point + (direction * t);
		}
	}
}
