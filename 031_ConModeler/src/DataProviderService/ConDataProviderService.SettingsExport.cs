/*
 * Gives access to the loaded connection contract (myModel.Data) and the connection editor resolved
 * from the Unity container: it reads weld ids, check results and IOM exports, and replaces loads,
 * forces, beams, operations, cross sections, materials and bolt assemblies from an incoming
 * contract. Most lookups first make one connection the editor's actual item, and a Guid.Empty id
 * selects the first connection. InitializeAppSettings must run before RefreshAppSettings,
 * GetCostSettings or GetPreDesignSettings. It creates the cost and pre-design services once,
 * registers them and the telemetry objects in the container, and then sets a guard flag.
 * CopyOperations builds a topology template from a source connection, applies it to another
 * service's connection and records each resulting op command.
 */
namespace ConModeler.DataProviderService
{
  using ConnectionPlugIn = global::ConModeler.ConnectionPlugIn;
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.ServiceModel;
  using System.Text;
  using System.Xml;
  using GALVENO;
  using CI.ApplicationSettings;
  using CI.ApplicationSettings.Cost;
  using CI.ApplicationSettings.PreDesign;
  using CI.ProjectData;
  using CI.Units;
  using SyneLin.Common;
  using SyneLin.Connections;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.Connections.Tools;
  using SyneLin.OpenModel;
  using SyneLin.OpenModel.Connection;
  using SyneLin.WsBase.DataProvider;
  using SyneLin.WsBase.Properties;
  using SyneLin.WsLib.PlugIn;
  using SyneLin.WsLibCssService;
  using Unity;

  using PrideZa.ConDesignProposer.Common;
  using PrideZa.ReportTools;
  using PrideZa.SettingsStore;
  using PrideZa.SettingsStore.BasicTypes;
  using PrideZa.SettingsStore.Services;


    using ConModeler.ConnectionPlugIn;
    using ConModeler.ConnectionPlugIn.Service.Tools;
    using ConModeler.Data;

  using Newtonsoft.Json;
  using Newtonsoft.Json.Serialization;
  using System.Globalization;
  using ConModeler.ConnectionPlugIn.Service.PDesign;
  using SyneLin.MPRL;
  using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
  using PrideZa.Diagnostics;
  using PrideZa.SettingsStore.SharedSettingsFactory;
  using System.Runtime.Serialization;
  using SyneLin.Connections.Data.Commands;
  using System.Xml.Serialization;

    /// <summary>
    /// Representation of the service that contains can DataProviderService.
    /// </summary>
  public partial class ConDataProviderService : DataProvider<ConDataContract, ConModel>, IConDataService
  {
        #region Method

        /// <summary>
        /// Get correct UniqueId of the weld with IdeaID = weldId in connection with connectionId.
        /// </summary>
        /// <param name="connectionId">Id of connection that contains weld.</param>
        /// <param name="weldId">IdeaID of weld.</param>
        /// <returns>Returns UniqueID of weld in part of connection with id = connectionId.</returns>
        public int GetWeldUid(Guid connectionId, int weldId)
        {
            // The as cast yields null when the registered IConnectionEditor is not a
            // ConnectionEditor.
            var cEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
            IConnEditorItem connEditorItemAct = null;
            // Guid.Empty picks the first connection in the dictionary's enumeration order; First
            // throws InvalidOperationException when the contract holds no connections.
            if (connectionId == Guid.Empty)
            {
                var con = myModel.Data.Connections.Values.First();
                connEditorItemAct = ConnectionEditorTools.SetActualConnItem(cEditor, con.Header.ConnectionID, myModel.Data);
            }
            else
            {
                connEditorItemAct = ConnectionEditorTools.SetActualConnItem(cEditor, connectionId, myModel.Data);
            }

            IWeld w;
            // Weld ids are looked up by weldId in the dictionary returned by
            // GetUniqueIdWelds(true); an unknown id returns -1 instead of throwing, so callers
            // must test for -1.
            if (connEditorItemAct.ConnectionModel.Welds.GetUniqueIdWelds(true).TryGetValue(weldId, out w))
                return w.UniqueId;
            else
                return -1;
        }


