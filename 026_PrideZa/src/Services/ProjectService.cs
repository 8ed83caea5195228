/*
 * Builds, opens and saves projects kept in a project directory, using the factories, state
 * history, module service, plugin client and event aggregator passed to the constructor. Create
 * and Open each build a location object from the directory, make or load the project through the
 * project factory, prepare its structural and analysis data, hand it to the module service and run
 * VerifyLicense, which throws to stop either method. Save copies changed containers from the
 * newest history state into the live container storage between a TransactionType.Update call and a
 * closing call in a finally block. It then removes per-item files, moves result folders and files
 * out of temporary directories, and writes the message and position files that ReadImportMessages
 * and ReadSavedPositions read back. The state history is shared by IsDirty and Save, and the
 * SolutionLayout field is shared by Open, Save and Dispose.
 */
using AnalysisModel;
using GALVENO.ArchiveTools;
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.Store.History;
using CI.Common.Tools;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Events;
using ValroTra;
using SyneLin;
using SyneLin.MPRL;
using SyneLin.OpenModel.Message;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;

namespace PrideZa.Services
{
	/// <summary>
	/// Service for loading and saving projects.
	/// </summary>
	public partial class ProjectService : IProjectService, System.IDisposable
	{
        #region Private constants

		private const string ImportMessagesFileName = "ImportMessages.xml";

		private const string ItemsSequenceFileName = "ItemsSequence.xml";
        #endregion Private constants

        #region Private Fields

		/// <summary>
		/// Static, so it is shared by every instance and is also available to the static
		/// DeleteSubStructureResults.
		/// </summary>
		private static readonly IIdeaLogger Logger = DeviceInfo.ToggleVector(FileAttribute.ToggleVector(31621), default(LoggerCreationOptions));

		private readonly IProjectFactory _ideaProjectFactory;

		private readonly ILibEntityReposFactory _entityRepositoryFactory;

		/// <summary>
		/// Owned by this service. Open calls the same method on it after loading and Save calls it
		/// before copying state. Dispose(true) passes it to a different call, and that happens at
		/// most once because of disposedValue.
		/// </summary>
		private readonly SolutionLayout _perfBoard = new SolutionLayout(XmlFileSettings.ToggleVector());

		/// <summary>
		/// Used only by VerifyLicense, which builds the text of each thrown license error from the
		/// message data fields.
		/// </summary>
		private readonly ConditionQueue _queueHelper = new ConditionQueue();

		private readonly IEventAggregator _eventAggregator;

		private readonly IMprlManager _mprl;

		/// <summary>
		/// IsDirty compares two points read from this history. Save reads the same two points
		/// through the same accessors, uses them as its saved (obj) and latest (state) states, and
		/// passes the history to one more call after all its writes.
		/// </summary>
		private readonly IStateHistory<State> _root;

		private readonly IModuleService _moduleService;

		private readonly IApplicationConfig _appConfig;

		private readonly IBIMPluginClient<IApplicationBIM> _pluginClient;

		/// <summary>
		/// Four entry names that Save and DeleteSubStructureResults treat as result folders: Save
		/// matches them against subfolders of each temporary directory, and
		/// DeleteSubStructureResults looks for them under a given folder.
		/// </summary>
		private static readonly string[] ResultDirectoryNames = new string[] { FileAttribute.ToggleVector(31692), DefaultFileNames.AnalysisModelDirectory, FileAttribute.ToggleVector(31709), FileAttribute.ToggleVector(31726) };

		/// <summary>
		/// Two result file names, handled in the same way as ResultDirectoryNames but checked with
		/// the file-style existence call. The second key is also the one Open uses for its backup
		/// file check.
		/// </summary>
		private static readonly string[] ResultFileNames = new string[] { FileAttribute.ToggleVector(31739), FileAttribute.ToggleVector(30758) };
		#endregion Private Fields

		#region Constructor and Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectService"/> class and sets references to the services.
		/// </summary>
		/// <param name="stateHistory">Undo/Redo history of states.</param>
		/// <param name="mprl">Manager of materials, profiles, sections, etc.</param>
		/// <param name="ideaProjectFactory">Factory of the IDEA projects.</param>
		/// <param name="entityRepositoryFactory">Repository of the library entities.</param>
		/// <param name="ea">Aggregator of the application events.</param>
		public ProjectService(IStateHistory<State> stateHistory, IMprlManager mprl, IProjectFactory ideaProjectFactory, ILibEntityReposFactory entityRepositoryFactory, IEventAggregator ea, IModuleService moduleService, IApplicationConfig appConfig, IBIMPluginClient<IApplicationBIM> plugin)
		{
			// References are stored without being checked. Later code tests only the event
			// aggregator (through ?.) and the plugin client (in IsBimLinkActive) for null.
			this._appConfig = appConfig;
			this._root = stateHistory;
			this._mprl = mprl;
			this._eventAggregator = ea;
			this._ideaProjectFactory = ideaProjectFactory;
			this._entityRepositoryFactory = entityRepositoryFactory;
			this._moduleService = moduleService;
			this._pluginClient = plugin;
		}
		#endregion Constructor and Destructor

