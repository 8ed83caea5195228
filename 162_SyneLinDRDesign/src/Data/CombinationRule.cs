using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
	/// <summary>
	/// The calculation cases of a combination, each with its coefficient (<see cref="CombinationItem"/>).
	/// </summary>
	[DataContract]
	public class CombinationRule
	{
		public CombinationRule()
		{
			Items = new List<CombinationItem>();
		}

		public CombinationRule(int capacity)
		{
			Items = new List<CombinationItem>(capacity);
		}

		[DataMember]
		public List<CombinationItem> Items { get; set; }

		public void Add(CombinationItem item)
		{
			Items.Add(item);
		}

		/// <summary>Adds an item, as <see cref="Add"/> does.</summary>
		public void AddItem(CombinationItem item)
		{
			Add(item);
		}

		public IEnumerable<CombinationItem> GetItems()
		{
			return Items;
		}

		public void RemoveItem(CombinationItem item)
		{
			Items.Remove(item);
		}
	}
}
