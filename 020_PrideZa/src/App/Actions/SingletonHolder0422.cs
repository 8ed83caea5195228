using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The id of the selected item.
	/// </summary>
	internal static class SingletonHolder0422
	{
		internal static int Invoke(SelectedItem selectedItem) => selectedItem.Id;
	}
}
