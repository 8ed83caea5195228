using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
	public class ReinforcedBar
	{
		public ReferenceElement CrossSectionComponent { get; set; }
		public Point2D Location { get; set; }
		public double Diameter { get; set; }
	}
}
