using AnalysisModel;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The frame's full analysis model (its linear load cases).
	/// </summary>
	internal static class InstanceHolder096
	{
		internal static IAnalysisModel Invoke(FemResults femResults) => femResults.AnalysisModelFrame;
	}
}
