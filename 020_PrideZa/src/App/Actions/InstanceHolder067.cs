using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// Stores the selected design item in the view state.
	/// </summary>
	internal static class InstanceHolder067
	{
		internal static void Invoke(AppStateNotPersistent state, SelectedItem selectedItem) => state.SelectedDesignItem = selectedItem;
	}
}
