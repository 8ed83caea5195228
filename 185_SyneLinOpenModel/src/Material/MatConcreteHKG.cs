namespace SyneLin.OpenModel.Material
{
	public class MatConcreteHKG : MatConcrete
	{
		public double Fcu { get; set; }
		public double Epscu2 { get; set; }
	}
}
