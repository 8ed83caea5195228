// Stand-in for the services that Prism registers in every application's container (Prism is not
// served here): the container itself under Prism's names, one region manager, one event
// aggregator and the dialog service.
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Unity;

namespace Prism.Unity
{
    internal static class PrismServices
    {
        public static UnityContainerExtension Register(IUnityContainer container)
        {
            var extension = new UnityContainerExtension(container);
            container.RegisterInstance<IContainerExtension>(extension);
            container.RegisterInstance<IContainerProvider>(extension);
            container.RegisterInstance<IContainerRegistry>(extension);
            container.RegisterSingleton<IRegionManager, RegionManager>();
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IDialogService, DialogService>();
            return extension;
        }
    }
}