        public ConnectionResultsData GetResultDataObj(Guid connectionId)
        {
            var cEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
            // Data is read through the editor's InputOutputManager before any check results are
            // taken from the connection items.
            cEditor.InputOutputManager.ReadData();

            // Guid.Empty keeps every connection, and any other id keeps only matching headers.
            // Results follow ascending dictionary key order, so keys 3, 1, 2 give results for 1,
            // 2, 3. An unknown id yields an empty list and an empty result object.
            var sortedConnections = myModel.Data.Connections.Where(kk => connectionId == Guid.Empty || kk.Value.Header.ConnectionID == connectionId).OrderBy(v => v.Key).Select(v => v.Value).ToList();
            return GetResultData(cEditor, sortedConnections);
        }

        private ConnectionResultsData GetResultData(ConnectionEditor connectionEditor, List<Data.ConnData> sortedConnections)
        {
            // One default CheckSetupData is shared by every connection in the loop.
            CheckSetupData checkSetuData = new CheckSetupData();
            ConnectionResultsData XmlResult = new ConnectionResultsData();
            foreach (var con in sortedConnections)
            {
                // Each connection in turn becomes the editor's actual item, and its check results
                // are converted to an IOM ConnectionCheckRes. The as cast gives null for a
                // non-ConnEditorItem, which then fails on the next line.
                ConnEditorItem connEditorItemAct = ConnectionEditorTools.SetActualConnItem(connectionEditor, con.Header.ConnectionID, myModel.Data) as ConnEditorItem;
                CheckResultsData checkResultsData = connEditorItemAct.GetCheckResultsData(checkSetuData);
                connEditorItemAct.GetIOMCheckRes(checkResultsData, out ConnectionCheckRes chektt);
                // Each result is stamped with its connection id so that entries in the combined
                // list can be matched back to connections.
                chektt.ConnectionID = con.Header.ConnectionID;
                XmlResult.ConnectionCheckRes.Add(chektt);
            }

            return XmlResult;
        }

    /// <summary>
    /// Create xml output
    /// </summary>
    /// <param name="pObject">Object to serialize.</param>
    /// <returns>String that conatains XML format of input object.</returns>
    public StringBuilder SerializeObject(object pObject, Type type)
    {
      // The object is serialized as the given type into an indented string with the XML
      // declaration kept. Because the target is a StringBuilder, the declaration reports UTF-16
      // encoding.
      var sb = new StringBuilder();

      //create xml writer with predefinded setting
      var settings = new XmlWriterSettings();
      settings.Indent = true;
      settings.OmitXmlDeclaration = false;
      XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();

      // Mapping the empty prefix to the empty namespace stops XmlSerializer from writing the
      // default xsi and xsd declarations on the root element.
      namespaces.Add("", "");
      var serializer = new XmlSerializer(type, "");
      // Disposing the writer flushes it, so the builder is complete only after the using block
      // ends.
      using (XmlWriter xmlWriter = XmlWriter.Create(sb, settings))
      {
        serializer.Serialize(xmlWriter, pObject, namespaces);
      }

      return sb;
    }    

    public void OverwriteModel(ConDataContract newModel)
    {
      // Replaces the whole contract reference; every later call works on newModel.
      this.Model.Data = newModel;
    }

    /// <summary>
    /// Create directories to SharedFilesDir and ProjectDir which are used to WsLibSacsService. 
    /// </summary>
    protected override void CreateDirectories()
    {
      base.CreateDirectories();

      string projectWorkingDir = null;
      // With a ProjectDir, the parent folder is used, so "C:\p\proj1" gives "C:\p"; otherwise a
      // "Connection" folder under the temp workspace directory is used.
      if (!string.IsNullOrEmpty(this.ProjectDir))
      {
        projectWorkingDir = Directory.GetParent(this.ProjectDir).FullName;
      }
      else
      {
        projectWorkingDir = Path.Combine(SettingsStorage.TempWsDir(), "Connection");

      }

      // The field gets the "Archiv" subfolder, while the container registration named
      // "ProjectWorkingDir" receives the folder without it. For example, the field holds
      // "C:\p\Archiv" and the registered value is "C:\p".
      this.projectWorkingDir = Path.Combine(projectWorkingDir, "Archiv");
      this.myUContainer.RegisterInstance("ProjectWorkingDir", projectWorkingDir);
    }
    #endregion Method

