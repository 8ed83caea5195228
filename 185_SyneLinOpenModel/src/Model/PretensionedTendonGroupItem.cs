using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class PretensionedTendonGroupItem
	{
		public int Id { get; set; }
		public int SerialIndex { get; set; }
		public ReferenceElement CsId { get; set; }
		public Polygon3D Points3D { get; set; }
	}
}
