/*
 * Wires the project-data service into a Prism container and starts its named-pipe host.
 * RegisterTypes must run first: it registers the service and the client factory as singletons,
 * plus a host instance stored under the key "ServiceHost". Initialize then resolves that named
 * host and runs it with an empty id, the given token and the singleton service.
 */
using System.Threading;
using CI.ProjectData;
using Prism.Ioc;
using Redux;

namespace PrideZa.AppAutomation.ProjectData
{
	public static class ProjectDataModule
	{
		/// <summary>
		/// Shared by the host here and by ProjectDataClient.GetAddress, which fills {0} with the
		/// client's id.
		/// </summary>
		internal const string DataStorageUrlFormat = "net.pipe://localhost/PrideZaDataStorage{0}";

		private const string ServiceHost = "ServiceHost";

		public static void RegisterTypes<TIdeaState>(IContainerRegistry containerRegistry)
			where TIdeaState : ITalvoRixlicationState
		{
			containerRegistry.RegisterSingleton<IProjectDataService, ProjectDataService<TIdeaState>>();
			containerRegistry.RegisterSingleton<IProjectDataClientFactory, ProjectDataClientFactory>();

			var serviceHost = new IdeaServiceHost<IProjectDataService, ProjectDataService<TIdeaState>>(DataStorageUrlFormat);
			// The host is registered under a name, so Initialize must resolve it with the same
			// key.
			containerRegistry.RegisterInstance<IIdeaServiceHost<IProjectDataService>>(serviceHost, ServiceHost);
		}

		public static void Initialize(IContainerProvider containerProvider, CancellationToken token)
		{
			var serviceHost = containerProvider.Resolve<IIdeaServiceHost<IProjectDataService>>(ServiceHost);
			// The returned task is not awaited, so Initialize returns while the host keeps
			// running.
			serviceHost.RunAsync(string.Empty, token, containerProvider.Resolve<IProjectDataService>());
		}
	}
}
