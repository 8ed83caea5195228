namespace SyneLin.OpenModel.CrossSection
{
	public class ParameterString : Parameter
	{
		public string Value { get; set; }
	}
}
