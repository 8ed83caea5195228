using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Sets the load case that the results drawing setup shows.
	/// </summary>
	internal static class StaticHolder37
	{
		internal static void Invoke(ResultsDrawingSetup setup, int loadCaseId) => setup.LoadCaseId = loadCaseId;
	}
}
