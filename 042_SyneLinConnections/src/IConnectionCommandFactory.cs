using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using System;

namespace SyneLin.Connections
{
  /// <summary>
  /// Interface that enable creating commands.
  /// </summary>
  public interface IConnectionCommandFactory
  {
    /// <summary>
    /// Create command parameter that is used for command script evaluation.
    /// </summary>
    /// <param name="scriptEngine">Currently set script engine.</param>
    /// <param name="data">Connection data of commad.</param>
    /// <returns></returns>
    object CreateCommandParameter(IConnectionScriptEngine scriptEngine, object data);

    /// <summary>
    /// Creates a command based on the given command ID.
    /// </summary>
    /// <param name="commandId">The unique identifier of the command to create.</param>
    IConnectionCommand CreateCommand(Guid commandId);

    /// <summary>
    /// Creates the connection command data.
    /// </summary>
    /// <param name="commandId">The unique identifier of the command.</param>
    ConnectionCmdData CreateCommandData(Guid commandId);

    /// <summary>
    /// Creates the connection command data.
    /// </summary>
    /// <param name="commandId">The unique identifier of the command in string representation.</param>
    ConnectionCmdData CreateCommandData(string commandId);
  }
}
