using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// Commands return an object rather than a typed result, so callers must cast the output model
	/// themselves.
	/// </summary>
	public interface IConnectionCommand
	{
		/// <summary>
		/// Execute command.
		/// </summary>
		/// <param name="context">Script execution context.</param>
		/// <param name="param">Input parameters.</param>
		/// <param name="model">Connection model.</param>
		/// <returns>output model.</returns>
		object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model);
	}
}
