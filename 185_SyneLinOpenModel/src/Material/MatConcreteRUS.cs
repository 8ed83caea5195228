namespace SyneLin.OpenModel.Material
{
	public class MatConcreteRUS : MatConcrete
	{
		public double Fck { get; set; }
	}
}
