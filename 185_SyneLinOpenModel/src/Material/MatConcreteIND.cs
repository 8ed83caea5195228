namespace SyneLin.OpenModel.Material
{
	public class MatConcreteIND : MatConcrete
	{
		public double Fck { get; set; }
	}
}
