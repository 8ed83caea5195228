using CI.Common.Store.History;
using GALVENO.StructModel.Structure;
using Prism.Ioc;
using SyneLin;
using SyneLin.MPRL;
using SyneLin.WsBase;
using SyneLin.WsBase.PlugIn.Framework;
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
	/// The module's registrations: the start's configuration, the services that RunIxvolix and
	/// OnInitialized resolve, and the store, made as CreateStore makes it.
	/// </summary>
	public partial class SMemberModule
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			// 066's member module starts the app with -automation:{id} -grpcPort:{port} -project:"{folder}"
			// current-substructure-id:{id} -app-mode:{mode}.
			ProgramArguments args = CommandLineArgs.TryParse(CommandLineArgs.CurrentArgs);
			var config = new ApplicationConfig { Mode = args.GetValueOrDefault(ProgramArguments.ApplicationMode, ApplicationMode.User) };
			config.AutomationClientId = args.TryGetValue("-automation", out string clientId) ? clientId : null;
			config.GrpcPort = args.TryGetValue("-grpcPort", out string port) ? port : null;
			config.StartupProject = args.TryGetValue(ProgramArguments.Project, out string project) ? project : null;
			config.SubStructureId = args.TryGetValue(CurrentSubStructureIdProperty, out string subStructureId) ? subStructureId : null;
			containerRegistry.RegisterInstance<IApplicationConfig>(config);
			containerRegistry.RegisterSingleton<IStateHistory<SMemberState>, StateHistory<SMemberState>>();
			containerRegistry.RegisterSingleton<ITelemetryService, TelemetryService>();
			// The connection app's client (ConnectionAutomationClientGRPC), the calculation (110's CalculationService), the checks
			// (110's CheckService), the report (ReportService) and the 3D presentation (PresentationService) are kept out (LeftOut.props):
			// nothing stands registered for IConnControlServiceMember, ICalculationService, ICheckService, IReportService and
			// IPresentationService, so the store, which takes the connection app's client, and OnInitialized stop where they resolve them.
			containerRegistry.RegisterSingleton<IExternalCheckService, ExternalCheckService>();
			containerRegistry.RegisterSingleton<IProjectService, ProjectService>();
			containerRegistry.RegisterSingleton<IAutomationHosting, MemberAutomationHostingGrpc>();
			containerRegistry.RegisterSingleton<IMprlManager, MprlManager>();
			containerRegistry.RegisterSingleton<ContainerStorageService>();
			containerRegistry.RegisterSingleton<IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object>, SyneLin.ConnectionBuilder.MemberModelBuilder>();
			ApplicationModule.GetInstance().UnityContainer.RegisterFactory<IStore<SMemberState>>(c => CreateStore(
				c.Resolve<IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object>>(),
				c.Resolve<IStateHistory<SMemberState>>(),
				c.Resolve<IConnControlServiceMember>(),
				c.Resolve<ILibEntityReposFactory>(),
				c.Resolve<ITelemetryService>()), FactoryLifetime.Singleton);
		}
	}
}
