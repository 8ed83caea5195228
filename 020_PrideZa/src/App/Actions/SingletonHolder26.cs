using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// Stores the drawing setup in the view state.
	/// </summary>
	internal static class SingletonHolder26
	{
		internal static void Invoke(AppStateNotPersistent state, DrawingSetup setup) => state.DrawingSetup = setup;
	}
}
