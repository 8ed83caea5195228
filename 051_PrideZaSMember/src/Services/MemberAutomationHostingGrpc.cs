namespace PrideZa.SMember.Services
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using PrideZa.AppAutomation;
    using PrideZa.Diagnostics;
    using PrideZa.Plugin;
    using PrideZa.Plugin.Grpc;
    using PrideZa.Plugin.Grpc.Reflection;
    using PrideZa.Public;

    /// <summary>
    /// GRPC automation hosing of the <see cref="MemberAutomationService"/>.
    /// </summary>
    public class MemberAutomationHostingGrpc : IAutomationHosting
    {
        private static readonly IIdeaLogger Log = LogManager.GetLogger("MemberAutomationService");

        private IGrpcCommunicator grpcCommunicator;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberAutomationHostingGrpc"/> class.
        /// </summary>
        /// <param name="hostedService">A hosted service.</param>
        /// <param name="grpcCommunicator"> A GRPC communicator.</param>
        /// <param name="logger"> A logger.</param>
        public MemberAutomationHostingGrpc(IAutomation hostedService, IGrpcCommunicator grpcCommunicator, IPluginLogger logger)
        {
            Log.Debug("New MemberAutomationHosting created");

            this.GrpcCommunicator = grpcCommunicator;
            // Incoming reflection messages are routed to the hosted service; without this handler
            // no remote call reaches it.
            this.GrpcCommunicator.RegisterHandler(Constants.GRPC_REFLECTION_HANDLER_MESSAGE, new GrpcReflectionMessageHandler(hostedService, logger));
        }

        private IGrpcCommunicator GrpcCommunicator
        {
            get { return this.grpcCommunicator; }
            set { this.grpcCommunicator = value; }
        }

        /// <summary>
        /// Gets a host service.
        /// </summary>
        public IAutomation Service => throw new NotSupportedException();

        /// <summary>
        /// A hosted run async.
        /// </summary>
        /// <param name="id"> A called Id.</param>
        /// <returns>An awaitable task.</returns>
        public Task RunAsync(string id)
        {
            // The event name must equal the product name, the hosting name and the caller's id
            // joined with no separators, as the waiting side expects.
            string eventName = "PrideZa.SMember" + "MemberAutomationHosting" + id;
            // If no process has created the event, nothing is signalled and the task still
            // completes at once.
            if (EventWaitHandle.TryOpenExisting(eventName, out EventWaitHandle ewh))
            {
                _ = ewh.Set();
                // Only the local handle is released; the named event stays alive while the process
                // that created it keeps its own handle open.
                ewh.Dispose();
            }

            return Task.CompletedTask;
        }
    }
}
