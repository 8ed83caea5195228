namespace PrideZa.BIM.Common
{
	/// <summary>
	/// SD Interface: ISelectionDataWeld
	/// </summary>
	public class Weld : Item
	{
		private readonly Item weldedFirstItem;
		private readonly Item weldedSecondItem;

		/// <summary>
		/// Both welded items are stored as given, with no null check, so either may be null.
		/// </summary>
		public Weld(object parent, Item firstWeldedItem, Item secondWeldedItem) : base(parent)
		{
			this.weldedFirstItem = firstWeldedItem;
			this.weldedSecondItem = secondWeldedItem;
		}

		public Item FirstItem
		{
			get { return weldedFirstItem; }
		}

		public Item SecondItem
		{
			get { return weldedSecondItem; }
		}

		/// <summary>
		/// The sorter's names for FirstItem and SecondItem.
		/// </summary>
		public Item ConnectedItem1 => FirstItem;

		public Item ConnectedItem2 => SecondItem;
	}
}
