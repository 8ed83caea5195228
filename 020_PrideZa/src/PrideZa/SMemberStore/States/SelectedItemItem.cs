/*
 * Identifies one selected item by id, type, group and unique name, all fixed at construction. The
 * constructor without a group makes the group equal the type, and the copy constructor passes all
 * four values through the full constructor.
 */
using System;

namespace PrideZa.SMemberStore.States
{
	public sealed class SelectedItemItem
	{
		private readonly int _id;

		private readonly SelectedItemTypeType _type;

		private readonly SelectedItemTypeType _group;

		private readonly string _uniqueName;

		/// <summary>
		/// Holds a SelectedItem, not a SelectedItemItem, with id -1 and type None.
		/// </summary>
		public static SelectedItem None = new SelectedItem(-1, SelectedItemType.None);

		public int Id => _id;

		public SelectedItemTypeType Type => _type;

		public SelectedItemTypeType Group => _group;

		public string UniqueName => _uniqueName;

		public SelectedItemItem(int id, SelectedItemTypeType type, string uniqueName = "")
		{
			_id = id;
			_type = type;
			// With no separate group, e.g. (7, t), both Type and Group read t.
			_group = type;
			_uniqueName = uniqueName;
		}

		public SelectedItemItem(int id, SelectedItemTypeType type, SelectedItemTypeType group, string uniqueName = "")
		{
			_id = id;
			_type = type;
			_group = group;
			_uniqueName = uniqueName;
		}

		public SelectedItemItem(SelectedItemItem source)
			: this(source.Id, source.Type, source.Group, source.UniqueName)
		{
		}

		public override string ToString()
		{
			// Group is left out, so two items that differ only in group print the same.
			return $"Id={Id}, Type={Type}, UniqueName:{UniqueName}";
		}
	}
}
