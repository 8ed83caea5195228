using AnalysisModel;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The analysis model that the FEM results still hold: the member's, else the frame's NLA or full one.
	/// </summary>
	internal static class FemModelAccessor
	{
		internal static IAnalysisModel Call(FemResults femResults) => femResults.AnalysisModel ?? femResults.AnalysisModelFrameNLA ?? femResults.AnalysisModelFrame;
	}
}
