/*
 * Registers ConnectionExportService as the IConnectionExport implementation in the service
 * container; both constructors do nothing.
 */
using SyneLin.Common;
using Unity;

namespace SyneLin.BimToConnections.Service
{
	public class ConnectionModule : IWsServiceModule
	{
		public ConnectionModule()
        {
        }

        public ConnectionModule(IUnityContainer container)
		{
		}

		public void Registre(WsServiceContainer wsContainer)
		{
			wsContainer.RegisterType<IConnectionExport, ConnectionExportService>();
		}
	}
}
