using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// An action that changes the member's model, so the reducers rebuild what depends on the model
	/// and drop the results of the project.
	/// </summary>
	public interface IChangeModelAction : IAction
	{
	}
}
