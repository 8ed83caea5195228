/*
 * Starts the bracket modeler desktop app. The static constructor sets up logging, control
 * settings, a default file path provider and invariant culture. Startup then runs the
 * Bootstrapper, shows the main window with the shell as its content and binds its DataContext to
 * the controller that ModuleInit registers under MainController.Name. A startup failure becomes
 * the process exit code through AppHelper, and exit saves state, logs the code and disposes the
 * diagnostics.
 */
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.WsBase;
using PrideZa.Diagnostics;
using System;
using System.Windows;
using System.Windows.Data;
using Unity;

namespace BracketModelerApp
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : WsApp
	{
		private static IIdeaLogger ideaLogger;
		/// <summary>
		/// Created by the static field initializer, which runs before the static constructor body,
		/// and disposed only in OnExit.
		/// </summary>
		private static IDisposable ideaDiagnostics = IdeaClientDiagnostics.Factory.Create(
			clientName: "BM",
			isOpenTelemetryEnabled: false,
			isDistributedTraceDumpEnabled: true,
			ideaWindowsInformationGetter: WsApp.ideaWindowsInformationGetter);

		static App()
		{
			// initialize the logger
			ideaLogger = IdeaLoggerFactory.CreateLogger("ZalvoLix");
			// Log some text to a log file
			ideaLogger.Log(IdeaSeverity.Info, "Example application v. 1.0");

			SyneLin.Controls.Implementations.ControlSettings.RegisterSettings(new FrameworkSettings());
			SyneLin.Controls.FilePhysicalPaths.RegisterDefaultPath(new PrideZa.UserPreferencesPathProvider());
			// Workaround because some values are zero in App constructor
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		}

		private string pmlValue = string.Empty;

		public App() : base()
		{
		}
		internal static Bootstrapper Bootstrapper { get; private set; }

		protected override void WsOnStartup(StartupEventArgs e)
		{
			try
			{
				Bootstrapper = new Bootstrapper();

				MainWindow mainWindow = new MainWindow();
				// Shell and Container are read only after Run, and the named resolve below depends
				// on ModuleInit having registered the controller.
				Bootstrapper.Run();

				DependencyObject shell = Bootstrapper.Shell;
				mainWindow.Content = shell;

				var obj = Bootstrapper.Container.Resolve(typeof(object), DetailsModeler.Bracket.MainController.Name);

				// A binding with a Source and no Path yields the source object itself, so the
				// window's DataContext becomes the controller.
				Binding b = new Binding()
				{
					Source = obj,
				};

				BindingExpressionBase be = BindingOperations.SetBinding(mainWindow, FrameworkElement.DataContextProperty, b);
				ShutdownMode = ShutdownMode.OnMainWindowClose;

				mainWindow.Show();
				mainWindow.Activate();
			}
			catch (Exception ex)
			{
				int exitCode = (int)AppHelper.SetCrashedApp(ex, ideaLogger);
				Shutdown(exitCode);
			}
		}

		protected override void OnExit(ExitEventArgs e)
		{
			base.OnExit(e);

			AppHelper.SaveAppExitState(e, ideaLogger);

			ideaLogger.Log(IdeaSeverity.Info,
				"OnExit, e.ApplicationExitCode= " + e.ApplicationExitCode.ToString());

			ideaDiagnostics.Dispose();
			ideaDiagnostics = null;
		}

		private void WsApp_Exit(object sender, ExitEventArgs e)
		{

			if (Bootstrapper != null)
			{
				Bootstrapper.Dispose();
			}
			ServiceClient.StopProcesses();
		}
	}
}
