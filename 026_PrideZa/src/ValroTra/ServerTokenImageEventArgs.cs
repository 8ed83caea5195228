using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: The kind of a changed item.</summary>
	internal static class ServerTokenImageEventArgs
	{
		public static SelectedItemType ToggleVector(ChangedItemRecord record)
		{
			return record.ItemType;
		}
	}
}
