using AnalysisModel;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the frame's full analysis model.
	/// </summary>
	internal static class SingletonHolder483
	{
		internal static void Invoke(FemResults femResults, IAnalysisModel analysisModel) => femResults.AnalysisModelFrame = analysisModel;
	}
}
