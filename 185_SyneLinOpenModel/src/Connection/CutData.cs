using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Connection
{
	public class CutData
	{
		public Point3D PlanePoint { get; set; }
		public Vector3D NormalVector { get; set; }
	}
}
