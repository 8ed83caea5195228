namespace SyneLin.OpenModel.Material
{
	public class MatSteelRUS : MatSteel
	{
		public double GammaM { get; set; }
	}
}
