/*
 * Registers the connection editing services in a service container and in the Unity container
 * under it. Registre always adds the plate editor module. It registers everything else only when
 * no IConnectionEditor is registered yet, so a second call changes nothing beyond the plate editor
 * step. The order of steps matters: the MPRL manager is registered before any service that needs
 * the connection data manager. The material and cross-section factories are built around that
 * manager. The command factory is registered before LibCommandFactory resolves it. The data
 * manager provider is initialized before it is exposed.
 */
using ConModeler.ConnectionPlugIn.Service;
using ConModeler.Data;
using ConModeler.PlateEditor.Service;
using CI.DataModel;
using GALVENO.K2Solver;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.ConnectionBuilder;
using SyneLin.ConnectionService;
using SyneLin.MPRL;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService.Fastener;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.ReportTools;
using System;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Module responsible for exposure of getters and methods of Connection Data Service. This class has to implement IWsServiceModule.
    /// </summary>
    public class ConnectionServiceModule : IWsServiceModule
    {
        /// <summary>
        /// Resolves the type named by the ConnectionSolverType setting the first time Value is read
        /// and reuses it afterwards; Type.GetType yields null when the name cannot be resolved.
        /// </summary>
        private static readonly Lazy<Type> lazyConnectionSolverType = new Lazy<Type>(() => Type.GetType(ConModeler.Properties.Settings.Default.ConnectionSolverType));

        /// <summary>
        /// All registration lives inside one guard on IConnectionEditor, so a container that
        /// already has a connection editor keeps its existing registrations.
        /// </summary>
        public void Registre(WsServiceContainer wsContainer)
        {
            //Registre all services for Plate Editor
            wsContainer.RegistreModule<PlateEditorModule>();

            if (!wsContainer.IsRegistered<IConnectionEditor>())
            {
                // An existing IUnitsProvider registration, for example one from the host, is kept
                // rather than replaced.
                if (!wsContainer.Container.IsRegistered<IUnitsProvider>())
                {
                    wsContainer.Container.RegisterType<IUnitsProvider, UnitsProvider>();
                }

                // must be done before we use Connection data manager because MPRL manager ask for connection data manager in ctor and it breaks recursion
                if (!wsContainer.Container.IsRegistered<IMprlManager>())
                {
                    // The manager comes from the shared application container. The external
                    // lifetime manager means this container neither owns nor disposes it.
                    IMprlManager mprlManager = SharedAppData.Container.Resolve<IMprlManager>();
                    wsContainer.Container.RegisterInstance(mprlManager, new Unity.Lifetime.ExternallyControlledLifetimeManager());
                }
                // This must be registered before LibCommandFactory is created, because that
                // constructor call resolves IConnectionCommandFactory from the container.
                SyneLin.Connections.IConnectionCommandFactory connCommandFactory = new ConnectionCommandFactory(wsContainer.Container);
                wsContainer.Container.RegisterInstance<SyneLin.Connections.IConnectionCommandFactory>(connCommandFactory);

                ConnectionRegistration.RegisterAll(wsContainer.Container);

                SyneLin.Connections.RegisterDissipativeTypes.Register(wsContainer.Container);

                // This resolves either the instance registered just above or one registered
                // earlier, so both factories below share the container's MPRL manager.
                IMprlManager mprl = wsContainer.Container.Resolve<IMprlManager>();
                // we need build material factory with mprl (for connection) for LibFactory, registration is done later
                var defMatFactory = new GALVENO.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN(null, mprl);
                // we need build crosssection factory with mprl (for connection) for LibFactory, registration is done later
                var csFactory = new CssFactory(defMatFactory, null, mprl);

                // Both factories are registered as the instances built above, so every later
                // resolve of these interfaces gets these objects.
                wsContainer.Container.RegisterInstance<GALVENO.StructModel.Libraries.Material.IMaterialFactory>(defMatFactory);
                wsContainer.Container.RegisterInstance<GALVENO.StructModel.Libraries.CrossSection.ICssFactory>(csFactory);

                wsContainer.Container.RegisterType<IScriptEngineFactory, ScriptEngineFactory>();
                wsContainer.Container.RegisterType<SyneLin.Connections.IConnectionBuilder, SyneLin.ConnectionBuilder.ConnectionBuilder>();

                wsContainer.Container.RegisterType<IConnectionOperations, SyneLin.ConnectionService.ConnectionOperations>();

                ConnectionDataManagerProvider connDataMgrProvider = new ConnectionDataManagerProvider(wsContainer.Container);

                // The provider is initialized with the default data before it is registered, so
                // anything that resolves it gets an initialized provider.
                connDataMgrProvider.InitializeWS(ConnectionDataManagerData.Default);

                wsContainer.RegisterInstance<IConnectionDataManagerProvider>(connDataMgrProvider);

                // The reports are named registrations, and callers pick a report by resolving
                // IWsReport with one of these names.
                wsContainer.RegisterType<IWsReport, ConnOnePageProtocol>("ConnOnePage");
                wsContainer.RegisterType<IWsReport, ConnDetailProtocol>("ConnDetail");
                wsContainer.RegisterType<IWsReport, ConnDetailProtocol>("ConnBOM");

                // register libs
                LibCommandFactory testFactory = new LibCommandFactory(wsContainer.Container, wsContainer.Container.Resolve<SyneLin.Connections.IConnectionCommandFactory>());
                wsContainer.Container.RegisterInstance<LibCommandFactory>(testFactory);

                wsContainer.RegisterType<IWsLib, WsLibMulti<ILibCmdItem, LibCommandFactory>>("connCommand");

                // The code setup library and the fastener library below are added only when
                // absent, so a registration made by another module wins.
                if (!wsContainer.IsRegistered<IWsLib>("LibCodeSetup"))
                {
                    CodeSetupFactory factory = new CodeSetupFactory(wsContainer.Container);
                    wsContainer.Container.RegisterInstance<CodeSetupFactory>(factory);
                    wsContainer.RegisterType<IWsLib, WsLibMulti<CodeSetupItem, CodeSetupFactory>>("LibCodeSetup");
                }

                if (!wsContainer.IsRegistered<IWsLibFastener>("Fastener"))
                {
                    FastenerLibFactory factory = new FastenerLibFactory(wsContainer.Container);
                    wsContainer.Container.RegisterInstance<FastenerLibFactory>(factory);
                    wsContainer.RegisterType<IWsLibFastener, WsLibFastener>("Fastener");
                }

                wsContainer.RegisterType<IProjItemTelemetryReporter, ProjItemTelemetryReporter>();

                wsContainer.RegisterType<IConnectionEditor, ConnectionEditor>();
                wsContainer.RegisterType<IParametersService, ConParametersService>();

                // A solver service registered earlier is kept; otherwise the local
                // ConFemSolverService implementation is used.
                if (!wsContainer.Container.IsRegistered<IConFemSolverService>())
                {
                    wsContainer.Container.RegisterType<IConFemSolverService, ConModeler.DataProviderService.ConFemSolverService>();
                }
                wsContainer.RegisterType<INewConItemService, NewConItemService>();
            }
        }
    }
}
