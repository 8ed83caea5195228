using System.Windows;
using Prism.Modularity;
using SyneLin.PlugIn.Framework;
using Unity;

namespace FrameModeler
{
	/// <summary>
	/// The frame modeler's start of its parts, as the other Ws modelers' bootstrappers go: the
	/// shell's page (the window's layout) and the module that makes the data model and the main
	/// region controller.
	/// </summary>
	public class Bootstrapper : BootstrapperIdle
	{
		protected override IModuleCatalog CreateModuleCatalog()
		{
			var moduleCatalog = new ModuleCatalog();
			moduleCatalog.AddModule(new ModuleInfo(typeof(ModuleInit)));
			return moduleCatalog;
		}

		protected override DependencyObject CreateShell()
		{
			var setup = new MainPageSetup
			{
				LayoutID = "FrameModeler",
				ResourceAssembly = typeof(Bootstrapper).Assembly,
			};

			var mainPage = new MainPage(Container, setup);
			Container.RegisterInstance<IFrameworkLayout>(mainPage);
			return mainPage;
		}
	}
}
