using Media3D = System.Windows.Media.Media3D;

namespace CI.Geometry3D
{
	/// <summary>
	/// A plane through a point, perpendicular to its normal vector.
	/// </summary>
	public class Plane3D
	{
		public Plane3D()
		{
		}

		public Plane3D(Media3D.Point3D pointOnPlane, Media3D.Vector3D normalVector)
		{
			PointOnPlane = pointOnPlane;
			NormalVector = normalVector;
		}

		public Plane3D(IPoint3D pointOnPlane, Vector3D normalVector)
			: this(pointOnPlane.ToMediaPoint(), normalVector.ToMediaVector())
		{
		}

		public Media3D.Point3D PointOnPlane { get; set; }

		public Media3D.Vector3D NormalVector { get; set; }

		public Media3D.Vector3D Normal { get => NormalVector; set => NormalVector = value; }
	}
}
