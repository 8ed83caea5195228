namespace SyneLin.OpenModel
{
	public class SteelSetupECEN : SteelSetup
	{
		public double GammaM0 { get; set; }
		public double GammaM1 { get; set; }
		public double GammaM2 { get; set; }
	}
}
