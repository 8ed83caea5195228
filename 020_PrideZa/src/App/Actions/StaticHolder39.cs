using PrideZa.SMemberStore.Actions;

namespace App.Actions
{
	/// <summary>
	/// Whether the action puts the application to busy.
	/// </summary>
	internal static class StaticHolder39
	{
		internal static bool Invoke(SetBusyStateAction action) => action.IsBusy;
	}
}
