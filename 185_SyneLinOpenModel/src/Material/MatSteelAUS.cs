namespace SyneLin.OpenModel.Material
{
	public class MatSteelAUS : MatSteel
	{
		public double PhiOMFy { get; set; }
		public double PhiOMFu { get; set; }
	}
}
