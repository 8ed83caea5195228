/*
 * Hosts a WCF service on a named pipe, on a background task, so that another process can call into
 * the main controller through IAutomation. RunAsync starts RunServer on the thread pool and gives
 * it a cancellation token. RunServer creates the AutomationService and opens a ServiceHost at an
 * address unique to this process. It then signals a named event so the waiting process knows the
 * service is up, and polls the token. Dispose cancels the token and disposes the service; the host
 * itself is closed when RunServer leaves its using block.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ConModeler.Automation
{
    public class AutomationHosting : IAutomationHosting, IDisposable
    {
        /// <summary>
        /// Assigned by RunAsync (or the public setter) and never cleared here, so once set it
        /// blocks any further RunAsync call and lets Dispose do its cleanup.
        /// </summary>
        private Task hostingTask;

        /// <summary>
        /// A new source is made on each start; Dispose cancels it, which ends the polling loop in
        /// RunServer.
        /// </summary>
        private CancellationTokenSource tokenSource;

        private MainController mainController;
        private AutomationService service;

        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.automation.automationhosting");

        private string serviceBaseAddress;

        private const int TimeOut = 30 * 1000;

        public AutomationHosting(MainController controller)
        {
            this.mainController = controller;
        }

        /// <summary>
        /// RunAsync - starts the NamedPipe server and waiting for incomming connection from ConDesigner
        /// </summary>
        public Task RunAsync(string id)
        {
            // A second call returns a completed task instead of the running one, so callers cannot
            // await the first run through it.
            if (HostingTask != null)
            {
                ideaLogger.LogError("RunAsync - task is already running");
                return Task.CompletedTask;
            }
            tokenSource = new CancellationTokenSource();
            CancellationToken token = tokenSource.Token;

            // The token goes both to Task.Run, so the task never starts if it is cancelled before
            // scheduling, and to RunServer's wait loop.
            HostingTask = Task.Run(() => RunServer(this.mainController, id, token), token);
            return HostingTask;
        }

        private void RunServer(MainController controller, string id, CancellationToken cancellationToken)
        {
            service = new AutomationService(id, controller);
            var unique = Process.GetCurrentProcess().Id;
            ServiceBaseAddress = $"net.pipe://localhost/ConnectioService{unique}";

            ideaLogger.LogDebug($"RunServer - Starting Automation service listening on '{ServiceBaseAddress}'");

            // The using block disposes the host, closing the listener, only after the cancellation
            // loop below has exited.
            using (ServiceHost host = new ServiceHost(Service, new Uri(ServiceBaseAddress)))
            {
                // Configure service events
                host.Faulted += SelfServiceHost_Faulted;
                host.Opened += SelfServiceHost_Opened;
                host.Opening += SelfServiceHost_Opening;
                host.UnknownMessageReceived += SelfServiceHost_UnknownMessageReceived;
                // The message size limit of int.MaxValue allows very large payloads, and an
                // infinite ReceiveTimeout keeps idle client sessions from being dropped by the
                // binding.
                NetNamedPipeBinding binding = new NetNamedPipeBinding() { MaxReceivedMessageSize = int.MaxValue };
                binding.ReceiveTimeout = TimeSpan.MaxValue;
                host.AddServiceEndpoint(typeof(IAutomation), binding, ServiceBaseAddress);
                // Allow mex endpoint to the service.
                ServiceMetadataBehavior serviceMetadataBehavior = new ServiceMetadataBehavior();
                // The metadata behavior plus the mex endpoint at the address + "/mex/" let clients
                // download the service contract description.
                host.Description.Behaviors.Add(serviceMetadataBehavior);
                host.AddServiceEndpoint(
                    typeof(IMetadataExchange),
                    MetadataExchangeBindings.CreateMexNamedPipeBinding(), ServiceBaseAddress + "/mex/");
                // Open the ServiceHost to start listening for client messages.
                host.Open(new TimeSpan(0, 0, 10));

                // Notify automation process, that HostBound service has been created
                if (EventWaitHandle.TryOpenExisting($@"PrideZaEvent{id}", out EventWaitHandle handle))
                {
                    // The event is opened, not created, so the signal is only sent if the other
                    // process made an event with this id first; otherwise nothing is signalled.
                    // The handle is released right after Set.
                    handle.Set();
                    handle.Dispose();
                }

                // Blocks this pool thread for the whole hosting lifetime; cancellation is noticed
                // within about 100 ms.
                while (!cancellationToken.IsCancellationRequested)
                {
                    Thread.Sleep(100);
                }

                // Close the ServiceHost.
                try
                {
                    // Handlers are detached before the using block closes the host, so the closing
                    // events do not reach them.
                    host.Faulted -= SelfServiceHost_Faulted;
                    host.Opened -= SelfServiceHost_Opened;
                    host.Opening -= SelfServiceHost_Opening;
                    host.UnknownMessageReceived -= SelfServiceHost_UnknownMessageReceived;
                }
                catch (Exception ex)
                {
                    ideaLogger.LogWarning("Closing service host failed", ex);
                }
            }
        }

        private void SelfServiceHost_UnknownMessageReceived(object sender, UnknownMessageReceivedEventArgs e)
        {
            ideaLogger.LogWarning("UnknownMessageReceived service '" + this.ServiceBaseAddress + "', message details = '" + e + "'.");
        }

        private void SelfServiceHost_Opening(object sender, EventArgs e)
        {
            ideaLogger.LogDebug("Opening service '" + this.ServiceBaseAddress + "'");
        }

        private void SelfServiceHost_Opened(object sender, EventArgs e)
        {
            ideaLogger.LogDebug("Opened service '" + this.ServiceBaseAddress + "'");
        }

        private void SelfServiceHost_Faulted(object sender, EventArgs e)
        {
            // The Faulted event carries no exception, so a new, empty Exception is passed to
            // satisfy the error-logging overload.
            ideaLogger.LogError("Faulted service '" + this.ServiceBaseAddress + "'", new Exception());
        }
        /// <summary>
        /// Task for Task.Run
        /// </summary>
        public Task HostingTask { get => hostingTask; set => hostingTask = value; }
        /// <summary>
        /// Automation service implementation
        /// </summary>
        public IAutomation Service { get => service; }
        /// <summary>
        /// Address for the service
        /// </summary>
        public string ServiceBaseAddress { get => serviceBaseAddress; set => serviceBaseAddress = value; }

        #region IDisposable Support
        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Cleanup runs only if RunAsync actually started a task.
                    if (hostingTask != null)
                    {
                        try
                        {
                            // Cancel only requests the loop to stop; Dispose does not wait for the
                            // task, so the host may still be closing after this returns.
                            tokenSource?.Cancel();
                            service.Dispose();
                            service = null;
                        }
                        catch (Exception ex)
                        {
                            // Any exception is logged at debug level and swallowed, and
                            // disposedValue is still set below.
                            this.ideaLogger.LogDebug("Disposing Automation Hosting failed", ex);
                        }
                    }
                }

                disposedValue = true;
            }
        }



        // This code added to correctly implement the disposable pattern.
        void IDisposable.Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion
    }
}
