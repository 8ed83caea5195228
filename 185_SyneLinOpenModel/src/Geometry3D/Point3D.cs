namespace SyneLin.OpenModel.Geometry3D
{
	[OpenModelClass("CI.Geometry3D.Point3D", "CI.Geometry3D.IPoint3D")]
	public class Point3D : OpenElementId
	{
		public string Name { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}
}
