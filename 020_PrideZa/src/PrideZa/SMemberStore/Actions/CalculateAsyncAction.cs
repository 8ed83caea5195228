using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Tells the store that an asynchronous calculation was started (020's CalculateActionCreator
	/// dispatches it after the busy flag). No reducer of the built store reads it.
	/// </summary>
	public class CalculateAsyncAction : IAction
	{
	}
}
