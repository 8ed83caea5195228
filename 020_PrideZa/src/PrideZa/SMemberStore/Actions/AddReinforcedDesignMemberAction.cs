using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Puts a new reinforced design member into the model.
	/// </summary>
	public class AddReinforcedDesignMemberAction : ReinforcedDesignMemberAction
	{
		private readonly IReinforcedDesignMember member;

		public AddReinforcedDesignMemberAction(IReinforcedDesignMember member)
			: base(member.Id)
		{
			this.member = member;
		}

		/// <summary>Returns the member to be stored.</summary>
		public IReinforcedDesignMember Create() => this.member;
	}
}
