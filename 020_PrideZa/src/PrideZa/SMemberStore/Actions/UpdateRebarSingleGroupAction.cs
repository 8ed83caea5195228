using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A group of single bars of a reinforced design member, put in place of the member's group with its id.
	/// </summary>
	public class UpdateRebarSingleGroupAction : ReinforcedDesignMemberAction
	{
		public UpdateRebarSingleGroupAction(IRebarSingleGroup group, int designMemberId)
			: base(designMemberId)
		{
			this.UpdatedEntity = group;
		}

		/// <summary>Gets the group.</summary>
		public IRebarSingleGroup UpdatedEntity { get; }
	}
}