    #region Properties
    /// <summary>
    /// Set only by InitializeAppSettings and null until then; also registered in the container.
    /// </summary>
    public ConnectionPlugIn.Service.CostEstimation.Services.ICostEstimationService CostService
    {
      get;
      private set;
    }

    public ConnectionPlugIn.Service.PDesign.IPreDesignService PreDesignService
    {
      get;
      private set;
    }

    /// <summary>
    /// Guard flag for InitializeAppSettings. It is set only as that method's last step, so an
    /// exception midway leaves it false and a later call retries the whole setup.
    /// </summary>
    private bool IsAppSettingsInited
    {
      get;
      set;
    }

    #endregion Properties  

    public void InitializeAppSettings(CodeType codeType)
    {
      wsServiceLogger.LogDebug($"method: InitializeAppSettings; {nameof(codeType)} = '{codeType}'", null);

      if (this.IsAppSettingsInited)
        return;

      // Takes the first template marked IsDefault among the custom application-setting templates
      // found on disk for this code type.
      SettingsTemplateInfo customAppSettings = ((ISettingsTemplateRepository)new TemplatesOnDisk(SyneLin.Constants.SettingsTemplateFolder))
                                            .GetSettingsTemplates(SettingsType.CustomAppSettings, codeType)
                                            .FirstOrDefault(s => s.IsDefault);
      // Unit system precedence: the default template's unit system first, then the parsed shared
      // default, and default(EUnitSystem) when neither is available or the parse fails.
      EUnitSystem unitSystem = default(EUnitSystem);

      if (customAppSettings != null)
      {
        unitSystem = customAppSettings.UnitSystem;
      }
      else if (Enum.TryParse(SharedAppSettings.Default.DefaultUnitSystem, out EUnitSystem us))
      {
        unitSystem = us;
      }

      // A single settings instance is created from the code type, unit system and ProjectDir and
      // shared by both services below.
      IAppSettings appSettings = ((ISharedSettingsFactory)new ProjectSharedSettingsFactory()).CreateApplicationSettings(codeType, unitSystem, false, ProjectDir);

      var container = this.GetContainer();

      this.CostService = new ConnectionPlugIn.Service.CostEstimation.Services.CostEstimationService(appSettings, codeType);
      // Registering the instance lets later container resolutions receive this same service.
      container.RegisterInstance(this.CostService);

      var dialogService = new PDSelection();
      this.PreDesignService = new ConnectionPlugIn.Service.PDesign.PreDesignService(appSettings, dialogService);
      container.RegisterInstance(this.PreDesignService);

      // Telemetry setup comes after the services and depends on ProjectDir.
      this.InitializeTelemetryStore();

      this.IsAppSettingsInited = true;
    }

    public void RefreshAppSettings(IAppSettings applicationSettings)
    {
      wsServiceLogger.LogDebug("method: RefreshAppSettings", null);
      // Assumes InitializeAppSettings has run; otherwise CostService is null and this throws
      // NullReferenceException.
      this.CostService.Reset(applicationSettings);
      this.PreDesignService.Reset(applicationSettings);
    }

    public ICostSettings GetCostSettings()
    {
      // Reads from the service created in InitializeAppSettings; throws while that method has not
      // run.
      return this.CostService.CostSettings;
    }

    public IPDSettings GetPreDesignSettings()
    {
      return this.PreDesignService.PreDesignSettings;
    }


