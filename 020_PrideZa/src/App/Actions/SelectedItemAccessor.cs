using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The selected design item of the view state.
	/// </summary>
	internal static class SelectedItemAccessor
	{
		internal static SelectedItem Invoke(AppStateNotPersistent state) => state.SelectedDesignItem;
	}
}