		#region Public Methods and Operators
		/// <summary>
		/// Creates a project.
		/// </summary>
		/// <param name="projectDir">Project directory</param>
		/// <param name="projectSettingsCBT">Settings of the new project</param>
		/// <param name="origin">Source of the project's connections</param>
		/// <param name="sourceApp">Enum author of the source project</param>
		/// <param name="sourceAppName">Name of the author of the source project</param>
		/// <returns>Object of the created project.</returns>
		public IIdeaProject Create(string projectDir, IProjectSettingsCBT projectSettingsCBT, OriginType origin, SourceAppType sourceApp, string sourceAppName)
		{
			// Logs the directory, the settings value, the origin and both source-application
			// arguments before any work is done.
			ConditionResolver.ToggleVector(Logger, AddinInfo.ToggleVector(FileAttribute.ToggleVector(30347), new object[] { projectDir, PcitureOptionsImageEventArgs.ToggleVector(projectSettingsCBT), origin, sourceApp, sourceAppName }), null);
			var projectLocationInfo = EditorLayoutImageEventArgs.ToggleVector();
			SymbolManagerImageEventArgs.ToggleVector(projectLocationInfo, projectDir, null);

			// The library repository is built from the new location and a value from the settings.
			// The same accessor feeds the project settings, the project data factory and the
			// project data below.
			ILibEntityRepository libEntityRepository = PartitionImageEventArgs.ToggleVector(this._entityRepositoryFactory, OptionsScopeImageEventArgs.ToggleVector(projectLocationInfo), PcitureOptionsImageEventArgs.ToggleVector(projectSettingsCBT));

			// The project settings collect the location, parts of the CBT settings, the
			// repository, the origin and both source-application values before the factory is
			// called. The factory therefore sees a fully filled object.
			PrideZa.ProjectSettings projectSettings = GroupSetImageEventArgs.ToggleVector();
			TreeNodeSetImageEventArgs.ToggleVector(projectSettings, projectLocationInfo);
			ContextOptionsImageEventArgs.ToggleVector(projectSettings, PcitureOptionsImageEventArgs.ToggleVector(projectSettingsCBT));
			ViewResolverImageEventArgs.ToggleVector(projectSettings, DiskHelperImageEventArgs.ToggleVector(projectSettingsCBT));
			PackageConverterImageEventArgs.ToggleVector(projectSettings, ActionTreeImageEventArgs.ToggleVector(projectSettingsCBT));
			AssistantResolverImageEventArgs.ToggleVector(projectSettings, libEntityRepository);
			ReferenceServiceImageEventArgs.ToggleVector(projectSettings, origin);
			QueueContextImageEventArgs.ToggleVector(projectSettings, sourceApp);
			ReferenceProviderImageEventArgs.ToggleVector(projectSettings, sourceAppName);

			var projectSettingsImmutable = projectSettings;
			// The factory result may be null. Every use up to the telemetry block is guarded by a
			// null check.
			var project = RegistryImageEventArgs.ToggleVector(this._ideaProjectFactory, projectSettingsImmutable);
			// Passes the analysis model to StubSet only when the project, its input parameters and
			// its model all exist.
			if (project != null)
			{
				IServiceInputParam inputParams = OptionsEventArgs.ToggleVector(project);
				if (inputParams != null)
				{
					IAnalysisModel analysisModel = ComponentTree.ToggleVector(inputParams);
					if (analysisModel != null)
					{
						StubSet.ToggleVector(analysisModel);
					}
				}
			}

			// When an analysis model exists, it is passed to StubSet a second time. A second call
			// then receives the input parameters together with null.
			IServiceInputParam projectInputParams = project != null ? OptionsEventArgs.ToggleVector(project) : null;
			IAnalysisModel existingAnalysisModel = projectInputParams != null ? ComponentTree.ToggleVector(projectInputParams) : null;
			if (existingAnalysisModel != null)
			{
				StubSet.ToggleVector(ComponentTree.ToggleVector(OptionsEventArgs.ToggleVector(project)));
				ConnectionContext.ToggleVector(OptionsEventArgs.ToggleVector(project), null);
			}

			// The telemetry file lies directly in the project directory. This block runs only when
			// the check on that path returns false.
			string projItemsFilePath = CommandType.ToggleVector(projectDir, ProjItemsTelemetryStorage.TelemetryFileName);
			if (!ComponentFactory.ToggleVector(projItemsFilePath))
			{
				// Any exception from the telemetry calls is logged and swallowed, so telemetry can
				// never stop Create.
				try
				{
					ProjItemsTelemetryStorage projItemsTelemetryStorage = StubStreamImageEventArgs.ToggleVector(OptionsTreeImageEventArgs.ToggleVector(projItemsFilePath));
					ProjectTelemetryLogger projectTelemetryLogger = OutlineListImageEventArgs.ToggleVector(null);
					IProjItemTelemetryReporter projItemTelemetryReporter = PathEditorImageEventArgs.ToggleVector(projItemsTelemetryStorage, projectTelemetryLogger);
					// When the check on sourceAppName is false, the name is reported as an extra
					// fifth argument. Otherwise the four-argument call is used.
					if (!BookmarkLayout.ToggleVector(sourceAppName))
					{
						FunctionTableImageEventArgs.ToggleVector(projItemTelemetryReporter, ConditionDesignerImageEventArgs.ToggleVector(BitmapScope.ToggleVector(project)).ToString(), ProjectType.Member, PluginFactory.ToggleVector(BitmapScope.ToggleVector(project)).ToString(), sourceAppName);
					}
					else
					{
						ClientEditorImageEventArgs.ToggleVector(projItemTelemetryReporter, ConditionDesignerImageEventArgs.ToggleVector(BitmapScope.ToggleVector(project)).ToString(), ProjectType.Member, PluginFactory.ToggleVector(BitmapScope.ToggleVector(project)).ToString());
					}
				}
				catch (Exception exc)
				{
					BitmapToken.ToggleVector(Logger, FileAttribute.ToggleVector(30575), exc, null);
				}
			}

			// The project data factory works on the container storage of the new project's
			// structural model. Project data made from it gets three more values from the CBT
			// settings.
			ProjectDataClassFactory projectDataFactory = IconStackImageEventArgs.ToggleVector(BuilderTable.ToggleVector(ResourceSettings.ToggleVector(OptionsEventArgs.ToggleVector(project))), PcitureOptionsImageEventArgs.ToggleVector(projectSettingsCBT));

			IProjectData projectData = VectorListImageEventArgs.ToggleVector(projectDataFactory);
			EditorConverterImageEventArgs.ToggleVector(projectData, DiskDesignerImageEventArgs.ToggleVector(projectSettingsCBT));
			MenuToken.ToggleVector(projectData, PageEventArgsImageEventArgs.ToggleVector(projectSettingsCBT));
			ResourceImageEventArgs.ToggleVector(projectData, PcitureOptionsImageEventArgs.ToggleVector(projectSettingsCBT));

			// Only project data that implements IProjectDataEc receives the extra values. See
			// SetProjectDataEc.
			SetProjectDataEc(IconTreeImageEventArgs.ToggleVector(projectData), projectSettingsCBT);

			// The concrete-specific setup runs for MaterialType.Concrete and MaterialType.Steel.
			// Any other material skips it.
			if (DockingPaneFactoryImageEventArgs.ToggleVector(projectSettingsCBT) == MaterialType.Concrete || DockingPaneFactoryImageEventArgs.ToggleVector(projectSettingsCBT) == MaterialType.Steel)
			{
				SetProjectDataConcrete(DriveFactoryImageEventArgs.ToggleVector(projectDataFactory), projectSettingsCBT);
			}

			DriveTreeImageEventArgs.ToggleVector(OptionsEventArgs.ToggleVector(project), projectData);

			// Passes the two location values that Open, Save and UpdateTempLibEntReposFile give to
			// a separate call with the flag true.
			QueueLoaderImageEventArgs.ToggleVector(ViewLoaderImageEventArgs.ToggleVector(projectLocationInfo), QueueFactoryImageEventArgs.ToggleVector(projectLocationInfo));

			// Runs after the project data has been attached to the input parameters, so the
			// containers are requested from a storage that already holds it.
			EnsureContainers(BuilderTable.ToggleVector(ResourceSettings.ToggleVector(OptionsEventArgs.ToggleVector(project))));
			DeviceSerializerImageEventArgs.ToggleVector(this._moduleService, project);

			// VerifyLicense comes last. If it throws, the project has been fully built but is
			// never returned to the caller.
			var projectInfo = TextFileStackImageEventArgs.ToggleVector(projectLocationInfo);
			Selection.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 880, PluginFactory.ToggleVector(projectInfo).ToString());
			this.VerifyLicense(projectInfo);

