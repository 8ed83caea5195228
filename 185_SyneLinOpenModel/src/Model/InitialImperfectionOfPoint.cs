using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class InitialImperfectionOfPoint : OpenElementId
	{
		public ReferenceElement Point { get; set; }
		public Vector3D Displacement { get; set; }
	}
}
