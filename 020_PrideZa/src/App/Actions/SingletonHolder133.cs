using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Stores the concrete drawing settings in the results drawing setup.
	/// </summary>
	internal static class SingletonHolder133
	{
		internal static void Invoke(ResultsDrawingSetup setup, ConcreteDrawingSettings settings) => setup.ConcreteDrawingSettings = settings;
	}
}
