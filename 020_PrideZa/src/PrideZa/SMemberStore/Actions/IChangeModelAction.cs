using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// An action that changes the member's model, so the reducers rebuild what depends on the model
	/// and drop the results of the project. It is the base of those actions, which name their model
	/// command by its cause.
	/// </summary>
	public abstract class IChangeModelAction : IAction
	{
		/// <summary>
		/// The cause of the model command that the action stands for.
		/// </summary>
		public DataModel.CmdCause CdgCmdCause { get; set; }
	}
}
