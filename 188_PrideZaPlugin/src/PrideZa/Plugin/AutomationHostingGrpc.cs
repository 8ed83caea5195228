namespace PrideZa.Plugin
{
	using System.Threading;
	using System.Threading.Tasks;
	using PrideZa.Plugin.Grpc;
	using PrideZa.Plugin.Grpc.Reflection;
	using PrideZa.Public;

	/// <summary>
	/// One end of the hosting over gRPC: the other end calls this end's hosted service through the
	/// communicator, and this end calls the other end's service through <see cref="MyBIM"/>. Once
	/// the other end is connected, the hosted service (where it asks for it) gets the other end's
	/// service, and the status says so until the session ends.
	/// </summary>
	public class AutomationHostingGrpc<TService, TClient> : IBIMPluginClient<TClient>
		where TService : class
		where TClient : class
	{
		private readonly string eventName;

		public AutomationHostingGrpc(TService hostedService, IGrpcCommunicator grpcCommunicator, IPluginLogger logger, string eventName)
		{
			HostedService = hostedService;
			Communicator = grpcCommunicator;
			Logger = logger;
			this.eventName = eventName;
			if (hostedService != null)
			{
				grpcCommunicator.RegisterHandler(Constants.GRPC_REFLECTION_HANDLER_MESSAGE, new GrpcReflectionMessageHandler(hostedService, logger));
			}

			MyBIM = GrpcReflectionProxy.Create<TClient>(grpcCommunicator);
		}

		public event ISEventHandler AppStatusChanged;

		public string ApplicationName { get; set; }

		public AutomationStatus Status { get; private set; }

		/// <summary>The other end's service.</summary>
		public TClient MyBIM { get; }

		/// <summary>The other end's service while it is connected, else none.</summary>
		public TClient Service => Status.HasFlag(AutomationStatus.IsClient) ? MyBIM : null;

		public TClient ApplicationBIM => Service;

		public BIMPluginApplication Application => BIMPluginApplication.Of(Service);

		public BIMPluginApplication Agent => Application;

		public TService HostedService { get; }

		protected IGrpcCommunicator Communicator { get; }

		protected IPluginLogger Logger { get; }

		/// <summary>
		/// Waits for the other end, tells the program that waits on this hosting's event (under the
		/// id) that it is up, and runs until the session ends.
		/// </summary>
		public async Task RunAsync(string id)
		{
			// The session may end before the other end ever connects (its program left first).
			await Task.WhenAny(Communicator.ConnectionTask, Communicator.WaitingTask).ConfigureAwait(false);
			if (!Communicator.ConnectionTask.IsCompleted)
			{
				AppStatusChanged?.Invoke(this, new ISEventArgs(AppStatus.Finished));
				return;
			}

			if (HostedService is IClientBIM<TClient> client)
			{
				client.BIM = MyBIM;
			}

			OnConnected();
			Status |= AutomationStatus.IsClient;
			Logger?.LogInformation($"{ApplicationName ?? typeof(TService).Name} connected, id '{id}'");
			if (!string.IsNullOrEmpty(eventName) && EventWaitHandle.TryOpenExisting(eventName + id, out EventWaitHandle handle))
			{
				handle.Set();
				handle.Dispose();
			}

			AppStatusChanged?.Invoke(this, new ISEventArgs(AppStatus.Connected));
			await Communicator.WaitingTask.ConfigureAwait(false);
			Status = AutomationStatus.Unknown;
			AppStatusChanged?.Invoke(this, new ISEventArgs(AppStatus.Finished));
		}

		/// <summary>Hands the other end's service on where the hosted service takes it otherwise.</summary>
		protected virtual void OnConnected()
		{
		}
	}
}
