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

		public Plane3D(IPoint3D pointOnPlane, Vector3D normalVector)
		{
			PointOnPlane = pointOnPlane;
			NormalVector = normalVector;
		}

		public IPoint3D PointOnPlane { get; set; }

		public Vector3D NormalVector { get; set; }

		/// <summary>
		/// The point where the line through the point in the direction meets the plane; null where
		/// the line runs parallel to the plane.
		/// </summary>
		public Plane3D(System.Windows.Media.Media3D.Point3D pointOnPlane, System.Windows.Media.Media3D.Vector3D normalVector)
			: this(GeomOperation.ToIndoPoint3D(pointOnPlane), GeomOperation.ToIndoVector3D(normalVector))
		{
		}

		public Point3D GetIntersection(IPoint3D point, Vector3D direction)
		{
			double denominator = Vector3D.DotProduct(NormalVector, direction);
			if (System.Math.Abs(denominator) < 1e-12 * NormalVector.Magnitude * direction.Magnitude)
			{
				return null;
			}

			double t = Vector3D.DotProduct(NormalVector, GeomOperation.Subtract(PointOnPlane, point)) / denominator;
			return new Point3D(point.X + (direction.DirectionX * t), point.Y + (direction.DirectionY * t), point.Z + (direction.DirectionZ * t));
		}

		/// <summary>
		/// The point where the line that the segment lies on meets the plane.
		/// </summary>
		public Point3D GetIntersection(ISegment3D segment)
		{
			return GetIntersection(segment.StartPoint, GeomOperation.Subtract(segment.EndPoint, segment.StartPoint));
		}

		public Vector3D Normal { get => NormalVector; set => NormalVector = value; }
	}
}
