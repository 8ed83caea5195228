using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// The results drawing setup of the view state.
	/// </summary>
	internal static class StaticHolder73
	{
		internal static ResultsDrawingSetup Invoke(AppStateNotPersistent state) => state.ResultsDrawingSetup;
	}
}
