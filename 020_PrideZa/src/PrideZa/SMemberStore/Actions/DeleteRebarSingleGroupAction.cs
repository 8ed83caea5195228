using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A group of single bars of a reinforced design member, taken out of the member.
	/// </summary>
	public class DeleteRebarSingleGroupAction : ReinforcedDesignMemberAction
	{
		public DeleteRebarSingleGroupAction(IRebarSingleGroup group, int designMemberId)
			: base(designMemberId)
		{
			this.DeletedEntity = group;
		}

		/// <summary>Gets the group.</summary>
		public IRebarSingleGroup DeletedEntity { get; }
	}
}
