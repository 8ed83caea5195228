using AnalysisModel;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the analysis model of the member's FEM results.
	/// </summary>
	internal static class InstanceHolder0882
	{
		internal static void Invoke(FemResults femResults, IAnalysisModel analysisModel) => femResults.AnalysisModel = analysisModel;
	}
}
