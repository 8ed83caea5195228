namespace CI.Geometry3D
{
	/// <summary>
	/// A local coordinate system given by the vectors of its axes.
	/// </summary>
	public interface ICoordSystemByVector
	{
		Vector3D VecX { get; set; }

		Vector3D VecY { get; set; }

		Vector3D VecZ { get; set; }
	}
}
