using PrideZa.Structure;
using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// The analysis (and the model it was run on) whose results the results drawing setup shows.
	/// </summary>
	internal static class InstanceHolder059
	{
		internal static SetupAnalysisType Invoke(ResultsDrawingSetup setup) => setup.AnalysisType;
	}
}
