using AnalysisModel;
using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The analysis model of the member's FEM results.
	/// </summary>
	internal static class SingletonHolder1372
	{
		internal static IAnalysisModel Invoke(FemResults femResults) => femResults.AnalysisModel;
		internal static IAnalysisModel Call(FemResults femResults) => femResults.AnalysisModel;
	}
}
