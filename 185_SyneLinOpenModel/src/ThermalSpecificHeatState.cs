namespace SyneLin.OpenModel
{
	/// <summary>
	/// Where a material's specific heat comes from: the design code's curve, or the user's curve that
	/// the material carries.
	/// </summary>
	public enum ThermalSpecificHeatState
	{
		Default,
		UserDefined
	}
}
