using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// Puts the view state to busy or idle.
	/// </summary>
	internal static class StaticHolder13
	{
		internal static void Invoke(AppStateNotPersistent state, bool isBusy) => state.IsBusy = isBusy;
	}
}
