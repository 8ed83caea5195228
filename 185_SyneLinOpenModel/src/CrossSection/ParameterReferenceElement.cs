namespace SyneLin.OpenModel.CrossSection
{
	public class ParameterReferenceElement : Parameter
	{
		public ReferenceElement Value { get; set; }
	}
}
