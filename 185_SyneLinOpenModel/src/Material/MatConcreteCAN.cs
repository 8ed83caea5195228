namespace SyneLin.OpenModel.Material
{
	public class MatConcreteCAN : MatConcrete
	{
		public double Fcc { get; set; }
	}
}
