using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
	public class Stirrup
	{
		public ReferenceElement CrossSectionComponent { get; set; }
		public PolyLine2D Path2D { get; set; }
		public double Diameter { get; set; }
		public double DiameterOfMandrel { get; set; }
		public double Distance { get; set; }
		public double Area { get; set; }
		public int Count { get; set; }
		public double Step { get; set; }
		public bool ManualSpacento3m { get; set; }
	}
}
