namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// Which states of a section a result is taken from: the long-term (total), the short-term (initial) or the staged section's.
	/// </summary>
	public enum CalculationTypeFilter
	{
		StatesTotal,
		StatesInitial,
		StatesStaged
	}
}
