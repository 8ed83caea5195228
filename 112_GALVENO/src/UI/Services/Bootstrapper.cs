/*
 * Sets up the Prestress application shell: it builds a Unity container, either from a supplied
 * factory or fresh, lists the UI modules to load, and registers six named dock regions in the
 * region manager taken from that container. Content is later bound into those regions by name.
 * Disposal removes the same six names and disposes the container, which leaves the instance
 * unusable.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Geometry;
using GALVENO.UI.StructModel.Libraries;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;
using System;
using System.Windows;
using Unity;

namespace GALVENO.UI.Services
{
    namespace Prestress
    {
        /// <summary>
        /// Prestress bootstrapper
        /// </summary>
        /// <seealso cref="GALVENO.UI.Common.CustomRegionsBootstrapper" />
        /// <seealso cref="System.IDisposable" />
        public class Bootstrapper : CustomRegionsBootstrapper, IDisposable
        {
            /// <summary>
            /// Null until ConfigureRegions resolves it, and null again after Dispose;
            /// BindRegionToGui, RegisterRegion and RemoveRegion all dereference it.
            /// </summary>
            private IRegionManager regionManager;
            private Func<IUnityContainer> containerProvider;
            /// <summary>
            /// Set only at the end of Dispose(true), so repeat Dispose calls return early.
            /// </summary>
            private bool disposed;

            public Bootstrapper(ILoggerFacade logger = null)
                :base(logger)
            {                
            }

            public Bootstrapper(Func<IUnityContainer> containerProvider, ILoggerFacade logger = null)
                : base(logger)
            {
                this.containerProvider = containerProvider;                
            }

            /// <summary>
            /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
            /// </summary>
            public void Dispose()
            {
                if (disposed)
                    return;

                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Creates the container.
            /// </summary>
            protected override IUnityContainer CreateContainer()
            {
                // With no factory, as after the logger-only constructor, a new container is
                // created on each call.
                if (containerProvider == null)
                    return new UnityContainer();

                return containerProvider.Invoke();
            }

            /// <summary>
            /// Binds the region to GUI.
            /// </summary>
            /// <param name="regionName">Name of the region.</param>
            /// <param name="content">The content.</param>
            public void BindRegionToGui(string regionName, UIElement content)
            {
                ((AvalonDockRegion)regionManager.Regions[regionName]).Bind(content);
            }

            protected override IModuleCatalog GetModuleCatalog()
            {
                ModuleCatalog modulesCatalog = new ModuleCatalog();
                // AddModule returns the catalog, so the six module types chain in this order.
                modulesCatalog.AddModule(typeof(CommonUIModule))
                                .AddModule(typeof(GeomItemsPresentModule))
                                .AddModule(typeof(LibrariesUIModule))
                                .AddModule(typeof(LibrariesPresentationUIModules))
                                .AddModule(typeof(TendonDesignerModule))
                                .AddModule(typeof(ServicesUIModule));
                return modulesCatalog;
            }

            protected void RegisterRegion(string regionName)
            {
                // Each region is a MyAvalonDockRegion named by the caller, which is what
                // BindRegionToGui casts it back to.
                regionManager.Regions.Add(new MyAvalonDockRegion() { Name = regionName });
            }

            protected override void ConfigureRegions()
            {
                // The region manager comes from the container built in CreateContainer. These six
                // names must match the list removed in Dispose.
                regionManager = Container.Resolve<IRegionManager>();
                RegisterRegion("MainToolBarRegion");
                RegisterRegion("StatusBarRegion");
                RegisterRegion("MainRegion");
                RegisterRegion("InfoRegion");
                RegisterRegion("NavigatorRegion");
                RegisterRegion("DataRegion");                
            }

            private void RemoveRegion(string regionName)
            {
                // The guard keeps disposal from failing when a region is already gone.
                if(regionManager.Regions.ContainsRegionWithName(regionName))
                    regionManager.Regions.Remove(regionName);
            }

            private void Dispose(bool disposing)
            {
                if (disposed)
                    return;

                // Only the managed path does any work; a false argument returns without setting
                // disposed.
                if (disposing)
                {
                    RemoveRegion("MainToolBarRegion");
                    RemoveRegion("StatusBarRegion");
                    RemoveRegion("MainRegion");
                    RemoveRegion("InfoRegion");
                    RemoveRegion("NavigatorRegion");
                    RemoveRegion("DataRegion");

                    // The container is disposed only after the regions are removed, because
                    // removal goes through regionManager, which was resolved from it.
                    Container.Dispose();
                    Container = null;
                    this.regionManager = null;
                    this.containerProvider = null;
                    // Set last, so an exception above leaves disposal able to run again.
                    disposed = true;
                }
            }

        }
    }
}
