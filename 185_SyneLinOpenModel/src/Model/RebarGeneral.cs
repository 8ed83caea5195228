using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class RebarGeneral : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Material { get; set; }
		public ReferenceElement RebarShape { get; set; }
		public ReferenceElement RebarParentElement { get; set; }
		public ReferenceElement RebarAllocationElement { get; set; }
		public RebarGeneralType RebarType { get; set; }
		public int GroupId { get; set; }
		public double Diameter { get; set; }
		public Vector3D PlaneNormal { get; set; }
	}
}
