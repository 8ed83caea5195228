using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A part of the member where a group of single bars lies, put in place of the group's part with its id.
	/// </summary>
	public class UpdateRebarPatternBaseAction : ReinforcedDesignMemberAction
	{
		public UpdateRebarPatternBaseAction(IRebarPatternBase pattern, int groupId, int designMemberId)
			: base(designMemberId)
		{
			this.GroupId = groupId;
			this.Pattern = pattern;
		}

		/// <summary>Gets the id of the member's group of single bars.</summary>
		public int GroupId { get; }

		/// <summary>Gets the part of the member where the group's bars lie.</summary>
		public IRebarPatternBase Pattern { get; }
	}
}
