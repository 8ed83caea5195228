using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the LBA check results.
	/// </summary>
	internal static class SolverType2Writer
	{
		internal static void Invoke(SMemberCheckResults checkResults, StabilityAnalysisResults results) => checkResults.LBA = results;
	}
}
