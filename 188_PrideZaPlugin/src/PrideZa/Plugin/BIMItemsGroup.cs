namespace PrideZa.Plugin
{
	using System.Collections.Generic;

	/// <summary>
	/// Items of the BIM model that are imported together as one requested kind.
	/// </summary>
	public class BIMItemsGroup
	{
		/// <summary>The id of the stored selection that the group stands for (-1: none yet).</summary>
		public int Id { get; set; }

		public RequestedItemsType Type { get; set; }

		public List<BIMItemId> Items { get; set; }
	}
}
