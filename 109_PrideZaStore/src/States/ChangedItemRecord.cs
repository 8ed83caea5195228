/*
 * Immutable-from-outside record of one item, identified by type and id, and how it changed.
 */
namespace PrideZa.Store.States
{
	public sealed class ChangedItemRecord
	{
		public ChangedItemRecord(SelectedItemType itemType, int itemId, ChangeType changeType)
		{
			ItemType = itemType;
			Id = itemId;
			Change = changeType;
		}

		public SelectedItemType ItemType { get; internal set; }

		public int Id { get; internal set; }

		public ChangeType Change { get; internal set; }

	}
}
