using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.IO;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections.SeismicModel;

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

    /// <summary>
    /// Builds the model of the whole connection by running its manufacturing sequence in order.
    /// </summary>
    IConnectionModel BuildConnectionModel(IScriptExecutionContext scriptContext, ConnectionData connectionData);

    /// <summary>
    /// Runs one seismic command on the model; false when it failed.
    /// </summary>
    bool ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, SeismicModelData seismicData, IConnectionModel model);

    /// <summary>
    /// Applies a template read from the stream to the connection data and the model.
    /// </summary>
    bool ApplyTemplate(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

    [Obsolete]
    bool ApplyTemplateByTopologyCode(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

    /// <summary>
    /// Applies a template without a topology check, its members 1 and 2 taken as the main and the first attached member.
    /// </summary>
    bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs);

    /// <summary>
    /// Applies a connection design's template, its members mapped from the template's typology to the connection's.
    /// </summary>
    bool ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int maxOperationID);
  }
}