    private void InitializeTelemetryStore()
    {
      wsServiceLogger.LogDebug("method: InitializeTelemetryStore", null);

      // This line sits outside the try block, so a null ProjectDir makes Path.Combine throw
      // ArgumentNullException straight to the caller.
      string reportFile = Path.Combine(this.ProjectDir, ProjItemsTelemetryStorage.TelemetryFileName);
      var container = this.GetContainer();
      // If building or registering the file-backed storage fails, the catch still registers a
      // reporter built with null arguments, so IProjItemTelemetryReporter can be resolved in both
      // cases.
      try
      {
        ITelemetryStreamProvider streamProvider = new TelemetryFileStreamProvider(reportFile);
        IProjItemsTelemetryStorage storage = new ProjItemsTelemetryStorage(streamProvider);
        container.RegisterInstance(storage);
        IProjectTelemetryLogger telemetryLogger = new ProjectTelemetryLogger(null);
        container.RegisterInstance(telemetryLogger);
        // RegisterType without a lifetime manager gives a new reporter on each resolution, built
        // from the storage and logger instances registered above.
        container.RegisterType<IProjItemTelemetryReporter, ProjItemTelemetryReporter>();
      }
      catch (Exception e)
      {
        wsServiceLogger.LogWarning("InitializeTelemetryStore failed", e);

        container.RegisterInstance<IProjItemTelemetryReporter>(new ProjItemTelemetryReporter(null, null));
      }
    }

    #region CloudStorage

    protected override void CloseService()
    {
      // Only delegates to the base class.
      base.CloseService();
    }

    #endregion CloudStorage

    #region Update Methods

    /// <summary>
    /// Update Load Values.
    /// </summary>
    /// <param name="newProjectdata">ConnectorDataContract contains modified loads.</param>
    /// <returns>True if update was successful.</returns>
    public bool UpdateLoads(ConDataContract newProjectdata, ConnectionLoadInfo conLoadInfo)
    {

      // Only the first connection of each contract is used. FirstOrDefault on an empty dictionary
      // gives null, and the member access below then throws NullReferenceException.
      var oldConData = this.myModel.Data;

      var connFirst = newProjectdata.Connections.Values.FirstOrDefault();
      var connDataModel = oldConData.Connections.Values.FirstOrDefault();

      var loads = connFirst.Loads;

      // The stored loads are the output of a WriteBIN/ReadBIN round trip, not the incoming
      // dictionary object.
      var tempLoads = DataSerializer<Dictionary<int, ConnectionPlugIn.LoadEffectData>>.ReadBIN(DataSerializer<Dictionary<int, ConnectionPlugIn.LoadEffectData>>.WriteBIN(loads));
      connDataModel.Loads = tempLoads;

      var forces = DataSerializer<Dictionary<int, ConnectionPlugIn.InternalForcesData>>.ReadBIN(DataSerializer<Dictionary<int, ConnectionPlugIn.InternalForcesData>>.WriteBIN(connFirst.Forces));

      // Without load info the round-tripped forces are stored unchanged.
      if (conLoadInfo != null)
      {
        foreach (KeyValuePair<int, ConnectionPlugIn.InternalForcesData> keyValuePair in forces)
        {
          SyneLin.OpenModel.Connection.BeamLoadsImportMappingData beamData = null;
          // The first mapping whose BeamID matches the force's beam wins; forces with no match
          // keep their beam id and values.
          foreach (var mapping in conLoadInfo.BeamMapping)
          {
            if (keyValuePair.Value.BeamId == mapping.BeamID)
            {
              beamData = mapping;
              break;
            }
          }
          if (beamData != null)
          {
            keyValuePair.Value.BeamId = beamData.CADBeamID;
            // A negative X coefficient also flips IsBegin. With CoeffVM_X = -1, N = 10 becomes -10
            // and IsBegin inverts. The Y coefficient scales both Vy and My, and the Z coefficient
            // scales both Vz and Mz, so CoeffVM_Y = -1 turns Vy 5 into -5 and My 2 into -2.
            if (beamData.CoeffVM_X < 0)
            {
              keyValuePair.Value.IsBegin = !keyValuePair.Value.IsBegin;
            }
            keyValuePair.Value.N *= beamData.CoeffVM_X;
            keyValuePair.Value.Vy *= beamData.CoeffVM_Y;
            keyValuePair.Value.Vz *= beamData.CoeffVM_Z;
            keyValuePair.Value.My *= beamData.CoeffVM_Y;
            keyValuePair.Value.Mz *= beamData.CoeffVM_Z;
          }

        }
      }

      // Forces are stored only after the mapping step; the method returns true on every path that
      // does not throw.
      connDataModel.Forces = forces;

      return true;
    }

