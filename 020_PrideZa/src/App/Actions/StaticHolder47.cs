using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The drawing setup of the view state.
	/// </summary>
	internal static class StaticHolder47
	{
		internal static DrawingSetup Invoke(AppStateNotPersistent state) => state.DrawingSetup;
	}
}
