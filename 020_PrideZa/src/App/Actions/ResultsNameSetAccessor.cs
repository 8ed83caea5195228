using AnalysisModel;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The frame's analysis model with the effects of 2nd order analysis.
	/// </summary>
	internal static class ResultsNameSetAccessor
	{
		internal static IAnalysisModel Invoke(FemResults femResults) => femResults.AnalysisModelFrameNLA;
	}
}
