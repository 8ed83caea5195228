using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
	public class ConcreteBlockData : OpenElementId
	{
		public string Name { get; set; }
		public string Material { get; set; }
		public double Depth { get; set; }
		public Point3D Origin { get; set; }
		public Point3D Center { get; set; }
		public Vector3D AxisX { get; set; }
		public Vector3D AxisY { get; set; }
		public Vector3D AxisZ { get; set; }
		public string Region { get; set; }
		public double Height { get; set; }
		public double Width { get; set; }
		public double Lenght { get; set; }
	}
}
