/*
 * Runs a hidden connection-calculation web service until a watched parent process exits.
 * StartService sets up logging, invariant culture, a cancellation source and the shared settings
 * (SettingsInitializer.Initialize). It then starts a watcher that listens on a per-process named
 * event and asks the running service to exit. If a /pidProc: argument names a live process, its
 * exit triggers Process_Exited, which cancels StopServiceHosting. StartService then starts the
 * service host and polls that cancellation every second before releasing the process and the token
 * source.
 */
using SyneLin.ConnectionService.Service;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace App
{
	internal class HiddenCheckHost
	{
		private static IdeaServiceHost<IConnHiddenCheck, ConnectionPlugin> ServiceHost { get; set; }

		private static CancellationTokenSource StopServiceHosting { get; set; }

		private static IIdeaLogger _logger;

		private static void StartService(string[] args)
		{
			Console.WriteLine("Starting PrideZa.ConnHiddenCalculator.exe");
			IDisposable disposable = Logger.LogIdeaEvent("ConnHiddenCalc", "PrideZa.ConnHiddenCalculator.Start", loggingEnabled: true, logProcess: true, includeDuration: true, logMachineInfo: true, includePrefix: false, null, null, null, null);
			try
			{
				_logger = LoggerFactory.GetFileLogger("PrideZa.ConnHiddenCalculator.exe", LoggerCreationOptions.None);
				_logger.LogDebug("ConnHiddenCalculator started.", null, null);
				// Threads that have not set their own culture format and parse with the invariant
				// culture, so "1.5" reads the same on any machine locale.
				CultureInfo cultureInfo = CultureInfo.InvariantCulture;
				CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
				CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
				// Created before Process_Exited can be subscribed, since that handler cancels it.
				StopServiceHosting = new CancellationTokenSource();
				SettingsInitializer.Initialize(PathExtensions.GetTemporaryDirectory(), null, SyneLin.MprlModel.StorageManager.StorageType.ReadWriteByCPrj, false);
				string text = string.Empty;
				Process process = null;
				CancellationToken token = StopServiceHosting.Token;
				Task watchTask = Task.Factory.StartNew(delegate
				{
					int currentProcessId = Process.GetCurrentProcess().Id;
					string eventName = string.Format("ConnHiddenCalcWebService_{0}", (object)currentProcessId);
					// The name carries this process's ID (PID 4242 gives
					// "ConnHiddenCalcWebService_4242"), so another process can open and Set it.
					// AutoReset releases one wait per Set, and each signal asks the service to
					// exit.
					EventWaitHandle eventWaitHandle = new EventWaitHandle(initialState: false, EventResetMode.AutoReset, eventName);
					try
					{
						while (true)
						{
							bool signaled = eventWaitHandle.WaitOne();
							IConnHiddenCheck service = ConnectionServiceHost.Instance.Service;
							if (service != null)
							{
								_logger.LogInformation("ConnHiddenCalcWebService is shutting down.", null);
								service.Exit();
							}
						}
					}
					finally
					{
						eventWaitHandle?.Dispose();
					}
				}, token);
				// Matching ignores case, so "/PIDPROC:1234" yields text "1234". If the argument is
				// absent, text stays empty but is still passed to RunAsync.
				string pidArg = args.FirstOrDefault(a => a.StartsWith("/pidProc:", StringComparison.InvariantCultureIgnoreCase));
				if (!StringExtension.IsNullOrEmpty(pidArg))
				{
					text = pidArg.Substring("/pidProc:".Length);
					int result = 0;
					// If parsing fails, no process is watched.
					if (int.TryParse(text, out result))
					{
						try
						{
							process = Process.GetProcessById(result);
							// Exited is only raised while this is true.
							process.EnableRaisingEvents = true;
							process.Exited += new EventHandler(Process_Exited);
							_logger.LogTrace(string.Format("{0} start monitoring PID={1}", process.ProcessName, (object)process.Id), null);
							Logger.LogInfoMessage(text);
						}
						catch (Exception exception)
						{
							// A missing or inaccessible PID is logged and hosting continues
							// without a monitor.
							_logger.LogError("PID=" + text, exception, null);
						}
					}
				}
				Task hostTask = new IdeaServiceHost<IConnHiddenCheck, ConnectionPlugin>("ConnHiddenCalcWebService").RunAsync(text, StopServiceHosting.Token);
				// Blocks this thread until Cancel is called, which in this code comes from
				// Process_Exited.
				while (!StopServiceHosting.IsCancellationRequested)
				{
					Thread.Sleep(1000);
				}
				if (process != null)
				{
					// Stops further Exited events before the handle is released.
					process.EnableRaisingEvents = false;
					process.Dispose();
					process = null;
				}
				if (StopServiceHosting != null)
				{
					StopServiceHosting.Dispose();
					StopServiceHosting = null;
				}
				_logger.LogDebug("ConnHiddenCalcWebService is shutting down.", null, null);
			}
			finally
			{
				disposable?.Dispose();
			}
		}

		/// <summary>
		/// Raised by the watched Process, which arrives as sender. It relies on _logger and
		/// StopServiceHosting, both set in StartService before subscription.
		/// </summary>
		private static void Process_Exited(object sender, EventArgs e)
		{
			try
			{
				_logger.LogInformation(string.Format("ConnHiddenCalc PID({0}) exited, service shutdown", (object)(sender as Process).Id), null);
				// Ends the polling loop in StartService and signals the token given to RunAsync.
				StopServiceHosting.Cancel();
			}
			catch (Exception exception)
			{
				_logger.LogError("ConnHiddenCalc process monitoring failed", exception, null);
			}
		}
	}
}
