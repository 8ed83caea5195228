using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// A copy of the selection (SelectedItem.Clone).
	/// </summary>
	internal static class StaticHolder53
	{
		internal static object Invoke(SelectedItem selectedItem) => selectedItem.Clone();
	}
}
