using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class BondedTendon : Tendon
	{
		public ReferenceElement CsId { get; set; }
		public int SerialIndex { get; set; }
		public Polygon3D Points3D { get; set; }
	}
}
