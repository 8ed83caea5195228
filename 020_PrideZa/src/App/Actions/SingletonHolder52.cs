using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// A selection of the item of the id and type given, tied to the design member given (-1 for none).
	/// </summary>
	internal static class SingletonHolder52
	{
		internal static SelectedItem Call(int id, SelectedItemType type, int designMemberId) => new SelectedItem(id, type, designMemberId);
	}
}
