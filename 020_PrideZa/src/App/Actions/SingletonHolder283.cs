using GALVENO.Results;

namespace App.Actions
{
	/// <summary>
	/// Deletes the solver's results in the folder given.
	/// </summary>
	internal static class SingletonHolder283
	{
		internal static void Invoke(ISolverResultManager solverManager, string resultsLocation) => solverManager.DeleteResults(resultsLocation);
	}
}