    /// <summary>
    /// Update model.
    /// </summary>
    /// <param name="newProjectdata">ConnectorDataContract contains modified loads.</param>
    /// <returns>True if update was successful.</returns>
    public bool UpdateConnections(ConDataContract newProjectdata)
    {
      // Beams, op commands and dissipative zones are replaced on the first stored connection.
      // Cross sections, materials and bolt assemblies are replaced on the whole contract, each
      // through a WriteBIN/ReadBIN round trip.
      var oldConData = this.myModel.Data;

      var conFirst = newProjectdata.Connections.Values.FirstOrDefault();
      var conModel = oldConData.Connections.Values.FirstOrDefault();

      var tempBeams = DataSerializer<Dictionary<int, ConnectionPlugIn.BeamData>>.ReadBIN(DataSerializer<Dictionary<int, ConnectionPlugIn.BeamData>>.WriteBIN(conFirst.Beams));
      conModel.Beams = tempBeams;

      var tempOpCommand = DataSerializer<Dictionary<int, ConnectionPlugIn.OpCommandData>>.ReadBIN(DataSerializer<Dictionary<int, ConnectionPlugIn.OpCommandData>>.WriteBIN(conFirst.OpCommands));
      conModel.OpCommands = tempOpCommand;

      var tempDissipativeZones = DataSerializer<Dictionary<int, ConnectionPlugIn.DissipativeItemData>>.WriteBIN(conFirst.DissipativeZones);
      conModel.DissipativeZones = DataSerializer<Dictionary<int, ConnectionPlugIn.DissipativeItemData>>.ReadBIN(tempDissipativeZones);

      // The as cast gives null when the incoming contract holds cross sections in another
      // dictionary type; materials are handled the same way.
      var tempCrossSection = DataSerializer<Dictionary<int, CrossSectionData>>.ReadBIN(DataSerializer<Dictionary<int, CrossSectionData>>.WriteBIN(newProjectdata.CrossSection as Dictionary<int, CrossSectionData>));
      oldConData.CrossSection = tempCrossSection;

      var tempMaterial = DataSerializer<Dictionary<int, MaterialData>>.ReadBIN(DataSerializer<Dictionary<int, MaterialData>>.WriteBIN(newProjectdata.Material as Dictionary<int, MaterialData>));
      oldConData.Material = tempMaterial;

      // BoltAssembly
      Dictionary<int, BoltAssemblyData> temBoltAssembly = DataSerializer<Dictionary<int, BoltAssemblyData>>.ReadBIN(DataSerializer<Dictionary<int, BoltAssemblyData>>.WriteBIN(newProjectdata.BoltAssemblyForSerialization));
      oldConData.BoltAssembly = temBoltAssembly;

      // Runs after all replacements so that UpdateISInfo works on the new beams, sections,
      // materials and bolts.
      ConModeler.Tools.ISTools.UpdateISInfo(oldConData);

      return true;

    }
    #endregion Update Methods

    #region Export

    public IConItemModel GetConItemModel(Guid connectionId)
    {
      ConnectionEditor connectionEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionEditor;
      IConnEditorItem item = null;
      // Selection follows GetWeldUid, with Guid.Empty meaning the first connection. The cast on
      // the return line throws InvalidCastException when the item is not a ConnEditorItem.
      if (connectionId == Guid.Empty)
      {
        var con = myModel.Data.Connections.Values.First();
        item = ConnectionEditorTools.SetActualConnItem(connectionEditor, con.Header.ConnectionID, myModel.Data);
      }
      else
      {
        item = ConnectionEditorTools.SetActualConnItem(connectionEditor, connectionId, myModel.Data);
      }
      return ((ConnEditorItem)item).ConItemModel;
    }

    public SyneLin.OpenModel.Connection.ConnectionData ExportToIOM(Guid connectionId)
    {
      // Sets the invariant culture on the calling thread and leaves it set, so later formatting on
      // that thread is affected too.
      System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
      var conEdit = GetConnEditorItem(connectionId);
      ConnectionExporter connectionExporter = new ConnectionExporter();
      IConnectionModel connectionModel = conEdit.ConnectionModel;
      return connectionExporter.ExportToIOM(connectionModel); ;
    }

