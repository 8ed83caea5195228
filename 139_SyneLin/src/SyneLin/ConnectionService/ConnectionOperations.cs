namespace SyneLin.ConnectionService
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using SyneLin.Connections;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.Connections.SeismicModel;
  using PrideZa.ConDesignProposer.Common;

  /// <summary>
  /// This class contains operations that can be execute over the connection.
  /// </summary>
  public class ConnectionOperations : IDisposable, IConnectionOperations
  {
    private bool _disposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectionOperations"/> class.
    /// </summary>
    /// <param name="connBuilder">Connection builder.</param>
    public ConnectionOperations(IConnectionBuilder connBuilder)
    {
      // The builder is used by every operation and is released in Dispose, so it must not be null
      // for the other methods to work.
      this.ConnectionBuilder = connBuilder;
    }

    /// <summary>
    /// Gets or sets the ConnectionModel.
    /// </summary>
    public IConnectionModel ConnectionModel { get; set; }

    /// <summary>
    /// Create connection model only for beams.
    /// </summary>
    /// <param name="scriptContext">Script context.</param>
    /// <param name="connectionData">Input connection data.</param>
    /// <returns>A connection model with beams only.</returns>
    public IConnectionModel CreateConModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData)
    {
      // The model is stored before the update call, so the property holds the created model even
      // if the update fails; the updated model is only returned and never stored.
      this.ConnectionModel = this.ConnectionBuilder.BuildConnectionModel(scriptContext, connectionData);
      return this.ConnectionBuilder.BuildConnectionModelBeams(scriptContext, connectionData, this.ConnectionModel);
    }

    /// <summary>
    /// Gets or sets connection builder.
    /// </summary>
    internal IConnectionBuilder ConnectionBuilder { get; set; }

    /// <summary>
    /// Gets or sets connection data.
    /// </summary>
    public ConnectionData ConnectionData { get; set; }

    /// <summary>
    /// Gets or sets seismic model data.
    /// </summary>
    public SeismicModelData SeismicModelData { get; set; }

    /// <summary>
    /// Execute command.
    /// </summary>
    /// <param name="scriptEngine">Script engine engine.</param>
    /// <param name="commandId">Command Guid.</param>
    /// <param name="commandData">Command data.</param>
    /// <returns>Connection data updated with command.</returns>
    public ConnectionData ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData commandData)
    {
      // The builder works on the stored data and model, so ConnectionData and ConnectionModel must
      // be set first; the returned object is that same stored instance, not a copy.
      this.ConnectionBuilder.ExecuteStep(scriptEngine, commandId, commandData, this.ConnectionData, this.ConnectionModel);
      return this.ConnectionData;
    }

    /// <summary>
    /// Execute command.
    /// </summary>
    /// <param name="scriptEngine">Script engine engine.</param>
    /// <param name="dissipativeZoneCommandGuid">Dissipative zone command Guid.</param>
    /// <param name="operation">Command data.</param>
    public void ExecuteSeismicModelCommand(IConnectionScriptEngine scriptEngine, Guid dissipativeZoneCommandGuid, ConnectionCmdData operation)
    {
      // Seismic data is created on first use and then kept, so every later seismic command adds to
      // the same data.
      if (this.SeismicModelData == null)
      {
        this.SeismicModelData = new SeismicModelData();
      }

      this.ConnectionBuilder.ExecuteStep(scriptEngine, dissipativeZoneCommandGuid, operation, this.SeismicModelData, this.ConnectionModel);
    }

    /// <summary>
    /// Apply a template to connection.
    /// </summary>
    /// <param name="scriptContext">Script context.</param>
    /// <param name="templateStream">Stream with template json data.</param>
    /// <param name="settings">Apply template settings.</param>
    /// <returns>Updated connection data.</returns>
    public ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings)
    {
      // The template is applied to the stored data, which is then returned; a null ConnectionData
      // or ConnectionModel is passed on to the builder as is.
      this.ConnectionBuilder.ApplyTemplate(scriptContext, templateStream, this.ConnectionData, this.ConnectionModel, settings);

      return this.ConnectionData;
    }

    /// <summary>
    /// Apply a template to connection.
    /// </summary>
    /// <param name="scriptContext">Script context.</param>
    /// <param name="templateStream">Stream with template json data.</param>
    /// <param name="settings">Apply template settings.</param>
    /// <returns>Updated connection data.</returns>
    [Obsolete]
    public ConnectionData ApplyTemplateByTopologyCode(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings)
    {
      this.ConnectionBuilder.ApplyTemplateByTopologyCode(scriptContext, templateStream, this.ConnectionData, this.ConnectionModel, settings);

      return this.ConnectionData;
    }

    /// <summary>
    /// Apply a simplified template to connection.
    /// </summary>
    /// <param name="scriptContext">Script context.</param>
    /// <param name="templateStream">Stream with template json data.</param>
    /// <param name="settings">Apply template settings.</param>
    /// <returns>Updated connection data.</returns>
    public ConnectionData ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs)
    {   
      // The main member, attached members and operation list are passed straight to the builder;
      // this class does not check them.
      this.ConnectionBuilder.ApplySimpleTemplate(scriptContext, templateStream, this.ConnectionData, this.ConnectionModel, settings, mainMember, AttachedMembers, actualOperationWs);

      return this.ConnectionData;
    }

    /// <summary>
    /// Apply a connection design to connection.
    /// </summary>
    /// <param name="scriptContext">Script context.</param>
    /// <param name="designItemTemplate">Json data to apply.</param>
    /// <param name="templateTypology">The outcome topology of template.</param>
    /// <param name="connectionTypology">The actual connection topology.</param>
    /// <param name="settings">Apply template settings.</param>
    /// <param name="maxOperationID">The maximal operation Id in original connection where template is applied.</param>
    /// <returns>Updated connection data.</returns>
    public ConnectionData ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, IApplyTemplateSettings settings, int maxOperationID)
    {
      // maxOperationID is the largest operation Id already in the connection where the design is
      // applied, and is passed to the builder unchanged.
      this.ConnectionBuilder.ApplyConnectionDesign(scriptContext, designItemTemplate, templateTypology, connectionTypology, this.ConnectionData, this.ConnectionModel, settings, maxOperationID);

      return this.ConnectionData;
    }

    /// <summary>
    /// Finish connection model.
    /// </summary>
    /// <param name="scriptContext">Script context.</param>
    public void FinishConnectionModel(IScriptExecutionContext scriptContext)
    {
      // Operations are updated before the model is handed to the script context, so the context
      // receives the model with its current operations.
      this.ConnectionModel.UpdateConnectionOperations();
      scriptContext.SetConnectionData(this.ConnectionModel, false);

      foreach (IConnectedBeam beam in this.ConnectionModel.GetConnectionBeams())
      {
        // Only beams that are not columns get directions here; column directions are left as they
        // are.
        if (!beam.IsColumn())
        {
          // Beam parts and segment stubs are skipped, so only whole non-column beams get
          // directions from the sign at their end.
          if (beam.IsBeamPart())
          {
            continue;
          }

          if (beam is IBeamSegmentStub)
          {
            continue;
          }

          beam.SetBeamDirections(this.ConnectionModel.GetBeamSignAtEnd(beam));
        }
      }
    }

    /// <summary>
    /// Dispose instance.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      // The finalizer is suppressed because managed cleanup has already run; Dispose(false)
      // releases nothing.
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposable pattern
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
      if (this._disposed)
      {
        // Dispose can be called more than once; after the first call the builder is already
        // released and set to null, so later calls do nothing.
        return;
      }

      if (disposing)
      {
        // Any exception thrown while releasing the builder is swallowed, so Dispose never throws
        // and the instance is still marked as disposed.
        try
        {
          if (this.ConnectionBuilder != null)
          {
            this.ConnectionBuilder.Dispose();
            // The builder is cleared after disposal, so any operation called afterwards fails on a
            // null builder instead of using a released one.
            this.ConnectionBuilder = null;
          }
        }
        catch { }
      }

      this._disposed = true;
    }
  }
}
