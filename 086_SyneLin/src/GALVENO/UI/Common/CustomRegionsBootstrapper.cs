using System.Windows;
using Prism.Logging;
using Prism.Modularity;
using Prism.Unity;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The bootstrapper of the suite's services (the model viewer, the steel check, the tendon
	/// designer): it has no shell of its own, since each service shows its own window later; the
	/// service lists its UI modules (GetModuleCatalog) and registers its dock regions
	/// (ConfigureRegions) before the modules are initialised, so that modules can place their
	/// views into them.
	/// </summary>
	public abstract class CustomRegionsBootstrapper : UnityBootstrapper
	{
		protected CustomRegionsBootstrapper(ILoggerFacade logger = null)
		{
			this.Logger = logger;
		}

		/// <summary>The logger the service handed in, or null.</summary>
		public ILoggerFacade Logger { get; private set; }

		/// <summary>The service's UI modules, in the order they are initialised.</summary>
		protected abstract IModuleCatalog GetModuleCatalog();

		/// <summary>Registers the service's regions in the region manager.</summary>
		protected abstract void ConfigureRegions();

		protected override IModuleCatalog CreateModuleCatalog()
		{
			return this.GetModuleCatalog();
		}

		protected override DependencyObject CreateShell()
		{
			return null;
		}

		protected override void InitializeModules()
		{
			this.ConfigureRegions();
			base.InitializeModules();
		}
	}
}
