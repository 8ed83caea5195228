using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Puts an edited reinforced design member in place of the stored one with its id.
	/// </summary>
	public class UpdateReinforcedDesignMemberAction : ReinforcedDesignMemberAction
	{
		private readonly IReinforcedDesignMember member;

		public UpdateReinforcedDesignMemberAction(IReinforcedDesignMember member)
			: base(member.Id)
		{
			this.member = member;
		}

		/// <summary>Returns the edited member; the reducer stores a copy of it.</summary>
		public IReinforcedDesignMember Create() => this.member;
	}
}
