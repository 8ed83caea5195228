using SyneLin.Common;
using SyneLin.Prestress.DxfSelector;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using Unity;
using Unity.Lifetime;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// One service instance per session, accepting messages whatever their address.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, AddressFilterMode = AddressFilterMode.Any)]
    public class IPProvider : WsService, IIPProvider
    {
        private IUnityContainer myUContainer;

        public IPProvider(IWsServiceCallback callback)
            : base(callback)
        {
            // Each session gets its own container, disposed in CloseService.
            myUContainer = new UnityContainer();
        }

        protected override void Initialize(byte[] initData)
        {
            // The container is told not to dispose this service, because the service owns the
            // container.
            myUContainer.RegisterInstance<IWsCallback>(
                this, new ExternallyControlledLifetimeManager());

            myUContainer.RegisterType<IUnitsProvider, UnitsProvider>();
        }

        protected override WsServiceContainer InitializeContainer()
        {
            WsServiceContainer wsContainer = new WsServiceContainer(myUContainer);

           wsContainer.RegisterType<ITendonDxfSelector, TendonDxfSelector>();

            return wsContainer;
        }

        protected override byte[] OpenService()
        {
            // Opening always reports success to the client.
            return DataSerializer<BoolParam>.WriteBIN(new BoolParam() { Value = true });
        }

        protected override void CloseService()
        {
            // Guarded and nulled so repeated closes do not dispose the container twice.
            if (myUContainer != null)
            {
                myUContainer.Dispose();
                myUContainer = null;
            }

            base.CloseService();
        }

        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                
            }

            disposed = true;

            // Call base class Dispose().
            base.Dispose(disposing);
        }
    }
}
