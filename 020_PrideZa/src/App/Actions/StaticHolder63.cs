using PrideZa.AppAutomation;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// Stores the application's mode in the view state.
	/// </summary>
	internal static class StaticHolder63
	{
		internal static void Invoke(AppStateNotPersistent state, ApplicationMode mode) => state.Mode = mode;
	}
}
