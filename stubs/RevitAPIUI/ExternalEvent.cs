// Stand-in for Revit's external events: a handler that the host calls back in its API context
// once the event is raised. The host's idle loop is not rebuilt: a raise is only queued.
namespace Autodesk.Revit.UI
{
    public enum ExternalEventRequest { Accepted }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public class ExternalEvent
    {
        private ExternalEvent(IExternalEventHandler handler) { Handler = handler; }

        internal IExternalEventHandler Handler { get; }

        /// <summary>How many raises wait for the host.</summary>
        internal int PendingRequests { get; private set; }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        public ExternalEventRequest Raise()
        {
            PendingRequests++;
            return ExternalEventRequest.Accepted;
        }
    }
}
