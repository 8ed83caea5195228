using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
	public class CrossSectionGeneralColdFormed : CrossSectionParameter
	{
		public Region2D Shape { get; set; }
		public double Thickness { get; set; }
		public double RoundedThickness { get; set; }
		public ReferenceElement MaterialLink { get; set; }
	}
}
