namespace GALVENO.Services.Setup.Steel.ECEN
{
	/// <summary>The model the fire resistance of a member is calculated with.</summary>
	public enum CalculationModel
	{
		Engineering,
		Analytical,
		BoundedSolution,
	}
}
