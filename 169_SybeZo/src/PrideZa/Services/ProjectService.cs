/*
 * Creates and opens projects, reports whether the state history holds unsaved work, reads side
 * files stored under a project's location, and saves changed containers back into the project's
 * container storage. Each path starts from a ProjectLocationInfo set to a directory and reaches an
 * IIdeaProject from the project factory. From the project it walks the service input param, then
 * the analysis or structural model, then the container storage, checking each link for null.
 * Create and Open both end by handing the project to the module service. Save compares the
 * previous and current states from the history, writes the changed containers, then writes files
 * and advances the history. Dispose releases the package provider once.
 */
namespace PrideZa.Services
{
	public class ProjectService : PrideZa.Store.Services.IProjectService, System.IDisposable
	{
		private const string ImportMessagesFileName = "ImportMessages.xml";

		private const string ItemsSequenceFileName = "ItemsSequence.xml";

		private readonly ILibEntityReposFactory _entityRepositoryFactory;

		private readonly Prism.Events.IEventAggregator _eventAggregator;

		private readonly SyneLin.MPRL.IMprlManager _mprl;

		private readonly IProjectFactory _projectFactory;

		private readonly CI.Common.Store.History.IStateHistory<PrideZa.Store.States.State> _stateHistory;

		private readonly PrideZa.AppAutomation.IModuleService _moduleService;

		private readonly PrideZa.AppAutomation.IApplicationConfig _appConfig;

		/// <summary>
		/// Built when the service is constructed and shared by Open and Save, which both call
		/// DeviceAttribute on it; Dispose(true) releases it through GroupTree.
		/// </summary>
		private readonly SybeZo.PackageProvider _packageProvider = new SybeZo.PackageProvider(SybeZo.DirectoryToken.NavigateRegistry());

		/// <summary>
		/// Set after the first Dispose so that later calls skip the release.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Stores the dependencies without checking them; only Open reads _eventAggregator with
		/// null-conditional access, so a null aggregator just skips its event publishing.
		/// </summary>
		public ProjectService(CI.Common.Store.History.IStateHistory<PrideZa.Store.States.State> stateHistory, SyneLin.MPRL.IMprlManager mprl, IProjectFactory ideaProjectFactory, ILibEntityReposFactory entityRepositoryFactory, Prism.Events.IEventAggregator ea, PrideZa.AppAutomation.IModuleService moduleService, PrideZa.AppAutomation.IApplicationConfig appConfig)
		{
			_appConfig = appConfig;
			_stateHistory = stateHistory;
			_mprl = mprl;
			_eventAggregator = ea;
			_projectFactory = ideaProjectFactory;
			_entityRepositoryFactory = entityRepositoryFactory;
			_moduleService = moduleService;
		}

