namespace CI.Geometry3D
{
	/// <summary>
	/// A local coordinate system given by the vectors of its axes.
	/// </summary>
	public class CoordSystemByVector : ICoordSystemByVector
	{
		public CoordSystemByVector()
		{
		}

		public CoordSystemByVector(Vector3D vecX, Vector3D vecY, Vector3D vecZ)
		{
			VecX = vecX;
			VecY = vecY;
			VecZ = vecZ;
		}

		public Vector3D VecX { get; set; }

		public Vector3D VecY { get; set; }

		public Vector3D VecZ { get; set; }
	}
}
