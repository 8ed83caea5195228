using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A part of the member where a group of single bars lies, added to that group.
	/// </summary>
	public class AddRebarPatternBaseAction : ReinforcedDesignMemberAction
	{
		public AddRebarPatternBaseAction(IRebarPatternBase pattern, int groupId, int designMemberId)
			: base(designMemberId)
		{
			this.GroupId = groupId;
			this.AddedGroup = pattern;
		}

		/// <summary>Gets the id of the member's group of single bars.</summary>
		public int GroupId { get; }

		/// <summary>Gets the part of the member where the group's bars lie.</summary>
		public IRebarPatternBase AddedGroup { get; }
	}
}
