namespace PrideZa.SMember.Services
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Runtime.Serialization;

	using AnalysisModel;

	using GALVENO.ArchiveTools;
	using CI.Common.CheckMember;
	using CI.Common.Store.History;
	using CI.CommonStructService.Doc;
	using CI.DataModel;
	using GALVENO.Services.Common;
	using GALVENO.StructModel;
	using GALVENO.StructModel.Structure;
	using GALVENO.UI.Common.Events;

	using SyneLin;
	using SyneLin.BimToConnections.Service;
	using SyneLin.Common;
	using SyneLin.MPRL;
	using SyneLin.WsLibCssService;

	using SyneLin.IdeaProject;

	using PrideZa.AppAutomation;
	using PrideZa.Diagnostics;
	using PrideZa.Store.Model;
	using PrideZa.SMemberStore.Services;
	using PrideZa.SMemberStore.States;
	using PrideZa.Structure.Presentation;
	using PrideZa.Structure.Results;
	using PrideZa.Structure.Services.CalculationSettings;

	using Prism.Events;

	/// <summary>
	/// ProjectService for IdeaGUI
	/// </summary>
	public class ProjectService : IProjectService, IDisposable
	{
		/// <summary>
		/// The <see cref="ILibEntityReposFactory"/> used to create the <see cref="ILibEntityRepository"/> 
		/// when the IdeaProject is loaded.
		/// </summary>
		private readonly ILibEntityReposFactory entityRepositoryFactory;

		/// <summary>
		/// The <see cref="IEventAggregator"/> to manage the window title.
		/// </summary>
		private readonly IEventAggregator eventAggregator;

		/// <summary>
		/// The <see cref="IMprlManager"/> to load CSS settings.
		/// </summary>
		private readonly IMprlManager mprlManager;

		/// <summary>
		/// Registration of the service.
		/// </summary>
		private readonly ServiceRegistration serviceRegistration = new ServiceRegistration(Constants.AssemblyVersion);

		/// <summary>
		/// A value indicating whether the object has been disposed.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Factory creating the projects.
		/// </summary>
		private readonly IProjectFactory projectFactory;

		/// <summary>
		/// Store with history.
		/// </summary>
		private readonly IStateHistory<SMemberState> stateHistory;

		/// <summary>
		/// Configuration.
		/// </summary>
		private readonly IApplicationConfig appConfig;

		/// <summary>
		/// Logging.
		/// </summary>
		private readonly IIdeaLogger logger;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectService"/> class.
		/// </summary>
		public ProjectService(IStateHistory<SMemberState> stateHistory, IMprlManager mprl, IProjectFactory ideaProjectFactory, ILibEntityReposFactory entityRepositoryFactory, IEventAggregator ea, IApplicationConfig appConfig)
		{
			this.logger = LoggerCreator.Create<ProjectService>(LoggerCreationOptions.None);
			this.appConfig = appConfig;
			this.mprlManager = mprl;
			this.stateHistory = stateHistory;
			this.eventAggregator = ea;
			this.projectFactory = ideaProjectFactory;
			this.entityRepositoryFactory = entityRepositoryFactory;
		}

		/// <summary>
		/// Registers the service and takes "onwership" over it.
		/// </summary>
		public void Assign()
		{
			this.serviceRegistration.Register();
		}

		/// <summary>
		/// Closes the project of the present state, before another one is taken over.
		/// </summary>
		public void CloseProject()
		{
			this.stateHistory.Present?.Project?.Close();
		}

		/// <summary>
		/// Does any of the <see cref="PrideZa.SMemberStore.States.ProjectDataState"/>s 
		/// and the corresponding <see cref="PrideZa.SMemberStore.States.CalculationSettingsState"/>s
		/// differ?
		/// </summary>
		/// <returns>Returns true in case it differs.</returns>
		public bool IsDirty()
		{
			// A null present state means no project is loaded, so nothing counts as dirty; the
			// saved state is read only after this check.
			SMemberState state = this.stateHistory.Present;
			if (state == null)
			{
				// This is quite ugly but the old interface IProjectService 
				// was accessing the state of this.stateHistory.Present as if it was a singleton thus the behavior is not consistent
				return false;
			}

			SMemberState saved = this.stateHistory.Saved;
			// Project data is compared first; if it matches, the result depends only on whether
			// the calculation settings differ.
			if (Equals(state.ProjectData, saved.ProjectData))
			{
				return !Equals(state.CalculationSettings, saved.CalculationSettings);
			}

			return true;
		}

		/// <summary>
		/// Opens the project identified by the <paramref name="projectDir"/> directory 
		/// and combines it with the provided <paramref name="structModelStream"/>.
		/// </summary>
		/// <param name="projectDir">The project directory.</param>
		/// <param name="structModelStream">The structural model stream.</param>
		/// <returns>The <see cref="IIdeaProject"/>.</returns>
		public IIdeaProject OpenFromStream(string projectDir, Stream structModelStream)
		{
			// Same sequence as Open, except that the structural model is read from the given
			// stream rather than from the project folder.
			this.logger.LogDebug(string.Format(CultureInfo.InvariantCulture, "Start open project {0} from CoCo", projectDir));

			ILibEntityRepository repository = null;
			ProjectLocationInfo locInfo = new ProjectLocationInfo();
			// Outside CoCo mode the temporary directory is removed before opening, so nothing left
			// over from an earlier session is mixed with the project being loaded.
			if (!this.appConfig.Mode.HasFlag(ApplicationMode.CoCo))
			{
				FileHelper.DeleteDirectory(Path.Combine(projectDir, Constants.ProjectTempDirName));
			}

			// Paths are fixed up twice: first from the directory alone, so that the project
			// document can be found, then again with the loaded project info and the
			// configuration.
			ProjectLocationInfoExtension.FixUpPathNames(locInfo, projectDir, null);

			ProjectInfo projectInfo = ProjectLocationInfoExtension.LoadDocument(locInfo);

			ProjectLocationInfoExtension.FixUpPathNames(locInfo, this.appConfig, projectInfo);

			if (!this.appConfig.Mode.HasFlag(ApplicationMode.CoCo))
			{
				// it doesn't make sense to change the CSS for the CoCo analysis
				File.Copy(locInfo.ProjectCssFile, locInfo.CssFile, true);
			}

			// The library repository depends on the country code read from the project document,
			// so it can only be created after LoadDocument.
			repository = this.entityRepositoryFactory.Create(locInfo.LibraryDir, projectInfo.CountryCode);

			IIdeaProject project = this.projectFactory.OpenIdeaProject(locInfo.ProjectFolder, repository, structModelStream);

			// Transactions are enabled only outside CoCo mode, the same rule as the temp cleanup
			// and CSS copy above.
			if ((this.appConfig.Mode & ApplicationMode.CoCo) == 0)
			{
				project.EnableTransactions(true);
			}

			// OnProjectOpened sets the project location and info, copies files to temp and
			// publishes the title events; the project is returned only once that has finished.
			this.OnProjectOpened(projectDir, locInfo, projectInfo, project);

			return project;
		}

		/// <summary>
		/// Opens the project in the given directory, with the same steps as OpenFromStream but
		/// reading the structural model from the folder.
		/// </summary>
		public IIdeaProject Open(string projectDir)
		{
			this.logger.LogDebug(string.Format(CultureInfo.InvariantCulture, "Start open project {0}", projectDir));

			ILibEntityRepository repository = null;
			ProjectLocationInfo locInfo = new ProjectLocationInfo();
			if (!this.appConfig.Mode.HasFlag(ApplicationMode.CoCo))
			{
				FileHelper.DeleteDirectory(Path.Combine(projectDir, Constants.ProjectTempDirName));
			}

			ProjectLocationInfoExtension.FixUpPathNames(locInfo, projectDir, null);

			ProjectInfo projectInfo = ProjectLocationInfoExtension.LoadDocument(locInfo);

			ProjectLocationInfoExtension.FixUpPathNames(locInfo, this.appConfig, projectInfo);

			if (!this.appConfig.Mode.HasFlag(ApplicationMode.CoCo))
			{
				// it doesn't make sense to change the CSS for the CoCo analysis
				File.Copy(locInfo.ProjectCssFile, locInfo.CssFile, true);
			}

			repository = this.entityRepositoryFactory.Create(locInfo.LibraryDir, projectInfo.CountryCode);

			IIdeaProject project = this.projectFactory.OpenIdeaProject(locInfo.ProjectFolder, repository);

			if ((this.appConfig.Mode & ApplicationMode.CoCo) == 0)
			{
				project.EnableTransactions(true);
			}

			this.OnProjectOpened(projectDir, locInfo, projectInfo, project);

			return project;
		}

		/// <summary>
		/// A method to open the <see cref="CalculationSettings"/> file.
		/// </summary>
		/// <returns>A <see cref="CalculationSettings"/> object that reflects the state of the calculation settings file.</returns>
		public CalculationSettings OpenCalculationSettings(ProjectLocationInfo projectLocation, int? subStructureId = null)
		{
			// The sub-structure id is not used; settings are always loaded for the whole project
			// location.
			CalculationSettings calculationSettings = CalculationSettingsManager.Load(projectLocation);

			return calculationSettings;
		}

		/// <summary>
		/// A method to open the <see cref="ReportSettings"/> file.
		/// </summary>
		/// <returns>A <see cref="ReportSettings"/> object that reflects the state of the report settings file.</returns>
		public ReportSettings OpenReportSettings(ProjectLocationInfo projectLocation, int? subStructureId = null)
		{
			// Returns null when the file does not exist, and a default instance when the file
			// cannot be deserialized.
			return this.LoadReportSettings(projectLocation, subStructureId);
		}

		/// <summary>
		/// Called when on save
		/// Can manage states, save only final values 
		/// </summary>
		public void Save(IIdeaProject project, Results results)
		{
			this.logger.LogDebug(string.Format(CultureInfo.InvariantCulture, "Start save project {0}", project?.ProjectLocationInfo?.ProjectDir));

			// A null project or unchanged state returns early, so neither results nor the saved
			// marker are touched.
			if (project == null || !this.IsDirty())
			{
				// nothing to save
				return;
			}

			this.serviceRegistration.Register();

			SMemberState savedState = this.stateHistory.Saved;
			SMemberState workState = this.stateHistory.Present;

			IContainerStorage container = project.ServiceInputParam.StructuralModel.ContainerStorage;

			// The container update is always closed in the finally block, even when copying
			// containers or compressing fails.
			container.BeginUpdate(TransactionType.UNDEFINED);

			try
			{
				ContainerStorageImmutable savedStateContainer = savedState.ProjectData.ContainerStorage;
				ContainerStorageImmutable workStateContainer = workState.ProjectData.ContainerStorage;

				// Only containers that differ from the saved state are written back; the others
				// keep their current data.
				List<Guid> keys = workStateContainer.GetChangedKeys(savedStateContainer);

				foreach (Guid id in keys)
				{
					IContainer mutableContainer = container.GetItem(id);
					IContainer unsavedIContainer = workStateContainer.GetItem(id);

					if (mutableContainer == null)
					{
						// It's totally new
						mutableContainer = container.AddItem(unsavedIContainer.Type, true);
					}
					else
					{
						// An existing container is cleared first so that entries removed in the
						// working state do not remain after CopyFrom.
						mutableContainer.Clear();
					}

					mutableContainer.CopyFrom(unsavedIContainer);
				}

				// global settings
				container.Settings.Clear();

				foreach (KeyValuePair<string, object> pair in workStateContainer.Settings)
				{
					container.Settings.Add(pair);
				}

				// A change to design members or 1D members invalidates the members collection, so
				// it is rebuilt from the updated containers.
				if (keys.Contains(typeof(IDesignMember).GUID) || keys.Contains(typeof(IMember1D).GUID))
				{
					project.ServiceInputParam.StructuralModel.Members.Invalidate();
				}

				if (keys.Contains(typeof(IReinforcedDesignMember).GUID))
				{
					int service;
					if (!project.ServiceInputParam.StructuralModel.Settings.TryGetValue("C:/ProgramData/IDEA Connection/Sandbox/templates/csec_EN_1992_1.xml", out service))
					{
						project.ServiceInputParam.StructuralModel.Settings.SetValue("C:/ProgramData/IDEA Connection/Sandbox/templates/csec_EN_1992_1.xml", 1);
						project.ServiceInputParam.StructuralModel.Settings.Save();
					}
				}

				// InitVersion runs after all containers and settings have been copied.
				project.InitVersion();

				ProjectLocationInfo settingsInfo = project.ProjectLocationInfo;
				if (settingsInfo != null)
				{
					if (Directory.Exists(settingsInfo.ConnectionsDir))
					{
						// Only connections that have results and a data folder are archived, each
						// as a zip named after the connection folder in the reports directory.
						foreach (KeyValuePair<int, ConnectionState> connection in workState.Connections.Items)
						{
							if (connection.Value.HasResults)
							{
								string connectionDir = Path.Combine(settingsInfo.ConnectionsDir, string.Format("{0}", connection.Key));
								ProjectCompressor compressor = new ProjectCompressor();
								string connectionName = new DirectoryInfo(connectionDir).Name;
								string dataDir = Path.Combine(connectionDir, "data");
								if (Directory.Exists(dataDir))
								{
									string archiveFile = Path.Combine(settingsInfo.ReportsDir, connectionName) + ".zip";
									compressor.Compress(dataDir, archiveFile, "*.*", false);
								}
							}
						}
					}
				}
			}
			finally
			{
				container.EndUpdate();
			}

			if (results != null)
			{
				FemResults femresults = results.FemResults;
				if (femresults != null)
				{
					IAnalysisModel am = femresults.AnalysisModel;
					if (am != null)
					{
						am.Save();
					}
				}
			}

			// Every results folder in temp replaces its counterpart in the results directory; the
			// old target is deleted first so that no stale files remain. This runs after
			// EndUpdate, outside the container transaction.
			foreach (string folder in Directory.EnumerateDirectories(project.ProjectLocationInfo.TempResultsDir))
			{
				string targetFolder = Path.Combine(project.ProjectLocationInfo.ResultsDir, Path.GetFileName(folder));
				if (Directory.Exists(targetFolder))
				{
					FileHelper.DeleteDirectory(targetFolder);
				}

				FileHelper.CopyDirectory(folder, targetFolder, true);
			}

			this.logger.LogDebug(string.Format(CultureInfo.InvariantCulture, "Save project {0} complete.", project?.ProjectLocationInfo?.ProjectDir));

			// The working state is marked as saved only after every write above has succeeded; an
			// exception leaves IsDirty true.
			this.stateHistory.MarkSaved();
		}

		internal static void SaveCalculationSettings(CalculationSettings calculationSettings, ProjectLocationInfo locInfo, int? dummy = null)
		{
			DataContractHelper.Serialize(locInfo.GetCalculationSettingsFile(true), calculationSettings);
		}

		internal static void SaveReportSettings(ReportSettings reportSettings, ProjectLocationInfo locInfo, int? dummy = null)
		{
			DataContractHelper.Serialize(locInfo.GetReportSettingsFile(true), reportSettings);
		}

		private static void GetProjectTitle(IIdeaProject project, out string title, out string subTitle)
		{
			// A trailing backslash is trimmed so that Path.GetFileName returns the folder name,
			// for example "C:\\P\\Beam1\\" gives "Beam1".
			string filename = project.ProjectLocationInfo.ProjectFolder.TrimEnd(new char[] { '\\' });
			title = Path.GetFileName(filename);
			subTitle = null;
		}

		private ReportSettings LoadReportSettings(ProjectLocationInfo locInfo, int? dummy = null)
		{
			string fileName = locInfo.GetReportSettingsFile(true);

			try
			{
				// A missing file is not an error and gives null; only a SerializationException is
				// caught and logged.
				if (!File.Exists(fileName))
				{
					return null;
				}

				return DataContractHelper.Deserialize<ReportSettings>(fileName);
			}
			catch (SerializationException e)
			{
				this.logger.LogError("Loading report settings was unsuccessful.", e);

				return new ReportSettings();
			}
		}

		[SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "logging")]
		private void OnProjectOpened(string projectDir, ProjectLocationInfo locInfo, ProjectInfo projectInfo, IIdeaProject project)
		{
			IStructuralModel calcModel = project.ServiceInputParam.StructuralModel;
			if (calcModel != null)
			{
				// The update is opened only when a structural model exists, and the finally block
				// closes it under the same null checks.
				calcModel.ContainerStorage.BeginUpdate(TransactionType.UNDEFINED);
			}

			try
			{
				SettingsStore.Instance.Settings.SetValue(880, projectInfo.CountryCode.ToString());

				project.ProjectLocation = locInfo;
				project.ProjectInfo = projectInfo;

				// Project files are copied to temp before the title events are published and the
				// results are copied.
				IdeaProjectTools.CopySettings(CopyDirection.ToTemp, locInfo);

				string title;
				string subTitle;
				GetProjectTitle(project, out title, out subTitle);

				string windowTitle = title;
				if (!string.IsNullOrEmpty(subTitle))
				{
					windowTitle = string.Concat(windowTitle, " - ", subTitle);
				}

				this.eventAggregator.GetEvent<WindowTitleEvent>().Publish(windowTitle);
				this.eventAggregator.GetEvent<ProjectLoadEvent>().Publish(title);

				this.serviceRegistration.Register();

				// Results are copied to temp so that Save can copy them back from TempResultsDir.
				if (Directory.Exists(locInfo.ResultsDir))
				{
					FileHelper.CopyDirectory(locInfo.ResultsDir, locInfo.TempResultsDir, true);
				}

				this.logger.LogDebug(string.Format(CultureInfo.InvariantCulture, "Opening project {0} completed.", projectDir));
			}
			finally
			{
				// Refresh runs before EndUpdate, so the model is refreshed while the update is
				// still open, even when opening fails.
				if (project != null)
				{
					IServiceInputParam serviceInputParam = project.ServiceInputParam;
					if (serviceInputParam != null)
					{
						IStructuralModel structuralModel = serviceInputParam.StructuralModel;
						if (structuralModel != null)
						{
							structuralModel.Refresh();
						}
					}
				}

				if (project != null)
				{
					IServiceInputParam serviceInputParam = project.ServiceInputParam;
					if (serviceInputParam != null)
					{
						IStructuralModel structuralModel = serviceInputParam.StructuralModel;
						if (structuralModel != null)
						{
							structuralModel.ContainerStorage.EndUpdate();
						}
					}
				}
			}
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		/// <param name="disposing">A value indicating whether is disposed by 
		/// the user (true) or by the finalizer (false)</param>
		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls do nothing; the registration is removed only on an explicit dispose,
			// not from a finalizer path.
			if (!this.disposed)
			{
				if (disposing)
				{
					// safely unregister
					this.serviceRegistration.Unregister();
				}

				this.disposed = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Options for opening IDEA file
		/// </summary>
		private sealed class FileSettings
		{
			/// <summary>
			/// The result of opening the project.
			/// </summary>
			public byte[] openRes;

			/// <summary>
			/// Service
			/// </summary>
			public IWsService wsService;

			/// <summary>
			/// AsyncCallback method
			/// </summary>
			/// <param name="ar">AsyncOperationResult</param>
			[SuppressMessage("Usage", "VSTHRD110:Observe result of async calls", Justification = "Event is called in UI Thread")]
			internal void OnOpenProjectComplete(IAsyncResult ar)
			{
				this.openRes = this.wsService.EndOpenProject(ar);
			}
		}
	}
}
