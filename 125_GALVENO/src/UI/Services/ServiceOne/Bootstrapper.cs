/*
 * A Prism bootstrapper for the service UI. It builds or reuses a Unity container, lists the
 * modules to load in order, and registers six named MyAvalonDockRegion regions with the region
 * manager. The host then calls BindRegionToGui to attach content to a region by name.
 * ConfigureRegions must run before BindRegionToGui or Dispose, because both use the region manager
 * it resolves. Dispose removes the six regions and drops the container and region manager
 * references, once.
 */
using System;
using System.Windows;

using GALVENO.UI.Common;
using GALVENO.UI.Geometry;
using GALVENO.UI.StructModel;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;
using Unity;

namespace GALVENO.UI.Services.ServiceOne
{

    /// <summary>
    /// The bootstrapper for the application.
    /// </summary>
    public class Bootstrapper : CustomRegionsBootstrapper, IDisposable
    {
        private bool disposed;
        /// <summary>
        /// An optional container supplied by the host. When it is null, CreateContainer makes a new
        /// one.
        /// </summary>
        private IUnityContainer container;
        /// <summary>
        /// Assigned in ConfigureRegions. It is null before that and after Dispose.
        /// </summary>
        private IRegionManager regionManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="Bootstrapper" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="logger">The logger.</param>
        public Bootstrapper(IUnityContainer container = null, ILoggerFacade logger = null) : base(logger)
        {
            this.container = container;
        }

        public void Dispose()
        {
            // Together with the same check in Dispose(bool), this makes repeated calls do nothing.
            if (!this.disposed)
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
        protected override IModuleCatalog GetModuleCatalog()
        {
            // AddModule returns the catalog, so the registrations chain in the order written.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog
                .AddModule(typeof(CommonUIModule))
                .AddModule(typeof(GeomItemsPresentModule))
                .AddModule(typeof(StructModel.Libraries.LibrariesUIModule))
                .AddModule(typeof(StructModel.Libraries.LibrariesPresentationUIModules))
                .AddModule(typeof(StructModule))
                .AddModule(typeof(ServiceOnePresentaionModule))
                .AddModule(typeof(ServicesUIModule))
                .AddModule(typeof(Module)); // Must be at the end.
            return catalog;
        }

        /// <summary>
        /// The region manager keys regions by Name, so each name is registered once.
        /// </summary>
        protected void RegisterRegion(string regionName)
        {
            MyAvalonDockRegion myRegion =
                new MyAvalonDockRegion() { Name = regionName };

            this.regionManager.Regions.Add(myRegion);
        }

        protected override void ConfigureRegions()
        {
            // The region manager is resolved here because the container only exists after
            // CreateContainer has run.
            this.regionManager = this.Container.Resolve<IRegionManager>();
            this.RegisterRegion("ToolBarRegion");
            this.RegisterRegion("MainRegion");
            this.RegisterRegion("PropertyRegion");
            this.RegisterRegion("NavigatorRegion");
            this.RegisterRegion("DataRegion");
            this.RegisterRegion("StatusBarRegion");
        }

        public void BindRegionToGui(string regionName, UIElement content)
        {
            // The cast requires the named region to be an AvalonDockRegion. A region of another
            // type makes the cast throw.
            AvalonDockRegion dockRegion = (AvalonDockRegion)this.regionManager.Regions[regionName];
            dockRegion.Bind(content);
        }
        protected override IUnityContainer CreateContainer()
        {
            // Falls back to a fresh container when none was passed to the constructor.
            if (this.container == null)
            {
                return new UnityContainer();
            }

            return this.container;
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Removes the six names registered in ConfigureRegions. The order differs, but
                    // each name is removed once.
                    this.regionManager.Regions.Remove("ToolBarRegion");
                    this.regionManager.Regions.Remove("StatusBarRegion");
                    this.regionManager.Regions.Remove("MainRegion");
                    this.regionManager.Regions.Remove("PropertyRegion");
                    this.regionManager.Regions.Remove("NavigatorRegion");
                    this.regionManager.Regions.Remove("DataRegion");
                    // Both the base Container property and the local field are cleared, so neither
                    // keeps the container after disposal.
                    this.Container = null;
                    this.container = null;
                    this.regionManager = null;

                    this.disposed = true;
                }
            }
        }
    }
}
