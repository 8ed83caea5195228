/*
 * Bootstrapper whose module catalog holds only ModuleInit and whose shell is a MainPage built from
 * the app name, the controller's resource assembly and a fixed title.
 */
using System.Windows;
using Prism.Ioc;
using Prism.Modularity;
using Unity;
using SyneLin.Common;
using SyneLin.PlugIn.Framework;

namespace BracketModelerApp
{
	public class Bootstrapper : BootstrapperIdle
	{
		private MainPage mainPage;

		protected override IModuleCatalog CreateModuleCatalog()
		{
			var moduleCatalog = new ModuleCatalog();
			moduleCatalog.AddModule(typeof(ModuleInit));

			return moduleCatalog;
		}

		protected override DependencyObject CreateShell()
		{
			var mainPageSetup = new MainPageSetup();
			mainPageSetup.ApplicationName = Properties.Resources.AppName;
			mainPageSetup.ResourceAssembly = typeof(DetailsModeler.Bracket.MainController).Assembly;
			mainPageSetup.Title = "BracketModeler";

			mainPage = new MainPage(Container, mainPageSetup);
			// The same MainPage instance returned as the shell can also be resolved as
			// IFrameworkLayout.
			Container.RegisterInstance<IFrameworkLayout>(mainPage);
			return mainPage;
		}
	}
}
