namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Asks for the reinforced design member with the id to be deleted.
	/// </summary>
	public class DeleteReinforcedDesignMemberAction : ReinforcedDesignMemberAction
	{
		public DeleteReinforcedDesignMemberAction(int id)
			: base(id)
		{
		}
	}
}
