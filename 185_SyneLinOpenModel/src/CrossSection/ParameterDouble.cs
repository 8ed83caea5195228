namespace SyneLin.OpenModel.CrossSection
{
	public class ParameterDouble : Parameter
	{
		public double Value { get; set; }
	}
}
