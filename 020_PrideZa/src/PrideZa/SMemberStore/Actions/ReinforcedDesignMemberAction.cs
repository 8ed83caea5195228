using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// An edit of one reinforced design member, found by its id; the member is also the one listed
	/// as having its reinforcement changed.
	/// </summary>
	public abstract class ReinforcedDesignMemberAction : ReinforcementActionBase
	{
		protected ReinforcedDesignMemberAction(int id)
		{
			this.Id = id;
			this.ReinforcedDesignMembers = new List<int> { id };
		}

		/// <summary>Gets the id of the reinforced design member that is edited.</summary>
		public int Id { get; }
	}
}
