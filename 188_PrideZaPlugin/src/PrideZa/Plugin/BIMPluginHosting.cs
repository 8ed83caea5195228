namespace PrideZa.Plugin
{
	using System;
	using System.Diagnostics;
	using System.ServiceModel;
	using System.Threading;
	using System.Threading.Tasks;
	using PrideZa.Plugin.Utilities;

	/// <summary>
	/// The link's end of the hosting over named pipes: it serves the link's
	/// <see cref="IApplicationBIM"/> on the pipe its address names (under the id), starts the
	/// application, and once the application sets the hosting's event, gives the link the
	/// application's <see cref="IPrideZaApp"/>, until the application ends.
	/// </summary>
	public class BIMPluginHosting : IBIMPluginHosting
	{
		/// <summary>The hosting name of the application's pipe (the checkbot's automation hosting).</summary>
		public const string ApplicationPipeName = "PrideZaAutomationHosting";

		private readonly IBIMPluginFactory factory;

		private readonly IPluginLogger logger;

		private readonly string eventName;

		private readonly string addressFormat;

		public BIMPluginHosting(IBIMPluginFactory factory, IPluginLogger logger, string eventName, string addressFormat)
		{
			this.factory = factory;
			this.logger = logger;
			this.eventName = eventName;
			this.addressFormat = addressFormat;
			Service = factory.Create();
		}

		public event ISEventHandler AppStatusChanged;

		public event ISEventHandler AppStatusChange
		{
			add => AppStatusChanged += value;
			remove => AppStatusChanged -= value;
		}

		public IApplicationBIM Service { get; }

		public async Task RunAsync(string id, string workingDirectory)
		{
			var host = new ServiceHost(Service, new Uri(string.Format(addressFormat, id)));
			host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;
			host.AddServiceEndpoint(typeof(IApplicationBIM), AutomationHosting<IApplicationBIM, IPrideZaApp>.CreateBinding(), string.Empty);
			host.Open();
			try
			{
				using (var started = new EventWaitHandle(false, EventResetMode.AutoReset, eventName + id))
				using (Process process = Process.Start(new ProcessStartInfo(factory.PrideZaAppPath, $"-automation:{id} -project:\"{workingDirectory}\"") { UseShellExecute = false }))
				{
					logger?.LogInformation($"Started '{factory.PrideZaAppPath}' for {factory.FeaAppName}, id '{id}'");
					int signalled = await Task.Run(() => WaitHandle.WaitAny(new WaitHandle[] { started, new ProcessWaitHandle(process) })).ConfigureAwait(false);
					if (signalled == 0)
					{
						if (Service is ApplicationBIM application)
						{
							var address = new EndpointAddress(string.Format(AutomationHosting<IApplicationBIM, IPrideZaApp>.PipeAddressFormat, ApplicationPipeName, id));
							application.PrideZaApp = new ChannelFactory<IPrideZaApp>(AutomationHosting<IApplicationBIM, IPrideZaApp>.CreateBinding(), address).CreateChannel();
						}

						AppStatusChanged?.Invoke(this, new ISEventArgs(AppStatus.Connected));
						await Task.Run(() => process.WaitForExit()).ConfigureAwait(false);
					}
				}
			}
			finally
			{
				host.Close();
				AppStatusChanged?.Invoke(this, new ISEventArgs(AppStatus.Finished));
			}
		}
	}
}
