namespace SyneLin.OpenModel.Material
{
	public class MatSteelHKG : MatSteel
	{
		public double GammaOVfy { get; set; }
		public double GammaOVfu { get; set; }
	}
}
