namespace GALVENO.Results
{
	/// <summary>
	/// Knows, for each kind of results, the solver's location that holds them.
	/// </summary>
	public interface ISolverResultManager
	{
		void RegistreResultsLocation(TypeResults typeResults, IResultsLocation resultsLocation);

		IResultsLocation GetResultsLocation(TypeResults typeResults);

		void DeleteResults(string projectLocation);
	}
}
