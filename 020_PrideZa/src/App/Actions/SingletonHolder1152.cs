using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// A copy of the results drawing setup to change, so the stored one keeps its values.
	/// </summary>
	internal static class SingletonHolder1152
	{
		internal static ResultsDrawingSetup Invoke(ResultsDrawingSetup setup) => setup.GetShallowCopy();
	}
}
