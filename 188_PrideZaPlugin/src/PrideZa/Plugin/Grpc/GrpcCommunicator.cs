namespace PrideZa.Plugin.Grpc
{
	using System;
	using System.Collections.Concurrent;
	using System.Threading;
	using System.Threading.Tasks;
	using global::Grpc.Core;

	/// <summary>
	/// What both ends of the channel share: the handlers, the calls waiting for their replies and
	/// the session over one stream each way. Where the other end is reached, the setting
	/// <see cref="Host"/> says (this machine by default).
	/// </summary>
	public abstract class GrpcCommunicator : IGrpcCommunicator, IDisposable
	{
		private readonly ConcurrentDictionary<string, IGrpcMessageHandler> handlers = new ConcurrentDictionary<string, IGrpcMessageHandler>();

		private readonly ConcurrentDictionary<string, TaskCompletionSource<GrpcMessage>> pendingCalls = new ConcurrentDictionary<string, TaskCompletionSource<GrpcMessage>>();

		private readonly TaskCompletionSource<bool> connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

		private readonly TaskCompletionSource<bool> finished = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

		private readonly SemaphoreSlim writeLock = new SemaphoreSlim(1, 1);

		private IAsyncStreamWriter<GrpcMessage> writer;

		protected GrpcCommunicator(IPluginLogger logger)
		{
			Logger = logger;
		}

		/// <summary>Both ends take a message of any size, as the pipe binding does (gRPC takes 4 MB at most unless told).</summary>
		protected static readonly ChannelOption[] MessageOptions = { new ChannelOption(ChannelOptions.MaxReceiveMessageLength, int.MaxValue) };

		/// <summary>The machine the channel runs on; both ends run on this one.</summary>
		public static string Host { get; set; } = "localhost";

		public string ClientId { get; private set; }

		public int Port { get; private set; }

		public bool IsConnected => writer != null;

		public Task ConnectionTask => connected.Task;

		public Task WaitingTask => finished.Task;

		protected IPluginLogger Logger { get; }

		public void Connect(string clientId, int port)
		{
			ClientId = clientId;
			Port = port;
		}

		public abstract Task StartAsync();

		public abstract void Dispose();

		/// <summary>Ends the session, also one that never started.</summary>
		public void EndSession() => finished.TrySetResult(true);

		public void RegisterHandler(string messageName, IGrpcMessageHandler handler)
		{
			handlers[messageName] = handler;
		}

		public async Task<string> SendMessageAsync(string messageName, string data)
		{
			await connected.Task.ConfigureAwait(false);
			var call = new GrpcMessage { MessageName = messageName, ClientId = ClientId ?? string.Empty, OperationId = Guid.NewGuid().ToString(), Data = data ?? string.Empty };
			var reply = new TaskCompletionSource<GrpcMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
			pendingCalls[call.OperationId] = reply;
			await WriteAsync(call).ConfigureAwait(false);
			GrpcMessage answer = await reply.Task.ConfigureAwait(false);
			if (!string.IsNullOrEmpty(answer.Error))
			{
				throw new InvalidOperationException(answer.Error);
			}

			return answer.Data;
		}

		/// <summary>
		/// Runs the session until the other end closes its stream; the calls still waiting then fail.
		/// </summary>
		protected async Task RunSessionAsync(IAsyncStreamReader<GrpcMessage> reader, IAsyncStreamWriter<GrpcMessage> streamWriter)
		{
			writer = streamWriter;
			connected.TrySetResult(true);
			Logger?.LogDebug($"gRPC session of '{ClientId}' on port {Port} started");
			try
			{
				while (await reader.MoveNext(CancellationToken.None).ConfigureAwait(false))
				{
					Receive(reader.Current);
				}
			}
			catch (RpcException ex)
			{
				Logger?.LogDebug($"gRPC session of '{ClientId}' broke off", ex);
			}
			finally
			{
				writer = null;
				foreach (var call in pendingCalls)
				{
					call.Value.TrySetException(new InvalidOperationException("The gRPC session has ended."));
				}

				pendingCalls.Clear();
				finished.TrySetResult(true);
				Logger?.LogDebug($"gRPC session of '{ClientId}' on port {Port} finished");
			}
		}

		private void Receive(GrpcMessage message)
		{
			if (message.IsReply)
			{
				if (pendingCalls.TryRemove(message.OperationId, out var call))
				{
					call.TrySetResult(message);
				}

				return;
			}

			// Each call is handled on its own, so a handler may call back to the other end meanwhile.
			Task.Run(async () =>
			{
				var reply = new GrpcMessage { MessageName = message.MessageName, ClientId = message.ClientId, OperationId = message.OperationId, IsReply = true };
				try
				{
					if (!handlers.TryGetValue(message.MessageName, out var handler))
					{
						throw new InvalidOperationException($"No handler of the message '{message.MessageName}'.");
					}

					reply.Data = await handler.HandleAsync(message.Data).ConfigureAwait(false) ?? string.Empty;
				}
				catch (Exception ex)
				{
					Logger?.LogWarning($"Handling of the message '{message.MessageName}' failed", ex);
					reply.Error = (ex.InnerException ?? ex).Message;
				}

				try
				{
					await WriteAsync(reply).ConfigureAwait(false);
				}
				catch (InvalidOperationException ex)
				{
					Logger?.LogWarning($"The reply to '{message.MessageName}' was not sent", ex);
				}
			});
		}

		private async Task WriteAsync(GrpcMessage message)
		{
			await writeLock.WaitAsync().ConfigureAwait(false);
			try
			{
				var streamWriter = writer ?? throw new InvalidOperationException("The gRPC session has ended.");
				await streamWriter.WriteAsync(message).ConfigureAwait(false);
			}
			finally
			{
				writeLock.Release();
			}
		}
	}
}
