namespace PrideZa.Plugin.Grpc
{
	using System.Threading.Tasks;
	using global::Grpc.Core;

	/// <summary>
	/// The end of the channel that listens: it serves the port it was given and runs one session
	/// with the end that connects to it.
	/// </summary>
	public class GrpcServer : GrpcCommunicator
	{
		private Server server;

		public GrpcServer(IPluginLogger logger)
			: base(logger)
		{
		}

		public override async Task StartAsync()
		{
			server = new Server(MessageOptions)
			{
				Services = { GrpcService.BindService(new SessionService(this)) },
				Ports = { new ServerPort(Host, Port, ServerCredentials.Insecure) },
			};
			server.Start();
			Logger?.LogDebug($"gRPC server of '{ClientId}' listens on {Host}:{Port}");
			await WaitingTask.ConfigureAwait(false);
			await server.ShutdownAsync().ConfigureAwait(false);
		}

		public override void Dispose()
		{
			server?.KillAsync().Wait();
		}

		private class SessionService : GrpcService.GrpcServiceBase
		{
			private readonly GrpcServer owner;

			public SessionService(GrpcServer owner)
			{
				this.owner = owner;
			}

			public override async Task ConnectAsync(IAsyncStreamReader<GrpcMessage> requestStream, IServerStreamWriter<GrpcMessage> responseStream, ServerCallContext context)
			{
				// The headers tell the connecting end that the session stands.
				await context.WriteResponseHeadersAsync(new Metadata()).ConfigureAwait(false);
				await owner.RunSessionAsync(requestStream, responseStream).ConfigureAwait(false);
			}
		}
	}
}