			return project;
		}

		/// <summary>
		/// Checks if the history of states of the project is dirty.
		/// </summary>
		/// <returns>True when there are unsaved changes, false when the project is saved.</returns>
		public bool IsDirty()
		{
			// With no latest point in the history there is nothing to save, so the result is
			// false.
			var undoRedoPointLast = ControlStackImageEventArgs.ToggleVector(this._root);
			if (undoRedoPointLast == null)
			{
				return false;
			}

			var undoRedoPointSaved = PathSettingsImageEventArgs.ToggleVector(this._root);

			// Both the container-storage values and the second compared values must match before
			// the latest point decides the answer. For example, if only the storages differ, the
			// method returns true without checking anything else.
			if (ServerLoaderImageEventArgs.ToggleVector(FormResolver.ToggleVector(undoRedoPointLast), FormResolver.ToggleVector(undoRedoPointSaved)))
			{
				if (ServerLoaderImageEventArgs.ToggleVector(TreeNodeLayoutImageEventArgs.ToggleVector(undoRedoPointLast), TreeNodeLayoutImageEventArgs.ToggleVector(undoRedoPointSaved)))
				{
					// Even when both compared values match, the latest point itself can still
					// report changes.
					return BookmarkLoaderImageEventArgs.ToggleVector(undoRedoPointLast);
				}
			}

			return true;
		}

		/// <summary>
		/// Opens a project.
		/// </summary>
		/// <param name="projectDir">Project directory.</param>
		/// <returns>Created project.</returns>
		public IIdeaProject Open(string projectDir)
		{
			ConditionResolver.ToggleVector(Logger, FunctionQueue.ToggleVector(FileAttribute.ToggleVector(30680), projectDir, FileAttribute.ToggleVector(2551)), null);
			var projectLocationInfo = EditorLayoutImageEventArgs.ToggleVector();
			// The project's temporary folder is passed to the same call that Save and
			// DeleteSubStructureResults apply to result folders that exist. This happens before
			// the location is set up.
			RegistryService.ToggleVector(CommandType.ToggleVector(projectDir, SyneLin.Constants.ProjectTempDirName));
			SymbolManagerImageEventArgs.ToggleVector(projectLocationInfo, projectDir, null);
			ProjectInfo projectInfo = TextFileStackImageEventArgs.ToggleVector(projectLocationInfo);
			Selection.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 880, PluginFactory.ToggleVector(projectInfo).ToString());
			// The license is checked before anything is loaded, so a failing check stops Open
			// early. It is checked again after loading.
			this.VerifyLicense(projectInfo);
			NetworkLayoutImageEventArgs.ToggleVector(projectLocationInfo, this._appConfig, projectInfo);

			// Same call and arguments as UpdateTempLibEntReposFile and the end of Save, with the
			// flag true.
			PcitureServiceImageEventArgs.ToggleVector(ViewLoaderImageEventArgs.ToggleVector(projectLocationInfo), QueueFactoryImageEventArgs.ToggleVector(projectLocationInfo), true);

			ILibEntityRepository entityRepository = PartitionImageEventArgs.ToggleVector(this._entityRepositoryFactory, OptionsScopeImageEventArgs.ToggleVector(projectLocationInfo), PluginFactory.ToggleVector(projectInfo));
			IIdeaProject project = PackageContextImageEventArgs.ToggleVector(this._ideaProjectFactory, LineHelper.ToggleVector(projectLocationInfo), entityRepository);
			ProjectServiceImageEventArgs.ToggleVector(project, projectLocationInfo);
			SolutionEventArgsImageEventArgs.ToggleVector(project, projectInfo);

			// Every entry listed under this location goes to DiskOperations.DeleteDirectory. Save
			// later fills the same location with per-item folders.
			if (FunctionDictionary.ToggleVector(MemoryOptionsImageEventArgs.ToggleVector(projectLocationInfo)))
			{
				GALVENO.Extension.ForEach<string>(ConditionHelperImageEventArgs.ToggleVector(MemoryOptionsImageEventArgs.ToggleVector(projectLocationInfo)), DiskOperations.DeleteDirectory);
			}

