namespace SyneLin.OpenModel.Geometry3D
{
	public class CoordSystemByVector : CoordSystem
	{
		public Vector3D VecX { get; set; }
		public Vector3D VecY { get; set; }
		public Vector3D VecZ { get; set; }
	}
}
