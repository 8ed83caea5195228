using CI.Common.Store.History;
using PrideZa.AppAutomation;
using PrideZa.Modules;
using PrideZa.SettingsStore.Services;
using PrideZa.SettingsStore.SharedSettingsFactory;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Prism.Ioc;
using Prism.Unity;
using Redux;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using Unity;

namespace ValroTra
{
	/// <summary>
	/// The module's registrations: the services that OnInitialized resolves, and the store, made
	/// as CreateStore makes it.
	/// </summary>
	internal sealed partial class SelectionToken
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			containerRegistry.RegisterSingleton<IApplicationConfig, ApplicationConfig>();
			containerRegistry.RegisterSingleton<IStateHistory<State>, StateHistory<State>>();
			containerRegistry.RegisterSingleton<IModuleService, ModuleService>();
			containerRegistry.RegisterSingleton<IMprlManager, MprlManager>();
			containerRegistry.RegisterSingleton<ISharedSettingsFactory, ProjectSharedSettingsFactory>();
			((IContainerProvider)containerRegistry).GetContainer().RegisterFactory<IStore<State>>(c => CreateStore(
				c.Resolve<IStateHistory<State>>(),
				c.Resolve<IModuleService>(),
				c.Resolve<PrideZa.ILibEntityReposFactory>(),
				c.Resolve<IConnControlService>()), FactoryLifetime.Singleton);
		}
	}
}
