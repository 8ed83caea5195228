using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Sets the kind of results that the results drawing setup shows.
	/// </summary>
	internal static class InstanceHolder037
	{
		internal static void Invoke(ResultsDrawingSetup setup, ResultsType resultsType) => setup.ResultsType = resultsType;
	}
}
