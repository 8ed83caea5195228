/*
 * Acts as the service-facing front of the connection editor: it keeps one editor item per
 * connection id in a dictionary plus an active id, and forwards most requests (analysis, checks,
 * scenes, pictures, exports, parameters) to the item for that active id, wrapping plain results in
 * Bool/Int/Double param objects. ReadData and DirectSetConnItem choose the active connection and
 * create items on first use through the Unity container, so one of them must run before the
 * forwarding members, which index the dictionary directly. A single 3D scene controller, created
 * by the first AssignViewportToController call, is shared by all connections and draws whichever
 * one is active. Cost, pre-design and telemetry services are optional and resolved only when
 * registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.GraphicModel;
using GALVENO.K2Solver;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Sync;
using ConModeler.ConnectionPlugIn.DataProviderService;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.ConnectionPlugIn.Service.Transfer;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.Common.Drawing;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PDesign;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Equipment;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.Connections.Tools;
using SyneLin.Connections.Topology;
using SyneLin.ConnectionService;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.MPRL;
using SyneLin.OpenModel.Connection;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;
using SyneLin.Presentation2D;
using SyneLin.Templates;
using SyneLin.TemplateFileManagerUI;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using SyneLin.WsBase;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using StructuralModelTools.Gcss.Service;
using Unity;
using Unity.Resolution;
using ContractResolver = Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver;
using OpenModelContainer = SyneLin.OpenModel.OpenModelContainer;
using PrideZa.Diagnostics;


namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Owns every loaded connection item and their disposal; the recorder base routes data writes,
	/// validation and self-modifications back through the overrides below to the active item.
	/// </summary>
	public class ConnectionEditor : WsDataRecorderBase<TypeTable>, IConnectionEditor, IConnEditorItemOwner, IConnectionEditorContextProvider
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.connectionplugin.conneditor");

		/// <summary>
		/// Unit conversions passed in at construction and handed out through UnitsProvider.
		/// </summary>
		private IUnitsProvider myUnitsProvider;
        private IUnityContainer myContainer;
		/// <summary>
		/// Supplies the IO manager whose ConnectionID tells ReadData which connection to activate.
		/// </summary>
		private IConnectionDataManagerProvider myDataManagerProvider;
		private LibCommandFactory myLibCommandFactory;
		/// <summary>
		/// Callback used both for cancellation tokens during analysis and as a constructor override
		/// for each editor item; may be null, which CancelHandler tolerates.
		/// </summary>
		private IWsCallback wsCallBack;
		/// <summary>
		/// Palette kept here so a scene controller created later still receives the current
		/// colours.
		/// </summary>
		private PaletteSettingData paletteSettings;

		/// <summary>
		/// Created lazily by AssignViewportToController; scene, clipping and clean members assume
		/// it already exists.
		/// </summary>
		private Scene3DController myScene3DController;
		/// <summary>
		/// Null when the container has no registration; EstimateConnectionCost then returns null.
		/// </summary>
		private readonly ICostEstimationService costEstimationService;
		/// <summary>
		/// Null when the container has no registration; DoPreDesign then returns null.
		/// </summary>
		private readonly IPreDesignService preDesignService;
		private readonly IConFemSolverService solverService;
		private readonly IProjItemsTelemetryStorage TelemetryStorage;

        /// <summary>
        /// Registers this instance as IConnectionEditorContextProvider so items resolved later from
        /// the same container can reach it; the active id starts as Guid.Empty, meaning no
        /// connection is selected yet.
        /// </summary>
        public ConnectionEditor(IUnityContainer container, IUnitsProvider units, IConnectionDataManagerProvider dataManagerPr, LibCommandFactory commandFactory, IWsCallback wsCallBack, IConFemSolverService solverService)
		{
			myUnitsProvider = units;
			myContainer = container;
			myDataManagerProvider = dataManagerPr;
			myLibCommandFactory = commandFactory;
			myConnections = new Dictionary<Guid, IConnEditorItem>();
			myActualConnection = Guid.Empty;
			container.RegisterInstance<IConnectionEditorContextProvider>(this);
		    this.wsCallBack = wsCallBack;
		    this.solverService = solverService;
            // Palette settings are loaded once here; SetPaletteSetting replaces them at runtime.
            paletteSettings = Settings.PaletteSettingsDataManager.Load();

            // Each optional service is resolved only when registered, because resolving an
            // unregistered interface would fail instead of returning null.
            if(container.IsRegistered<IProjItemsTelemetryStorage>())
                this.TelemetryStorage = container.Resolve<IProjItemsTelemetryStorage>();
			if (container.IsRegistered<ICostEstimationService>())
				this.costEstimationService = container.Resolve<ICostEstimationService>();
			if (container.IsRegistered<IPreDesignService>())
                this.preDesignService = container.Resolve<IPreDesignService>();
        }

		public IUnityContainer Container
		{
			get
			{
				return this.myContainer;
			}
		}

        #region Fields
        /// <summary>
        /// Cache of editor items keyed by connection id; entries are added on first activation and
        /// kept until RaiseConnectionDeleted removes one or Dispose drops them all.
        /// </summary>
        private Dictionary<Guid, IConnEditorItem> myConnections;

		/// <summary>
		/// Guid.Empty marks that no connection is active; members that index myConnections with it
		/// throw KeyNotFoundException in that state.
		/// </summary>
		private Guid myActualConnection;
		/// <summary>
		/// Returns null instead of throwing when no connection has been activated.
		/// </summary>
		public IConnEditorItem ActualConnection
		{
			get
			{
				if(myActualConnection == Guid.Empty)
				{
					return null;
				}
				return myConnections[myActualConnection];
			}
		}

		/// <summary>
		/// Lookup that returns null for an id not loaded yet, unlike the direct indexing used
		/// elsewhere.
		/// </summary>
		public IConnEditorItem GetConnection(Guid id)
		{
			if(!myConnections.ContainsKey(id))
			{
				return null;
			}
			return myConnections[id];
		}
		public Guid ActualConnectionId
		{
			get
			{
				return myActualConnection;
			}
		}

		public IUnitsProvider UnitsProvider
        {
			get
			{
				return myUnitsProvider;
			}
        }

		public LibCommandFactory LibCmdFactory
        {
			get
			{
				return myLibCommandFactory;
			}
		}

		/// <summary>
		/// Reflects whichever manager the provider currently exposes, not necessarily the active
		/// connection of this editor.
		/// </summary>
		public IConnectionIO InputOutputManager
		{
			get
			{
				return myDataManagerProvider.ActualManager;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Commits the active item and discards its result; SaveData is the variant that reports
		/// it.
		/// </summary>
		public void Commit()
		{
			myConnections[myActualConnection].Commit();
		}

        /// <summary>
        /// Returns null when no cost service was registered; otherwise estimates from the active
        /// item's connection model.
        /// </summary>
        public CostEstimationResults EstimateConnectionCost()
        {
			if (this.costEstimationService == null)
				return null;
	        return this.costEstimationService.EstimateCost(myConnections[myActualConnection].ConnectionModel);
		}

		/// <summary>
		/// Runs the pre-design service for the active connection and turns its first proposed
		/// command into editor command data; returns null when no service is registered, when
		/// nothing is proposed or when building the command fails.
		/// </summary>
		public OpCommandData DoPreDesign(PreDesignType preDesignType, Category category, OpCommandData commandData)
		{
			OpCommandData results = null;
			if (this.preDesignService == null)
				return results;

	        var connectionEditorItem = myConnections[myActualConnection];
			IConnectionModel model = connectionEditorItem.ConnectionModel;

			// The active item is cast to its context interface to reach the workspace data holding
			// the design code.
			IConnectionEditorContext connectionEditorContext = connectionEditorItem as IConnectionEditorContext;
			var dataWs = connectionEditorContext.DataWs;

			CodeType designCode = dataWs.HeaderData.DesignCode;

			var designData = this.preDesignService.DoPreDesign(commandData.Id, model, designCode, category, preDesignType);
			// Only the first proposed command is used; a null design result or a null command list
			// yields null here.
			var designResult = designData?.ConnectionCmdDatas?.FirstOrDefault();
			if (designResult != null)
            {
				try {
					// The command type comes from the caller's CommandId, not from the design
					// result, so the proposal is read through the command the caller asked for.
					ILibCmdItem commandFromDescription = (connectionEditorItem.Owner.LibCmdFactory).CreateType(commandData.CommandId);
					var t =commandFromDescription.FromCM(designResult, connectionEditorContext);
					// The result keeps the caller's CommandId and Id and takes only the name from
					// the proposal; SetOperationID then stamps that Id into the converted data.
					results = new OpCommandData() { CommandId =commandData.CommandId, Id= commandData.Id,
							Data= t, Name =designResult.Name
					};
					commandFromDescription.SetOperationID(results.Id, results.Data);
				} catch (Exception ex) {
					ideaLogger.LogWarning($"Pre-design command could not be created: {ex}");
				}
			}
			return results;
		}


        public PreferredRounding GetPreferredRounding()
		{
			return myConnections[myActualConnection].GetPreferredRounding();
        }

		/// <summary>
		/// Same empty-id rule as ActualConnection but cast to the context interface; the cast
		/// throws if an item does not implement it.
		/// </summary>
		public IConnectionEditorContext ActualContext
		{
			get
			{
				if (myActualConnection == Guid.Empty)
				{
					return null;
				}
				return (IConnectionEditorContext)myConnections[myActualConnection];
			}
		}

		/// <summary>
		/// Connection id reported by the provider's current IO manager; ReadData compares it with
		/// the active id.
		/// </summary>
		private Guid ProviderConnectionID => myDataManagerProvider.ActualManager.ConnectionID;

        public PaletteSettingData PaletteSettings => paletteSettings;

		#endregion

		#region Static Methods

		#region Com implementation
        /// <summary>
        /// Activates the connection the provider currently points at and returns its workspace
        /// data. A new id creates and initializes an item through Unity with constructor overrides;
        /// a known id, or the already active one, is refreshed instead.
        /// </summary>
        public ConnectionDataContract ReadData()
		{
			// Captured before switching so the previously active item can be cleaned afterwards.
			var oldActualConnection = this.myActualConnection;
			Guid id = this.ProviderConnectionID;
			if (myActualConnection != id)
			{
				myActualConnection = id;
				if(!myConnections.ContainsKey(id))
				{
					// The overrides fill constructor parameters of ConnEditorItem by name, so
					// these names must match its constructor.
					ParameterOverrides overrides = new ParameterOverrides();
					overrides.Add("context", this);
					overrides.Add("wsCallBack", this.wsCallBack);
					overrides.Add("solverService", this.solverService);
					overrides.Add("costEstimationService", this.costEstimationService);
					// The item is stored before Initialize runs, and it becomes active before
					// that, so code reached during initialization already sees it as the active
					// connection.
					ConnEditorItem val = this.Container.Resolve<ConnEditorItem>(overrides.OnType<ConnEditorItem>());
					myConnections.Add(id, val);
					val.Initialize();
				}
				else
				{
					myConnections[id].Refresh();
				}
			}
			else
			{
				myConnections[myActualConnection].Refresh();
			}
			// When the id did not change, the old id equals the active one, so the active item's
			// temporary results are cleaned right after its refresh; on the very first call the
			// old id is empty and nothing is cleaned.
			if(oldActualConnection != Guid.Empty)
			{
				myConnections[oldActualConnection].CleanTemporaryResultsData();
			}
			return ((IConnectionDataRepository)myConnections[myActualConnection]).DataWs;
		}

		/// <summary>
		/// The passed data is not read; the commit of the active item supplies the result.
		/// </summary>
		public BoolParam SaveData(ConnectionDataContract data)
		{
			return new BoolParam() { Value = myConnections[myActualConnection].Commit() };
		}
		/// <summary>
		/// Recorder hook that forwards a self-modification payload to the active item.
		/// </summary>
		protected override List<WsDataRecord> SelfModif(string idContract, byte[] dataModif)
		{
			return myConnections[myActualConnection].SelfModif(idContract, dataModif);
		}
		#endregion

		#region Data manipulation COM
		/// <summary>
		/// Same activation logic as ReadData, but the item is fed the given data through
		/// DirectInitialize or DirectRefresh instead of reading it from the provider; no cleanup of
		/// the previous item happens here.
		/// </summary>
		public bool DirectSetConnItem(Guid idIO, ConnectionDataContract data)
		{
			if(myActualConnection != idIO)
			{
				// The given id becomes active before the item exists, matching the order in
				// ReadData.
				myActualConnection = idIO;
				if(!myConnections.ContainsKey(idIO))
				{
					ParameterOverrides overrides = new ParameterOverrides();
					overrides.Add("context", this);
					overrides.Add("wsCallBack", this.wsCallBack);
					overrides.Add("solverService", this.solverService);
					ConnEditorItem connItems = this.Container.Resolve<ConnEditorItem>(overrides.OnType<ConnEditorItem>());
					myConnections.Add(idIO, connItems);
					connItems.DirectInitialize(data);
				}
				else
				{
					myConnections[idIO].DirectRefresh(data);
				}
			}
			else
			{
				myConnections[myActualConnection].DirectRefresh(data);
			}
			// Returns true in every path; failures surface as exceptions from the item.
			return true;
		}
		#endregion

		#region INumericalModelCalculations implementation
		/// <summary>
		/// Runs the plastic analysis on the active item with a token tied to the callback's
		/// cancellation; the solver task list it reports is dropped and only the success flag is
		/// returned.
		/// </summary>
		public BoolParam PlasticAnalysis(BoolParam silent)
		{
			// Disposing the cancellation wrapper at the end of the block ends the link between the
			// callback and this run.
			using (WsServiceCancellation wsCancellation = new WsServiceCancellation(this.wsCallBack))
			{
				bool success = this.myConnections[myActualConnection].PlasticAnalysis(silent.Value,
					out List<FemSolverServiceTask> requests, wsCancellation.GetCancellationToken());
				return new BoolParam() { Value = success };
			}
		}

        /// <summary>
        /// Adds or removes a cancellation listener on the callback; with no callback the call does
        /// nothing.
        /// </summary>
        public void CancelHandler(EventHandler cancelHandler, bool add)
		{
			if (this.wsCallBack != null)
			{
				if (add)
					this.wsCallBack.CancellationEvent += cancelHandler;
				else
			    	this.wsCallBack.CancellationEvent -= cancelHandler;
			}
		}

		/// <summary>
		/// Analyses the given connection even when it is not the active one. An unknown connection
		/// is loaded first through DirectSetConnItem, which makes it active, and then the previous
		/// active connection is restored by refreshing it with its own data.
		/// </summary>
		public BoolParam PlasticAnalysisAll(ConnectionDataContract connection, BoolParam silent)
		{
			using (WsServiceCancellation wsCancellation = new WsServiceCancellation(this.wsCallBack))
			{
				var connId = connection.HeaderData.ConnectionID;
				if (!myConnections.ContainsKey(connId))
				{
					var oldActConnId = this.myActualConnection;
					this.DirectSetConnItem(connId, connection);
					// With no previous active connection, the newly loaded one stays active
					// afterwards.
					if (oldActConnId != Guid.Empty)
						this.DirectSetConnItem(oldActConnId,
							((IConnectionDataRepository) this.myConnections[oldActConnId]).DataWs);
				}

			    // Indexed by the connection's own id, so a connection that was already loaded is
			    // analysed without being activated.
			    bool success = this.myConnections[connId].PlasticAnalysis(silent.Value, out List<FemSolverServiceTask> requests, wsCancellation.GetCancellationToken());
				return new BoolParam() { Value = success };
			}
        }

		/// <summary>
		/// The drawing setup is not passed on; only the silent flag and the cancellation token
		/// reach the item.
		/// </summary>
		public BoolParam StabilityAnalysis(BoolParam silent, ConnectionDrawingSetup drawingSetup)
		{
			using (WsServiceCancellation wsCancellation = new WsServiceCancellation(this.wsCallBack))
			{
				var success = myConnections[myActualConnection].StabilityAnalysis(silent.Value, out List<FemSolverServiceTask> requests, wsCancellation.GetCancellationToken());
				return new BoolParam() { Value = success };
			}
		}

		public BoolParam AnalysisResultsReadyAll()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].AnalysisResultsReadyAll() };
		}

		public BoolParam AnalysisResultsSingularity(ConnectionDrawingSetup drawingSetup)
		{
			return new BoolParam() { Value = myConnections[myActualConnection].AnalysisResultsSingularity(drawingSetup) };
		}

		public BoolParam AnalysisResultsReady(ConnectionDrawingSetup drawingSetup)
		{
			return new BoolParam() { Value = myConnections[myActualConnection].AnalysisResultsReady(drawingSetup) };
		}
		public BoolParam BucklingAnalysisResultsReady(ConnectionDrawingSetup drawingSetup)
		{
			return new BoolParam() { Value = myConnections[myActualConnection].BucklingAnalysisResultsReady(drawingSetup) };
		}
		public BoolParam BucklingAnalysisResultsReadyAll()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].BucklingAnalysisResultsReadyAll() };
		}

		/// <summary>
		/// Asks the helper about the active connection model rather than the item itself.
		/// </summary>
		public BoolParam GetIsDataBp()
		{
			return new BoolParam() { Value = ConnectionModelHelper.GetIsDataBp(myConnections[myActualConnection].ConnectionModel) };
		}

		public BoolParam GetBucklingAvailable()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].GetBucklingAvailable() };
        }

        public BoolParam CheckBasicModuleAvailable()
        {
            return new BoolParam() { Value = myConnections[myActualConnection].CheckBasicModuleAvailable() };
        }

        #endregion

        #region checkTools
        public BoolParam GetDetailing()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].GetDetailing() };
		}

		/// <summary>
		/// The item's cone breakout check type is an enum, sent as its integer value.
		/// </summary>
		public IntParam GetConeBreakout()
		{
			return new IntParam() { Value = (int)myConnections[myActualConnection].GetConeBreakoutCheckType() };
		}

        public BoolParam AreAllBoltsShearTypesInteraction()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].AreAllBoltsShearTypesInteraction() };
		}

		public BoolParam AreAnchorsStraight()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].AreAnchorsStraight() };

		}
		public BoolParam AreStandoffAnchors()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].AreStandoffAnchors() };

		}

		public BoolParam IsBasePlateForceTransferedByShearOfShearIron()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].IsBasePlateForceTransferedByShearOrShearIron() };

		}

		public BoolParam IsBasePlateForceTransferedByShearOfShearLugOnly()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].IsBasePlateForceTransferedByShearLugOnly() };

		}

		public BoolParam IsBoltShearAvailable()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].IsBoltShearAvailable() };
		}

        public IntParam MaxNumShearPlanes()
        {
            return new IntParam() { Value = myConnections[myActualConnection].MaxNumShearPlanes() };
        }

		public IntParam GetCapacityDesignPropertyBeam()
		{
			return new IntParam() { Value = myConnections[myActualConnection].GetCapacityDesignPropertyBeam() };

		}

		public DoubleParam GetCapacityDesignPropertyMy()
		{
			return new DoubleParam() { Value = myConnections[myActualConnection].GetCapacityDesignPropertyMy() };
		}

		/// <summary>
		/// Collects the operation ids of every connected beam that appears among the dissipative
		/// parts of all dissipative zones and packs them into bytes.
		/// </summary>
		public ObjectParam GetCapacityDesignBeams()
		{
			var int32s = (from b in myConnections[myActualConnection].ConnectionModel.DissipativeZones.Values.SelectMany<IDissipativeZone, IConnectionPart>((IDissipativeZone z) => z.DissipativeParts).Where<IConnectionPart>((IConnectionPart p) => p is IConnectedBeam)
                          select b.OperationId).ToArray<int>();
			// Four bytes per id; for example three beams with ids 1, 4, 7 give a twelve-byte
			// array.
			byte[] numArray = new byte[(int)int32s.Length * 4];
			// Buffer.BlockCopy copies the raw int memory, so each id is laid out in the machine's
			// native byte order.
			Buffer.BlockCopy(int32s, 0, numArray, 0, (int)numArray.Length);
			return new ObjectParam() { Value = numArray };
		}

        public IntParam GetWeldEval()
        {
            return new IntParam() { Value = myConnections[myActualConnection].GetWeldEval() };
        }

        #endregion

        #region ConTopologyTester

        public BoolParam GetIsDataBt()
        {
            return new BoolParam() { Value = myConnections[myActualConnection].GetIsDataBt() };
		}

        public BoolParam GetIsDataBf()
		{
			return new BoolParam() { Value = myConnections[myActualConnection].GetIsDataBf() };
		}

        /// <summary>
        /// Opens another project file, loads the connection with the given external id from it and
        /// compares its topology with the active connection; when a non-empty beam mapping results,
        /// that mapping is also saved as load import info for the active connection.
        /// </summary>
        public Dictionary<IntParam, BeamLoadsImportMappingData> TestConnectionTopology(StringParam connectionFile, GuidParam connIdExternal)
		{
            var model = SyneLin.WsBase.SharedAppData.Container.Resolve<IMprlManager>();

			Dictionary<IntParam, BeamLoadsImportMappingData> result = null;
			using (var project = new SyneLin.IdeaProject(model))
			{
                project.Open(connectionFile.Value);

                // The project's working directory holds the connection data file, and
                // GetConProjFileName creates its folder if missing.
                var data = ConProjectTools.ReadConnectionData(GetConProjFileName(project.ServiceInputParam.StructModelWorkingDirectory));

				using (var service = new ConDataProviderService(new WsServiceCallbackImpl()))
				{
					byte[] openRes = null;
					SyneLin.Services.WsServiceInitData<Data.ConDataContract> serviceData = new SyneLin.Services.WsServiceInitData<Data.ConDataContract>();
					serviceData.AppName = "Con";
					serviceData.SubApp = "con";
					serviceData.ServiceInitData = data;
					// The service (a WsService) completes the open and calls the callback before
					// BeginOpenService returns, so GetModel can follow at once; openRes is never read.
					service.BeginOpenService(SyneLin.Common.DataSerializer<SyneLin.Services.WsServiceInitData<Data.ConDataContract>>.WriteBIN(serviceData), delegate (IAsyncResult res)
					{
						openRes = service.EndOpenService(res);
					}, null);
					service.GetModel(connIdExternal.Value, out SyneLin.Connections.Model.IConnectionModel connectionModel, out IConnectionEditorContext context, 0);

					// The external model is compared against the active item's model, so a
					// connection must be active.
					result = ConnectionEditorTools.TestConnectionTopology(connectionModel, ((IConnectionDataRepository)myConnections[myActualConnection]).ConnectionOperations.ConnectionModel);

					// A null or empty mapping skips the file write but is still returned to the
					// caller.
					if (result != null && result.Any())
                    {
						var myConnection = myConnections[myActualConnection] as ConnEditorItem;
						var connectionLoadInfo = new ConnectionLoadInfo()
						{
							Description = connectionFile.Value,
							BeamMapping = new List<SyneLin.OpenModel.Connection.BeamLoadsImportMappingData>()
						};
						foreach (var item in result)
                        {
							// Only the beam ids and the three force coefficients are copied into
							// the open-model mapping type.
							SyneLin.OpenModel.Connection.BeamLoadsImportMappingData data1 = new SyneLin.OpenModel.Connection.BeamLoadsImportMappingData() { BeamID = item.Value.BeamID, CADBeamID = item.Value.CADBeamID,
                                CoeffVM_X = item.Value.CoeffVM_X, CoeffVM_Y = item.Value.CoeffVM_Y, CoeffVM_Z = item.Value.CoeffVM_Z};
							connectionLoadInfo.BeamMapping.Add(data1);
						}
						StringBuilder sb = myConnection.SerializeObject(connectionLoadInfo, typeof(ConnectionLoadInfo));
						// The XML text lands under the active connection's project root, named
						// after its connection id.
						WriteConnectionLoadInfo(myConnection.ProjectPathRoot, myConnection.ConnectionID.ToString(), sb.ToString());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes the text as UTF-16 to
		/// ProjectPathRoot/ProjectDir/LoadsImportDirectory/{ConnectionID}.xml, creating the folder
		/// first and replacing any existing file.
		/// </summary>
		protected  void WriteConnectionLoadInfo(string ProjectPathRoot, string ConnectionID, string result)
		{
			
			if (!Directory.Exists(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.LoadsImportDirectory)))
			{
				Directory.CreateDirectory(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.LoadsImportDirectory));
			}

			File.WriteAllText(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.LoadsImportDirectory, $"{ConnectionID}.xml"), result, Encoding.Unicode);
		}

		/// <summary>
		/// Builds a throwaway connection from a topology recipe only to compute its topology code.
		/// It uses EC defaults: steel with id 1 and concrete with id 2, and no cross sections or
		/// bolts. The temporary item never enters myConnections and is disposed before returning.
		/// </summary>
		public InsignedLongParam GetTopologyCode(TopologyConnection topologyRecipe)
        {
			Dictionary<int, MaterialData> materials = new Dictionary<int, MaterialData>();
			MaterialMprlData steel = MaterialMprlData.DefaultSteel(CodeType.EC);
			steel.Id = 1;
			MaterialMprlData concrete = MaterialMprlData.DefaultConcrete(CodeType.EC);
			concrete.Id = 2;
            materials.Add(1, new MaterialData() { IdMprl = steel, Id = 1 });
            materials.Add(2, new MaterialData() { IdMprl = concrete, Id = 2 });

			Dictionary<int, CrossSectionData> crosssections = new Dictionary<int, CrossSectionData>();
			Dictionary<int, BoltAssemblyData> bolts = new Dictionary<int, BoltAssemblyData>();

			// A separate provider over the same container creates the workspace data from the
			// recipe.
			ConnectionDataManagerProvider p = new ConnectionDataManagerProvider(this.Container);
			var data = p.CreateNewDataFromTopology(topologyRecipe, materials, crosssections, bolts, new StringParam() { Value = "fake" },new IntParam() { Value = (int)CodeType.EC});
			CreateConnectionModelCommand cc = this.Container.Resolve<CreateConnectionModelCommand>();
			CreateConnectionModelCommandArg arg = new CreateConnectionModelCommandArg();
			// The model is built into these operations by the create command, and the topology is
			// read from them afterwards.
			var connectionOperations = this.Container.Resolve<IConnectionOperations>();
			arg.WsData = data.Data;
			// The EC code setup is read from stored settings under the code setup GUID and placed
			// into the data keyed by the EC code value; when nothing is stored, LibData stays
			// null.
			var libData = SettingsStorage.ReadData(typeof(LibItemData), new Guid(CodeSetupGUID.GetID(CodeType.EC)).ToString()) as LibItemData;
			var codeSetup = new WsLibData()
			{
				TypeId = new Guid(CodeSetupGUID.GetID(CodeType.EC)),
				LibData = libData ?? null
			}; 
			arg.WsData.CodeSetup.Add((int)CodeType.EC, codeSetup);
			
			arg.ConnectionOperations = connectionOperations;
            arg.LibCmdFactory = LibCmdFactory;

            ParameterOverrides overrides = new ParameterOverrides();
            overrides.Add("context", this);
            overrides.Add("wsCallBack", this.wsCallBack);
            overrides.Add("solverService", this.solverService);
            // Resolved with the same overrides as ReadData except the cost service, so it gets
            // this editor as its context while staying outside the cache.
            var connectionEditor = this.Container.Resolve<ConnEditorItem>(overrides.OnType<ConnEditorItem>());
			connectionEditor.DirectInitialize(arg.WsData);
			// Creates the connection model inside the temporary item's script context from the
			// prepared argument.
			cc.Create(connectionEditor.ScriptContext, arg);
			ConnectionTopologyFactory topologyFactory = new ConnectionTopologyFactory();
			var tt = topologyFactory.GetTopology(new ConModelToTopologyData(connectionOperations.ConnectionModel as IConnectionModel));
			connectionEditor.Dispose();
			return new InsignedLongParam() { Value = tt.TopologyCode };
        }

		/// <summary>
		/// Returns projTempDir/ModelerDataDirectory\Data.wsCon, creating the folder unless
		/// createDir is false; the separator before the file name is a literal backslash.
		/// </summary>
		private string GetConProjFileName(string projTempDir, bool createDir = true)
		{
			string projectDir = Path.Combine(projTempDir, DefaultFileNames.ModelerDataDirectory);
			if (createDir && (!Directory.Exists(projectDir)))
			{
				Directory.CreateDirectory(projectDir);
			}
			return $@"{projectDir}\Data.wsCon";
		}


		/// <summary>
		/// Compares the topology of the active connection with another loaded connection; connId
		/// must already be in myConnections or indexing throws.
		/// </summary>
		public Dictionary<IntParam, BeamLoadsImportMappingData> TestConnectionTopologyInternal(GuidParam connId)
		{
			var act = (IConnectionDataRepository)myConnections[myActualConnection];
			var connectionModel = act.ConnectionOperations.ConnectionModel;

			var operation = (IConnectionDataRepository)myConnections[connId.Value];
			var connectionModel2 = operation.ConnectionOperations.ConnectionModel;

			return ConnectionEditorTools.TestConnectionTopology(connectionModel, connectionModel2);
		}

		/// <summary>
		/// Copies loads into the target connection only when the topology comparison returns a
		/// mapping; any non-null mapping, even an empty one, passes, and null is returned
		/// otherwise.
		/// </summary>
		public CopyLoadsResponse CopyLoadsToConnection(GuidParam connId)
		{
			var act = (IConnectionDataRepository)myConnections[myActualConnection];
			var connectionModel = act.ConnectionOperations.ConnectionModel;

			var operation = (IConnectionDataRepository)myConnections[connId.Value];
			var connectionModel2 = operation.ConnectionOperations.ConnectionModel;

			var topologyCheck = ConnectionEditorTools.TestConnectionTopology(connectionModel, connectionModel2);
			if (topologyCheck != null)
            {
				// The target connection's workspace data is what gets handed to the copy.
				return ConnectionEditorTools.CopyLoadsToConnection(operation.DataWs);
			}

			return null;
        }

		/// <summary>
		/// Requires the active item to be a ConnEditorItem, since project info is read from its
		/// persistence object.
		/// </summary>
		public List<Tuple<string, string>> GetProjectInfo()
		{
			var handler = new GetProjectInfoHandler();
			var persistance = (myConnections[myActualConnection] as ConnEditorItem).ConnItemPersitence;
			return handler.GetResponse(persistance);
        }

		public List<InternalForcesData> CalcResistances()
		{
			return myConnections[this.myActualConnection].CalcResistances();
		}

		/// <summary>
		/// Balances the given internal forces against the active connection model.
		/// </summary>
		public InternalForcesData CalcLoadBalance(List<InternalForcesData> input)
        { 
			return ConnectionEditorTools.CalcLoadBalance(input, myConnections[this.myActualConnection].ConnectionModel);
		}

		/// <summary>
		/// Maps a beam operation id to the beam number used by the active model.
		/// </summary>
		public IntParam BeamByOperationId(IntParam beamOperationId)
        {
			int beam = ConnectionEditorTools.BeamByOperationId(beamOperationId.Value, myConnections[myActualConnection].ConnectionModel);
			return new IntParam() { Value = beam };
		}

		public DoubleParam CalcForcesPosition(IntParam beamId, BoolParam isBegin)
        {
			return ConnectionEditorTools.CalcForcesPosition(beamId.Value, myConnections[this.myActualConnection].ConnectionModel);
		}

		public void RaiseChangeData(List<StringParam> changedProperties)
		{
		}

		protected override List<WsDataRecord> ReadData(string idRead)
		{
			return base.ReadData(idRead);
		}

        /// <summary>
        /// Recorder hook: writes of any contract go to the active item.
        /// </summary>
        protected override void WriteData(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
		{
			myConnections[myActualConnection].Write(idContract, type, data);
		}

        /// <summary>
        /// Recorder hook: validation messages come from the active item.
        /// </summary>
        protected override string ValidateData(string idContract, List<WsDataRecord> data)
        {
            return myConnections[myActualConnection].ValidateData(idContract, data);
        }
		#endregion

		#region 3D scene methods

		/// <summary>
		///     Assings viewport to scene controller
		/// </summary>
		public void AssignViewportToController(IViewport viewport)
		{
			// Only the first viewport creates the controller; later calls with other viewports are
			// ignored, so the controller keeps drawing into the first one.
			if (myScene3DController == null)
			{
				myScene3DController = new Scene3DController(viewport);
                myScene3DController.PresentationSetup.PaletteSetting = paletteSettings;

			}
		}
		/// <summary>
		/// Requires AssignViewportToController to have run, since the controller is created there.
		/// </summary>
		public IClippingBoxService GetClippingBoxService()
		{
			return this.myScene3DController.ClippingBoxService;
        }

		/// <summary>
		/// Regenerate scene - regenerate geometry
		/// </summary>
		public void SceneRegenerateGeometry(AdditionalPresentationData addData,ConnectionDrawingSetup drawingSetup)
		{
			// With no active connection nothing is drawn.
			if (myActualConnection != Guid.Empty)
			{
				// CanZommAll is passed to the drawing and then reset, so only the first redraw
				// after the item sets it zooms to fit.
				myScene3DController.DrawGeometryView((IConnectionDataRepository)myConnections[myActualConnection], drawingSetup,
					myConnections[myActualConnection].CanZommAll, false, addData);
				myConnections[myActualConnection].CanZommAll = false;
			}
		}
		/// <summary>
		/// Regenerate scene - regenerate loads
		/// </summary>
		public void SceneRegenerateLoads(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup)
		{
			if (myActualConnection != Guid.Empty)
			{
				myScene3DController.DrawLoadsView((IConnectionDataRepository)myConnections[myActualConnection], drawingSetup,
					myConnections[myActualConnection].CanZommAll, addData);
				myConnections[myActualConnection].CanZommAll = false;
			}
		}


		/// <summary>
		/// Regenerate scene - regenerate design
		/// </summary>
		public void SceneRegenerateDesign(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
		{
			if (myActualConnection != Guid.Empty)
			{
				// The design view is drawn for the stiffness task or when selected transparency
				// shows plasticity; the loads task gets the loads view and every other case falls
				// back to geometry.
				if (drawingSetup.ActualViewType == TaskIdent.Stiffness ||
					(drawingSetup.Transparency == eConnectionTransparency.Selected && drawingSetup.SelectedPresentation == eSelectedPresentation.Plasticity))
				{
					myScene3DController.DrawDesignView((IConnectionDataRepository)myConnections[myActualConnection],
						drawingSetup, checkSetup, myConnections[myActualConnection].ConnectionAnalysisSetup,
						myConnections[myActualConnection].CanZommAll, addData);
				}
				else if (drawingSetup.ActualViewType == TaskIdent.Loads)
				{
					myScene3DController.DrawLoadsView((IConnectionDataRepository)myConnections[myActualConnection], drawingSetup,
						myConnections[myActualConnection].CanZommAll, addData);
				}
				else
				{
					myScene3DController.DrawGeometryView((IConnectionDataRepository)myConnections[myActualConnection], drawingSetup,
						myConnections[myActualConnection].CanZommAll, false, addData);
				}

				// Zoom-to-fit is consumed whichever branch drew the scene.
				myConnections[myActualConnection].CanZommAll = false;
			}
		}

		/// <summary>
		/// Regenerate scene - regenerate check
		/// </summary>
		public void SceneRegenerateCheck(CheckSetupData setup, ConnectionDrawingSetup drawingSetup)
		{
			// Check drawing needs the active item's analysis setup besides the check setup.
			if (myActualConnection != Guid.Empty)
			{
				myScene3DController.DrawCheckView((IConnectionDataRepository)myConnections[myActualConnection], drawingSetup, setup,
					myConnections[myActualConnection].ConnectionAnalysisSetup,
					 myConnections[myActualConnection].CanZommAll, false);
				myConnections[myActualConnection].CanZommAll = false;
			}
		}

		/// <summary>
		/// View setup is left to the active item; unlike the regenerate members it does not check
		/// for an empty id.
		/// </summary>
		public void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup)
		{
			myConnections[myActualConnection].SceneSetView(viewport, drawingSetup);
		}

        /// <summary>
        /// Clears the whole shared scene and returns the active item's non-conformity issues for
        /// the new selection.
        /// </summary>
        public GALVENO.Services.NonConformity.INonConformityIssues ItemChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup)
        {
			myScene3DController.ClearScene();

            return myConnections[this.myActualConnection].ScriptContext.NonConformityIssues;
        }

		/// <summary>
		/// A data change invalidates results of every loaded connection, not just the active one,
		/// and the results scene is hidden.
		/// </summary>
		public GALVENO.Services.NonConformity.INonConformityIssues ItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup)
		{
			// delete results
			ideaLogger.LogDebug("Item data changed.");
			foreach (var item in myConnections)
			{
				item.Value.DeleteResults();
			}

			myScene3DController.HideResultScene();
			return myConnections[this.myActualConnection].ScriptContext.NonConformityIssues;
		}
		/// <summary>
		/// Narrower form that drops only the active connection's results.
		/// </summary>
		public GALVENO.Services.NonConformity.INonConformityIssues ActualItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup)
		{
			// delete results
			myConnections[this.myActualConnection].DeleteResults();

			myScene3DController.HideResultScene(); 
			return myConnections[this.myActualConnection].ScriptContext.NonConformityIssues;
		}
		#endregion

		#region Connection browser templates

		/// <summary>
		/// The active item builds the template and returns its file name with the content bytes.
		/// </summary>
		public (string fileName, byte[] content) CreateConnectionBrowserTemplate(IViewport viewport, bool sortMembers)
		{
			return (myConnections[this.myActualConnection]).CreateConnectionBrowserTemplate(viewport, sortMembers);
		}
		/// <summary>
		/// Serializes the active connection model in the open model format as indented camel-case
		/// JSON.
		/// </summary>
		public StringParam ExportToIOM(StringParam format)
		{
			// Switches the calling thread to invariant culture, which stays in effect on that
			// thread after this call returns.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

			ConnectionExporter export = new ConnectionExporter();

			var iom = export.ExportToIOM(this.myConnections[myActualConnection].ConnectionModel);

			var jsonSerializerSettings = new JsonSerializerSettings
			{
				ContractResolver = new ContractResolver()
			};
			var res = JsonConvert.SerializeObject(iom, Newtonsoft.Json.Formatting.Indented, jsonSerializerSettings);

			return new StringParam() { Value = res};
		}		

		/// <summary>
		/// Exports the active connection model together with its workspace data and tube division
		/// settings to an XML document of the open model container.
		/// </summary>
		public StringParam ExportToIOMModel(StringParam format)
        {
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

			ConnectionExporter export = new ConnectionExporter();
			ConnectionDataContract connData = null;
			IScriptExecutionContext context = null;
			// The workspace data and script context are only available when the active item is a
			// ConnEditorItem.
			var conn = this.myConnections[myActualConnection] as ConnEditorItem;
			if (conn != null)
			{
				 connData = conn.DataWs;
				 context = conn.ScriptContext;
			}

			var iom = export.ExportToIOMModel(myConnections[myActualConnection].ConnectionModel, connData, context.DivisionCylindricalTubes, context.DivisionRectangularTubes);
			
			XmlSerializer serializer = new XmlSerializer(typeof(OpenModelContainer));
			string res = "";

			// Writing through a StringWriter makes the XML declaration state UTF-16, the writer's
			// encoding.
			using (StringWriter textWriter = new StringWriter())
			{
				using (XmlWriter xmlWriter = XmlWriter.Create(textWriter))
				{
					serializer.Serialize(xmlWriter, iom);
					res = textWriter.ToString();
				}
			}

			return new StringParam() { Value = res };
		}

		public StringParam SelectTemplate()
		{
			return this.myConnections[this.myActualConnection].SelectTemplate();
		}

		/// <summary>
		/// Reads a template file and returns the command id of every manufacturing operation in its
		/// sequence, formatted with hyphens.
		/// </summary>
		public List<string> GetOperationIdentsFromTemplate(string template)
		{
			List<string> commands = new List<string>();
			using (FileStream fs = new FileStream(template, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				var templateVersion = 0;
				fs.Seek(0, SeekOrigin.Begin);

				XmlDocument doc = new XmlDocument();
				doc.Load(fs);
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
				nsmgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
				// The Version element is looked up in the data contract namespace; text that does
				// not parse leaves the version at 0.
				int.TryParse(doc.SelectSingleNode("//dc:Version", nsmgr).InnerText, out templateVersion);
				// Templates with a Version above 28 are rejected before the template is
				// deserialized.
				if (templateVersion > 28)
				{
					throw new InvalidOperationException("I can not apply the Template created in later version.");
				}

				// The stream is rewound because XmlDocument.Load left it at the end, and it is
				// then read again as UTF-16 text.
				fs.Seek(0, SeekOrigin.Begin);
				using (StreamReader sr = new StreamReader(fs, Encoding.Unicode))
				{
					ConnectionTemplate template2 = ConnectionTemplatesTools.XmlToTemplate(sr.ReadToEnd());
					foreach (ManufacturingOperationData operation in template2.Sequence.Operations)
					{
						commands.Add(operation.CommandId.ToString("D"));
					}
				}
			}


			return commands;
		}
		#endregion

        #region pictures
        public void AddPictureIntoGallery(IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
		{
			myConnections[this.myActualConnection].AddPictureIntoGallery(viewport, drawingSetup, checkSetup);
        }

		public void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
		{
			myConnections[this.myActualConnection].Add2DPictureIntoGallery(drawingSetup, checkSetup);
		}

		/// <summary>
		/// Opens the picture gallery with a catch-all "*" entry first, then one entry per
		/// connection in the project whose query matches that connection's id.
		/// </summary>
		public void OpenGallery()
		{
			List<Tuple<string, ITemplateRequest>> conns = new List<Tuple<string, ITemplateRequest>>();
			conns.Add(new Tuple<string, ITemplateRequest>("*", new SimpleStringRequest("")));
			foreach (var item in ((IConnectionDataRepository)myConnections[myActualConnection]).DataWs.ConnectionsInProject)
			{
				// The N format writes the id as 32 hex digits without hyphens, the same form
				// RemoveConnectionFromGallery searches with.
				ITemplateRequest req = new SimpleStringRequest($"Connection AND {item.Key:N}");
				conns.Add(new Tuple<string, ITemplateRequest>(item.Value, req));
			}
			myConnections[myActualConnection].GetPictureGalleryController().ShowGalleryDialog(conns, System.Windows.Application.Current.MainWindow);
		}

		/// <summary>
		/// Uses the gallery controller of the given connection, which must be loaded, and removes
		/// every item matching its id.
		/// </summary>
		public void RemoveConnectionFromGallery(Guid connectionId)
		{
			var req = new SimpleStringRequest($"Connection AND {connectionId:N}");
			var controller = myConnections[connectionId].GetPictureGalleryController();
			var items = controller.GetGalleryItems(req);
			controller.RemoveGalleryItems(items);
		}

		/// <summary>
		/// Skipped when no connection is active.
		/// </summary>
		public void CreateThumbnail()
		{
            if (myActualConnection != Guid.Empty)
            { 
				myConnections[this.myActualConnection].CreateThumbnail();
			}
		}

		/// <summary>
		/// Deletes ProjectWorkingDir/ProjectDir/Thumbnails/{connId}.png when it exists; the working
		/// directory is a string registered in the container under "ProjectWorkingDir".
		/// </summary>
		public void DeleteThumbnail(Guid connId)
        {
			var thumbail = Path.Combine(this.myContainer.Resolve<string>("ProjectWorkingDir"), DefaultFileNames.ProjectDir, "Thumbnails", $"{connId.ToString()}.png");
			if(File.Exists(thumbail))
            { 
				File.Delete(thumbail);
			}
        }

		#endregion
		public void OpenTemplateManager()
        {
			this.myConnections[myActualConnection].OpenTemplateManager();
		}

		/// <summary>
		/// Typology of the active connection, restricted by the given filter.
		/// </summary>
		public PrideZa.ConDesignProposer.Common.ConTypology GetConTypology(IEnumerable<int> filter)
        {
			return this.myConnections[myActualConnection].GetConTypology(filter);
		}

		public List<string> GetOpIdentsFromConDesignItem(PrideZa.ConDesignProposer.Common.IConDesignItem designItem, PrideZa.ConDesignProposer.Common.ConTypology typology)
        {
			return this.myConnections[myActualConnection].GetOpIdentsFromConDesignItem(designItem, typology);
		}

		#region PresentationServices
		public Scene2D LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData)
		{
			return this.myConnections[myActualConnection].LegendScene(drawingSetup, setup, checkResultsData);
		}

		public Scene2D DetailedScene(ConnectionDrawingSetup drawingSetup)
		{
			return this.myConnections[myActualConnection].DetailedScene(drawingSetup);
		}

		public Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
		{
			return this.myConnections[myActualConnection].CheckResultsScene(drawingSetup, drawSetup, checkResultsData);
		}

		public CartesianChartModel StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
		{
			return this.myConnections[myActualConnection].StiffnessChartModel(drawingSetup, drawSetup, checkResultsData);
		}

		public CartesianChartModel TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
		{
			return this.myConnections[myActualConnection].TotalCapacityChartModel(drawingSetup, drawSetup, checkResultsData);
		}

		#region Pictures

		/// <summary>
		/// Renders the legend scene to an image of the requested size, with no check setup and no
		/// results.
		/// </summary>
		public byte[] LegendPicture(ConnectionDrawingSetup drawingSetup, IntParam width, IntParam height)
		{
			return WsServicePicture.CreateOutput(width.Value, height.Value, () => this.LegendScene(drawingSetup, null, null));
		}

		public byte[] DetailedPicture(ConnectionDrawingSetup drawingSetup, IntParam width, IntParam height)
		{
			return WsServicePicture.CreateOutput(width.Value, height.Value, () => this.DetailedScene(drawingSetup));
		}

        /// <summary>
        /// The check results scene is rendered without result data, leaving the item to supply it.
        /// </summary>
        public byte[] CheckResultsPicture(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, IntParam width, IntParam height)
        {
			return WsServicePicture.CreateOutput(width.Value, height.Value, () => this.CheckResultsScene(drawingSetup, drawSetup, null));
		}
        #endregion
        #endregion
 		#endregion

        public Scene3DController SceneController => this.myScene3DController;

        /// <summary>
        /// Disposes every cached item and drops the dictionary, so any later call that indexes
        /// connections fails.
        /// </summary>
        public void Dispose()
		{
			if (myConnections != null)
			{ 
				foreach (var c in myConnections.Values)
				{ c.Dispose(); }
			}

			myConnections = null;

			if (myScene3DController != null)
			{ 
				((IDisposable)myScene3DController).Dispose();
			}
		}

		/// <summary>
		/// Disposes and forgets a loaded connection and deletes its data folder under the project
		/// root recursively; an id not loaded leaves the disk untouched. The active id is cleared
		/// whenever it matches, loaded or not.
		/// </summary>
		public void RaiseConnectionDeleted(GuidParam connId)
		{
			if (myConnections.ContainsKey(connId.Value))
			{
				var conn = myConnections[connId.Value] as ConnEditorItem;
				// The folder path is built before the item is disposed, since it comes from the
				// item itself.
				var connectionDataPath = Path.Combine(conn.ProjectPathRoot, connId.Value.ToString());
				myConnections[connId.Value].Dispose();
				myConnections.Remove(connId.Value);
				if (Directory.Exists(connectionDataPath))
				{				
					Directory.Delete(connectionDataPath,  true);
				}
			}
			if (myActualConnection == connId.Value)
			{ 
				myActualConnection = Guid.Empty;
			}
		}

        #region DataProvider Interface implementation

        /// <summary>
        /// Check results for the active connection under the given setup.
        /// </summary>
        public CheckResultsData GetCheckResultsData(CheckSetupData setup)
        {
			var res =  myConnections[this.myActualConnection].GetCheckResultsData(setup);
			return res;
		}

		public CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup)
		{
			var res = myConnections[this.myActualConnection].GetCheckResultsDataBuckling(resData, setup);
			return res;
		}

		public CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup)
        {
			return this.myConnections[this.myActualConnection].GetCheckResultsDataNonconformity(setup);
        }

        /// <summary>
        /// Stores the palette for controllers created later and applies it at once to an existing
        /// controller, so it works before or after a viewport is assigned.
        /// </summary>
        public void SetPaletteSetting(PaletteSettingData palette)
        {
	        this.paletteSettings = palette;

			if (this.myScene3DController != null)
				this.myScene3DController.PresentationSetup.PaletteSetting = palette;
        }

		/// <summary>
		/// Builds bolt assembly data for a fastener using the active connection's design code and a
		/// conversion table over its materials.
		/// </summary>
		public BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId)
		{
			return ConnectionModelHelperLite.GetBoltAssemblyData(myContainer, mprlId, 
                ((IConnectionDataRepository)myConnections[myActualConnection]).DataWs.HeaderData.DesignCode, this.GetMaterialTable((IConnectionDataRepository)myConnections[myActualConnection]));
        }

		public MaterialMprlData ExtractMaterialMprlData(FastenerMprlData mprlId)
		{
			var designCode = ((IConnectionDataRepository)myConnections[myActualConnection]).DataWs.HeaderData.DesignCode;
			return ConnectionModelHelper.ExtractMaterialMprlData(mprlId, designCode);
		}

        /// <summary>
		/// Method provides data for plate editor
		/// </summary>
		/// <param name="operationId">Operation ID with plate</param>
		/// <param name="partType">Plate type</param>
		/// <returns>Data for plate editor</returns>
		public PlateEditorReadOnlyData PlateEditorReadOnly(IntParam operationId, IntParam partType)
        {
			return PlateEditorTools.PlateEditorReadOnly(((IConnectionDataRepository)myConnections[myActualConnection]).ConnectionOperations, operationId.Value, partType.Value);
		}

        /// <summary>
        /// Converts anchor positions into the plate's local coordinate system for the given
        /// operation and part type.
        /// </summary>
        public AnchoringEditorData2 PlateEditorTransformAnchorsToPlateLCS(IntParam operationId, IntParam partType, AnchoringEditorData2 anchors)
        {
			return PlateEditorTools.PlateEditorTransformAnchorsToPlateLCS(((IConnectionDataRepository)myConnections[myActualConnection]).ConnectionOperations, operationId.Value, partType.Value, anchors);
		}

        /// <summary>
        /// Inverse of the previous conversion: from plate coordinates back to the grid system.
        /// </summary>
        public AnchoringEditorData2 PlateEditorTransformAnchorsToGridLCS(IntParam operationId, IntParam partType, AnchoringEditorData2 anchors)
		{
			return PlateEditorTools.PlateEditorTransformAnchorsToGridLCS(((IConnectionDataRepository)myConnections[myActualConnection]).ConnectionOperations, operationId.Value, partType.Value, anchors);
		}

		/// <summary>
		/// Resets the shared controller onto the given viewport and forces that viewport to
		/// repaint.
		/// </summary>
		public void SceneClean(IViewport viewport)
		{
			myScene3DController.ResetController(viewport);
			viewport.Invalidate();
		}

		public CMEntityInfo GetCMEntityProperties(object entity)
		{
			return this.myConnections[myActualConnection].GetCMEntityProperties(entity);
		}

		public IEnumerable<CMEntityInfo> GetCMEntityPropertiesList(IEnumerable<CI.DataModel.IModelItem> entities)
		{
			return this.myConnections[myActualConnection].GetCMEntityPropertiesList(entities);

		}

		public IEnumerable<CI.DataModel.IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection)
		{
			return this.myConnections[myActualConnection].ParseSelectionList(selection);
		}

		/// <summary>
		/// Same load-then-restore sequence as PlasticAnalysisAll, so results of an unloaded
		/// connection can be deleted without changing which connection stays active.
		/// </summary>
		public void DeleteResults(ConnectionDataContract connection)
		{
			var connId = connection.HeaderData.ConnectionID;
			if (!myConnections.ContainsKey(connId))
			{
				var oldActConnId = this.myActualConnection;
				this.DirectSetConnItem(connId, connection);
				if (oldActConnId != Guid.Empty)
					this.DirectSetConnItem(oldActConnId, ((IConnectionDataRepository)this.myConnections[oldActConnId]).DataWs);
			}

			this.myConnections[connId].DeleteResults();
		}

        public RelationsBetweenBeams GetRelationsBetweenTwoMembers(int connectedMemberID, int mainMember)
        {
			return myConnections[this.myActualConnection].GetRelationsBetweenTwoMembers(connectedMemberID, mainMember);

		}
		#endregion

		#region Internal Services
		/// <summary>
		/// Wraps the workspace materials so library lookups can translate material ids.
		/// </summary>
		private IMaterialContainerConversionTable GetMaterialTable(IConnectionDataRepository source)
		{
			return new SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter(source.DataWs.Materials);
		}
        #endregion

        #region Parameters
        public ParameterTypes GetAllParamTypes()
        {
			return GetParamService().GetAllParamTypes();
        }

        public ParameterData CreateDefaultParam(ParameterTypeData paramType)
		{
			return GetParamService().CreateDefaultParam(paramType);
		}

		public BoolParam SaveParams()
		{
			return GetParamService().SaveParams();
		}

		public ModelPropDescriptor[] GetModelProperties()
		{
			return GetParamService().GetModelProperties();
		}

		public ObjectWithParamsDesc[] GetObjectsWithParams()
		{
			return GetParamService().GetObjectsWithParams();
		}

		/// <summary>
		/// Parameter calls act on the active item's parameter service, so switching connections
		/// switches the parameter set.
		/// </summary>
		private IParametersService GetParamService()
		{
			return myConnections[myActualConnection].Parameters;
		}

		#endregion
	}
}
