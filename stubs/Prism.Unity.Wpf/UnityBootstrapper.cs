// Stand-in for Prism's UnityBootstrapper (Prism is not served here): Run creates and configures
// the Unity container, then the module catalog, then the shell, then initialises the modules.
using System.Windows;
using Prism.Ioc;
using Prism.Modularity;
using Unity;

namespace Prism.Unity
{
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }

        public IModuleCatalog ModuleCatalog { get; protected set; }

        public DependencyObject Shell { get; protected set; }

        public void Run()
        {
            Container = CreateContainer();
            ConfigureContainer();
            ModuleCatalog = CreateModuleCatalog();
            Container.RegisterInstance(ModuleCatalog);
            Shell = CreateShell();
            if (Shell != null)
            {
                InitializeShell();
            }
            InitializeModules();
        }

        protected virtual IUnityContainer CreateContainer()
        {
            return new UnityContainer();
        }

        /// <summary>Registers the container and Prism's services in it.</summary>
        protected virtual void ConfigureContainer()
        {
            PrismServices.Register(Container);
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected virtual void InitializeModules()
        {
            new ModuleManager(ModuleCatalog, Container.Resolve<IContainerExtension>()).Run();
        }
    }
}
