using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// The concrete drawing settings of the results drawing setup (a copy: they are a value).
	/// </summary>
	internal static class SingletonHolder024
	{
		internal static ConcreteDrawingSettings Invoke(ResultsDrawingSetup setup) => setup.ConcreteDrawingSettings;
	}
}
