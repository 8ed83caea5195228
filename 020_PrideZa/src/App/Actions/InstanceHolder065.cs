using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the GMNIA check results.
	/// </summary>
	internal static class InstanceHolder065
	{
		internal static void Invoke(SMemberCheckResults checkResults, PlasticityAnalysisResults results) => checkResults.GMNIA = results;
	}
}
