/*
 * Starts and shuts down the WPF application around a reserved license seat. The constructor
 * creates the diagnostics object, logs the start event and applies the Telerik theme. The startup
 * handler then hooks global exception logging and blocks until a seat is reserved. If that fails,
 * it shuts down with an error code; otherwise it creates background jobs, upgrades settings, sets
 * the culture and runs the Prism bootstrapper. OnExit disposes the seat and jobs, and disposes the
 * diagnostics last.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Singletons;
using Telerik.Windows.Controls;

namespace GALVENO.StartupApp
{
	/// <summary>
	/// Application Logic for Startup Application
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Shared static state; the bootstrapper's CreateShell stores the resolved controller here
		/// through MainController.
		/// </summary>
		private static MainViewController mainController;
		private static Bootstrapper BootStrapper;
		private static IDisposable ideaDiagnostics;
		private IBackgroundJobs backgroundJobs;
		/// <summary>
		/// Assigned by RunStartupAsync and released in OnExit; it stays null if the reservation
		/// never completed.
		/// </summary>
		private static ISeatReservation ReservedSeat;
		private IdeaWindowsInformationGetter windowsInformationGetter = new IdeaWindowsInformationGetter();
		/// <summary>
		/// Field initializers run before the constructor body, so this logger is obtained before
		/// the constructor creates the diagnostics object.
		/// </summary>
		private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(ResourceStringTable.GetString(1105), default(LoggerCreationOptions));

		public App()
		{
			// Kept until OnExit, where it is disposed after the exit event has been logged.
			ideaDiagnostics = StaticLogger.CreateIdeaDiagnostics(ResourceStringTable.GetString(1122), false, ResourceStringTable.GetString(1145), true, ResourceStringTable.GetString(1293), ResourceStringTable.GetString(1310), false, windowsInformationGetter, null, null, null);
			ideaLogger.LogEvent(new ApplicationStartedEvent());

			LocalizationManager.AllowMergingSatelliteAssemblies = false;
			Telerik.Windows.Controls.Office_BlackTheme theme = new Telerik.Windows.Controls.Office_BlackTheme();
			Telerik.Windows.Controls.StyleManager.ApplicationTheme = theme;

			InitializeComponent();
		}

		public static MainViewController MainController
		{
			get
			{
				return mainController;
			}
			set
			{
				mainController = value;
			}
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// Only the first argument is logged, so " /x " becomes "/x", and no arguments give an
			// empty string.
			string firstArg = e.Args != null && e.Args.Length >= 1 ? e.Args[0].Trim() : string.Empty;
			ideaLogger.LogInformation($"Application_Startup {firstArg}" + ResourceStringTable.GetString(457));

			// catch all exceptions that might be thrown by the code that is on the higher threads 
			AppDomain.CurrentDomain.UnhandledException += (s, ex) =>
			{
				LogException((Exception)ex.ExceptionObject, "AppDomain.CurrentDomain.UnhandledException");
			};

			this.Dispatcher.UnhandledException += (s, ex) =>
			{
				LogException(ex.Exception, "App.DispatcherUnhandledException");
			};

			System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, ex) =>
			{
				LogException(ex.Exception, "App.TaskScheduler.UnobservedTaskException");
			};

			try
			{
				// Running the async reservation on the thread pool and waiting there avoids
				// blocking on the UI synchronization context that its continuation could need. A
				// failure surfaces as an AggregateException in the catch below.
				Task.Run(() => RunStartupAsync()).Wait();
				backgroundJobs = LicenseObjectFactory.CreateInstance<IBackgroundJobs>();
			}
			catch (Exception exception)
			{
				int errorCode = PrideZaExceptionExtension.GetSubErrorCode(exception, this.ideaLogger);
				// Exits with the sub-error code taken from the exception, and the return skips the
				// rest of startup.
				App.Current.Shutdown(errorCode);
				return;
			}

			// Upgrade copies settings from the previous version; clearing and saving the flag
			// makes this happen once.
			if (GALVENO.StartupApp.Properties.Settings.Default.UpgradeRequired)
			{
				GALVENO.StartupApp.Properties.Settings.Default.Upgrade();
				GALVENO.StartupApp.Properties.Settings.Default.UpgradeRequired = false;
				GALVENO.StartupApp.Properties.Settings.Default.Save();
			}

			// The Windows language wins, and the saved setting is used only when it returns null.
			string languageCulture = windowsInformationGetter.GetLanguage() ?? GALVENO.StartupApp.Properties.Settings.Default.LanguageCulture;
			if (!string.IsNullOrEmpty(languageCulture))
			{
				// Keeps the neutral part, so "de-DE" becomes "de". Using > 0 means a leading '-'
				// never cuts the name to empty.
				if (languageCulture.IndexOf('-') > 0)
				{
					languageCulture = languageCulture.Substring(0, languageCulture.IndexOf('-'));
				}

				// An unknown culture name throws here; it is logged as a warning and startup
				// continues in the current culture.
				try
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo(languageCulture);
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(languageCulture);
					LocalizationManager.Manager.Culture = Thread.CurrentThread.CurrentUICulture;
					LocalizationManager localizationManager = new LocalizationManager();
					localizationManager.ResourceManager = GALVENO.StartupApp.Properties.Resources.ResourceManager;
					LocalizationManager.Manager = localizationManager;
				}
				catch (Exception ex)
				{
					ideaLogger.LogWarning(ResourceStringTable.GetString(460), ex);
				}
			}

			// Makes WPF formatting and bindings use the current culture. This metadata can be
			// overridden only once per type.
			FrameworkElement.LanguageProperty.OverrideMetadata(typeof(System.Windows.FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.Name)));

			BootStrapper = new Bootstrapper();
			// Run creates the shell and fills the ribbon, status bar and tab regions.
			BootStrapper.Run();
		}

		/// <summary>
		/// Releases the reserved seat, the background jobs and the diagnostics.
		/// </summary>
		protected override void OnExit(ExitEventArgs e)
		{
			ideaLogger.LogDebug($"OnExit {e.ApplicationExitCode}");

			if (ReservedSeat != null)
			{
				ReservedSeat.Dispose();
				ReservedSeat = null;
			}

			if (backgroundJobs != null)
			{
				backgroundJobs.Dispose();
				backgroundJobs = null;
			}

			base.OnExit(e);
			ideaLogger.LogEvent(new ApplicationExitEvent(e.ApplicationExitCode));

			ideaDiagnostics.Dispose();
			ideaDiagnostics = null;
		}

		private void LogException(Exception ex, string argumentsName)
		{
			string message = $"There has been an unhandled exception in the application thread. [{argumentsName}]";
			try
			{
				var assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
				message += $"; {assemblyName.Name} v={assemblyName.Version}";
			}
			catch (Exception ex1)
			{
				// The unhandled exception is still reported below, only without the version
				// suffix.
				this.ideaLogger.LogError($"LogException - PrideZaExceptionExtension.GetMessage", ex1);
			}

			this.ideaLogger.UnhandledException(message, ex);
		}

		/// <summary>
		/// Reserves the program's seat before anything else starts; a refusal ends the start in the
		/// caller's catch with its exit code.
		/// </summary>
		private static async Task RunStartupAsync()
		{
			ReservedSeat = await LicenseObjectFactory.CreateInstance<ISeatReservationService>().ReserveSeatAsync(null, CancellationToken.None);
		}
	}
}
