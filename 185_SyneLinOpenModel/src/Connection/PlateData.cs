using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
	public class PlateData : OpenElementId
	{
		public string Name { get; set; }
		public string OriginalModelId { get; set; }
		public string Material { get; set; }
		public double Thickness { get; set; }
		public string Region { get; set; }
		public bool IsNegativeObject { get; set; }
		public Point3D Origin { get; set; }
		public Vector3D AxisX { get; set; }
		public Vector3D AxisY { get; set; }
		public Vector3D AxisZ { get; set; }
	}
}
