namespace CI.Geometry3D
{
	/// <summary>
	/// One triangle of a surface mesh, by its three corner points.
	/// </summary>
	public interface IVertexesTriangleMesh
	{
		IPoint3D Point1 { get; }

		IPoint3D Point2 { get; }

		IPoint3D Point3 { get; }
	}
}
