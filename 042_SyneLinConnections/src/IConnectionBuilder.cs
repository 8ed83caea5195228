using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;

namespace SyneLin.Connections
{
  /// <summary>
  /// Builds a connection model by running its operations through a script engine; the container
  /// hands out SyneLin.ConnectionBuilder.ConnectionBuilder for it.
  /// </summary>
  public interface IConnectionBuilder : IDisposable
  {
    /// <summary>
    /// Runs one operation of the command commandId with its data on the model and returns the
    /// manufacturing operation it recorded in connectionData.
    /// </summary>
    ManufacturingOperationData ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, ConnectionData connectionData, IConnectionModel model);

    /// <summary>
    /// Builds a model of the connection's members alone (its beam segments, without the
    /// operations on them) from the connection data, with the context's materials and sections,
    /// beside the model given (143's ConItemModel.CreateConModelOnlyBeams).
    /// </summary>
    IConnectionModel BuildConnectionModelBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData, IConnectionModel model);
  }
}
