namespace SyneLin.OpenModel.CrossSection
{
	public class ParameterBool : Parameter
	{
		public bool Value { get; set; }
	}
}
