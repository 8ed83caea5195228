namespace PrideZa.Plugin.Grpc
{
	using System.Threading.Tasks;
	using global::Grpc.Core;

	/// <summary>
	/// The end of the channel that connects to the other end's port (it waits until that end
	/// listens) and runs the session with it.
	/// </summary>
	public class GrpcClient : GrpcCommunicator
	{
		private Channel channel;

		private AsyncDuplexStreamingCall<GrpcMessage, GrpcMessage> call;

		public GrpcClient(IPluginLogger logger)
			: base(logger)
		{
		}

		public override async Task StartAsync()
		{
			channel = new Channel(Host, Port, ChannelCredentials.Insecure, MessageOptions);
			call = new GrpcService.GrpcServiceClient(channel).ConnectAsync(new CallOptions().WithWaitForReady());
			Logger?.LogDebug($"gRPC client of '{ClientId}' connects to {Host}:{Port}");
			await call.ResponseHeadersAsync.ConfigureAwait(false);
			await RunSessionAsync(call.ResponseStream, call.RequestStream).ConfigureAwait(false);
			await channel.ShutdownAsync().ConfigureAwait(false);
		}

		public override void Dispose()
		{
			call?.RequestStream.CompleteAsync().Wait();
		}
	}
}
