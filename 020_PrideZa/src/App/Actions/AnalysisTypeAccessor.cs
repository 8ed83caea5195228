using AnalysisModel;
using PrideZa.Structure;

namespace App.Actions
{
	/// <summary>
	/// The kind of analysis of the analysis setup.
	/// </summary>
	internal static class AnalysisTypeAccessor
	{
		internal static SolverAnalysisType Call(ref SetupAnalysisType analysisType) => analysisType.AnalysisType;
	}
}
