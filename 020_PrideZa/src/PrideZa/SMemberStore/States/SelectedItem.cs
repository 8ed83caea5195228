using System;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Immutable selection record; all fields are readonly, so Clone's member-wise copy equals the
	/// original.
	/// </summary>
	public sealed class SelectedItem : ICloneable
	{
		private readonly int _id;

		private readonly SelectedItemType _type;

		private readonly int _designMemberId;

		public int Id => _id;

		public SelectedItemType Type => _type;

		public int DesignMemberId => _designMemberId;

		/// <summary>
		/// The names an action's log text reads the selection by: the selected member, and the
		/// selected load case or result section (a check); -1 where the selection is of another kind.
		/// </summary>
		public int SelectedCbdbMemberId => _designMemberId;

		public int SelectedLoadingId => _type == SelectedItemType.LoadCase ? _id : -1;

		public int SelectedCheckId => _type == SelectedItemType.ResultSection ? _id : -1;

		/// <summary>
		/// DesignMemberId defaults to -1 when the selection is not tied to a design member.
		/// </summary>
		public SelectedItem(int id, SelectedItemType type, int designMemberId = -1)
		{
			_id = id;
			_type = type;
			_designMemberId = designMemberId;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		public override string ToString()
		{
			return $"Id={Id},Type={Type},DesignMemberId={DesignMemberId}";
		}
	}
}
