using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// Stores the selected result view in the view state.
	/// </summary>
	internal static class SingletonHolder383
	{
		internal static void Invoke(AppStateNotPersistent state, SelectedViewEnum selectedView) => state.SelectedView = selectedView;
	}
}
