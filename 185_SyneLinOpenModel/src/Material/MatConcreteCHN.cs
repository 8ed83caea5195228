namespace SyneLin.OpenModel.Material
{
	public class MatConcreteCHN : MatConcrete
	{
		public double Fck { get; set; }
	}
}
