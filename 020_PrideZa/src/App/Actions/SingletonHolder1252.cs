using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// The load case that the results drawing setup shows.
	/// </summary>
	internal static class SingletonHolder1252
	{
		internal static int Invoke(ResultsDrawingSetup setup) => setup.LoadCaseId;
	}
}
