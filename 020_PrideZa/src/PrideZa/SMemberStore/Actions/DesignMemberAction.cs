using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Actions;

namespace Store.Actions
{
	/// <summary>
	/// Makes the actions that change a reinforced design member's parts where its groups of single
	/// bars lie.
	/// </summary>
	public static class DesignMemberAction
	{
		/// <summary>Adds the part to the member's group of single bars.</summary>
		public static AddRebarPatternBaseAction AddRebarPattern(IRebarPatternBase pattern, int groupId, int designMemberId)
		{
			return new AddRebarPatternBaseAction(pattern, groupId, designMemberId);
		}

		/// <summary>Puts the part in place of the group's part with its id.</summary>
		public static UpdateRebarPatternBaseAction UpdateRebarPattern(IRebarPatternBase pattern, int groupId, int designMemberId)
		{
			return new UpdateRebarPatternBaseAction(pattern, groupId, designMemberId);
		}

		/// <summary>Takes the part out of the member's group of single bars.</summary>
		public static DeleteRebarPatternBaseAction DeleteRebarPattern(IRebarPatternBase pattern, int groupId, int designMemberId)
		{
			return new DeleteRebarPatternBaseAction(pattern, groupId, designMemberId);
		}
	}
}
