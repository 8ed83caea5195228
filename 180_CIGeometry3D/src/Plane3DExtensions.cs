using Media3D = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	public static class Plane3DExtensions
	{
		/// <summary>
		/// The point where the line through the point in the direction meets the plane.
		/// </summary>
		public static Media3D.Point3D GetIntersection(this Plane3D plane, Media3D.Point3D point, Media3D.Vector3D direction)
		{
			Point3D intersection = plane.GetIntersection(GeomOperation.ToIndoPoint3D(point), GeomOperation.ToIndoVector3D(direction));
			return intersection.ToMediaPoint();
		}
	}
}
