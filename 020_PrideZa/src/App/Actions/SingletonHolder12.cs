using AnalysisModel;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the frame's analysis model with the effects of 2nd order analysis.
	/// </summary>
	internal static class SingletonHolder12
	{
		internal static void Invoke(FemResults femResults, IAnalysisModel analysisModel) => femResults.AnalysisModelFrameNLA = analysisModel;
	}
}