    public OpenModelContainer ExportToIOMModel(Guid connectionId)
    {
      System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
      var conEdit = GetConnEditorItem(connectionId);

      ConnectionExporter connectionExporter = new ConnectionExporter();
      IConnectionModel connectionModel = conEdit.ConnectionModel;
      ConnectionDataContract dataWs = null;
      IScriptExecutionContext scriptContext = null;
      // DataWs and ScriptContext are available only on a ConnEditorItem. The export call reads
      // tube divisions from scriptContext, so it needs this branch to match.
      if (conEdit is ConnEditorItem confEditorItems)
      {
        dataWs = confEditorItems.DataWs;
        scriptContext = confEditorItems.ScriptContext;
      }

      return connectionExporter.ExportToIOMModel(connectionModel, dataWs, scriptContext.DivisionCylindricalTubes, scriptContext.DivisionRectangularTubes); ;
    }
    #endregion
    #region Convert Project
    public ConDataContract ConvertProject(string settingJson)
    {
      // The MPRL manager is resolved from the container and passed to the conversion tools.
      IMprlManager iMpdlManager = myContainer.ResolveInterface<IMprlManager>();
      var jsonSettings = new JsonSerializerSettings
      {
        ContractResolver = new CamelCasePropertyNamesContractResolver()
      };
      // Settings JSON uses camelCase names, for example {"targetDesignCode":"Canada"}.
      var settings = JsonConvert.DeserializeObject<ConversionSettings>(settingJson, jsonSettings);

      // Only the exact name of DesignCode.Canada selects the Canadian conversion; any other value,
      // including null, converts to US.
      switch (settings.TargetDesignCode)
      {
        case nameof(DesignCode.Canada):
            return ConProjectTools.ConvertProjectEnToCanada(myContainer.Container, Model.Data, settings, iMpdlManager);
        default:
            return ConProjectTools.ConvertProjectEnToUs(myContainer.Container, Model.Data, settings, iMpdlManager);
      }
    }

    public ConDataContract FixDataContract()
    {

      IMprlManager iMpdlManager = myContainer.ResolveInterface<IMprlManager>();
      List<string> warningSb = new List<string>();

      // Returns null when the tools report failure and the fixed contract otherwise; the collected
      // warnings are not returned.
      if (!ConProjectTools.FixDataContract(myContainer.Container, Model.Data, iMpdlManager, warningSb, out ConDataContract result))
      {
        return null;
      }
      else
      {
        return result;
      }
    }

    /// <summary>
    /// Method updates WS structure of model when the calculation settings are changed.
    /// </summary>
    /// <returns>Updated conection Data Contract.</returns>
    public ConDataContract UpdateCalculationSettings()
    {
      // Returns null when the tools report failure, otherwise the updated contract.
      if (!ConProjectTools.UpdateCalculationSettings(myContainer.Container, Model.Data, out ConDataContract result))
      {
        return null;
      }
      else
      {
        return result;
      }
    }

    #endregion Convert Project

    #region ConDesigner

    public string ConvertToCdiJson(Guid connectionId)
    {
      // ConvertToCdi receives null and its out value is discarded; the resulting item is written
      // as camelCase JSON.
      IConDesignItem iConDesignItem = ConvertToCdi(connectionId, null, out _);
      var jsonSettings = new JsonSerializerSettings
      {
        ContractResolver = new CamelCasePropertyNamesContractResolver()
      };
      string json = JsonConvert.SerializeObject(iConDesignItem, jsonSettings);
      return json;
    }

    #endregion ConDesigner
    #region Copy Operations

