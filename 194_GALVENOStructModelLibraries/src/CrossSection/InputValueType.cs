namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>How a cross-section's input value was given.</summary>
	public enum InputValueType
	{
		Undefined,
		Custom
	}
}
