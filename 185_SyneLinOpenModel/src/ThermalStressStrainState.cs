namespace SyneLin.OpenModel
{
	/// <summary>
	/// Where a material's stress-strain diagram at temperature comes from: the design code's curve, or the user's curve that
	/// the material carries.
	/// </summary>
	public enum ThermalStressStrainState
	{
		Default,
		UserDefined
	}
}
