using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// A group of stirrups of a reinforced design member with the patterns its stirrups are laid
	/// in; both take the place of the member's group with the id.
	/// </summary>
	public class UpdateRebarStirrupPatternsAction : ReinforcedDesignMemberAction
	{
		public UpdateRebarStirrupPatternsAction(IRebarStirrupGroup group, IEnumerable<IRebarStirrupPattern> patterns, int groupId, int designMemberId)
			: base(designMemberId)
		{
			this.UpdatedEntity = group;
			this.Patterns = new List<IRebarStirrupPattern>(patterns);
			this.GroupId = groupId;
		}

		/// <summary>Gets the id of the member's group of stirrups.</summary>
		public int GroupId { get; }

		/// <summary>Gets the group whose values are taken.</summary>
		public IRebarStirrupGroup UpdatedEntity { get; }

		/// <summary>Gets the patterns the group's stirrups are laid in.</summary>
		public IList<IRebarStirrupPattern> Patterns { get; }
	}
}
