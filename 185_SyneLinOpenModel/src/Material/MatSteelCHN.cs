namespace SyneLin.OpenModel.Material
{
	public class MatSteelCHN : MatSteel
	{
		public double PhiOMFy { get; set; }
		public double PhiOMFu { get; set; }
	}
}