			// Opens an update on the container storage with TransactionType.Update. The matching
			// closing call is in the finally block below. Because this opening call sits outside
			// the try, an exception here skips the closing call.
			if (project != null)
			{
				IServiceInputParam inputParams = OptionsEventArgs.ToggleVector(project);
				if (inputParams != null)
				{
					IStructuralModel model = ResourceSettings.ToggleVector(inputParams);
					if (model != null)
					{
						IContainerStorage containerStorage = BuilderTable.ToggleVector(model);
						if (containerStorage != null)
						{
							NetworkDictionary.ToggleVector(containerStorage, TransactionType.Update);
						}
					}
				}
			}

			// Same index call that Save makes when design or 1D members change. The finally block
			// guarantees the analysis-model steps and the closing storage call run even if this
			// call throws.
			try
			{
				if (project != null)
				{
					IServiceInputParam inputParams = OptionsEventArgs.ToggleVector(project);
					if (inputParams != null)
					{
						IStructuralModel model = ResourceSettings.ToggleVector(inputParams);
						if (model != null)
						{
							IStructModelIndexes indexes = StubOptionsImageEventArgs.ToggleVector(model);
							if (indexes != null)
							{
								FileCollection.ToggleVector(indexes);
							}
						}
					}
				}
			}
			finally
			{
				// Same two analysis-model steps as in Create, run whether or not the index call
				// succeeded.
				if (project != null)
				{
					IServiceInputParam inputParams = OptionsEventArgs.ToggleVector(project);
					if (inputParams != null)
					{
						IAnalysisModel analysisModel = ComponentTree.ToggleVector(inputParams);
						if (analysisModel != null)
						{
							StubSet.ToggleVector(analysisModel);
						}
					}
				}

				IServiceInputParam loadedInputParams = project != null ? OptionsEventArgs.ToggleVector(project) : null;
				IAnalysisModel loadedAnalysisModel = loadedInputParams != null ? ComponentTree.ToggleVector(loadedInputParams) : null;
				if (loadedAnalysisModel != null)
				{
					StubSet.ToggleVector(ComponentTree.ToggleVector(OptionsEventArgs.ToggleVector(project)));
					ConnectionContext.ToggleVector(OptionsEventArgs.ToggleVector(project), null);
				}

				if (project != null)
				{
					IServiceInputParam inputParams = OptionsEventArgs.ToggleVector(project);
					if (inputParams != null)
					{
						IStructuralModel model = ResourceSettings.ToggleVector(inputParams);
						if (model != null)
						{
							IContainerStorage containerStorage = BuilderTable.ToggleVector(model);
							if (containerStorage != null)
							{
								ComponentOptions.ToggleVector(containerStorage);
							}
						}
					}
				}
			}

			// The last part of the project directory is sent as the payload of both events.
			string projectDirectory = GetProjectName(project);
			DeviceContextImageEventArgs.ToggleVector(this._perfBoard);

			// A null aggregator skips both events. Otherwise each event is published only if
			// GetEvent returned it.
			WindowTitleEvent windowTitleEvent = this._eventAggregator?.GetEvent<WindowTitleEvent>();
			ProjectLoadEvent projectLoadEvent = this._eventAggregator?.GetEvent<ProjectLoadEvent>();
			if (windowTitleEvent != null)
			{
				ComponentContext.ToggleVector(windowTitleEvent, projectDirectory);
			}
			if (projectLoadEvent != null)
			{
				ComponentContext.ToggleVector(projectLoadEvent, projectDirectory);
			}

