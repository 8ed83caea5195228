namespace SyneLin.OpenModel.Geometry3D
{
	public class Vector3D
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}
}
