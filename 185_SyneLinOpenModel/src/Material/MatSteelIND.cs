namespace SyneLin.OpenModel.Material
{
	public class MatSteelIND : MatSteel
	{
		public double GammaOVfy { get; set; }
		public double GammaOVfu { get; set; }
	}
}
