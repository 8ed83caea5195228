/*
 * Keeps one process-wide client that starts a gRPC-backed BIM plugin host and tracks the hosted
 * application's status. GetClient builds and starts the client on first use. StartPrideZa hooks
 * assembly resolution, creates the hosting, subscribes to status changes and starts RunAsync
 * without awaiting it. When the status reaches Finished, the handler waits for the application to
 * end, unsubscribes and clears the static instance, so the next GetClient builds a new client.
 */
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using System;
using System.Diagnostics;
using PrideZa.Public.Tools;
using System.Windows.Threading;

namespace PrideZa.AdvanceSteel
{
    public sealed class PrideZaClient
    {
        static PrideZaClient _instance; //one instance is needed

        IBIMPluginHosting _bimPluginHosting;

        readonly IIdeaLogger _ideaLogger;

        public static PrideZaClient GetClient(IIdeaLogger logger, Dispatcher dispatcher)
        {
            if (_instance == null)
            {

                _instance = new PrideZaClient(logger, dispatcher);
                // Starting happens only when a new instance is made; later calls return the
                // existing client and ignore their logger and dispatcher arguments.
                _instance.StartPrideZa();
            }
            return _instance;
        }

        PrideZaClient(IIdeaLogger ideaLogger, Dispatcher dispatcher)
        {
            // The status reads Finished until the host reports a change.
            PrideZaStatus = AppStatus.Finished;
            _ideaLogger = ideaLogger;
            _dispatcher = dispatcher;
        }

        private Dispatcher _dispatcher;

        public void StartPrideZa()
        {
            IPluginLogger pluginLogger = PluginLogger.GetLogger("AdvanceSteelPlugin");

            try
            {
                // Removing before adding keeps the resolver registered once even if StartPrideZa
                // runs again.
                AppDomain.CurrentDomain.AssemblyResolve -= AssemblyResolver.Domain_AssemblyResolve;
                AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolver.Domain_AssemblyResolve;

                GrpcBimHostingFactory grpcBimHostingFactory = new GrpcBimHostingFactory(_dispatcher, pluginLogger);
                _bimPluginHosting = grpcBimHostingFactory.CreateBimPluginHosting();
                _bimPluginHosting.AppStatusChange += ApplicationStatusChanged;

                int processId = Process.GetCurrentProcess().Id;
                // The "as" cast yields null for any other Service type, and the member access then
                // throws into the catch below; faults raised later inside the discarded task are
                // not caught there.
                _ = _bimPluginHosting.RunAsync(processId.ToString(), (_bimPluginHosting.Service as AdvanceSteelPrideZa).WorkingDirectory);
            }
            catch (Exception ex)
            {
                pluginLogger.LogError("StartPrideZa", ex);
            }
            finally
            {
                pluginLogger.LogDebug("StartPrideZa finished", null);
            }
        }

        async void ApplicationStatusChanged(object sender, ISEventArgs e)
        {
            PrideZaStatus = e.Status;

            if (e.Status == AppStatus.Finished)
            {
                // Waits for the application to actually exit before dropping the bridge; the
                // handler is async void, so an exception here is not caught by StartPrideZa.
                await _bimPluginHosting.Service.WaitApplicationEndAsync(null);

                _bimPluginHosting.AppStatusChange -= ApplicationStatusChanged;
                _bimPluginHosting = null;

                _instance = null;
            }
        }

        public AppStatus PrideZaStatus { get; set; }

    }
}