		/// <summary>
		/// Fills a new location with projectDir, builds an entity repository for countryCode from
		/// that location, and copies location, country, repository, origin, source app and name
		/// into fresh ProjectSettings before the factory turns those settings into a project.
		/// </summary>
		public SyneLin.IIdeaProject Create(string projectDir, GALVENO.CountryCode countryCode, OriginType origin, SourceAppType sourceApp, string sourceAppName)
		{
			ProjectLocationInfo projectLocationInfo = SybeZo.MenuResolver.NavigateRegistry();
			SybeZo.PartitionEventArgs.NavigateRegistry(projectLocationInfo, projectDir, null);
			ILibEntityRepository libEntityRepository = SybeZo.ComponentCollection.NavigateRegistry(_entityRepositoryFactory, SybeZo.AssemblySettings.NavigateRegistry(projectLocationInfo), countryCode);
			ProjectSettings projectSettings = SybeZo.MethodTable.NavigateRegistry();
			SybeZo.ViewManager.NavigateRegistry(projectSettings, projectLocationInfo);
			SybeZo.ControlSet.NavigateRegistry(projectSettings, countryCode);
			SybeZo.SelectionOptions.NavigateRegistry(projectSettings, libEntityRepository);
			SybeZo.FileFactory.NavigateRegistry(projectSettings, origin);
			SybeZo.StubLayout.NavigateRegistry(projectSettings, sourceApp);
			SybeZo.IconService.NavigateRegistry(projectSettings, sourceAppName);
			ProjectSettings projectSettings2 = projectSettings;
			// The factory may return null. The null checks below let a failed creation skip the
			// model steps and the result-container step.
			SyneLin.IIdeaProject ideaProject = SybeZo.BitmapDictionary.NavigateRegistry(_projectFactory, projectSettings2);
			if (ideaProject != null)
			{
				GALVENO.Services.Common.IServiceInputParam serviceInputParam = SybeZo.AspectTree.NavigateRegistry(ideaProject);
				if (serviceInputParam != null)
				{
					AnalysisModel.IAnalysisModel analysisModel = SybeZo.AddinDictionary.NavigateRegistry(serviceInputParam);
					if (analysisModel != null)
					{
						SybeZo.MenuFactory.NavigateRegistry(analysisModel);
					}
				}
			}
			// Walks the same project, input param and analysis model chain a second time. When an
			// analysis model exists, MenuFactory therefore runs on it twice, and IconQueue then
			// runs on the input param with null.
			AnalysisModel.IAnalysisModel analysisModel2;
			if (ideaProject == null)
			{
				analysisModel2 = null;
			}
			else
			{
				GALVENO.Services.Common.IServiceInputParam serviceInputParam2 = SybeZo.AspectTree.NavigateRegistry(ideaProject);
				if (serviceInputParam2 == null)
				{
					analysisModel2 = null;
				}
				else
				{
					analysisModel2 = SybeZo.AddinDictionary.NavigateRegistry(serviceInputParam2);
				}
			}
			if (analysisModel2 != null)
			{
				SybeZo.MenuFactory.NavigateRegistry(SybeZo.AddinDictionary.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(ideaProject)));
				SybeZo.IconQueue.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(ideaProject), null);
			}
			// Runs whether or not a project was created, using two values taken from the location.
			SybeZo.IconStack.NavigateRegistry(SybeZo.FormLoader.NavigateRegistry(projectLocationInfo), SybeZo.QueueToken.NavigateRegistry(projectLocationInfo));
			if (ideaProject != null)
			{
				// Only the project is checked here; the structural model and container storage
				// taken from it are passed on without a null check.
				EnsureResultContainers(SybeZo.EditorSet.NavigateRegistry(SybeZo.TextFileManager.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(ideaProject))));
			}
			// The module service receives the project even when it is null, so Create returns null
			// and the module service still sees that failed creation.
			SybeZo.PathTree.NavigateRegistry(_moduleService, ideaProject);
			return ideaProject;
		}

		/// <summary>
		/// Returns false when the history has no current state. It returns true when the container
		/// part (PluginOptions) or the saved-position part (EditorSite) differs from the previous
		/// state. Only when both parts match does it defer to Outline on the current state. For
		/// example, if only the containers differ, the result is true and Outline is never
		/// consulted.
		/// </summary>
		public bool IsDirty()
		{
			PrideZa.Store.States.State state = SybeZo.ToolboxSet.NavigateRegistry(_stateHistory);
			if (state == null)
			{
				return false;
			}
			PrideZa.Store.States.State state2 = SybeZo.ToolboxSettings.NavigateRegistry(_stateHistory);
			if (SybeZo.NodeList.NavigateRegistry(SybeZo.PluginOptions.NavigateRegistry(state), SybeZo.PluginOptions.NavigateRegistry(state2)) && SybeZo.NodeList.NavigateRegistry(SybeZo.EditorSite.NavigateRegistry(state), SybeZo.EditorSite.NavigateRegistry(state2)))
			{
				return SybeZo.Outline.NavigateRegistry(state);
			}
			return true;
		}

		public SyneLin.IIdeaProject Open(string projectDir)
		{
			ProjectLocationInfo projectLocationInfo = SybeZo.MenuResolver.NavigateRegistry();
			// Acts on the project's temporary directory path under projectDir before the location
			// is set and anything is read.
			SybeZo.ToolboxAttribute.NavigateRegistry(SybeZo.ClientEditor.NavigateRegistry(projectDir, SyneLin.Constants.ProjectTempDirName));
			SybeZo.PartitionEventArgs.NavigateRegistry(projectLocationInfo, projectDir, null);
			ProjectInfo projectInfo = SybeZo.DialogCollection.NavigateRegistry(projectLocationInfo);
			// Project info is read from the location first, because this call and the repository's
			// country code below both depend on it.
			SybeZo.DeviceDictionary.NavigateRegistry(projectLocationInfo, _appConfig, projectInfo);
			// This is the same call UpdateTempLibEntReposFile and Save make on the project's
			// location values.
			SybeZo.XmlFileFactory.NavigateRegistry(SybeZo.FormLoader.NavigateRegistry(projectLocationInfo), SybeZo.QueueToken.NavigateRegistry(projectLocationInfo), true);
			// The repository uses the country stored in the project's info, where Create uses the
			// country passed in by the caller.
			ILibEntityRepository libEntityRepository = SybeZo.ComponentCollection.NavigateRegistry(_entityRepositoryFactory, SybeZo.AssemblySettings.NavigateRegistry(projectLocationInfo), SybeZo.IconList.NavigateRegistry(projectInfo));
			SyneLin.IIdeaProject ideaProject2 = SybeZo.QueueScope.NavigateRegistry(_projectFactory, SybeZo.Menu.NavigateRegistry(projectLocationInfo), libEntityRepository);
			SybeZo.PageSet.NavigateRegistry(ideaProject2, projectLocationInfo);
			SybeZo.OptionsSet.NavigateRegistry(ideaProject2, projectInfo);
			// When the check on this location-derived path passes, each path it lists is removed
			// with DiskOperations.DeleteDirectory.
			if (SybeZo.ComponentEditor.NavigateRegistry(SybeZo.StreamOptions.NavigateRegistry(projectLocationInfo)))
			{
				GALVENO.Extension.ForEach(SybeZo.RegistryEventArgs.NavigateRegistry(SybeZo.StreamOptions.NavigateRegistry(projectLocationInfo)), CI.Common.Tools.DiskOperations.DeleteDirectory);
			}
			if (ideaProject2 != null)
			{
				GALVENO.Services.Common.IServiceInputParam serviceInputParam = SybeZo.AspectTree.NavigateRegistry(ideaProject2);
				if (serviceInputParam != null)
				{
					GALVENO.StructModel.IStructuralModel structuralModel = SybeZo.TextFileManager.NavigateRegistry(serviceInputParam);
					if (structuralModel != null)
					{
						CI.DataModel.IContainerStorage containerStorage2 = SybeZo.EditorSet.NavigateRegistry(structuralModel);
						if (containerStorage2 != null)
						{
							// The ReadOnly call on the storage is paired with the Domain call in
							// the finally block below. Both sit behind the same null chain, so the
							// closing call runs only when the opening one did.
							SybeZo.VectorInvoker.NavigateRegistry(containerStorage2, CI.DataModel.TransactionType.ReadOnly);
						}
					}
				}
			}
			// The index refresh runs inside try so that the analysis-model steps and the closing
			// Domain call still happen if it throws.
			try
			{
				if (ideaProject2 != null)
				{
					GALVENO.Services.Common.IServiceInputParam serviceInputParam2 = SybeZo.AspectTree.NavigateRegistry(ideaProject2);
					if (serviceInputParam2 != null)
					{
						GALVENO.StructModel.IStructuralModel structuralModel2 = SybeZo.TextFileManager.NavigateRegistry(serviceInputParam2);
						if (structuralModel2 != null)
						{
							GALVENO.StructModel.IStructModelIndexes structModelIndexes = SybeZo.DriveScope.NavigateRegistry(structuralModel2);
							if (structModelIndexes != null)
							{
								SybeZo.ToolboxInvoker.NavigateRegistry(structModelIndexes);
							}
						}
					}
				}
			}
			finally
			{
				if (ideaProject2 != null)
				{
					GALVENO.Services.Common.IServiceInputParam serviceInputParam3 = SybeZo.AspectTree.NavigateRegistry(ideaProject2);
					if (serviceInputParam3 != null)
					{
						AnalysisModel.IAnalysisModel analysisModel3 = SybeZo.AddinDictionary.NavigateRegistry(serviceInputParam3);
						if (analysisModel3 != null)
						{
							SybeZo.MenuFactory.NavigateRegistry(analysisModel3);
						}
					}
				}
				AnalysisModel.IAnalysisModel analysisModel;
				if (ideaProject2 == null)
				{
					analysisModel = null;
				}
				else
				{
					GALVENO.Services.Common.IServiceInputParam serviceInputParam4 = SybeZo.AspectTree.NavigateRegistry(ideaProject2);
					if (serviceInputParam4 == null)
					{
						analysisModel = null;
					}
					else
					{
						analysisModel = SybeZo.AddinDictionary.NavigateRegistry(serviceInputParam4);
					}
				}
				if (analysisModel != null)
				{
					SybeZo.MenuFactory.NavigateRegistry(SybeZo.AddinDictionary.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(ideaProject2)));
					SybeZo.IconQueue.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(ideaProject2), null);
				}
				if (ideaProject2 != null)
				{
					GALVENO.Services.Common.IServiceInputParam serviceInputParam5 = SybeZo.AspectTree.NavigateRegistry(ideaProject2);
					if (serviceInputParam5 != null)
					{
						GALVENO.StructModel.IStructuralModel structuralModel3 = SybeZo.TextFileManager.NavigateRegistry(serviceInputParam5);
						if (structuralModel3 != null)
						{
							CI.DataModel.IContainerStorage containerStorage3 = SybeZo.EditorSet.NavigateRegistry(structuralModel3);
							if (containerStorage3 != null)
							{
								SybeZo.Domain.NavigateRegistry(containerStorage3);
							}
						}
					}
				}
			}
			// Runs only after the project is loaded and its storage bracket has closed.
			SybeZo.DeviceAttribute.NavigateRegistry(_packageProvider);
			string projectName = GetProjectName(ideaProject2);
			// Either event may be missing, and each one is published with the project name only
			// when it exists.
			GALVENO.UI.Common.Events.WindowTitleEvent windowTitleEvent = _eventAggregator?.GetEvent<GALVENO.UI.Common.Events.WindowTitleEvent>();
			GALVENO.UI.Common.Events.ProjectLoadEvent projectLoadEvent = _eventAggregator?.GetEvent<GALVENO.UI.Common.Events.ProjectLoadEvent>();
			if (windowTitleEvent != null)
			{
				SybeZo.MenuItemList.NavigateRegistry(windowTitleEvent, projectName);
			}
			if (projectLoadEvent != null)
			{
				SybeZo.MenuItemList.NavigateRegistry(projectLoadEvent, projectName);
			}
			SybeZo.PathTree.NavigateRegistry(_moduleService, ideaProject2);
			return ideaProject2;
		}

		/// <summary>
		/// Reads the messages file under the project's location. The same resource id is used by
		/// Save, which writes that file only when the current state holds at least one message. A
		/// missing file yields an empty list rather than an error.
		/// </summary>
		public System.Collections.Immutable.ImmutableList<SyneLin.OpenModel.Message.OpenMessage> ReadImportMessages(ProjectLocationInfo projectLocation)
		{
			string filePath = SybeZo.ClientEditor.NavigateRegistry(SybeZo.Menu.NavigateRegistry(projectLocation), SybeZo.PcitureAttribute.NavigateRegistry(15859));
			if (!SybeZo.EditorService.NavigateRegistry(filePath))
			{
				return System.Collections.Immutable.ImmutableList<SyneLin.OpenModel.Message.OpenMessage>.Empty;
			}
			return SybeZo.StoreType.NavigateRegistry(filePath);
		}

		/// <summary>
		/// Returns the location's connection files that no connection point in the project's
		/// storage refers to. Paths built from the points are compared as plain strings with the
		/// location's list. Enumerable.Except also drops duplicate names. The whole chain is lazy,
		/// so the storage and the folder are read only when the result is enumerated.
		/// </summary>
		public System.Collections.Generic.IEnumerable<PrideZa.Store.States.NotContaineredItem> ReadLocalConnections(SyneLin.IIdeaProject project)
		{
			ProjectLocationInfo projectLocation = SybeZo.SelectionDictionary.NavigateRegistry(project);
			System.Collections.Generic.IEnumerable<string> existingConnections = global::System.Linq.Enumerable.Select((System.Collections.Generic.IEnumerable<GALVENO.StructModel.Structure.IConnectionPoint>)SybeZo.EditorSet.NavigateRegistry(SybeZo.TextFileManager.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(project))).GetContainer<GALVENO.StructModel.Structure.IConnectionPoint>(), (GALVENO.StructModel.Structure.IConnectionPoint connectionPoint) => SybeZo.ClientEditor.NavigateRegistry(SybeZo.Menu.NavigateRegistry(projectLocation), SybeZo.DatabaseManager.NavigateRegistry(connectionPoint)));
			System.Collections.Generic.IEnumerable<string> localConnections = global::System.Linq.Enumerable.Except(SybeZo.ControlQueue.NavigateRegistry(projectLocation), existingConnections);
			// The Select index is zero-based, so items are numbered from 1. For example, with
			// three files of which one is in use, the two remaining items get ids 1 and 2.
			return global::System.Linq.Enumerable.Select(localConnections, (string name, int index) =>
			{
				PrideZa.Store.States.NotContaineredItem item = SybeZo.GroupInfo.NavigateRegistry(index + 1, PrideZa.Store.States.SelectedItemType.LocalConnection);
				SybeZo.NodeInvoker.NavigateRegistry(item, name);
				SybeZo.DirectoryCollection.NavigateRegistry(item, SybeZo.StoreInfo.NavigateRegistry(name));
				return item;
			});
		}

		/// <summary>
		/// Always yields an empty sequence, whatever the project holds.
		/// </summary>
		public System.Collections.Generic.IEnumerable<PrideZa.Store.States.NotContaineredItem> ReadLocalMembers(SyneLin.IIdeaProject project)
		{
			return global::System.Linq.Enumerable.Empty<PrideZa.Store.States.NotContaineredItem>();
		}

		/// <summary>
		/// Lists every name from the location with no exclusion step, numbered from 1 like the
		/// local connections.
		/// </summary>
		public System.Collections.Generic.IEnumerable<PrideZa.Store.States.NotContaineredItem> ReadLocalRcs(SyneLin.IIdeaProject project)
		{
			return global::System.Linq.Enumerable.Select(SybeZo.MemoryScope.NavigateRegistry(SybeZo.SelectionDictionary.NavigateRegistry(project)), (string name, int index) =>
			{
				PrideZa.Store.States.NotContaineredItem item = SybeZo.GroupInfo.NavigateRegistry(index + 1, PrideZa.Store.States.SelectedItemType.LocalRcs);
				SybeZo.NodeInvoker.NavigateRegistry(item, name);
				SybeZo.DirectoryCollection.NavigateRegistry(item, SybeZo.StoreInfo.NavigateRegistry(name));
				return item;
			});
		}

		/// <summary>
		/// Reads the saved-positions file that Save writes when the current state holds any
		/// positions. A missing file yields an empty dictionary, and a present file is loaded whole
		/// into an immutable dictionary keyed by item type.
		/// </summary>
		public System.Collections.Immutable.ImmutableDictionary<PrideZa.Store.States.SelectedItemType, System.Collections.Generic.List<int>> ReadSavedPositions(ProjectLocationInfo projectLocation)
		{
			string filePath = SybeZo.ClientEditor.NavigateRegistry(SybeZo.Menu.NavigateRegistry(projectLocation), SybeZo.PcitureAttribute.NavigateRegistry(15896));
			if (!SybeZo.EditorService.NavigateRegistry(filePath))
			{
				return System.Collections.Immutable.ImmutableDictionary<PrideZa.Store.States.SelectedItemType, System.Collections.Generic.List<int>>.Empty;
			}
			return System.Collections.Immutable.ImmutableDictionary.CreateRange(SybeZo.LineTree.NavigateRegistry(filePath));
		}

		/// <summary>
		/// Applies the difference between the previous and current states to the project, rewrites
		/// project files, and finally advances the state history.
		/// </summary>
		public void Save(SyneLin.IIdeaProject project)
		{
			// Never changes, so any changed id that passes the BookmarkDictionary check sets
			// libEntitiesChanged.
			bool hasChange = true;
			if (project == null)
			{
				return;
			}
			// Returns before any write when this check on the service fails.
			if (!SybeZo.QueueStream.NavigateRegistry(this))
			{
				return;
			}
			SybeZo.DeviceAttribute.NavigateRegistry(_packageProvider);
			PrideZa.Store.States.State previousState = SybeZo.ToolboxSettings.NavigateRegistry(_stateHistory);
			PrideZa.Store.States.State currentState = SybeZo.ToolboxSet.NavigateRegistry(_stateHistory);
			CI.DataModel.IContainerStorage containerStorage = SybeZo.EditorSet.NavigateRegistry(SybeZo.TextFileManager.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(project)));
			bool libEntitiesChanged = false;
			// The ReadOnly call and the Domain call in the finally block bracket every container
			// write. The storage is therefore closed even when one write throws.
			SybeZo.VectorInvoker.NavigateRegistry(containerStorage, CI.DataModel.TransactionType.ReadOnly);
			try
			{
				PrideZa.Store.Model.ContainerStorageImmutable containerStorageImmutable = SybeZo.PluginOptions.NavigateRegistry(previousState);
				PrideZa.Store.Model.ContainerStorageImmutable containerStorageImmutable2 = SybeZo.PluginOptions.NavigateRegistry(currentState);
				// Lists the ids of containers that differ between the current and previous
				// container sets.
				System.Collections.Generic.List<System.Guid> list = SybeZo.DiskProvider.NavigateRegistry(containerStorageImmutable2, containerStorageImmutable);
				System.Collections.Generic.List<System.Guid>.Enumerator enumerator = SybeZo.ComponentList.NavigateRegistry(list);
				try
				{
					while (SybeZo.MethodCollection.NavigateRegistry(ref enumerator))
					{
						System.Guid containerId = SybeZo.NodeQueue.NavigateRegistry(ref enumerator);
						if (SybeZo.BookmarkDictionary.NavigateRegistry(containerId))
						{
							libEntitiesChanged |= hasChange;
						}
						CI.DataModel.IContainer container = SybeZo.PathResolver.NavigateRegistry(containerStorage, containerId);
						CI.DataModel.IContainer changedContainer = SybeZo.AssistantTree.NavigateRegistry(containerStorageImmutable2, containerId);
						// A container missing from the storage is created from the changed
						// container's value. An existing one first goes through DriveInvoker. In
						// both cases the changed content is then applied by RegistrySettings.
						if (container == null)
						{
							container = SybeZo.XmlFileSite.NavigateRegistry(containerStorage, SybeZo.DiskResolver.NavigateRegistry(changedContainer), true);
						}
						else
						{
							SybeZo.DriveInvoker.NavigateRegistry(container);
						}
						SybeZo.RegistrySettings.NavigateRegistry(container, changedContainer);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
				// Indexes are rebuilt only when the changed ids include the type id for
				// IDesignMember or IMember1D. This is the same refresh Open performs after
				// loading.
				if (SybeZo.PluginInvoker.NavigateRegistry(list, SybeZo.ReferenceStream.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(CI.Common.CheckMember.IDesignMember).TypeHandle))) || SybeZo.PluginInvoker.NavigateRegistry(list, SybeZo.ReferenceStream.NavigateRegistry(SybeZo.BuilderInvoker.NavigateRegistry(typeof(GALVENO.StructModel.Structure.IMember1D).TypeHandle))))
				{
					SybeZo.ToolboxInvoker.NavigateRegistry(SybeZo.DriveScope.NavigateRegistry(SybeZo.TextFileManager.NavigateRegistry(SybeZo.AspectTree.NavigateRegistry(project))));
				}
				// TextFileConverter runs here while the storage bracket is open, and runs again
				// just after it closes.
				SybeZo.TextFileConverter.NavigateRegistry(project);
			}
			finally
			{
				SybeZo.Domain.NavigateRegistry(containerStorage);
			}
			SybeZo.TextFileConverter.NavigateRegistry(project);
			System.Collections.Immutable.ImmutableList<PrideZa.Store.States.ChangedItemRecord>.Enumerator enumerator2 = SybeZo.SelectionResolver.NavigateRegistry(SybeZo.EditorStack.NavigateRegistry(currentState));
			try
			{
				while (SybeZo.DockingPaneInvoker.NavigateRegistry(ref enumerator2))
				{
					PrideZa.Store.States.ChangedItemRecord changedItem = SybeZo.StubContext.NavigateRegistry(ref enumerator2);
					// Only records whose change matches Added but not Deleted, and whose item type
					// matches IDeaCon, pick a connection file here.
					if (SybeZo.ServerLayout.NavigateRegistry(SybeZo.PartitionSite.NavigateRegistry(changedItem), PrideZa.Store.States.ChangeType.Added) && !SybeZo.ServerLayout.NavigateRegistry(SybeZo.PartitionSite.NavigateRegistry(changedItem), PrideZa.Store.States.ChangeType.Deleted) && SybeZo.ServerLayout.NavigateRegistry(SybeZo.OutlineStack.NavigateRegistry(changedItem), PrideZa.Store.States.SelectedItemType.IDeaCon))
					{
						string connectionFile = SybeZo.ClientEditor.NavigateRegistry(SybeZo.DatabaseSet.NavigateRegistry(SybeZo.SelectionDictionary.NavigateRegistry(project)), SybeZo.SolutionLoader.NavigateRegistry(SybeZo.StoreQueue.NavigateRegistry(SybeZo.PcitureAttribute.NavigateRegistry(11117), SybeZo.BuilderDictionary.NavigateRegistry(changedItem)), SybeZo.PcitureAttribute.NavigateRegistry(11134)));
						if (SybeZo.EditorService.NavigateRegistry(connectionFile))
						{
							// Resetting to FileAttributes.Normal clears flags such as read-only
							// before the file is passed to BookmarkAttribute.
							SybeZo.ActivityFactory.NavigateRegistry(connectionFile, System.IO.FileAttributes.Normal);
							SybeZo.BookmarkAttribute.NavigateRegistry(connectionFile);
						}
					}
				}
			}
			finally
			{
				enumerator2.Dispose();
			}
			// Each file listed from this location path is copied under a second location folder,
			// keeping the name part that ProjectProvider extracts. An existing target first goes
			// through ToolboxAttribute, and the copy call is given true.
			System.Collections.Generic.IEnumerator<string> enumerator3 = SybeZo.Plugin.NavigateRegistry(SybeZo.RegistryEventArgs.NavigateRegistry(SybeZo.TemplateLoader.NavigateRegistry(SybeZo.SelectionDictionary.NavigateRegistry(project))));
			try
			{
				while (SybeZo.ResourceSerializer.NavigateRegistry(enumerator3))
				{
					string sourceFile = SybeZo.MenuDictionary.NavigateRegistry(enumerator3);
					string targetFile = SybeZo.ClientEditor.NavigateRegistry(SybeZo.ReferenceEventArgs.NavigateRegistry(SybeZo.SelectionDictionary.NavigateRegistry(project)), SybeZo.ProjectProvider.NavigateRegistry(sourceFile));
					if (SybeZo.ComponentEditor.NavigateRegistry(targetFile))
					{
						SybeZo.ToolboxAttribute.NavigateRegistry(targetFile);
					}
					SybeZo.ServerConverter.NavigateRegistry(sourceFile, targetFile, true);
				}
			}
			finally
			{
				// The null-conditional call lets the finally block run even when no enumerator was
				// obtained.
				enumerator3?.Dispose();
			}
			// The messages file is written only when there is at least one message, so with zero
			// messages any earlier file stays in place.
			if (SybeZo.ConditionStack.NavigateRegistry(SybeZo.AssemblyAttribute.NavigateRegistry(currentState)) > 0)
			{
				SybeZo.FormContext.NavigateRegistry(SybeZo.ClientEditor.NavigateRegistry(SybeZo.Menu.NavigateRegistry(SybeZo.SelectionDictionary.NavigateRegistry(project)), SybeZo.PcitureAttribute.NavigateRegistry(15859)), SybeZo.AssemblyAttribute.NavigateRegistry(currentState));
			}
			// The same rule applies to saved positions: with none, the positions file is left
			// untouched.
			if (SybeZo.AddinQueue.NavigateRegistry(SybeZo.EditorSite.NavigateRegistry(currentState)) > 0)
			{
				SybeZo.ContextService.NavigateRegistry(SybeZo.ClientEditor.NavigateRegistry(SybeZo.Menu.NavigateRegistry(SybeZo.SelectionDictionary.NavigateRegistry(project)), SybeZo.PcitureAttribute.NavigateRegistry(15896)), SybeZo.EditorSite.NavigateRegistry(currentState));
			}
			// The repository file update runs only when a changed container id passed the check in
			// the loop above.
			if (libEntitiesChanged)
			{
				ProjectLocationInfo projectLocationInfo = SybeZo.SelectionDictionary.NavigateRegistry(project);
				SybeZo.XmlFileFactory.NavigateRegistry(SybeZo.FormLoader.NavigateRegistry(projectLocationInfo), SybeZo.QueueToken.NavigateRegistry(projectLocationInfo), true);
			}
			// The history is advanced only after every write, so an exception above leaves it
			// unchanged.
			SybeZo.StubQueue.NavigateRegistry(_stateHistory);
		}

		/// <summary>
		/// Updates through the same location-based call that Open makes and Save repeats when
		/// library entities have changed.
		/// </summary>
		public void UpdateTempLibEntReposFile(SyneLin.IIdeaProject project)
		{
			ProjectLocationInfo projectLocationInfo = SybeZo.SelectionDictionary.NavigateRegistry(project);
			SybeZo.XmlFileFactory.NavigateRegistry(SybeZo.FormLoader.NavigateRegistry(projectLocationInfo), SybeZo.QueueToken.NavigateRegistry(projectLocationInfo), true);
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static string GetProjectName(SyneLin.IIdeaProject project)
		{
			// A null project gives a null name. Open then publishes that null to its events.
			if (project == null)
			{
				return null;
			}
			// Passes the project path and a one-element array holding the platform directory
			// separator to MenuType, then hands that result to ProjectProvider.
			return SybeZo.ProjectProvider.NavigateRegistry(SybeZo.MenuType.NavigateRegistry(SybeZo.Menu.NavigateRegistry(SybeZo.SelectionDictionary.NavigateRegistry(project)), new char[1]
			{
				System.IO.Path.DirectorySeparatorChar
			}));
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static void EnsureResultContainers(CI.DataModel.IContainerStorage containerStorage)
		{
			// Both returned containers are discarded; the method relies only on the effect of
			// asking the storage for each result type.
			CI.DataModel.IContainer<GALVENO.StructModel.Loading.IResultClass> container = containerStorage.GetContainer<GALVENO.StructModel.Loading.IResultClass>();
			CI.DataModel.IContainer<GALVENO.StructModel.Loading.IResultClassProviderDictionary> container2 = containerStorage.GetContainer<GALVENO.StructModel.Loading.IResultClassProviderDictionary>();
		}

		public void Dispose()
		{
			// Goes through the virtual overload so that a derived class can extend the release.
			Dispose(disposing: true);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void Dispose(bool disposing)
		{
			// A second call does nothing. The package provider is released only on the disposing
			// path.
			if (!_disposed)
			{
				if (disposing)
				{
					SybeZo.GroupTree.NavigateRegistry(_packageProvider);
				}
				_disposed = true;
			}
		}
	}
}
