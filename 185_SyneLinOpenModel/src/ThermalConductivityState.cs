namespace SyneLin.OpenModel
{
	/// <summary>
	/// Where a material's thermal conductivity comes from: the design code's curve, or the user's curve that
	/// the material carries.
	/// </summary>
	public enum ThermalConductivityState
	{
		Default,
		UserDefined
	}
}
