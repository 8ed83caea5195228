namespace CI.Geometry3D
{
	/// <summary>
	/// A triangle of a surface mesh, by its three corner points.
	/// </summary>
	public class VertexesTriangleMesh : IVertexesTriangleMesh
	{
		public VertexesTriangleMesh(IPoint3D point1, IPoint3D point2, IPoint3D point3)
		{
			Point1 = point1;
			Point2 = point2;
			Point3 = point3;
		}

		public IPoint3D Point1 { get; }

		public IPoint3D Point2 { get; }

		public IPoint3D Point3 { get; }
	}
}
