using SyneLin.Common;
using SyneLin.Prestress.DxfSelector;
using Unity;
using Unity.Lifetime;
using GALVENO.Services.Common;

namespace GALVENO.UI.Services.Prestress
{
    [WsServiceModule]
    public class DxfTDModule : IWsServiceModule
    {
        public DxfTDModule()
        {
        }

        /// <summary>
        /// Registers the service types only when the container already holds an IServiceInputParam.
        /// </summary>
        public void Registre(WsServiceContainer wsCon)
        {
            if (wsCon.Container.IsRegistered<IServiceInputParam>())

            {

                // Keeps any existing IUnitsProvider registration instead of replacing it.
                if (!wsCon.Container.IsRegistered<IUnitsProvider>())
                    wsCon.Container.RegisterInstance<IUnitsProvider>(new UnitsProvider());

                wsCon.RegisterType<ITendonDxfSelector, TendonDxfSelector>();
            }
        }
    }


}
