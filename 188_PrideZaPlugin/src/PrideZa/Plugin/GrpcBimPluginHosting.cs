namespace PrideZa.Plugin
{
	using System.Diagnostics;
	using System.Threading.Tasks;
	using PrideZa.Plugin.Grpc;
	using PrideZa.Plugin.Utilities;

	/// <summary>
	/// The link's end of the hosting over gRPC: it listens on a free port of the hosting's range,
	/// starts the application with that port, serves it the link's <see cref="IApplicationBIM"/> and
	/// gives the link the application's <see cref="IPrideZaApp"/>.
	/// </summary>
	public class GrpcBimPluginHosting : AutomationHostingGrpc<IApplicationBIM, IPrideZaApp>, IBIMPluginHosting
	{
		public const int FirstPort = 50000;

		public const int LastPort = 50500;

		private readonly IBIMPluginFactory factory;

		public event ISEventHandler AppStatusChange
		{
			add => AppStatusChanged += value;
			remove => AppStatusChanged -= value;
		}

		public GrpcBimPluginHosting(IBIMPluginFactory factory, IPluginLogger logger)
			: base(factory.Create(), new GrpcServer(logger), logger, null)
		{
			this.factory = factory;
			ApplicationName = factory.FeaAppName;
		}

		IApplicationBIM IBIMPluginHosting.Service => HostedService;

		/// <summary>
		/// Starts the application on the project folder and runs until it leaves.
		/// </summary>
		public async Task RunAsync(string id, string workingDirectory)
		{
			int port = PortFinder.FindPort(FirstPort, LastPort);
			Communicator.Connect(id, port);
			Task serverTask = Communicator.StartAsync();
			var startInfo = new ProcessStartInfo(factory.PrideZaAppPath, $"-automation:{id} -grpcPort:{port} -project:\"{workingDirectory}\"") { UseShellExecute = false };
			Logger?.LogInformation($"Starting '{startInfo.FileName}' {startInfo.Arguments}");
			Process process;
			try
			{
				process = Process.Start(startInfo);
			}
			catch
			{
				// An application that can't be started ends the session unopened too (Finished).
				((GrpcCommunicator)Communicator).EndSession();
				await RunAsync(id).ConfigureAwait(false);
				throw;
			}

			// An application that leaves before it connects (a refused start) ends the session unopened.
			_ = Task.Run(() =>
			{
				using (process)
				{
					process?.WaitForExit();
					if (!Communicator.ConnectionTask.IsCompleted)
					{
						((GrpcCommunicator)Communicator).EndSession();
					}
				}
			});
			await RunAsync(id).ConfigureAwait(false);
			await serverTask.ConfigureAwait(false);
		}

		protected override void OnConnected()
		{
			if (HostedService is ApplicationBIM application)
			{
				application.PrideZaApp = MyBIM;
			}
		}
	}
}
