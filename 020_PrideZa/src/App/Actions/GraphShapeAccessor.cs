using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Sets the buckling shape that the results drawing setup shows.
	/// </summary>
	internal static class GraphShapeAccessor
	{
		internal static void Invoke(ResultsDrawingSetup setup, int bucklingShapeId) => setup.BucklingShapeId = bucklingShapeId;
	}
}