			DeviceSerializerImageEventArgs.ToggleVector(this._moduleService, project);
			// Second license check, now against the loaded project. A throw here happens after the
			// events have been published.
			this.VerifyLicense(projectInfo);
			// Backs up each entry under the project's location. The entry must hold either the
			// item checked with the directory-style call or the file checked with the file-style
			// call. Existing backups are never overwritten.
			if (FunctionDictionary.ToggleVector(DiskManagerImageEventArgs.ToggleVector(projectLocationInfo)))
			{
				foreach (string name in ConditionHelperImageEventArgs.ToggleVector(DiskManagerImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project))))
				{
					// The first key is checked with the same call Save uses for result folders.
					// The second key is the one that is also in ResultFileNames and is checked
					// with the file-style call.
					var filePath = CommandType.ToggleVector(name, FileAttribute.ToggleVector(30737));
					bool isCmd = FunctionDictionary.ToggleVector(filePath);
					var filePathSolData = CommandType.ToggleVector(name, FileAttribute.ToggleVector(30758));
					bool isSolData = ComponentFactory.ToggleVector(filePathSolData);
					if (isCmd || isSolData)
					{
						var name1 = ServerInfo.ToggleVector(name);
						// The backup folder is named after the last part of the entry and sits
						// under the same root that Save scans for temporary directories. It is
						// created by ProcessHelper only when it is missing.
						var backupFile = CommandType.ToggleVector(DatabaseFactoryImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project)), name1);
						if (!FunctionDictionary.ToggleVector(backupFile))
						{
							ProcessHelper.ToggleVector(backupFile);
						}

						// Each copy uses the flag false and runs only when its target is missing.
						// For example, a second Open leaves backups made by the first untouched.
						if (isCmd)
						{
							var cmdBackup = CommandType.ToggleVector(backupFile, FileAttribute.ToggleVector(30737));
							if (!FunctionDictionary.ToggleVector(cmdBackup))
							{
								ViewLayoutImageEventArgs.ToggleVector(filePath, cmdBackup, false);
							}
						}

						if (isSolData)
						{
							var solDataBackup = CommandType.ToggleVector(backupFile, FileAttribute.ToggleVector(30758));
							if (!ComponentFactory.ToggleVector(solDataBackup))
							{
								PcitureServiceImageEventArgs.ToggleVector(filePathSolData, solDataBackup, false);
							}
						}
					}
				}
			}
			return project;
		}

		private bool IsBimLinkActive()
		{
			// Without a plugin client the link is inactive. Otherwise the result comes from the
			// client's application, and when no application is returned the nullable value is null
			// before the final call.
			var plugin = this._pluginClient;
			if (plugin == null)
			{
				return false;
			}
			else
			{
				IApplicationBIM app = ActionQueue.ToggleVector(plugin);
				bool? start = app != null ? ReferenceLoader.ToggleVector(app) : null;
				return NodeType.ToggleVector(ref start);
			}
		}

		private void VerifyLicense(ProjectInfo projectInfo)
		{
			// Three independent checks, each of which may throw. When check 29 is false, an active
			// BIM link is rejected. When check 50 is true, only United States projects pass. When
			// check 52 is true, only France projects pass. If checks 50 and 52 are both true,
			// every project fails one of them: a United States project fails the France check.
			if (!SymbolResolver.ToggleVector(29))
			{
				if (this.IsBimLinkActive())
				{
					throw BuilderAttribute.ToggleVector(DatabaseSettingsImageEventArgs.ToggleVector(SelectionEventArgsImageEventArgs.ToggleVector(), this._queueHelper.ToggleVector(BimLicenseMessageData, 0, '\0')));
				}
			}

			if (SymbolResolver.ToggleVector(50))
			{
				if (PluginFactory.ToggleVector(projectInfo) != GALVENO.CountryCode.UnitedStates)
				{
					throw BuilderAttribute.ToggleVector(DatabaseSettingsImageEventArgs.ToggleVector(SelectionEventArgsImageEventArgs.ToggleVector(), this._queueHelper.ToggleVector(UsLicenseMessageData, 1, '\0')));
				}
			}

			if (SymbolResolver.ToggleVector(52))
			{
				if (PluginFactory.ToggleVector(projectInfo) != GALVENO.CountryCode.France)
				{
					throw BuilderAttribute.ToggleVector(DatabaseSettingsImageEventArgs.ToggleVector(SelectionEventArgsImageEventArgs.ToggleVector(), this._queueHelper.ToggleVector(FranceLicenseMessageData, 1, '\0')));
				}
			}
		}


		#region Read/Write services

		public ImmutableList<OpenMessage> ReadImportMessages(ProjectLocationInfo projectLocation)
		{
			// Reads the file that Save writes when the latest state has messages. A missing file
			// gives an empty list rather than an error.
			var projDir = LineHelper.ToggleVector(projectLocation);
			var filePath = CommandType.ToggleVector(projDir, FileAttribute.ToggleVector(30795));
			if (!ComponentFactory.ToggleVector(filePath))
				return ImmutableList<OpenMessage>.Empty;

			return FunctionContextImageEventArgs.ToggleVector(filePath);
		}

		public IEnumerable<NotContaineredItem> ReadLocalConnections(IIdeaProject project)
		{
			// Returns an empty sequence for any project, including null.
			return Enumerable.Empty<NotContaineredItem>();
		}

		public IEnumerable<NotContaineredItem> ReadLocalMembers(IIdeaProject project)
		{
			return Enumerable.Empty<NotContaineredItem>();
		}

		public IEnumerable<NotContaineredItem> ReadLocalRcs(IIdeaProject project)
		{
			IEnumerable<string> uniqueNames = DomainCollectionImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project));
			// The sequence is lazy and rebuilt on each enumeration. Positions are one-based, so
			// for names [a, b] item a gets 1 and b gets 2, and each item gets both the name and a
			// value derived from it.
			return uniqueNames.Select((uniqueName, index) =>
			{
				NotContaineredItem item = FileStreamImageEventArgs.ToggleVector(index + 1, SelectedItemType.ReinforcedConcrete);
				ConditionFactoryImageEventArgs.ToggleVector(item, uniqueName);
				PageContextImageEventArgs.ToggleVector(item, ActionInvokerImageEventArgs.ToggleVector(uniqueName));
				return item;
			});
		}

		public ImmutableDictionary<SelectedItemType, List<int>> ReadSavedPositions(ProjectLocationInfo projectLocation)
		{
			var projDir = LineHelper.ToggleVector(projectLocation);
			// Reads the file Save writes when the latest state has positions. A missing file gives
			// an empty dictionary.
			var filePath = CommandType.ToggleVector(projDir, FileAttribute.ToggleVector(30832));
			if (!ComponentFactory.ToggleVector(filePath))
				return ImmutableDictionary<SelectedItemType, List<int>>.Empty;

			return ImmutableDictionary.CreateRange(FunctionHelperImageEventArgs.ToggleVector(filePath));
		}

		public void Save(IIdeaProject project)
		{
			// The path is computed null-safely so the log line is written even for a null project,
			// which then returns immediately.
			ProjectLocationInfo saveLocation = project != null ? ResourceDictionary.ToggleVector(project) : null;
			string projectPath = saveLocation != null ? LineHelper.PublishDialog(saveLocation) : null;
			ConditionResolver.ToggleVector(Logger, FunctionQueue.ToggleVector(FileAttribute.ToggleVector(30867), projectPath, FileAttribute.ToggleVector(2551)), null);

			if (project == null)
			{
				return;
			}

			// When the check on this service fails, Save logs and returns before touching the
			// storage or the history.
			if (!AssemblyQueueImageEventArgs.ToggleVector(this))
			{
				ConditionResolver.ToggleVector(Logger, FileAttribute.ToggleVector(30924), null);
				return;
			}

			DeviceContextImageEventArgs.ToggleVector(this._perfBoard);

			// obj is the saved point and state is the latest point, read with the same accessors
			// IsDirty uses.
			State obj = PathSettingsImageEventArgs.ToggleVector(this._root);
			State state = ControlStackImageEventArgs.ToggleVector(this._root);

			IContainerStorage modelStorage = BuilderTable.ToggleVector(ResourceSettings.ToggleVector(OptionsEventArgs.ToggleVector(project)));

			bool updateTempFile = false;
			// Opened outside the try and closed in the finally block, so the closing call runs
			// even if copying the containers fails.
			NetworkDictionary.ToggleVector(modelStorage, TransactionType.Update);

			try
			{
				ContainerStorageImmutable containerStorageImmutable = FormResolver.ToggleVector(obj);
				ContainerStorageImmutable containerStorageImmutable2 = FormResolver.ToggleVector(state);

				// Each Guid comes from comparing the latest storage with the saved one. If any
				// Guid passes PathLayoutImageEventArgs, the temporary repository file is refreshed
				// at the end.
				List<Guid> removedUniqueNames = StubStackImageEventArgs.ToggleVector(containerStorageImmutable2, containerStorageImmutable);
				foreach (Guid uName in removedUniqueNames)
				{
					if (PathLayoutImageEventArgs.ToggleVector(uName))
					{
						updateTempFile = true;
					}

					IContainer oldContainer = DeviceCollectionImageEventArgs.ToggleVector(modelStorage, uName);
					IContainer newContainer = TreeNodeStreamImageEventArgs.ToggleVector(containerStorageImmutable2, uName);
					// A container missing from the live storage is created from the latest state's
					// container with the flag true. An existing one goes through a preparation
					// call first. Both then receive the state's container.
					if (oldContainer == null)
					{
						oldContainer = EmulatorLayoutImageEventArgs.ToggleVector(modelStorage, PathManagerImageEventArgs.ToggleVector(newContainer), true);
					}
					else
					{
						ActivatorTreeImageEventArgs.ToggleVector(oldContainer);
					}

					NetworkConverterImageEventArgs.ToggleVector(oldContainer, newContainer);
				}

				// When the check finds design members or 1D members among the changed Guids, the
				// structural indexes are rebuilt with the same call Open uses.
				if (GroupConverterImageEventArgs.ToggleVector(removedUniqueNames, TextFileContextImageEventArgs.ToggleVector(CommandStream.ToggleVector(typeof(IDesignMember).TypeHandle))) || GroupConverterImageEventArgs.ToggleVector(removedUniqueNames, TextFileContextImageEventArgs.ToggleVector(CommandStream.ToggleVector(typeof(IMember1D).TypeHandle))))
				{
					FileCollection.ToggleVector(StubOptionsImageEventArgs.ToggleVector(ResourceSettings.ToggleVector(OptionsEventArgs.ToggleVector(project))));
				}

				if (GroupConverterImageEventArgs.ToggleVector(removedUniqueNames, TextFileContextImageEventArgs.ToggleVector(CommandStream.ToggleVector(typeof(IReinforcedDesignMember).TypeHandle))))
				{
					// The entry under this key is set to 1, followed by another call, only when
					// the lookup fails. A key that is already present keeps its value.
					if (!LineTableImageEventArgs.ToggleVector(CommandStreamImageEventArgs.ToggleVector(ResourceSettings.ToggleVector(OptionsEventArgs.ToggleVector(project))), FileAttribute.ToggleVector(31025), out var _))
					{
						ConnectionDictionaryImageEventArgs.ToggleVector(CommandStreamImageEventArgs.ToggleVector(ResourceSettings.ToggleVector(OptionsEventArgs.ToggleVector(project))), FileAttribute.ToggleVector(31025), 1);

						DatabaseQueueImageEventArgs.ToggleVector(CommandStreamImageEventArgs.ToggleVector(ResourceSettings.ToggleVector(OptionsEventArgs.ToggleVector(project))));
					}
				}

				TextFileSettingsImageEventArgs.ToggleVector(project);
				if (ResourceDictionary.ToggleVector(project) != null)
				{
					// For each item in the latest state that passes the check, the item's folder
					// under this location is packed into a file in the project. The folder name
					// and the file name use the same format key (29939) and suffix key (31065) as
					// DeleteItemFile.
					if (FunctionDictionary.ToggleVector(MemoryOptionsImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project))))
					{
						foreach (KeyValuePair<int, RState> pair in IconSiteImageEventArgs.ToggleVector(FunctionListImageEventArgs.ToggleVector(state)))
						{
							KeyValuePair<int, RState> item = pair;
							if (EditorManagerImageEventArgs.ToggleVector(ResourceLoaderImageEventArgs.ToggleVector(ref item)))
							{
								// The packing call runs only when the item's source path passes
								// the existence check. Items without one are skipped.
								var targetDir1 = CommandType.ToggleVector(MemoryOptionsImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project)), IconSet.ToggleVector(FileAttribute.ToggleVector(29939), BitmapTableImageEventArgs.ToggleVector(ref item)));
								ProjectCompressor compressor = BookmarkResolverImageEventArgs.ToggleVector();
								var shortPath = EditorAttributeImageEventArgs.ToggleVector(ClientAttribute.ToggleVector(targetDir1));
								var fileUpload = CommandType.ToggleVector(targetDir1, FileAttribute.ToggleVector(31050));
								if (FunctionDictionary.ToggleVector(fileUpload))
								{
									var onlyWhenDirections = ActivatorStackImageEventArgs.ToggleVector(CommandType.ToggleVector(IconSetImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project)), shortPath), FileAttribute.ToggleVector(31065));

									DriveSiteImageEventArgs.ToggleVector(compressor, fileUpload, onlyWhenDirections, FileAttribute.ToggleVector(31082), false);
								}
							}
						}
					}
				}
			}
			finally
			{
				ComponentOptions.ToggleVector(modelStorage);
			}

			// Only records of type Modified or Deleted are acted on. A Deleted record removes the
			// item file of every id that is in the saved state but not in the latest one. For
			// example, saved {1,2,3} and latest {1,3} remove the file for id 2. Repeated Deleted
			// records are harmless because DeleteItemFile checks that the file exists.
			foreach (ChangedItemRecord changedItem in BookmarkLayoutImageEventArgs.ToggleVector(state))
			{
				if (OptionsContext.ToggleVector(ReferenceOptionsImageEventArgs.ToggleVector(changedItem), ChangeType.Modified) || OptionsContext.ToggleVector(ReferenceOptionsImageEventArgs.ToggleVector(changedItem), ChangeType.Deleted))
				{
					if (OptionsContext.ToggleVector(ReferenceOptionsImageEventArgs.ToggleVector(changedItem), ChangeType.Deleted))
					{
						IEnumerable<int> savedIds = DirectoryStack.ToggleVector(DialogProvider.ToggleVector(FormResolver.ToggleVector(obj))).Select(point => EditorQueue.ToggleVector(point));
						IEnumerable<int> currentIds = DirectoryStack.ToggleVector(DialogProvider.ToggleVector(FormResolver.ToggleVector(state))).Select(point => EditorQueue.ToggleVector(point));
						foreach (int removedId in savedIds.Except(currentIds))
						{
							DeleteItemFile(ResourceDictionary.ToggleVector(project), removedId);
						}

						continue;
					}

					// A modified connection loses its stored item file.
					if (OptionsContext.ToggleVector(ServerTokenImageEventArgs.ToggleVector(changedItem), SelectedItemType.Connection))
					{
						DeleteItemFile(ResourceDictionary.ToggleVector(project), PluginLayoutImageEventArgs.ToggleVector(changedItem));
					}
				}
			}

			ConditionResolver.ToggleVector(Logger, FileAttribute.ToggleVector(31091), null);
			foreach (string tempDir in ConditionHelperImageEventArgs.ToggleVector(DatabaseFactoryImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project))))
			{
				// SingleOrDefault gives 0 when no item id matches the temporary directory and
				// throws when more than one does.
				int id = ToolboxAttributeImageEventArgs.ToggleVector(ResourceFactoryImageEventArgs.ToggleVector(DockingPaneResolverImageEventArgs.ToggleVector(state))).SingleOrDefault(itemId => Menu.ToggleVector(IconFactoryImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project), itemId), tempDir));
				// Directories whose id is not found, or whose entry fails the Toolbox check, are
				// left untouched.
				if (!PaneManagerImageEventArgs.ToggleVector(ResourceFactoryImageEventArgs.ToggleVector(DockingPaneResolverImageEventArgs.ToggleVector(state)), id))
				{
					continue;
				}

				if (!ToolboxImageEventArgs.ToggleVector(ContextResolverImageEventArgs.ToggleVector(ResourceFactoryImageEventArgs.ToggleVector(DockingPaneResolverImageEventArgs.ToggleVector(state)), id)))
				{
					continue;
				}

				foreach (string fileName in ConditionHelperImageEventArgs.ToggleVector(tempDir))
				{
					var shortPath = ServerInfo.ToggleVector(fileName);
					// Only subfolders named in ResultDirectoryNames are handled. The target path
					// is built from the project root, the temporary directory's name and the
					// subfolder name.
					if (ResultDirectoryNames.Contains(shortPath))
					{
						var location = DatabaseContext.ToggleVector(DiskManagerImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project)), ServerInfo.ToggleVector(tempDir), shortPath);
						if (FunctionDictionary.ToggleVector(location))
						{
							ConditionResolver.ToggleVector(Logger, FunctionQueue.ToggleVector(FileAttribute.ToggleVector(31295), location, FileAttribute.ToggleVector(2551)), null);

							RegistryService.ToggleVector(location);
						}

						// The existing target goes through the first call whenever it exists. The
						// copy with flag true runs only when this check is true, so with a false
						// check the first call is not followed by a copy.
						if (FormLayoutImageEventArgs.ToggleVector(ContextResolverImageEventArgs.ToggleVector(ResourceFactoryImageEventArgs.ToggleVector(DockingPaneResolverImageEventArgs.ToggleVector(state)), id)))
						{
							ConditionResolver.ToggleVector(Logger, DeploymentDictionary.ToggleVector(new string[] { FileAttribute.ToggleVector(31316), fileName, FileAttribute.ToggleVector(31335), location, FileAttribute.ToggleVector(2551) }), null);

							ViewLayoutImageEventArgs.ToggleVector(fileName, location, true);
						}
					}
				}

				foreach (string fileName in WindowAttributeImageEventArgs.ToggleVector(tempDir))
				{
					var shortPath = ServerInfo.ToggleVector(fileName);
					// Same handling as the folders above but for ResultFileNames, using the
					// file-style existence check and the file calls.
					if (ResultFileNames.Contains(shortPath))
					{
						var location2 = DatabaseContext.ToggleVector(DiskManagerImageEventArgs.ToggleVector(ResourceDictionary.ToggleVector(project)), ServerInfo.ToggleVector(tempDir), shortPath);
						if (ComponentFactory.ToggleVector(location2))
						{
							ConditionResolver.ToggleVector(Logger, FunctionQueue.ToggleVector(FileAttribute.ToggleVector(31295), location2, FileAttribute.ToggleVector(2551)), null);

							FunctionQueueImageEventArgs.ToggleVector(location2);
						}

						if (FormLayoutImageEventArgs.ToggleVector(ContextResolverImageEventArgs.ToggleVector(ResourceFactoryImageEventArgs.ToggleVector(DockingPaneResolverImageEventArgs.ToggleVector(state)), id)))
						{
							ConditionResolver.ToggleVector(Logger, DeploymentDictionary.ToggleVector(new string[] { FileAttribute.ToggleVector(31316), fileName, FileAttribute.ToggleVector(31335), location2, FileAttribute.ToggleVector(2551) }), null);

							QueueLoaderImageEventArgs.ToggleVector(fileName, location2);
						}
					}
				}
			}

			// Messages and positions are written only when their counts are above zero. With zero,
			// any earlier file stays on disk and is what ReadImportMessages or ReadSavedPositions
			// returns.
			if (DockingPaneScopeImageEventArgs.ToggleVector(SelectionImageEventArgs.ToggleVector(state)) > 0)
			{
				DriveResolverImageEventArgs.ToggleVector(CommandType.ToggleVector(LineHelper.ToggleVector(ResourceDictionary.ToggleVector(project)), FileAttribute.ToggleVector(30795)), SelectionImageEventArgs.ToggleVector(state));
			}

			if (DeviceInfoImageEventArgs.ToggleVector(TreeNodeLayoutImageEventArgs.ToggleVector(state)) > 0)
			{
				XmlFileEditorImageEventArgs.ToggleVector(CommandType.ToggleVector(LineHelper.ToggleVector(ResourceDictionary.ToggleVector(project)), FileAttribute.ToggleVector(30832)), TreeNodeLayoutImageEventArgs.ToggleVector(state));
			}

			// Set while copying the containers. Uses the same call and arguments as
			// UpdateTempLibEntReposFile.
			if (updateTempFile)
			{
				ProjectLocationInfo location3 = ResourceDictionary.ToggleVector(project);

				ConditionResolver.ToggleVector(Logger, DeploymentDictionary.ToggleVector(new string[] { FileAttribute.ToggleVector(31348), ViewLoaderImageEventArgs.ToggleVector(location3), FileAttribute.ToggleVector(31335), QueueFactoryImageEventArgs.ToggleVector(location3), FileAttribute.ToggleVector(2551) }), null);

				PcitureServiceImageEventArgs.ToggleVector(ViewLoaderImageEventArgs.ToggleVector(location3), QueueFactoryImageEventArgs.ToggleVector(location3), true);
			}

			// Runs only after every write above has finished. An exception earlier skips it, and
			// the history is left as it was.
			PartitionLoaderImageEventArgs.ToggleVector(this._root);
		}

		public static void DeleteSubStructureResults(string subStructureDir)
		{
			// Logs the folder, then handles each name from ResultDirectoryNames and
			// ResultFileNames found under it. If none exists, only the log line is written.
			ConditionResolver.ToggleVector(Logger, FunctionQueue.ToggleVector(FileAttribute.ToggleVector(31451), subStructureDir, FileAttribute.ToggleVector(2551)), null);
			foreach (var item in ResultDirectoryNames)
			{
				var filePath = CommandType.ToggleVector(subStructureDir, item);
				if (FunctionDictionary.ToggleVector(filePath))
				{
					RegistryService.ToggleVector(filePath);
				}
			}

			foreach (var item in ResultFileNames)
			{
				var filePath = CommandType.ToggleVector(subStructureDir, item);
				// Uses a different file call than Save applies to the same names.
				if (ComponentFactory.ToggleVector(filePath))
				{
					ConditionTreeImageEventArgs.ToggleVector(filePath);
				}
			}
		}
		#endregion

		public void UpdateTempLibEntReposFile(IIdeaProject project)
		{
			var location = ResourceDictionary.ToggleVector(project);
			// Same call and arguments as Open and the end of Save. This lets callers refresh the
			// file without a full Save.
			ConditionResolver.ToggleVector(Logger, DeploymentDictionary.ToggleVector(new string[] { FileAttribute.ToggleVector(31532), ViewLoaderImageEventArgs.ToggleVector(location), FileAttribute.ToggleVector(31335), QueueFactoryImageEventArgs.ToggleVector(location), FileAttribute.ToggleVector(2551) }), null);

			PcitureServiceImageEventArgs.ToggleVector(ViewLoaderImageEventArgs.ToggleVector(location), QueueFactoryImageEventArgs.ToggleVector(location), true);
		}
		#endregion Public Methods and Operators

		#region Private Methods

		private static void DeleteItemFile(ProjectLocationInfo location, int itemId)
		{
			// The path is built from the item id with format key 29939 and suffix key 31065. For a
			// missing file nothing happens.
			var filePath = CommandType.ToggleVector(IconSetImageEventArgs.ToggleVector(location), PaneManager.ToggleVector(IconSet.ToggleVector(FileAttribute.ToggleVector(29939), itemId), FileAttribute.ToggleVector(31065)));
			if (ComponentFactory.ToggleVector(filePath))
			{
				// Resetting the attributes to FileAttributes.Normal clears a read-only flag before
				// the next call on the file.
				DatabaseCollectionImageEventArgs.ToggleVector(filePath, FileAttributes.Normal);
				FunctionQueueImageEventArgs.ToggleVector(filePath);
			}
		}

		internal static string GetProjectName(IIdeaProject project)
		{
			// Returns null for a null project. Otherwise the project directory and a backslash go
			// through one call, whose result then goes through the same call Open uses to name
			// backup folders.
			if (project == null)
			{
				return null;
			}

			return ServerInfo.ToggleVector(XmlFileOptionsImageEventArgs.ToggleVector(LineHelper.ToggleVector(ResourceDictionary.ToggleVector(project)), new char[] { '\\' }));
		}

		private static void EnsureContainers(IContainerStorage containerStorage)
		{
			// The return values are discarded, so only what GetContainer does to the storage
			// matters here.
			containerStorage.GetContainer<IResultClass>();

			containerStorage.GetContainer<IResultClassProviderDictionary>();

			containerStorage.GetContainer<IProjectData>();
		}

		private static void SetProjectDataEc(object projectDataObject, IProjectSettingsCBT settings)
		{
			// Takes an object and acts only when it implements IProjectDataEc. Other types are
			// ignored without error.
			if (projectDataObject is IProjectDataEc projectData)
			{
				ComponentSettingsImageEventArgs.ToggleVector(projectData, ActionTreeImageEventArgs.ToggleVector(settings));
				BuilderDictionaryImageEventArgs.ToggleVector(projectData, ReferenceTableImageEventArgs.ToggleVector(settings));
				FormImageEventArgs.ToggleVector(projectData, ConfigListImageEventArgs.ToggleVector(settings));
			}
		}

		private static void SetProjectDataConcrete(IProjectDataConcrete projectData, IProjectSettingsCBT settings)
		{
			// A null project data object, for example when the factory returns none, is ignored.
			if (projectData != null)
			{
				WindowEventArgsImageEventArgs.ToggleVector(projectData, BuilderCollectionImageEventArgs.ToggleVector(settings));
			}
		}
        #endregion Private Methods

        #region IDisposable Support

		/// <summary>
		/// Set after the first Dispose call, so any later call does nothing.
		/// </summary>
		private bool disposedValue = false; // To detect redundant calls

		/// <summary>
		/// Does everything that is done when disposing.
		/// </summary>
		/// <param name="disposing">True - dispose, false - do not dispose.</param>
		protected virtual void Dispose(bool disposing)
		{
			// With disposing false, the SolutionLayout field is not passed on, but the flag is
			// still set. A later Dispose(true) therefore does nothing either.
			if (!disposedValue)
			{
				if (disposing)
				{
					EditorTypeImageEventArgs.ToggleVector(this._perfBoard);
				}

				disposedValue = true;
			}
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		public void Dispose()
		{
			// Always passes true, so the SolutionLayout field is handed to its disposal call on
			// the first call only.
			this.Dispose(true);
		}
        #endregion
    }
}
