using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using Prism.Ioc;
using Prism.Modularity;
using SyneLin.WsBase;

namespace PrideZa
{
	/// <summary>
	/// The checkbot's module as the App adds it: it registers the start's configuration (the mode, the
	/// gRPC port, the client and the project given on the command line) and logs it. The rest of the
	/// checkbot's start (regions, store, service host, BIM hosting) is SelectionToken's, which waits.
	/// </summary>
	public sealed class SelectionModule : Prism.Modularity.IModule
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			// The links start the checkbot with -automation:{id} -grpcPort:{port} -project:"{folder}".
			ProgramArguments args = CommandLineArgs.TryParse(CommandLineArgs.CurrentArgs);
			var config = new ApplicationConfig { Mode = args.GetValueOrDefault(ProgramArguments.ApplicationMode, ApplicationMode.User) };
			config.AutomationClientId = args.TryGetValue("-automation", out string clientId) ? clientId : null;
			config.GrpcPort = args.TryGetValue("-grpcPort", out string port) ? port : null;
			config.StartupProject = args.TryGetValue(ProgramArguments.Project, out string project) ? project : null;
			containerRegistry.RegisterInstance<IApplicationConfig>(config);
		}

		public void OnInitialized(IContainerProvider containerProvider)
		{
			IApplicationConfig config = containerProvider.Resolve<IApplicationConfig>();
			IIdeaLogger logger = IdeaDiagnostics.GetLogger("checkbot", default(LoggerCreationOptions));
			logger.LogInformation("Checkbot started in mode '{0}', port '{1}', client '{2}', project '{3}'", config.Mode, config.GrpcPort, config.ClientId, config.ProjectPath);
		}
	}
}
