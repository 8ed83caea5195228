// Stand-in for Revit's external services: a service registered by id holds the servers added to
// it, and executing it hands the data to the server named.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExternalService
{
    public class ExternalServiceId
    {
        public ExternalServiceId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public interface IExternalData { }

    public interface IExternalServer
    {
        string GetDescription();
        string GetName();
        Guid GetServerId();
        ExternalServiceId GetServiceId();
        string GetVendorId();
    }

    public interface IExternalService
    {
        string GetDescription();
        string GetName();
        ExternalServiceId GetServiceId();
        string GetVendorId();
        bool IsValidServer(IExternalServer server);
    }

    public enum ServerChangeCause { }

    public enum DisparityResponse { Ignore }

    public enum ExecutionPolicy { Immediately }

    public interface IMultiServerService : IExternalService
    {
        bool CanExecute(IExternalServer server, Document document, IExternalData data);
        bool Execute(IExternalServer server, Document document, IExternalData data);
        void OnServersChanged(Document document, ServerChangeCause cause, IList<Guid> oldServers);
        DisparityResponse OnServersDisparity(Document document, IList<Guid> oldServers);
    }

    public class ExternalServiceOptions
    {
        public bool IsRecordable { get; set; } = true;
    }

    public class MultiServerService
    {
        private readonly List<IExternalServer> servers = new List<IExternalServer>();

        internal MultiServerService(IMultiServerService service) { Service = service; }

        internal IMultiServerService Service { get; }

        public void AddServer(IExternalServer server)
        {
            if (!Service.IsValidServer(server))
                throw new ArgumentException($"{server.GetName()} is no server of {Service.GetName()}.");
            servers.Add(server);
        }

        internal IExternalServer GetServer(Guid serverId) => servers.FirstOrDefault(s => s.GetServerId() == serverId);
    }

    public static class ExternalServiceRegistry
    {
        private static readonly Dictionary<Guid, MultiServerService> byId = new Dictionary<Guid, MultiServerService>();
        private static readonly Dictionary<Guid, MultiServerService> byKey = new Dictionary<Guid, MultiServerService>();

        /// <summary>Registers the service and returns the key that executes it.</summary>
        public static Guid RegisterService(IMultiServerService service, ExternalServiceOptions options, ExecutionPolicy policy)
        {
            var registered = new MultiServerService(service);
            byId.Add(service.GetServiceId().Guid, registered);
            Guid key = Guid.NewGuid();
            byKey.Add(key, registered);
            return key;
        }

        public static MultiServerService GetService(ExternalServiceId id) =>
            byId.TryGetValue(id.Guid, out var service) ? service : null;

        /// <summary>Runs the server named, with no active document; false when it can't run.</summary>
        public static bool ExecuteService(Guid executionKey, Guid serverId, IExternalData data)
        {
            if (!byKey.TryGetValue(executionKey, out var registered))
                throw new ArgumentException("No service is registered under this key.");
            IExternalServer server = registered.GetServer(serverId);
            return server != null && registered.Service.CanExecute(server, null, data)
                && registered.Service.Execute(server, null, data);
        }
    }
}