    /// <summary>
    /// Copies the operations from source "connection model" to target "connection model"
    /// </summary>
    /// <param name="targetService">DataProvider service of the target</param>
    /// <param name="sourceId">Source model id</param>
    /// <param name="targetId">Target model id</param>
    /// <param name="clearTargetOperations">If true then the operations in the target model will be deleted and all the operations from the source will be copied. 
    /// Otherwise the operation is not supported.</param>
    public void CopyOperations(ConDataProviderService targetService, Guid sourceId, Guid targetId, bool clearTargetOperations)
    {
        ideaLogger.LogDebug("CopyOperations: start");

        // When either item is missing or not a ConnEditorItem, the method only logs start and end.
        var srcItem = GetConnEditorItem(sourceId) as ConnEditorItem;
        if (srcItem != null)
        {
            var targetItem = targetService.GetConnEditorItem(targetId) as ConnEditorItem;
            if (targetItem != null)
            {
                ideaLogger.LogDebug("Regenerate source connection model");
                // The source is fully regenerated before its beam-only model and template are
                // built.
                srcItem.FullRegenerateConnection();// -> for primary beams

                IConnectionModel conModel = srcItem.ConItemModel.CreateConModelOnlyBeams();
                ideaLogger.LogDebug("Create source template");

                // The template is built from the source operations, the beam-only model, and the
                // source parameters and parameter-model links.
                var template = new ConnectionTemplateFactory().CreateTemplateByTopologyCode(srcItem.ConnectionOperations.ConnectionData, conModel, srcItem.DataWs.Parameters, srcItem.DataWs.ParamModelLinks, true, true);

                // Only clearing is supported. The source has already been regenerated and the
                // template built before this exception is thrown.
                if (clearTargetOperations)
                {
                    ideaLogger.LogDebug("Clear target operations");

                    // clear operations
                    targetItem.ConnectionOperations.ConnectionData.Sequence.Operations.Clear();
                    // The target's sequence operations and stored op commands are both emptied, so
                    // the commands added below form the complete set.
                    targetItem.DataWs.OpCommands.Clear();
                }
                else
                {
                    throw new NotSupportedException();
                }

                // CloseOutput false keeps the memory stream open after the writer is disposed, so
                // the template can still be read from it inside the using block.
                XmlWriterSettings xmlSettings = new XmlWriterSettings { CloseOutput = false, Encoding = Encoding.Unicode, Indent = true };
                using (MemoryStream ms = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(ms, xmlSettings))
                    {
                        ideaLogger.LogDebug("Serialize template");

                        // The command data types are passed as known types so that the serializer
                        // can write the concrete command data classes held in the template.
                        var knownTypes = ConnectionRegistration.CommandDataTypes;
                        new DataContractSerializer(typeof(ConnectionTemplate), knownTypes).WriteObject(writer, template);
                        writer.Flush();
                        // Flushing and then rewinding to 0 lets the template be read from the
                        // start. Without the seek the stream would be read from its end.
                        ms.Seek(0, SeekOrigin.Begin);

                        ideaLogger.LogDebug("Apply template to the target connection");
                        // apply templates (does not apply to dissipative zones)
                        var conData = targetItem.ConnectionOperations.ApplyTemplateByTopologyCode(targetItem.ScriptContext, ms, null);

                        var updatedRec = new List<WsDataRecord>();
                        ideaLogger.LogDebug("Convert connection data to the lib data");

                        // data conversion to the lib
                        foreach (var manufOp in conData.Sequence.Operations)
                        {
                            // Each operation's ParameterId indexes its command in the applied
                            // data's properties and also becomes the id of the new op command.
                            var cmd = conData.Properties.Items[manufOp.ParameterId];

                            // A library command chosen by CommandId converts the applied command
                            // into library data for the target item.
                            var libCmd = targetItem.Owner.LibCmdFactory.CreateType(manufOp.CommandId);
                            var libData = libCmd.FromCM(cmd, targetItem);

                            var opCmdData = new ConnectionPlugIn.OpCommandData
                            {
                                CommandId = manufOp.CommandId,
                                Id = manufOp.ParameterId,
                                Data = libData,
                                Name = cmd.Name
                            };

                            // set operation
                            libCmd.SetOperationID(opCmdData.Id, opCmdData.Data);

                            // update op
                            targetItem.DataWs.OpCommands.Add(opCmdData.Id, opCmdData);
                            // One ADD record with type "cnOpCommand" is collected per operation,
                            // and the recorder is updated once with all of them after the loop.
                            updatedRec.Add(new SyneLin.Common.WsDataRecord() { Action = SyneLin.Common.WsDataRecordAction.ADD, Id = opCmdData.Id, Value = opCmdData, Type = "cnOpCommand" });
                        }

                        ideaLogger.LogDebug("Update new operations to the data contract");
                        targetItem.ConnItemPersitence.DataRecorderUpdate(updatedRec);
                    }
                }
            }
        }

        ideaLogger.LogDebug("CopyOperations: end");
        }
    #endregion
    }
}
