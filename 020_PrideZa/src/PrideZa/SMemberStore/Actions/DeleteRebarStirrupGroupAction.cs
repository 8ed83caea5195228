using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A group of stirrups of a reinforced design member, taken out of the member.
	/// </summary>
	public class DeleteRebarStirrupGroupAction : ReinforcedDesignMemberAction
	{
		public DeleteRebarStirrupGroupAction(IRebarStirrupGroup group, int designMemberId)
			: base(designMemberId)
		{
			this.DeletedEntity = group;
		}

		/// <summary>Gets the group.</summary>
		public IRebarStirrupGroup DeletedEntity { get; }
	}
}
