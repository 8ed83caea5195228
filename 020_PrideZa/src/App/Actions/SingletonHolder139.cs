using PrideZa.Structure;
using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Sets the analysis (and its model) whose results the results drawing setup shows.
	/// </summary>
	internal static class SingletonHolder139
	{
		internal static void Invoke(ResultsDrawingSetup setup, SetupAnalysisType analysisType) => setup.AnalysisType = analysisType;
	}
}
