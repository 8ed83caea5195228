using System.Windows;
using Prism.Logging;
using Prism.Modularity;
using Prism.Unity;

namespace NorriVio
{
	/// <summary>
	/// The concrete section check's bootstrapper, as its App starts it: Run builds the container and
	/// the module catalog, which holds 105's <c>ConcServicePointModuleUI</c> (the section check's
	/// views, view model, ribbon, navigator and status bar), named by its type as Prism's catalogs
	/// name a module; the App shows its main window itself once the modules are initialised.
	/// </summary>
	public class Bootstrapper : UnityBootstrapper
	{
		private const string ConcServicePointModuleType = "GALVENO.UI.Concrete.ServicePoint.ConcServicePointModuleUI";

		public Bootstrapper(ILoggerFacade logger)
		{
			this.Logger = logger;
		}

		/// <summary>The logger the App handed in, or null.</summary>
		public ILoggerFacade Logger { get; private set; }

		/// <summary>Initialises the catalog's modules: each registers its types in the container.</summary>
		public new void InitializeModules()
		{
			base.InitializeModules();
		}

		/// <summary>Ends the program's container with the program.</summary>
		public void Shutdown()
		{
			this.Container?.Dispose();
		}

		protected override IModuleCatalog CreateModuleCatalog()
		{
			var moduleCatalog = new ModuleCatalog();
			moduleCatalog.AddModule(new ModuleInfo("ConcServicePointModuleUI", ConcServicePointModuleType + ", " + typeof(Bootstrapper).Assembly.FullName));
			return moduleCatalog;
		}

		protected override DependencyObject CreateShell()
		{
			return null;
		}
	}
}
