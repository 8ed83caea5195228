using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the MNA check results.
	/// </summary>
	internal static class SingletonHolder63
	{
		internal static void Invoke(SMemberCheckResults checkResults, PlasticityAnalysisResults results) => checkResults.MNA = results;
	}
}
