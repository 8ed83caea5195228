using PrideZa.Diagnostics;
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.BasicAPI.InfrastructureAPI;
using System.ServiceModel.Description;

namespace PrideZa.AppAutomation
{
    /// <summary>
    /// Hosts a WCF service over named pipes inside the current process, and keeps it open until the
    /// caller's token is cancelled.
    /// </summary>
    public class IdeaServiceHost<InterfaceType, ServiceType> : IIdeaServiceHost<InterfaceType> where InterfaceType : class where ServiceType : class
    {
        #region Construction

        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.appautomation.ideaservicehost");

        /// <summary>
        /// Constructs URL format which will be used in service host.
        /// </summary>
        /// <param name="urlFormat">Protocol ://IP:PORT . For example -  "net.pipe://localhost/ConnectioService{0}"</param>
        public IdeaServiceHost(string urlFormat)
        {
            this.UrlFormat = urlFormat;
        }
        #endregion

        #region IIdeaServiceHost Members

        public Task HostingTask { get => hostingTask; set => hostingTask = value; }

        /// <summary>
        /// Runs <see cref="IIdeaInfrastructureService" /> host asynchronically.
        /// Host will be stoped, when user cancellation token is canceled.
        /// </summary>
        /// <param name="id">Intentifier of service (for example some application id).
        /// If there is an event with the name equals to the id parameter then that event
        /// is notified and closed in the host.</param>
        /// <param name="cancelToken">User cancellation token.</param>
        /// <returns>Task of the asynchron command execution.</returns>
        public Task RunAsync(string id, CancellationToken cancelToken)
        {
            // Passing default(InterfaceType) selects the per-session branch in RunServer. A token
            // already cancelled stops Task.Run from running the server at all.
            return Task.Run(() => RunServer(id, cancelToken, default(InterfaceType)), cancelToken);
        }

        public Task RunAsync(string id, CancellationToken cancelToken, InterfaceType singletonService)
        {
            return Task.Run(() => RunServer(id, cancelToken, singletonService), cancelToken);
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Runs infrastructure service.
        /// </summary>
        /// <param name="id">Identifier of service (for example some application id).
        /// If there is an event with the name equals to the id parameter then that event
        /// is notified and closed in the host.</param>
        /// <param name="cancelToken">User cancellation token.</param>
        private void RunServer(string id, CancellationToken cancelToken, InterfaceType singletonService)
        {
            clientId = id;
            var process = Process.GetCurrentProcess();
            var pid = process.Id;

            ideaLogger.LogDebug(String.Format("RunServer() is starting for process: {0}, processId = {1}", process.ProcessName, process.Id));

            ServiceHost selfServiceHost = null;

            Uri uriAdress = new Uri(String.Format(UrlFormat, pid));

            if (singletonService != null)
            {
                ideaLogger.LogDebug("singletonService isn´t null.");
                selfServiceHost = new ServiceHost(singletonService, uriAdress);
                // WCF requires InstanceContextMode.Single when the host is given a service
                // instance.
                selfServiceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;
            }
            else
            {
                ideaLogger.LogDebug("singletonService is null.");
                selfServiceHost = new ServiceHost(typeof(ServiceType), uriAdress);
                // Without an instance, WCF creates one ServiceType object per client session.
                selfServiceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerSession;
            }
            

            ServiceHost = selfServiceHost;

            try
            {

                // An unlimited receive timeout keeps idle sessions open. Int32.MaxValue sizes lift
                // the default message size limit for large payloads.
                var namedPipeBinding = new NetNamedPipeBinding()
                {
                    ReceiveTimeout = TimeSpan.MaxValue,
                    MaxReceivedMessageSize = Int32.MaxValue,
                    MaxBufferSize = Int32.MaxValue
                };

                selfServiceHost.AddServiceEndpoint(typeof(InterfaceType), namedPipeBinding, uriAdress);

                ServiceMetadataBehavior metadataBehaviour = new ServiceMetadataBehavior();
                selfServiceHost.Description.Behaviors.Add(metadataBehaviour);
                // The metadata endpoint is the base address plus "/mex".
                selfServiceHost.AddServiceEndpoint(typeof(System.ServiceModel.Description.IMetadataExchange), MetadataExchangeBindings.CreateMexNamedPipeBinding(), uriAdress + "/mex");

                ideaLogger.LogDebug(String.Format("Trying to open selfServiceHost with timelimit:{0} in ms", OpenServerTimeLimit.TotalMilliseconds));

                // Throws if the host cannot open within one minute; the exception is logged and
                // rethrown below.
                selfServiceHost.Open(OpenServerTimeLimit);

                // Signals readiness through the event named "{processName}-{id}", e.g. process
                // "App" and id "42" give "App-42". It is set only if another process already
                // created it.
                if (!string.IsNullOrEmpty(id))
                {
                    ideaLogger.LogDebug("id isn't null or empty.");
                    var processName = Process.GetCurrentProcess().ProcessName;
                    var connectionConnectedEventName = String.Format("{0}-{1}", processName, id);
                    EventWaitHandle ewh;
                    if (EventWaitHandle.TryOpenExisting(connectionConnectedEventName, out ewh))
                    {
                        ideaLogger.LogDebug("Notifying existing event:" + connectionConnectedEventName);
                        ewh.Set();
                        ideaLogger.LogDebug("Existing event was notified");
                        ideaLogger.LogDebug("Trying to Dispose()");
                        ewh.Dispose();
                    }
                }
                foreach (var item in selfServiceHost.Description.Endpoints)
                {
                    ideaLogger.LogDebug(String.Format(item.Address.ToString() + " (" + item.Binding.Name + ")"));
                }
                // Polls once a second, so the host closes up to about one second after
                // cancellation.
                while (!cancelToken.IsCancellationRequested)
                {
                    Thread.Sleep(1000);
                }
                return;
            }
            catch (Exception ex)
            {
                ideaLogger.LogWarning("RunServer() failed with error ", ex);
                throw;
            }
            finally
            {
                // Runs after a normal return and after a failure, so the host is closed in both
                // cases.
                if (selfServiceHost != null)
                {
                    ideaLogger.LogDebug("selfServiceHost is trying to dispose().");
                    selfServiceHost.Dispose();
                    selfServiceHost = null;
                }
            }
        }

        public ServiceHost ServiceHost { get; set; }

        /// <summary>
        /// URL format of infrastructure service.
        /// </summary>
        private readonly String UrlFormat;

        readonly TimeSpan OpenServerTimeLimit = TimeSpan.FromMinutes(1);

        private Process PrideZaApp { get; set; }

        String clientId = String.Empty;

        private Task hostingTask;
        #endregion

    }
}
