using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Stores the results drawing setup in the view state.
	/// </summary>
	internal static class SingletonHolder09
	{
		internal static void Invoke(AppStateNotPersistent state, ResultsDrawingSetup setup) => state.ResultsDrawingSetup = setup;
	}
}
