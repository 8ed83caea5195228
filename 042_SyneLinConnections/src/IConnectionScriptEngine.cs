using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;

namespace SyneLin.Connections
{
  /// <summary>
  /// Interface oif connections script engine
  /// </summary>
  /// <seealso cref="System.IDisposable" />
  public interface IConnectionScriptEngine : IDisposable
  {
    /// <summary>
    /// Gets the context of the script engine.
    /// </summary>
    /// <value>
    /// The context of the script engine.
    /// </value>
    IScriptExecutionContext Context { get; }

    /// <summary>
    /// Evaluates the specified script.
    /// </summary>
    /// <param name="script">The script.</param>
    /// <returns>object.</returns>
    object Evaluate(string script);

    /// <summary>
    /// Executes the script and returns created connection model.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="actionScript">The action script.</param>
    /// <returns>IConnectionModel.</returns>
    IConnectionModel Execute(IScriptExecutionContext context, string actionScript);

    /// <summary>
    /// Gets a value from connection model.
    /// </summary>
    /// <param name="script">Script where is target value set.</param>
    /// <returns>object.</returns>
    object GetValueFromModel(string script);

    /// <summary>
    /// Gets a enumerable value from connection model.
    /// </summary>
    IEnumerable<T> GetArrayFromModel<T>(string script);
  }
}
