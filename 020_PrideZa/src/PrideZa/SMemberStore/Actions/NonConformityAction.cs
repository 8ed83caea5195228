using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Base of the actions that add to or clear the design non-conformities collected in the state.
	/// </summary>
	public abstract class NonConformityAction : IAction
	{
	}
}
