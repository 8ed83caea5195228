using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
	public class CssComponent
	{
		public int Id { get; set; }
		public ReferenceElement Material { get; set; }
		public int Phase { get; set; }
		public Region2D Geometry { get; set; }
	}
}
