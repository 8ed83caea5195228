using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The item that the action selects.
	/// </summary>
	internal static class SingletonHolder060
	{
		internal static SelectedItem Invoke(SelectDesignItemAction action) => action.SelectedItem;
	}
}
