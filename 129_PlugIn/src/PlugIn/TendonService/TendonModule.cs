/*
 * Registers the tendon editor and its two setup libraries in the service container, and does so
 * only while no ITendonEditor is registered yet. A units provider is added first if none exists.
 * The editor, the two factory instances built over the underlying Unity container, and the
 * WsLibMulti libraries that use them are added only when IServiceInputParam is already registered.
 */
using GALVENO.Services.Common;
using SyneLin.Common;
using SyneLin.WsLib.PlugIn;
using PlugIn.TendonService.Design.Service;
using PlugIn.TendonService.Lib;
using PlugIn.TendonService.Main.Service;
using Unity;

namespace PlugIn.TendonService
{
    [WsServiceModuleItem(typeof(IWsLib), InstanceName = "tendonCodeSetup")]
    [WsServiceModuleItem(typeof(ITendonEditor))]
    [WsServiceModuleItem(typeof(IWsReport), InstanceName = "TendonReport")]
    [WsServiceModule]
    [WsServiceModuleItem(typeof(DGSetupFactory), IsWsPipe = false)]
    [WsServiceModuleItem(typeof(IWsLib), InstanceName = "tendonDGSetup")]
    [WsServiceModuleItem(typeof(CodeSetupFactory), IsWsPipe = false)]
    public class TendonModule : IWsServiceModule
    {
        public TendonModule()
        {
        }

        public void Registre(WsServiceContainer wsContainer)
        {

            // Once the editor is registered, later calls do nothing.
            if (!wsContainer.IsRegistered<ITendonEditor>())
            {
                if (!wsContainer.Container().IsRegistered<IUnitsProvider>())
                    wsContainer.Container().RegisterInstance<IUnitsProvider>(new UnitsProvider());

                // Without IServiceInputParam, the units provider step is the only one that runs.
                if (wsContainer.Container().IsRegistered<IServiceInputParam>())
                {
                    wsContainer.RegisterType<ITendonEditor, TendonEditor>();
                    wsContainer.Container().RegisterInstance<CodeSetupFactory>(new CodeSetupFactory(wsContainer.Container()));
                    // These instance names match the ones given in the class attributes.
                    wsContainer.RegisterType<IWsLib, WsLibMulti<CodeSetupItem, CodeSetupFactory>>("tendonCodeSetup");
                    wsContainer.Container().RegisterInstance<DGSetupFactory>(new DGSetupFactory(wsContainer.Container()));
                    wsContainer.RegisterType<IWsLib, WsLibMulti<DGSetupItem, DGSetupFactory>>("tendonDGSetup");
                }
            }
        }
    }
}
