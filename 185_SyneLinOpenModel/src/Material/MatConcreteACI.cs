namespace SyneLin.OpenModel.Material
{
	public class MatConcreteACI : MatConcrete
	{
		public double Fcc { get; set; }
	}
}
