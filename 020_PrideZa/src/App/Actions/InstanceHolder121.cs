using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The type of the selected item.
	/// </summary>
	internal static class InstanceHolder121
	{
		internal static SelectedItemType Invoke(SelectedItem selectedItem) => selectedItem.Type;
	}
}
