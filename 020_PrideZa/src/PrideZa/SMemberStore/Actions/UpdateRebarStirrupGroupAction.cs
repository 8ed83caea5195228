using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A group of stirrups of a reinforced design member, put in place of the member's group with its id.
	/// </summary>
	public class UpdateRebarStirrupGroupAction : ReinforcedDesignMemberAction
	{
		public UpdateRebarStirrupGroupAction(IRebarStirrupGroup group, int designMemberId)
			: base(designMemberId)
		{
			this.UpdatedEntity = group;
		}

		/// <summary>Gets the group.</summary>
		public IRebarStirrupGroup UpdatedEntity { get; }
	}
}
