namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>
	/// How a stressing bed's relaxation losses are found: from the durations of the short-term
	/// relaxation and of keeping the stress (by the standard), or from a percentage the user gives.
	/// The other names are the versions' names of the same two ways.
	/// </summary>
	public enum TypeOfRelaxationCalculation
	{
		ByTime,
		Percentage,

		DefiningByDuration = ByTime,
		ByStandardAutomaticly = ByTime,
		DefiningScriptPercentageOfRelaxation = Percentage,
		ByInputUser = Percentage,
		UserDefinition = ByTime,
		USA = ByTime,
		EC = Percentage,
		Custom = Percentage,
	}
}
