namespace SyneLin.OpenModel.Material
{
	public class MatConcreteAUS : MatConcrete
	{
		public double Fcc { get; set; }
	}
}
