namespace AnalysisModelCreatorConnection
{
	/// <summary>
	/// How the solver takes the bending of the bolts: per end bolt or for the bolt group. A code bridge hands it
	/// to the solver as a number.
	/// </summary>
	public enum BetaMtype
	{
		Krajni,
		Grupni,
	}
}
