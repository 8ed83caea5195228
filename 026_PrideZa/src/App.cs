using Telerik.Windows.Controls;
using Telerik.Windows;
using System;
using System.Windows;
using System.Diagnostics;
using Unity;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using ValroTra.Module.ViewModel;
using SyneLin.WsBaseCore;
using PrideZa.Translation;
using SyneLin.WsBase;
using SyneLin.WsBase.PlugIn.Framework;
using ValroTra.Module.View;
using PrideZa.SettingsUI;
using Prism.Modularity;
using SyneLin.PlugIn.Framework;
using PrideZa.Configurator;
using PrideZa.Diagnostics;
using System.CodeDom.Compiler;

namespace PrideZa
{
	public class App : ApplicationBase
	{
		private IIdeaLogger activeContainer;

		private static IDisposable lh;

		public App()
		{
			ApplicationInfoSettings.SetAppName("ValroTra");
			DeviceIndependentImageCollector.DebugNamingRules = DebugNamingRules.TypeAndFileName;
			ApplicationInfoSettings.SetLoggerName("ValroTra.log");
			lh = LogUtils.InitializeLogging("Checkbot", false, "Logs", true, "Checkbot", "Checkbot", false, ideaWindowsInformationGetter, null, null, null);
			activeContainer = ConfigurationManager.Configure("ValroTra", default(LoggerCreationOptions));
			LogUtils.InitializeAppLog(activeContainer, new ApplicationStartedEvent(), null, null);
		}

		protected override IModuleCatalog CreateModuleCatalog()
		{
			IModuleCatalog val = base.CreateModuleCatalog();
			val.AddModule(typeof(SelectionModule), Array.Empty<string>());
			val.AddModule(typeof(ConfiguratorModule), Array.Empty<string>());
			return val;
		}

		protected override Window CreateShell()
		{
			MainPageSetup val = ApplicationHelper.CreateDefaultSetup();
			val.AppSettings = AppSettingsStore.Instance.GetSettings("Checkbot");
			val.MainController = typeof(MainController).AssemblyQualifiedName;
			val.ProductName = "Checkbot";
			MainPageSetup val2 = val;
			IUnityContainer unityContainer = GetUnityContainer(this.Container);
			MainPage3 mainPage = CreateDefaultMainView(unityContainer, val2);
			unityContainer.RegisterInstance(typeof(IFrameworkLayout), null, mainPage, null);
			IApplicationCommands service = this.Container.Resolve<IApplicationCommands>();
			IDialogService service2 = this.Container.Resolve<IDialogService>();
			IEventAggregator service3 = this.Container.Resolve<IEventAggregator>();
			ShellViewModelBase service4 = this.Container.Resolve<ShellViewModelBase>();
			SetMainViewModel(service4, ApplicationHelper.CurrentContext);
			InitializeCommandAggregator(service4, "ValroTra");
			Shell val3 = new Shell(ApplicationHelper.CreateShellSettings(), service, service2, service3, ApplicationHelper.CurrentContext);
			CreateRibbon(val3, service4);
			InitCommands(val3, mainPage);
			return val3;
		}

		protected override void OnInitialized()
		{
			LogInfo(activeContainer, "Shell constructed.", null);
			try
			{
				StartCheckbotService(this);
				CommandLineArgs.Process(CommandLineArgs.TryParse(CommandLineArgs.CurrentArgs));
			}
			catch (Exception ex)
			{
				LogException(activeContainer, "Checkbot cannot be started", ex, null);
				MessageShowerHelper.MsgErrorShow(Res.msg_CheckbotStartFail_Title, "Checkbot", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			LogDebug(activeContainer, "Shell initialized.", null);
		}

		protected override void OnExit(ExitEventArgs e)
		{
			base.OnExit(e);
			LogUtils.FlushAndDispose(lh);
			lh = null;
		}

		[STAThread]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
		public static void Main()
		{
			SplashScreen splashScreen = new SplashScreen("splashscreen.png");
			splashScreen.Show(true);
			App app = new App();
			app.Run();
		}
	}
}
