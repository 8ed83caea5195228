namespace SyneLin.OpenModel.Geometry3D
{
	public class CoordSystemByPoint : CoordSystem
	{
		public Point3D Point { get; set; }
	}
}
