using System.Windows;
using Prism.Modularity;
using SyneLin.Common;
using SyneLin.PlugIn.Framework;
using Unity;

namespace DRDModeler
{
	/// <summary>
	/// The DRD modeler's bootstrapper, as 158's App starts it: Run builds the container (with the idle
	/// event), the module catalog and the shell, the main page whose docking layout is kept under
	/// "DRDModeler"; the shell is the page's <see cref="IFrameworkLayout"/>. The catalog holds the
	/// modeler's <c>ModuleInit</c>, named by its type as Prism's catalogs name a module, so that the
	/// module manager loads it from this assembly.
	/// </summary>
	public class Bootstrapper : BootstrapperIdle
	{
		private const string ModuleInitType = "DRDModeler.ModuleInit";

		protected override IModuleCatalog CreateModuleCatalog()
		{
			var moduleCatalog = new ModuleCatalog();
			moduleCatalog.AddModule(new ModuleInfo("ModuleInit", ModuleInitType + ", " + typeof(Bootstrapper).Assembly.FullName));
			return moduleCatalog;
		}

		protected override DependencyObject CreateShell()
		{
			var setup = new MainPageSetup
			{
				LayoutID = "DRDModeler",
				ResourceAssembly = typeof(Bootstrapper).Assembly,
			};

			var mainPage = new MainPage(Container, setup);
			Container.RegisterInstance<IFrameworkLayout>(mainPage);
			return mainPage;
		}
	}
}
