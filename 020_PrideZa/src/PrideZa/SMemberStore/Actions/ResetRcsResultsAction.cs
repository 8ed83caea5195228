using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Tells the store that the results of an earlier external check are dropped when a new check
	/// starts (020's ExternalCheckActionCreator). No reducer of the built store reads it (the member
	/// module disposes and clears the earlier results itself before it starts the check).
	/// </summary>
	public class ResetRcsResultsAction : IAction
	{
	}
}
