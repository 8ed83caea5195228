using AnalysisModel;
using PrideZa.Structure;

namespace App.Actions
{
	/// <summary>
	/// Sets the kind of analysis of the analysis setup.
	/// </summary>
	internal static class SingletonHolder033
	{
		internal static void Call(ref SetupAnalysisType analysisType, SolverAnalysisType solverAnalysisType) => analysisType.AnalysisType = solverAnalysisType;
	}
}
