// Stand-in for Prism's PrismApplication on Unity (Prism is not served here): on startup it
// creates the Unity container, registers Prism's services and the application's types, builds
// the module catalog and the shell, initialises the modules, and then OnInitialized shows the
// shell. The region manager attaches the default region behaviours to the regions added and
// resolves the views registered with them from the container.
using System.Windows;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Unity;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        private UnityContainerExtension containerExtension;

        public IContainerProvider Container => containerExtension;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Initialize();
        }

        protected virtual void Initialize()
        {
            containerExtension = PrismServices.Register(new UnityContainer());
            RegisterTypes(containerExtension);
            IModuleCatalog moduleCatalog = CreateModuleCatalog();
            containerExtension.RegisterInstance(moduleCatalog);
            var regionBehaviors = new RegionBehaviorFactory();
            ConfigureDefaultRegionBehaviors(regionBehaviors);
            containerExtension.RegisterInstance<IRegionBehaviorFactory>(regionBehaviors);
            var regionManager = (RegionManager)containerExtension.Resolve(typeof(IRegionManager), null);
            regionManager.DefaultBehaviors = regionBehaviors;
            regionManager.ViewFactory = viewType => containerExtension.Resolve(viewType, null);
            Window shell = CreateShell();
            if (shell != null)
            {
                InitializeShell(shell);
            }
            new ModuleManager(moduleCatalog, containerExtension).Run();
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual void ConfigureDefaultRegionBehaviors(IRegionBehaviorFactory regionBehaviors)
        {
        }

        protected abstract Window CreateShell();

        protected virtual void InitializeShell(Window shell)
        {
            MainWindow = shell;
        }

        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }
    }
}
