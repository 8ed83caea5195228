namespace PrideZa.Plugin
{
	using System.Collections.Generic;

	/// <summary>
	/// Items of the BIM model that are imported together as one requested kind.
	/// </summary>
	public class BIMItemsGroup
	{
		public RequestedItemsType Type { get; set; }

		public List<BIMItemId> Items { get; set; }
	}
}
