/*
 * Base view model for services, holding the container, the region manager and an optional storage.
 * The three abstract members are the hooks ServiceCommandBase calls to show, refresh and hide the
 * views.
 */
using CI.Common;
using CI.DataModel;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using CI.GraphicModel;
using System.Windows.Controls;
using PrideZa.Settings;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.CommonServices
{
    /// <summary>
    /// General view model base class for all services.
    /// </summary>
    public abstract class ServiceViewModelBase : IServiceViewModel
    {
        public abstract void ActivateViews();

        public abstract void Refresh();

        public abstract void DeactivateViews();

        #region Ctor.

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceViewModelBase"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public ServiceViewModelBase(IIdeaContainer container)
            : this(container, null) { }

        /// <summary>
        /// Resolves IRegionManager here, so the container must already have it registered when the
        /// view model is built. The one-argument constructor passes null storage, which subclasses
        /// may replace through the protected setter.
        /// </summary>
        public ServiceViewModelBase(IIdeaContainer container, IContainerStorage containerStorage)        
        {
            Container = container;
            RegionManager = Container.Resolve<IRegionManager>();
            ContainerStorage = containerStorage;
        }

        #endregion Ctor.

        protected IIdeaContainer Container { get; private set; }
        protected IContainerStorage ContainerStorage { get; set; }

        protected IRegionManager RegionManager { get; private set; }
    }
}
