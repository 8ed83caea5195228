/*
 * Runs connection-project queries on a background thread through a short-lived client for each
 * call. Each async method creates a client from the factory built in the constructor and hooks its
 * Cancel to the shared cancel event. It then opens the project, acts on the first listed
 * connection and closes the project. In finally it unhooks the handler, disposes the client and
 * publishes a progress change with a false flag and empty texts. The progress and cancel events
 * are fetched once from the aggregator and shared by every call. Only GetAllConnectionData catches
 * exceptions; the other two methods let a failure fault the returned task.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using GALVENO.UI.Common.Events;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Services;
using Prism.Events;
using SyneLin.OpenModel.Connection;

namespace PrideZa.Services
{
    public class ConnHiddenCalcService : IConnHiddenCalcService, IDisposable
    {
        /// <summary>
        /// Built once from the mandatory service client; every query method calls Create on it, so
        /// no client outlives a single call.
        /// </summary>
        private ConnHiddenClientFactory clientFactory;
        private readonly ProgressChangeEvent progressEvent;
        private readonly CancelEvent cancelEvent;
        private readonly IIdeaLogger logger = LoggerFactory.CreateLogger<ConnHiddenCalcService>();
        private bool disposed;

        public ConnHiddenCalcService(IEventAggregator aggregator)
        {
            this.clientFactory = new ConnHiddenClientFactory(ServiceConnector.CreateMandatoryServiceClient());

            this.progressEvent = aggregator.GetEvent<ProgressChangeEvent>();
            this.cancelEvent = aggregator.GetEvent<CancelEvent>();
        }

        public ProgressChangeEvent ProgressEvent
        {
            get { return this.progressEvent; }
        }

        public CancelEvent CancelEvent
        {
            get { return this.cancelEvent; }
        }

        /// <summary>
        /// Returns null when project info is null, its connection list is null or the list is
        /// empty. With three connections, only the first identifier is calculated and the rest are
        /// ignored.
        /// </summary>
        public Task<ConnectionResultsData> CalculateAsync(string project)
        {
            Task<ConnectionResultsData> task = Task.Run(() =>
            {
                ConnectionResultsData conRes = null;
                ConnectionHiddenCheckClient client = this.clientFactory.Create();
                // A named local function, so the same method and closure can be passed to
                // Unsubscribe in finally.
                void CancelClient() => client.Cancel();
                // Subscribed before the try, so a cancel published at any point during the call
                // reaches this client.
                this.CancelEvent.Subscribe(CancelClient);

                try
                {
                    client.OpenProject(project);
                    ConProjectInfo projectInfo = client.GetProjectInfo();
                    if (projectInfo is not null)
                    {
                        if (projectInfo.Connections is not null)
                        {
                            if (projectInfo.Connections.Any())
                            {
                                var connectionInfo = projectInfo.Connections.First();
                                conRes = client.Calculate(connectionInfo.Identifier);
                            }
                        }
                    }

                    // Inside the try, so a throwing OpenProject, GetProjectInfo or Calculate skips
                    // CloseProject; the client is still disposed in finally.
                    client.CloseProject();
                }
                finally
                {
                    if (client != null)
                    {
                        this.CancelEvent.Unsubscribe(CancelClient);
                        client.Dispose();
                    }
                    // Published on every exit path, success or exception, after the client has
                    // been disposed.
                    this.ProgressEvent.Publish(new ProgressChangeArgs(false, string.Empty, string.Empty));
                }

                return conRes;
            });

            return task;
        }

        /// <summary>
        /// Same open, first-connection, close sequence as CalculateAsync, but it fetches the
        /// connection model; it yields null when no connection is listed.
        /// </summary>
        public Task<ConnectionData> GetConnectionModel(string project)
        {
            Task<ConnectionData> task = Task.Run(() =>
            {
                ConnectionData connectionModel = null;
                ConnectionHiddenCheckClient client = this.clientFactory.Create();
                void CancelClient() => client.Cancel();
                this.CancelEvent.Subscribe(CancelClient);

                try
                {
                    client.OpenProject(project);
                    ConProjectInfo projectInfo = client.GetProjectInfo();
                    if (projectInfo is not null)
                    {
                        if (projectInfo.Connections is not null)
                        {
                            if (projectInfo.Connections.Any())
                            {
                                var connectionInfo = projectInfo.Connections.First();
                                connectionModel = client.GetConnectionModel(connectionInfo.Identifier);
                            }
                        }
                    }

                    client.CloseProject();
                }
                finally
                {
                    if (client != null)
                    {
                        this.CancelEvent.Unsubscribe(CancelClient);
                        client.Dispose();
                    }
                    this.ProgressEvent.Publish(new ProgressChangeArgs(false, string.Empty, string.Empty));
                }

                return connectionModel;
            });

            return task;
        }

        /// <summary>
        /// Yields an empty string when the project lists no connection. Any exception is turned
        /// into a result text rather than a faulted task, so callers must inspect the string to
        /// detect failure.
        /// </summary>
        public Task<string> GetAllConnectionData(string project)
        {
            return Task.Run<string>(() =>
            {
                this.logger.LogDebug($"GetAllConnectionData. Project = {project}");
                string serializedResult = string.Empty;
                ConnectionHiddenCheckClient client = this.clientFactory.Create();
                void CancelClient() => client.Cancel();
                this.CancelEvent.Subscribe(CancelClient);

                try
                {
                    client.OpenProject(project);
                    ConProjectInfo projectInfo = client.GetProjectInfo();
                    if (projectInfo is not null)
                    {
                        if (projectInfo.Connections is not null)
                        {
                            if (projectInfo.Connections.Any())
                            {
                                var connectionInfo = projectInfo.Connections.First();
                                serializedResult = client.GetAllConnectionData(connectionInfo.Identifier);
                            }
                        }
                    }

                    client.CloseProject();
                }
                catch(Exception ex)
                {
                    // For example, an exception with message "Timeout" yields "Error = Timeout";
                    // finally still runs afterwards.
                    serializedResult = $"Error = {ex.Message}";
                }
                finally
                {
                    if (client != null)
                    {
                        this.CancelEvent.Unsubscribe(CancelClient);
                        client.Dispose();
                    }
                    this.ProgressEvent.Publish(new ProgressChangeArgs(false, string.Empty, string.Empty));
                }

                return serializedResult;
            });
        }

        /// <summary>
        /// Only records that disposal happened; the parameter is not read and repeated calls leave
        /// the flag set.
        /// </summary>
        protected virtual void Dispose([SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")] bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
