#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using SyneLin.ConnectionService;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;

namespace PrideZa.SMember.Services.Scene3D;

/// <summary>
/// Defines the <see cref="FakeConnectionOperations" />
/// </summary>
public class FakeConnectionOperations : IConnectionOperations
{

    /// <summary>
    /// Both fields only hold values; no member of this class reads them to build geometry.
    /// </summary>
    private SyneLin.Connections.Data.ConnectionData? _connectionData;
    private IConnectionModel? _connectionModel;

    /// <summary>
    /// The model is only stored, so ConnectionModel returns it until a caller replaces it.
    /// </summary>
    internal FakeConnectionOperations(IConnectionModel data)
    {
        this.ConnectionModel = data;
    }

    /// <summary>
    /// Every operation below throws NotSupportedException, so this source can only hand out the
    /// stored model and data and never run scripts, templates or commands.
    /// </summary>
    public IConnectionModel CreateConModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Gets or sets the ConnectionData
    /// </summary>
    public SyneLin.Connections.Data.ConnectionData? ConnectionData
    {
        get => _connectionData;
        set => _connectionData = value;
    }

    /// <summary>
    /// Gets or sets the ConnectionModel
    /// </summary>
    public SyneLin.Connections.Model.IConnectionModel? ConnectionModel
    {
        get => _connectionModel;
        set => _connectionModel = value;
    }

    /// <summary>
    /// The ApplyTemplate
    /// </summary>
    /// <param name="scriptContext">The scriptContext<see cref="IScriptExecutionContext"/></param>
    /// <param name="templateStream">The templateStream<see cref="Stream"/></param>
    /// <param name="settings">The settings<see cref="IApplyTemplateSettings"/></param>
    /// <returns>The <see cref="SyneLin.Connections.Data.ConnectionData"/></returns>
    public SyneLin.Connections.Data.ConnectionData? ApplyTemplate(IScriptExecutionContext? scriptContext, System.IO.Stream templateStream, IApplyTemplateSettings? settings)
    {
        // Callers that apply templates must not receive this instance, since the call always
        // throws.
        throw new NotSupportedException();
    }

    /// <summary>
    /// The ExecuteCommand
    /// </summary>
    /// <param name="scriptEngine">The scriptEngine<see cref="IConnectionScriptEngine"/></param>
    /// <param name="commandId">The commandId<see cref="Guid"/></param>
    /// <param name="commandData">The commandData<see cref="SyneLin.Connections.Data.ConnectionCmdData"/></param>
    /// <returns>The <see cref="SyneLin.Connections.Data.ConnectionData"/></returns>
    public SyneLin.Connections.Data.ConnectionData? ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, SyneLin.Connections.Data.ConnectionCmdData? commandData)
    {
        // Commands cannot be replayed here; a caller that rebuilds operations through this
        // instance gets NotSupportedException.
        throw new NotSupportedException();
    }

    /// <summary>
    /// The FinishConnectionModel
    /// </summary>
    /// <param name="scriptContext">The scriptContext<see cref="IScriptExecutionContext"/></param>
    public void FinishConnectionModel(IScriptExecutionContext scriptContext)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// The ExecuteSeismicModelCommand
    /// </summary>
    /// <param name="scriptEngine">The scriptEngine<see cref="IConnectionScriptEngine"/></param>
    /// <param name="dissipativeZoneCommandGuid">The dissipativeZoneCommandGuid<see cref="Guid"/></param>
    /// <param name="operation">The operation<see cref="SyneLin.Connections.Data.ConnectionCmdData"/></param>
    public void ExecuteSeismicModelCommand(IConnectionScriptEngine scriptEngine, Guid dissipativeZoneCommandGuid, SyneLin.Connections.Data.ConnectionCmdData operation)
    {
        throw new NotSupportedException();
    }
    
    /// <summary>
    /// The ApplySimpleTemplate
    /// </summary>
    /// <param name="scriptContext">The scriptContext<see cref="IScriptExecutionContext"/></param>
    /// <param name="templateStream">The templateStream<see cref="Stream"/></param>
    /// <param name="settings">The settings<see cref="IApplyTemplateSettings"/></param>
    /// <returns>The <see cref="SyneLin.Connections.Data.ConnectionData"/></returns>
    public SyneLin.Connections.Data.ConnectionData? ApplySimpleTemplate(IScriptExecutionContext? scriptContext, System.IO.Stream? templateStream, IApplyTemplateSettings? settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string?>> actualOperationWs)
    {
        throw new NotSupportedException();
    }

    public SyneLin.Connections.Data.ConnectionData? ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, IApplyTemplateSettings settings, int maxOperationID)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Template application by topology code is not supported either, matching every other template
    /// entry point of this class.
    /// </summary>
    public SyneLin.Connections.Data.ConnectionData? ApplyTemplateByTopologyCode(IScriptExecutionContext? scriptContext, System.IO.Stream templateStream, IApplyTemplateSettings? settings)
    {
        throw new NotSupportedException();
    }

}
