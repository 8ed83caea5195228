using CI.Common.Store.History;
using GALVENO.StructModel.Structure;
using Prism.Ioc;
using SyneLin;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using PrideZa.AppAutomation;
using PrideZa.SMember.Service.RCS;
using PrideZa.SMember.Services;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Services;
using Redux;
using Unity;

namespace PrideZa.SMember
{
	/// <summary>
	/// The module's registrations: the services that RunIxvolix and OnInitialized resolve, and the
	/// store, made as CreateStore makes it.
	/// </summary>
	public partial class SMemberModule
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			containerRegistry.RegisterSingleton<IStateHistory<SMemberState>, StateHistory<SMemberState>>();
			containerRegistry.RegisterSingleton<ITelemetryService, TelemetryService>();
			containerRegistry.RegisterSingleton<IConnControlServiceMember, ConnectionAutomationClientGRPC>();
			containerRegistry.RegisterSingleton<ICalculationService, CalculationService>();
			containerRegistry.RegisterSingleton<ICheckService, CheckService>();
			containerRegistry.RegisterSingleton<IReportService, ReportService>();
			containerRegistry.RegisterSingleton<IExternalCheckService, ExternalCheckService>();
			containerRegistry.RegisterSingleton<IPresentationService, PresentationService>();
			containerRegistry.RegisterSingleton<IProjectService, ProjectService>();
			containerRegistry.RegisterSingleton<IAutomationHosting, MemberAutomationHostingGrpc>();
			containerRegistry.RegisterSingleton<IMprlManager, MprlManager>();
			containerRegistry.RegisterSingleton<ContainerStorageService>();
			ApplicationModule.GetInstance().UnityContainer.RegisterFactory<IStore<SMemberState>>(c => CreateStore(
				c.Resolve<IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object>>(),
				c.Resolve<IStateHistory<SMemberState>>(),
				c.Resolve<IConnControlServiceMember>(),
				c.Resolve<ILibEntityReposFactory>(),
				c.Resolve<ITelemetryService>()), FactoryLifetime.Singleton);
		}
	}
}
