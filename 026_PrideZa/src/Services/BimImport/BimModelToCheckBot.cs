/*
 * Converts BIM models into the project's structural model, then registers and persists the result.
 * Import handles one model and Sync handles several. Both open a batch transaction on the
 * project's data store, run ConvertToStructuralModel and ConvertToStructuralModelUpdate,
 * invalidate results and update the model, disconnect the store, and finish with FinalizeImport.
 * ConvertToStructuralModelUpdate exports connection points, applies connection defaults, and then
 * either writes per-connection files or calculates connections. It keeps load cases and beam
 * boundaries from any existing connection file and builds substructures when those are requested.
 * The analysis model it may create is disposed at the end of that same call.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.Connections.Data;
using SyneLin.ConnectionService.Model;
using SyneLin.ConnectionService.Service;
using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.StucturalModelFromOpenModel;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;

namespace PrideZa.Services.BimImport
{
	public partial class BimModelToCheckBot : IBimModelToCheckBot
		{
			#region Fields

			/// <summary>
			/// Manager added to the project model in FinalizeImport through AddOrUpdateMprl.
			/// </summary>
			private readonly IMprlManager _mprl;
			/// <summary>
			/// Supplies the "Connection" and "Member" modules that ClearConnections and
			/// ClearSubstructure use to remove project items.
			/// </summary>
			private readonly IModuleService _moduleService;
			/// <summary>
			/// Plugin client whose agent decides IsCad and supplies the CAD application name passed
			/// to the connection file exporter.
			/// </summary>
			private readonly IBIMPluginClient<IApplicationBIM> _plugin;
			/// <summary>
			/// Performs the actual model conversion, connection export and substructure extraction
			/// on the project's service input parameters.
			/// </summary>
			private readonly IIdeaOpenModelConverter _ideaOpenModelConverter;

			/// <summary>
			/// Static, so one logger is shared by every instance of the class.
			/// </summary>
			private static readonly IIdeaLogger _ideaLogger = IdeaLoggerFactory.Create("BimModelToCheckBot", default(LoggerCreationOptions));

			#endregion

			#region Constructor

			public BimModelToCheckBot(IMprlManager mprl, IModuleService moduleService,
			IBIMPluginClient<IApplicationBIM> plugin, IIdeaOpenModelConverter ideaOpenModelConverter)
			{
				_mprl = mprl;
				_moduleService = moduleService;
				_plugin = plugin;
				_ideaOpenModelConverter = ideaOpenModelConverter;
			}

			#endregion

			#region Public methods

			/// <summary>
			/// Opens the structural model
			/// </summary>
			/// <param name="model">Structural model</param>
			/// <param name="project"></param>
			/// <param name="requestedItemsType">Requested imported items, connections or substructures</param>
			/// <returns>Result of the import</returns>
			public BimImportResult Import(ModelBIM model, IIdeaProject project, RequestedItemsType requestedItemsType)
			{
				_ideaLogger.LogDebug("Converting to structural model");

				// The same service input parameter object is used for the whole import, so the
				// transaction, conversion and update all act on one model.
				IServiceInputParam serviceInputParam = project.ServiceInputParam;
				// Every change made by the two conversion steps happens inside this batch
				// transaction; the finally block disconnects the store even if a conversion
				// throws.
				serviceInputParam.Model.DataStore.BeginTransaction(TransactionType.BatchProcessing);
				try
				{
					ConvertToStructuralModel(requestedItemsType, project, model);
					// Called without a connection-point check because
					// ConvertToStructuralModelUpdate returns early when the model has no
					// connection points.
					ConvertToStructuralModelUpdate(requestedItemsType, project, model);
					// Existing results are invalidated before Update so that results computed on
					// the previous geometry are not kept alongside the newly imported items.
					serviceInputParam.Model.Results.Invalidate();
					serviceInputParam.Model.Update();
				}
				finally
				{
					serviceInputParam.Model.DataStore.Disconnect();
				}
				// FinalizeImport opens its own read transaction, so it must run after the batch
				// transaction above has been disconnected.
				ContainerStorageImmutable container = FinalizeImport(project);
				BimImportResult result = new BimImportResult();
				result.Messages = model.Messages;
				// The imported items are taken from the finalized container, so only items that
				// really ended up in the project storage are reported.
				result.ItemsAdd = GetImportedItems(container, model);
				result.ContainerStorage = container;
				// Success is reported with an empty error message; any failure during conversion
				// propagates as an exception instead.
				result.ErrorMessage = string.Empty;
				return result;
			}

			/// <summary>
			/// Synchronizes the project with the BIM models
			/// </summary>
			/// <param name="models"></param>
			/// <param name="itemsGroups"></param>
			/// <param name="project"></param>
			/// <returns></returns>
			public BimImportResult Sync(List<ModelBIM> models, List<BIMItemsGroup> itemsGroups, IIdeaProject project)
			{
				IServiceInputParam serviceInputParam = project.ServiceInputParam;
				// Messages from all models are merged and deduplicated with OpenMessageComparer,
				// so a message repeated in two models is reported once.
				OpenMessages openMessages = new OpenMessages();
				foreach (var openMessage in models.SelectMany(x => x.Messages.Messages).Distinct(new OpenMessageComparer()))
				{
					openMessages.AddOpenMessage(openMessage);
				}

				serviceInputParam.Model.DataStore.BeginTransaction(TransactionType.BatchProcessing);
				try
				{
					// Conversion to StructuralModel
					for (int i = 0; i < models.Count; i++)
					{
						var modelFromBim = models[i];

						RequestedItemsType requestedType;
						// Models and item groups are paired by index; with three models and two
						// groups, model 2 takes the type of group 0.
						if (i < itemsGroups.Count)
						{
							requestedType = itemsGroups[i].Type;
						}
						else
						{
							// when there are more models than item groups, the type of the first group is used
							requestedType = itemsGroups[0].Type;
						}

						ConvertToStructuralModel(requestedType, project, modelFromBim);
						// The update step only runs for models that carry connection points,
						// matching the early return inside ConvertToStructuralModelUpdate.
						if (modelFromBim.Model.ConnectionPoint.Count > 0)
						{
							ConvertToStructuralModelUpdate(requestedType, project, modelFromBim);
						}
					}

					project.ServiceInputParam.Model.Results.Invalidate();
					project.ServiceInputParam.Model.Update();
				}
				finally
				{
					project.ServiceInputParam.Model.DataStore.Disconnect();
				}

				ContainerStorageImmutable container = FinalizeImport(project);

				BimImportResult result = new BimImportResult();
				// Unlike Import, Sync reports only the merged messages and the container, and
				// leaves ItemsAdd and ErrorMessage unset.
				result.Messages = openMessages;
				result.ContainerStorage = container;

				return result;
			}

			#endregion

			#region Private methods

			/// <summary>
			/// Finalize import of BIM models
			/// </summary>
			/// <param name="project"></param>
			/// <returns>Container storage of the project</returns>
			private ContainerStorageImmutable FinalizeImport(IIdeaProject project)
			{
				_ideaLogger.LogDebug("FinalizeImport");
				// Connections are presented and the manager is registered before the container is
				// read, so the snapshot includes their effects.
				project.PresentConnections();

				project.ServiceInputParam.Model.AddOrUpdateMprl(_mprl);

				ProjectLocationInfo locationInfo = project.ProjectLocationInfo;
				// Makes sure the code-check directory and file exist before the container storage
				// is read and persisted.
				EnsureCIFilesExist(locationInfo.CodeCheckDir, locationInfo.CodeCheckFile, true);

				// A default transaction is opened just to read the container storage and is
				// disconnected in the finally block right after.
				project.ServiceInputParam.Model.DataStore.BeginTransaction(default(TransactionType));
				ContainerStorageImmutable container;
				try
				{
					container = project.ServiceInputParam.Model.DataStore.GetContainerStorage();
				}
				finally
				{
					project.ServiceInputParam.Model.DataStore.Disconnect();
				}

				_ideaLogger.LogDebug("Persist");

				// Only the connection-point container is persisted here, and a failure is only
				// logged; the container is still returned to the caller.
				if (Persist(project, container.GetContainer<IConnectionPoint>()))
				{
					_ideaLogger.LogDebug("Persist OK");
				}
				else
				{
					_ideaLogger.LogDebug("Persist FAILED");
				}

				return container;
			}

			private void ConvertToStructuralModel(RequestedItemsType type, IIdeaProject project, ModelBIM model)
			{
				// Null-conditional access keeps the log call from throwing when location info is
				// missing, but the lines below still require a non-null project.
				string modelInner = project?.ProjectLocationInfo?.XmlSolutionFile;
				_ideaLogger.LogDebug(string.Format("ModelBIM::convertToStructuralModel(): type={0}, modelInner={1}", type, modelInner));

				// The change tracker is attached to the data store before conversion so that the
				// converter's modifications are tracked.
				project.ServiceInputParam.Model.DataStore.ChangeTracker.Attach(project.ServiceInputParam.Model.DataStore);

				var serviceInputParam = project.ServiceInputParam;
				// Passed by ref because the converter may replace the service input parameter
				// object it receives.
				_ideaOpenModelConverter.ModelFromBIM(model.Model, model.Results, ref serviceInputParam);
			}

			private void ConvertToStructuralModelUpdate(RequestedItemsType requestedType, IIdeaProject ideaProject, ModelBIM modelBim)
			{
				// Falls back to "Cad" when the plugin or its agent is null or gives no additional
				// info; the name is passed on to the connection file exporter.
				string cadApplication = _plugin?.Agent?.AdditionalInfo ?? "Cad";

				_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Import connections from " + cadApplication);
				_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Export parameters");

				IdeaConImportSettings ideaConParam = new IdeaConImportSettings();
				ideaConParam.ProjectItemDir = ideaProject?.ProjectInfo?.ProjectItemDir;

				// Nothing else is done when the model has no connection points: no export,
				// analysis model, defaults or cleanup.
				if (modelBim.Model.ConnectionPoint.Count == 0)
				{
					return;
				}

				if (IsCad())
				{
					_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): For RFEM, remove all members referenced from connections");

					// In the CAD path the first BIM item takes the id of the first connection
					// point before export, so the exported connection keeps that point's id.
					modelBim.Items[0].Id = modelBim.Model.ConnectionPoint[0].Id;
				}
				IList<IConnectionPoint> currentConnections = _ideaOpenModelConverter.ExportConnection(modelBim.Items, ideaProject.ServiceInputParam);

				var serviceInputParam = ideaProject.ServiceInputParam;
				// Returns true only when this call created the analysis model; the finally block
				// uses the flag so that a model supplied by the caller is never disposed here.
				bool analysisModelCreatedNow = InitializeAnalysisModel(serviceInputParam);
				try
				{
					// Connection defaults use steel unless some 1D element's begin cross-section
					// has a concrete component; the loop stops at the first such element.
					string materialType = "Steel";
					ideaProject.ServiceInputParam.Model.DataStore.TryGetContainer(out IContainer<IElement1D> elements);
					if (elements != null)
					{
						foreach (var element in elements)
						{
							if (((IEnumerable<ICssComponent>)element.CrossSectionBegin.CrossSection.Components).Any(x => x.Material is IMatConcrete))
							{
								materialType = "Concrete";
								break;
							}
						}
					}

					ConnectionDefaults.Apply(ideaProject.ServiceInputParam, true, materialType);

					// The CAD path with at least one connection writes a connection file per
					// exported connection; every other case falls through to calculating
					// connections.
					if (IsCad() && modelBim.Model.Connections?.Count > 0)
					{
						_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Present connections");
						for (int i = 0; i < currentConnections.Count; i++)
						{
							var conCp = currentConnections[i];
							conCp.SaveComponent(true);

							_ideaLogger.LogDebug(string.Format("OpenModelConverter::convertConnectionHelper(): process connection: {0} {1}", conCp.Name, conCp.Id));

							// Each connection gets a file named after its id in the connections
							// directory; FileName stores its path relative to the project
							// directory prefixed with ".\".
							string connectionFile = Path.Combine(ideaProject.ProjectLocationInfo.ConnectionsDir, string.Format("{0}", conCp.Id) + ".ideaCon");
							conCp.FileName = ".\\" + PathHelper.GetRelativePath(ideaProject.ProjectLocationInfo.ProjectDir, connectionFile);
							_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): connection " + conCp.FileName + ", project=" + connectionFile);

							List<CalcCaseData> calcCaseDataList = null;
							BeamDefinition[] beamBoundaryOut = null;

							string appTempDir = ConnectionSrvSingleton.AppTempDir;
							// The connection service is initialized on the project's temp
							// directory only when its temp directory is an empty string; a null
							// value skips this block.
							if (appTempDir != null && appTempDir.Length == 0)
							{
								ConnectionSrvSingleton.Initialize(ideaProject.ProjectLocationInfo.TempDir, ConnectionSrvSettings.Default, StorageType.Local, false);
								ConnectionSrvSingleton.IsSelfHosted = true;
							}

							// If a file from an earlier import exists, its calculation cases and
							// beam boundary are read before the exporter overwrites it, so they
							// can be restored below.
							if (File.Exists(connectionFile))
							{
								using (var connectionSrv = new ConnectionSrv())
								{
									connectionSrv.OpenConnectionFile(connectionFile, 0);
									calcCaseDataList = connectionSrv.GetCalcCaseDataList(Guid.Empty);
									beamBoundaryOut = connectionSrv.GetBeamBoundaryOut();
								}
							}

							// The connection index i is passed so that the exporter writes
							// connection i of the model to this file.
							ConnectionFileExporter.Instance.Export(modelBim.Model, modelBim.Results, connectionFile, i, ideaProject, cadApplication);

							// Restoring only happens when something was read from a previous file;
							// a connection exported for the first time is left as the exporter
							// wrote it.
							if (calcCaseDataList != null || beamBoundaryOut != null)
							{
								if (File.Exists(connectionFile))
								{
									using (var connectionSrv = new ConnectionSrv())
									{
										connectionSrv.OpenConnectionFile(connectionFile, 0);

										var results = modelBim.Results;
										// Old load cases are restored only when the new model
										// brings no member results. For example, a model whose
										// first result entry has no loading and zero members
										// counts as empty, so the saved cases are put back.
										if (results == null
											|| results.ResultOnMembers == null
											|| results.ResultOnMembers.Count == 0
											|| (results.ResultOnMembers.Count > 0 && results.ResultOnMembers[0].Loading == null && results.ResultOnMembers[0].Members.Count == 0))
										{
											if (calcCaseDataList != null)
											{
												_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Restoring load cases");
												connectionSrv.UpdateCalcCases(calcCaseDataList, true, null);
												_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Load cases restored");
											}
										}

										// The beam boundary is restored whenever one was read,
										// whether or not new results came with the model.
										if (beamBoundaryOut != null)
										{
											_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Restoring beam boundary");
											connectionSrv.SetBeamBoundary(beamBoundaryOut);
											_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Beam boundary restored");
										}

										connectionSrv.SaveConnectionFile(connectionFile);
										_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Connection saved " + connectionFile);
									}
								}
							}
						}
					}
					else
					{
						_ideaLogger.LogDebug("OpenModelConverter::convertConnectionHelper(): Calculate connections");
						// In this path a connection is calculated only if it is a BIM connection
						// or contains concrete material; all others are saved and skipped.
						var materialFilter = new List<Type> { typeof(IMatConcrete) };
						foreach (var icp in currentConnections)
						{
							icp.SaveComponent(true);
							if (!icp.IsBimConnection && !ConnectionFilter.HasAnyMaterial(materialFilter, icp))
							{
								continue;
							}

							icp.SaveComponent(true);
							// Calculation uses the import settings built above, whose
							// ProjectItemDir comes from the project info.
							ConnectionCalculator.Calculate(ideaProject, ideaConParam, icp, true);
							_ideaLogger.LogDebug("OpenModelConverter.convertConnectionHelper: Connection " + icp.FileName + " saved");
						}
					}

					// Substructures are built only when they were requested, and inside the try so
					// that the analysis model is still available.
					if (requestedType == RequestedItemsType.Substructures)
					{
						ProcessSubstructure(ideaProject, modelBim);
					}
				}
				finally
				{
					DisposeAnalysisModel(serviceInputParam, analysisModelCreatedNow);
				}

				ideaProject.ServiceInputParam.Model.ApplyViewSettings();

				_ideaLogger.LogDebug("ConvertDomain: ProjItems file " + ideaProject.FileName);

				// Cleanup runs after the analysis model is released. Each connection and
				// substructure in the project whose id matches a model item of that type is
				// removed through its module.
				ClearConnections(ideaProject, modelBim);
				ClearSubstructure(ideaProject, modelBim);

				_ideaLogger.LogDebug("BimModelToCheckBot::convertConnectionHelper(): Conversion completed");
			}
			/// <summary>
			/// Pairs with InitializeAnalysisModel: disposes and clears the analysis model only when
			/// the flag says this import created it.
			/// </summary>
			private static void DisposeAnalysisModel(IServiceInputParam serviceInputParam, bool analysisModelCreatedNow)
			{
				if (analysisModelCreatedNow)
				{
					_ideaLogger.LogDebug("ProcessCheckBotCommand(): analysisModel disposed");

					serviceInputParam.AnalysisModel?.Dispose();
					serviceInputParam.AnalysisModel = null;
				}
			}
			/// <summary>
			/// Initialize analysis model on serviceInputParam
			/// when serviceInputParam has no analysis model
			/// </summary>
			/// <param name="serviceInputParam"></param>
			/// <returns>true, if analysis model initialized, false otherwise</returns>
			private static bool InitializeAnalysisModel(IServiceInputParam serviceInputParam)
			{
				bool analysisModelCreatedNow = serviceInputParam.AnalysisModel == null;
				if (analysisModelCreatedNow)
				{
					_ideaLogger.LogDebug("ProcessCheckBotCommand(): analysisModel is null");

					// Uses the first BIM analysis descriptor; the new model is opened in a new
					// file path under the analysis model directory named after that descriptor.
					IAnalysisModelDescriptor bimSolverType = serviceInputParam.Model.AnalysisModels.GetDescriptors(AnalysisType.BIM).FirstOrDefault();

					string analysisModelDir = serviceInputParam.ProjectLocation.GetNewFilePath(DefaultFileNames.AnalysisModelDirectory, bimSolverType.Name);
					ISolverResultManager solverResultManager = serviceInputParam.ActivityInvoker.Get<ISolverResultManager>(bimSolverType);

					serviceInputParam.AnalysisModel = AnalysisModelFactory.Open(analysisModelDir);
				}

				return analysisModelCreatedNow;
			}

			protected void ProcessSubstructure(IIdeaProject ideaProject, ModelBIM modelBim)
			{
				// The converter builds the substructure from the model's items, and its id then
				// names the XML and image folders created below.
				ISubStructure ssm = _ideaOpenModelConverter.GetSubstructure(modelBim.Items, ideaProject.ServiceInputParam);

				_ideaLogger.LogDebug("ModelBIM: initHelper M1: steelSection=" + ssm.Name + ", project=" + ideaProject.FileName + ".");
				ssm.FormHelper(true);

				var pl = ideaProject.ProjectLocationInfo;
				string steelxmlFolder = pl.GetXmlFolder(ssm.Id);

				string steelImageFolder = pl.GetImageFolder(ssm.Id);

				Directory.CreateDirectory(steelxmlFolder);

				Directory.CreateDirectory(steelImageFolder);

				// The substructure is saved before its members and nodes are written as XML into
				// the folder created above.
				ideaProject.ServiceInputParam.SaveSubstructure(ssm, true);
				ideaProject.ServiceInputParam.WriteSubstructureXml(ssm.Members, ssm.Nodes, steelxmlFolder);

				_ideaLogger.LogDebug("ModelBIM: initHelper M2: ProjectStatisticsDontExist=" + ssm.Name + ".");
				string fileBimStatistics = Path.Combine(steelxmlFolder, ProjItemsTelemetryStorage.TelemetryFileName);

				string modelOrigin = ideaProject?.ProjectInfo?.ModelOrigin.ToString();
				// Telemetry is written only when the project records both a model origin and a
				// plugin, and only if no telemetry file exists yet in the XML folder.
				if (!string.IsNullOrEmpty(modelOrigin) && !string.IsNullOrEmpty(ideaProject.ProjectInfo.Plugin.ToString()))
				{
					if (!File.Exists(fileBimStatistics))
                    {
						_ideaLogger.LogDebug("ModelBIM: initHelper M2: CreateNewProjectStatistics='" + fileBimStatistics + "'");
						try
						{
							ProjItemsTelemetryStorage bimStatistics = ProjItemsTelemetryStorage.Open(new FileInfo(fileBimStatistics));

							ProjectTelemetryLogger telemetryLogger = new ProjectTelemetryLogger(null);
							bimStatistics.WithLogger(telemetryLogger).CreateNewProjectStatistics(
                                ProjItemId.Create(ssm.Id, ideaProject.ProjectInfo.ProjectGuid),
                                ProjectType.Checkbot,
                                ideaProject.ProjectInfo.Plugin.ToString(),
                                ideaProject.ProjectInfo.ApplicationVersion);

						}
						catch (Exception projectStatisticException)
						{
							// A failure while creating the statistics is logged and swallowed, so
							// it does not abort the import.
							_ideaLogger.LogError("ModelBIM: initHelper: exception occurred:", projectStatisticException);
						}
					}
					else
					{
						_ideaLogger.LogDebug("ModelBIM: initHelper M2: ProjectStatisticsExist='" + fileBimStatistics + "'");
					}
				}
			}

			private void ClearConnections(IIdeaProject projectCCM, ModelBIM modelFromBIM)
			{
				if (projectCCM.ServiceInputParam.Model.DataStore.TryGetContainer(out IContainer<IConnectionPoint> connectionPointContainer))
				{
					// Each connection point found is removed through the "Connection" module;
					// model items with no matching connection point are ignored.
					var connectionExchangeModule = _moduleService.GetModule("Connection") as IConnectionModule;

					foreach (var id in modelFromBIM.Items.Where(i => i.Type == BIMItemType.Connection))
					{
						if (connectionPointContainer.TryGetItem(id.ToProjectItemId(), out var cp3d))
						{
							connectionExchangeModule.RemoveConnection(cp3d);
							_ideaLogger.LogDebug("OpenModelConverter::convertMemberHelper(): Connection was removed from the project, because it had to be imported. Connection " + cp3d.FileName + ".");
						}
					}
				}

			}
			private void ClearSubstructure(IIdeaProject projectCCM, ModelBIM modelFromBIM)
			{
				if (projectCCM.ServiceInputParam.Model.DataStore.TryGetContainer(out IContainer<ISubStructure> subStructureContainer))
				{
					// Each substructure found is removed through the "Member" module; model items
					// with no matching substructure are ignored.
					var memberExchange = _moduleService.GetModule("Member") as IMemberModule;

					var ifcMemberIds = modelFromBIM.Items.Where(i => i.Type == BIMItemType.Substructure);

					foreach (var id in ifcMemberIds)
					{
						if (subStructureContainer.TryGetItem(id.ToProjectItemId(), out var ifcStrSec))
						{
							memberExchange.RemoveSubstructure(ifcStrSec);
							_ideaLogger.LogDebug("OpenModelConverter::convertMemberHelper(): Substructure was removed from the project, because it had to be imported. Substructure " + ifcStrSec.Name + ".");
						}
					}
				}
			}
			
			/// <summary>
			/// Whether the received model is from cad or RFEM
			/// </summary>
			/// <returns></returns>
			private bool IsCad() => _plugin?.Agent?.IsCAD() != false;


			/// <summary>
			/// Checks that the files of the current connections exist
			/// </summary>
			/// <param name="currentConnections"></param>
			/// <returns></returns>
			private bool ValidateConnectionData(IIdeaProject project, IEnumerable<IConnectionPoint> currentConnections)
			{
				// File names are resolved against the project directory, matching the relative
				// ".\" paths assigned during export.
				var root = project.ProjectLocationInfo.ProjectDir;

				// Only BIM connections are checked; connections that are not BIM connections never
				// count as missing.
				Func<IConnectionPoint, bool> isFileMissing = cp => cp.IsBimConnection && !File.Exists(Path.Combine(root, cp.FileName));

				if (currentConnections.Any(isFileMissing))
				{
					// The names and file names of every missing connection are joined into one
					// warning, and the check then returns false.
					var message = string.Join(
						"connection_points_for_plugin_was_present ",
						currentConnections.Where(isFileMissing)
							.Select(cp => cp.Name + " [" + cp.FileName + "]"));

					_ideaLogger.LogWarning("OpenModelConverter::convertConnectionHelper(): " + message);
					return false;
				}

				return true;
			}

			/// <summary>
			/// Imported connections are reported first; substructures are listed only when no
			/// connection from the model was found in storage.
			/// </summary>
			private ImmutableList<SelectedItem> GetImportedItems(IContainerStorage storage, ModelBIM model)
			{
				var connectionsImported = ImmutableList.CreateBuilder<SelectedItem>();
				connectionsImported.AddRange(GetImportedConnections(storage, model));
				if (connectionsImported.Count == 0)
				{
					connectionsImported.AddRange(GetImportedSubstructures(storage, model));
				}
				return connectionsImported.ToImmutable();
			}

			private IEnumerable<SelectedItem> GetImportedConnections(IContainerStorage storage, ModelBIM model)
			{
				// Yields one selection entry per model connection item found in the
				// connection-point container; ids absent from storage are skipped.
				var connectionPoints = storage.GetContainer<IConnectionPoint>();

				var connectionsIds = model.Items.Where(x => x.Type == BIMItemType.Connection);

				foreach (var id in connectionsIds)
				{
					if (connectionPoints.TryGetItem(id.ToProjectItemId(), out var connectionPoint))
					{
						yield return new SelectedItem(id.ToProjectItemId(), typeof(IConnectionPoint), "");
					}
				}
			}

			private IEnumerable<SelectedItem> GetImportedSubstructures(IContainerStorage storage, ModelBIM model)
			{
				// Same lookup as for connections, but against the substructure container and items
				// of substructure type.
				var substructures = storage.GetContainer<ISubStructure>();

				var substructureIds = model.Items.Where(x => x.Type == BIMItemType.Substructure);

				foreach (var id in substructureIds)
				{
					if (substructures.TryGetItem(id.ToProjectItemId(), out var substructure))
					{
						yield return new SelectedItem(id.ToProjectItemId(), typeof(ISubStructure), "");
					}
				}
			}
			#endregion

		}
		
}
