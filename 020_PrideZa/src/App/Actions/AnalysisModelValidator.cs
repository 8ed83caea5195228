using AnalysisModel;

namespace App.Actions
{
	/// <summary>
	/// Whether the solver's run on the analysis model has finished.
	/// </summary>
	internal static class AnalysisModelValidator
	{
		internal static bool Invoke(IAnalysisModel analysisModel) => analysisModel.SolverStatus(out _);
	}
}
