namespace PrideZa.Plugin
{
	using System;
	using System.ServiceModel;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// One end of the hosting over named pipes: it serves its hosted service on its own pipe, tells
	/// the program that waits on its event (under the id) that it is up, and reaches the other end's
	/// service on that end's pipe, until its own service is closed.
	/// </summary>
	public class AutomationHosting<TService, TClient> : IBIMPluginClient<TClient>, IDisposable
		where TService : class
		where TClient : class
	{
		public const string PipeAddressFormat = "net.pipe://localhost/{0}{1}";

		/// <summary>The pipe name of a link's service (<see cref="BIMPluginHosting"/>).</summary>
		public const string BimPluginPipeName = "IdeaBIMPlugin";

		private readonly string eventName;

		private readonly string hostingName;

		private readonly string clientName;

		private ServiceHost host;

		public AutomationHosting(TService hostedService, string eventName, string hostingName, string description, string url)
			: this(hostedService, (IPluginLogger)null, string.Empty, hostingName, BimPluginPipeName)
		{
			this.eventName = eventName;
			Description = description;
			Url = url;
		}

		public AutomationHosting(TService hostedService, IPluginLogger logger, string productName, string hostingName, string clientName)
		{
			HostedService = hostedService;
			Logger = logger;
			eventName = productName + hostingName;
			this.hostingName = productName + hostingName;
			this.clientName = clientName;
		}

		public event ISEventHandler AppStatusChanged;

		public AutomationStatus Status { get; private set; }

		public TClient Service { get; private set; }

		public TClient ApplicationBIM => Service;

		public BIMPluginApplication Application => BIMPluginApplication.Of(Service);

		public BIMPluginApplication Agent => Application;

		public TService HostedService { get; }

		public string Description { get; }

		public string Url { get; }

		protected IPluginLogger Logger { get; }

		public static NetNamedPipeBinding CreateBinding()
		{
			return new NetNamedPipeBinding { MaxReceivedMessageSize = int.MaxValue, ReceiveTimeout = TimeSpan.MaxValue };
		}

		public async Task RunAsync(string id)
		{
			var closed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
			host = new ServiceHost(HostedService, new Uri(string.Format(PipeAddressFormat, hostingName, id)));
			host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;
			host.AddServiceEndpoint(typeof(TService), CreateBinding(), string.Empty);
			host.Closed += (sender, e) => closed.TrySetResult(true);
			host.Faulted += (sender, e) => closed.TrySetResult(false);
			host.Open();
			Logger?.LogInformation($"{hostingName}{id} serves {typeof(TService).Name}. {Description} {Url}");
			if (EventWaitHandle.TryOpenExisting(eventName + id, out EventWaitHandle handle))
			{
				handle.Set();
				handle.Dispose();
			}

			Service = new ChannelFactory<TClient>(CreateBinding(), new EndpointAddress(string.Format(PipeAddressFormat, clientName, id))).CreateChannel();
			if (HostedService is IClientBIM<TClient> client)
			{
				client.BIM = Service;
			}

			Status |= AutomationStatus.IsClient;
			AppStatusChanged?.Invoke(this, new ISEventArgs(AppStatus.Connected));
			await closed.Task.ConfigureAwait(false);
			Status = AutomationStatus.Unknown;
			Service = null;
			AppStatusChanged?.Invoke(this, new ISEventArgs(AppStatus.Finished));
		}

		public void Dispose()
		{
			host?.Close();
		}
	}
}
