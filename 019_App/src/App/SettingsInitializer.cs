/*
 * Configures process-wide connection settings once: working directories, geometry mode, the units
 * provider, the fastener factory and the MPRL manager in the shared Unity container, plus storage
 * type and solver mode. The _started flag makes a second call throw. The flag is set only after
 * every step succeeds, so a call that failed partway can be retried.
 */
using ConModeler;
using SyneLin.Common;
using SyneLin.ConnectionService.Service;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.IO;
using System.Windows;
using Unity;
using Unity.Resolution;

namespace App
{
    internal static class SettingsInitializer
	{
		/// <summary>
		/// Becomes true only at the end of Initialize.
		/// </summary>
		private static bool _started;

		internal static void Initialize(string tempPath = null, System.Windows.Application wpfApplication = null, SyneLin.MprlModel.StorageManager.StorageType databaseType = SyneLin.MprlModel.StorageManager.StorageType.ReadWriteByCPrj, bool useRemoteConFemSolver = false)
		{
			if (_started)
			{
				throw new Exception("Connection Service has been started already.");
			}
			string seatStatusMsg = GetSeatStatusMsg();
			StaticApplication.TwoToolbarsDesing = true;
			// Null or empty falls back to a temporary directory.
			if (StringExtension.IsNullOrEmpty(tempPath))
			{
				tempPath = PathExtensions.GetTemporaryDirectory();
			}
			XPath.AppMainDir = tempPath;
			XPath.AppLogDir = tempPath;
			// XPath keeps tempPath as given, while AppTempDir and SettingsStorage get the
			// EnsureNoSlash form.
			ConnectionSrvSingleton.AppTempDir = PathExtensions.EnsureNoSlash(tempPath);
			SettingsStorage.AppMainDir = ConnectionSrvSingleton.AppTempDir;
			if (!PathExtensions.IsValid(tempPath))
			{
				DirectoryInfo directoryInfo = DirectoryExtensions.EnsureDirectoryExists(System.IO.Directory.GetCurrentDirectory());
			}
			// Without a WPF application, legacy design geometry is turned off; otherwise geometry
			// is initialised against that application.
			if (wpfApplication == null)
			{
				IGeometryManager.UseLegacyDesignGeometry = false;
			}
			else
			{
				IGeometryManager.InitAndRun(wpfApplication);
			}
			UnitsProvider instance = UnitsProvider.Instance;
			UnityContainerExtensions.RegisterInstance<IUnitsProvider>(ContainerSingleton.Instance, instance);
			// The factory is resolved and then registered as an instance, so later resolves return
			// this same object.
			FastenerLibFactory instance2 = UnityContainerExtensions.Resolve<FastenerLibFactory>(ContainerSingleton.Instance, Array.Empty<ResolverOverride>());
			UnityContainerExtensions.RegisterInstance<FastenerLibFactory>(ContainerSingleton.Instance, instance2);
			// The same databaseType drives the helper, the manager and StorageManager, keeping
			// them consistent.
			MprlLibHelpers.SetStorageType(databaseType);
			IMprlManager mprlManager = TSingleton<MprlLibHelpers>.Instance.GetMprlManager(databaseType);
			UnityContainerExtensions.RegisterInstance<IMprlManager>(ContainerSingleton.Instance, mprlManager);
			StorageManager.InitInstance(databaseType, null);
			ConModelerDataProviderSingleton.UseRemoteConFemSolver = useRemoteConFemSolver;
			_started = true;
		}

		private static string GetSeatStatusMsg()
		{
			ISeatStatusProvider instance = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();
			return instance.GetStatus().Message;
		}
	}
}
