namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// How the members of the member model are modelled (the calculation settings' DimensionalityType,
	/// which 020's ConnectionReducer2 hands to the model builder's context). No file names its values.
	/// </summary>
	public enum MemberDimensionalityType
	{
	}
}
