namespace SyneLin.OpenModel.CrossSection
{
	public enum InputValueType
	{
		Undefined,
		Custom
	}
}
