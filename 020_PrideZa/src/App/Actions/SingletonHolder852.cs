using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// The kind of results that the results drawing setup shows.
	/// </summary>
	internal static class SingletonHolder852
	{
		internal static ResultsType Invoke(ResultsDrawingSetup setup) => setup.ResultsType;
	}
}
