using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// An item of a CAD model that the sorter groups into joints; it keeps the CAD program's own
	/// object as its parent. Two items are equal where the link's comparer finds them equal (it
	/// compares their parents' ids), else only where they are the same item.
	/// </summary>
	public class Item
	{
		public Item(object parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// The comparer that the link sets before it collects its items.
		/// </summary>
		public static IEqualityComparer<Item> CustomComparer { get; set; }

		public object Parent { get; }

		public override bool Equals(object obj)
		{
			return CustomComparer != null && obj is Item other ? CustomComparer.Equals(this, other) : ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return CustomComparer != null ? CustomComparer.GetHashCode(this) : base.GetHashCode();
		}
	}
}
