/*
 * Prepares the connection service's process-wide shared state once, before other use. Init picks a
 * temp directory and hands it to several static holders, prepares it on disk, creates or wraps the
 * application, registers shared services in its container, and sets the storage type and
 * remote-solver flag. A second call throws, and UseRemoteConFemSolver reads and writes the same
 * flag that Init sets.
 */
using System;
using System.IO;
using System.Windows;
using SyneLin.ApplicationSettings;
using SyneLin.Common;
using SyneLin.IdeaProject;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using SyneLin.MprlModel.StorageManager;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using ConModeler;
using CI.Common;
using CI.DataModel;
using SyneLin.ConnectionService.Service;
using PrideZa.Diagnostics;
using Unity;

namespace SyneLin.ConnectionService
{
	public static class Initializer
	{
		/// <summary>
		/// Is set by <see cref="Init"/>
		/// </summary>
		public static bool UseRemoteConFemSolver
		{
			get { return ConModelerDataProviderSingleton.UseRemoteConFemSolver; }
			set { ConModelerDataProviderSingleton.UseRemoteConFemSolver = value; }
		}

		/// <summary>
		/// Returns true if was already inited
		/// </summary>
		public static bool Inited
		{
			get { return isInited; }
		}

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.service.initializer", LoggerCreationOptions.None);

		private static bool isInited = false;

		public static void Init(string tempDir = null, Application app = null, StorageType mprlDbType = StorageType.ABD, bool useRemoteSolver = false)
		{
			ideaLogger.LogDebug($"Init(tempDir = {(tempDir == null ? "null" : "'" + tempDir + "'")}, app = {(app == null ? "null" : "valid" )}, useRemoteSolver = {(useRemoteSolver)}).");

			// The flag is set only as the last step, so a call that throws partway leaves it false
			// and Init can be called again.
			if (isInited)
				throw new InvalidOperationException("The application has already been initialized.");

			OSHelper.DisableWeakEventListening = true;

			//multiclient support
			ContainerStorage.MultiClientSupport = true;

			//create application app Data
			bool tempDirOverriden;

			if (string.IsNullOrEmpty(tempDir))
			{
				// With no tempDir the path is CommonApplicationData\SyneLin\ConnectionServiceTemp,
				// and only this default directory is flushed below; a caller's directory is used
				// as is.
				tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SyneLin", "ConnectionServiceTemp");
				tempDirOverriden = false;
			}
			else
			{
				tempDirOverriden = true;
			}

			SharedAppData.AppProjectTempDir = tempDir;
			IdeaProject.IdeaProject.MainTempDirectory = tempDir;
			ConnectionSrvSingleton.AppTempDir = tempDir;

			//create or flush main temp directory
			if (!tempDirOverriden)
			{
				// An existing default directory is deleted with its contents; the CreateDirectory
				// call for WsProjectsTemp below recreates it along with that subfolder.
				if (Directory.Exists(SharedAppData.AppProjectTempDir))
					Directory.Delete(SharedAppData.AppProjectTempDir, true);
				else
					Directory.CreateDirectory(SharedAppData.AppProjectTempDir);
			}

			string separateProjectTempDir = Path.Combine(SharedAppData.AppProjectTempDir, "WsProjectsTemp");
			if (!Directory.Exists(separateProjectTempDir))
				Directory.CreateDirectory(separateProjectTempDir);

			IdeaProject.IdeaProject.MainTempDirectory = SharedAppData.AppProjectTempDir;
			SyneLin.Common.SettingsStorage.AppMainDir = SharedAppData.AppProjectTempDir;

			if (app == null)
				SharedAppData.CreateNewApplication(false);
			else
				SharedAppData.Create(app);

			UnitsProvider unitsProvider = new UnitsProvider();
			// The units provider is registered before the factory is resolved, and the resolved
			// factory is registered as an instance so later resolutions return this same object.
			SharedAppData.Container.RegisterInstance<IUnitsProvider>(unitsProvider);
			FastenerLibFactory factory = SharedAppData.Container.Resolve<FastenerLibFactory>();
			SharedAppData.Container.RegisterInstance(factory);

			// The same storage type drives the default storage, the manager and the data storage
			// initialization.
			StorageManager.DefaultStorageType = mprlDbType;
			IMprlManager mMprlManager = new MprlManager.MprlManager(mprlDbType);
			SharedAppData.Container.RegisterInstance(mMprlManager);

			//IdataSource init
			MprlSimpleService.InitializeDataStorage(mprlDbType);

			// Initialize Global variables for procesing
			ConModelerDataProviderSingleton.UseRemoteConFemSolver = useRemoteSolver;

			isInited = true;
		}

	}

}
