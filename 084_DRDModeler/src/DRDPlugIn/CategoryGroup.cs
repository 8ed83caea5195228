using System;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A group of the editor's grids (load cases, reinforcement, geometry): its header text and its
	/// place among the groups; the grids group their rows by one of their fixed instances.
	/// </summary>
	public class CategoryGroup : IComparable<CategoryGroup>, IComparable
	{
		public CategoryGroup(string name, int order)
		{
			Name = name;
			Order = order;
		}

		public string Name { get; private set; }

		public int Order { get; private set; }

		public int CompareTo(CategoryGroup other)
		{
			return other == null ? 1 : Order.CompareTo(other.Order);
		}

		int IComparable.CompareTo(object obj)
		{
			return CompareTo(obj as CategoryGroup);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
