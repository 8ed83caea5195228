/*
 * Starts the desktop application and shuts it down. The static constructor runs once before any
 * instance exists: it creates the logger, starts diagnostics and registers types. WsOnStartup then
 * checks the application data directories, creates the main window, runs the base startup and the
 * bootstrapper, puts the bootstrapper's shell into the window and binds the window's DataContext
 * to the container's "ApplicationPresenter". PreferencesDialog keeps the user's changes only when
 * the dialog ends with Ok. On exit the exit code is logged, diagnostics are disposed and
 * WsApp_Exit disposes the bootstrapper if one was created.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CI.Common.Exceptions;
using CI.ServiceTypes.Common;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Setup.MainSetup;
using DRDModeler;
using DRDModeler.Main.View;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsBaseCore;
using Markers;
using Prism.Events;
using Prism.Unity;
using Unity;
using SyneLin.WsBaseShared;
using PrideZa.Diagnostics;
using PrideZa.AppErrorHandler;
using PrideZa.AppAutomation;

namespace DRDModelerApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : WsApp
    {
        /// <summary>
        /// Created in the static constructor; OnExit disposes it and sets it to null, so it is
        /// disposed once, at exit.
        /// </summary>
        private static IDisposable ideaDiagnostics = null;
        private static IIdeaLogger ideaLogger;

        /// <summary>
        /// The logger is created first so that diagnostics setup and GALVENO diagnostics both get a
        /// logger that already exists.
        /// </summary>
        static App()
        {
            ideaLogger = LoggerCreator.CreateLogger("DRDModelerApp");
            ideaDiagnostics = PrideZa.Diagnostics.DiagnosticsManager.Init("DRDModelerApp", false, AppInfo.GetDiagnosticsPipeName(), true, ideaWcfLogFilePath: AppInfo.GetDiagnosticsPipeDataPath(), ideaWindowsInformationGetter: SyneLin.WsBase.WsApp.ideaWindowsInformationGetter);

            GALVENO.Diagnostics.DiagnosticsManager.SetLogger(ideaLogger);

            // The types are registered here, before WsOnStartup creates the window and the
            // bootstrapper, which come after this in startup order.
            DRDModeler.ModelerRegisterTypes.RegisterTypes();
            GALVENO.Media.RenderInfo.RegisterRenderInfo();

            CI.BasicTypes.IdeaConventionSettings.SetAxisProvider(new CI.BasicTypes.IdeaConventionAxisProvider());
        }

        private string _aplicationDataPath = string.Empty;

        /// <summary>
        /// Null until WsOnStartup reaches the bootstrapper step, and it stays null if startup
        /// throws before then, which is why WsApp_Exit checks it.
        /// </summary>
        internal static DRDModeler.Bootstrapper Bootstrapper { get; private set; }

        /// <summary>
        /// Returns true only when AppDataInfo returns a non-null result for the designer
        /// subdirectory.
        /// </summary>
        private static bool EnsureAppDataDirectories()
        {
            var appDataInfo = AppDataInfo.EnsureAppDataDirectories(IdeaWssInfo.IdeaDRDesignerSubDir);

            return appDataInfo != null;
        }

        /// <summary>
        /// Handles the Startup event of the DesignPresenter control.
        /// </summary>
        /// <param name="e">The <see cref="StartupEventArgs"/> instance containing the event data.</param>
        protected override void WsOnStartup(StartupEventArgs e)
        {
            ideaLogger.Info("App.OnStartup", null);

            // A failed directory check only shows a warning, and startup goes on into the try
            // block.
            if (!EnsureAppDataDirectories())
            {
                // Qualified: inside an Application, Properties alone is Application.Properties.
                MessageBox.Show(DRDModelerApp.Properties.Resources.NET45IsRequired, DRDModelerApp.Properties.Resources.AppName, MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
            try
            {
                // App.ini
                ApplicationConfig config = new ApplicationConfig();

                // The window is created before base.WsOnStartup runs, because the base startup
                // expects Current.MainWindow to be already set.
                MainWindow window = new MainWindow();
                // The main window must be set before WsOnStartup is called
                Current.MainWindow = window;

                // The Ws start (the licence module checks); base.OnStartup would run this
                // WsOnStartup again from WsApp's seat reservation.
                base.WsOnStartup(e);

                // Created only after base.WsOnStartup returns, so the base startup checks run
                // before any module is loaded.
                Bootstrapper = new DRDModeler.Bootstrapper();
                Bootstrapper.Run();

                DependencyObject shell = Bootstrapper.Shell;
                window.Content = shell;

                // The presenter is resolved by the name "ApplicationPresenter" and used as the
                // binding source, so the window's DataContext is that object; the assert below has
                // effect only in debug builds.
                object app = Bootstrapper.Container.Resolve<object>("ApplicationPresenter");

                Binding bind = new Binding();
                System.Diagnostics.Debug.Assert(app != null, "ApplicationPresenter is not registered in the container");
                bind.Source = app;
                window.SetBinding(FrameworkElement.DataContextProperty, bind);

                // From here the application ends when the main window closes.
                this.ShutdownMode = ShutdownMode.OnMainWindowClose;

                window.Show();
                window.Activate();
            }
            catch (IdeaFatalException ex)
            {
                // A fatal exception is logged and shown in full, and the application shuts down
                // with UnhandledExceptionExitCode; Environment.ExitCode is set to the same value.
                ideaLogger.Error("Unhandled exception " + ex.ToString(), null);

                MessageBoxResult result = MessageBox.Show(ex.ToString(), DRDModelerApp.Properties.Resources.AppName, MessageBoxButton.OK,
                                                          MessageBoxImage.Hand);

                Environment.ExitCode = ErrorMessageHelper.UnhandledExceptionExitCode;
                this.Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            }
            catch (Exception ex)
            {
                // Any other exception goes to ShowErrorDialog, and the code it returns becomes the
                // shutdown exit code.
                int returnCode = ex.ShowErrorDialog(ideaLogger);

                this.Shutdown(returnCode);
            }

            // The catch blocks do not return, so this line is also logged after a failed startup.
            ideaLogger.Info("App.OnStartup.Done", null);
        }

        /// <summary>
        /// Shows the preferences dialog.
        /// </summary>
        /// <param name="eag">The event aggregator</param>
        public override void PreferencesDialog(IEventAggregator eag)
        {
            ideaLogger.Info("DRDModelerApp.PreferencesDialog", null);

            // The language whose Lang matches the current language name is preselected, and the
            // first entry is used when none matches; First throws if m_langs is empty.
            var lang = m_langs;
            WsAppPreferencesVM commonPreferencesVM = new WsAppPreferencesVM(eag);
            commonPreferencesVM.ApplyLanguages(lang);
            commonPreferencesVM.Language = lang.FirstOrDefault(y => y.Lang == (GALVENO.Localized.Strings.CurrectLanguageName));
            if (commonPreferencesVM.Language == null)
                commonPreferencesVM.Language = lang.First();

            var preferences = new PreferencesDialogContext(commonPreferencesVM, eag);
            // The dialog is modal and owned by the main window, which keeps it in front of that
            // window.
            var alert = new ExtendedDialog(preferences, false, false);
            alert.Owner = App.Current.MainWindow;
            alert.DataContext = preferences;
            alert.Width = 300d;
            alert.Height = 500d;
            alert.ResizeMode = ResizeMode.CanResize;
            alert.ShowDialog();
            // Nothing is committed on Cancel, and the scene setup is applied only after Commit has
            // stored it.
            if(alert.Result == ExtendedDialog.ResultStatus.Ok)
            {
                preferences.Commit();
                preferences.ApplySceneSetup();
            }

            ideaLogger.Info("DRDModelerApp.PreferencesDialog.Done", null);
        }

        #region Destructor

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Application.Exit" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.ExitEventArgs" /> that contains the event data.</param>
        protected override void OnExit(ExitEventArgs e)
        {
            ideaLogger.Info("OnExit called", null);
            base.OnExit(e);
            // Runs after base.OnExit, and diagnostics are disposed only after the exit code is
            // logged.
            ErrorHandling.ApplicationLogger.LogApplicationExitCode(ideaLogger, e.ApplicationExitCode);

            // Call dispose to disconnect from Diagnostics pipe.
            ideaDiagnostics.Dispose();
            ideaDiagnostics = null;
        }

        /// <summary>
        /// Releases the bootstrapper on exit.
        /// </summary>
        private void WsApp_Exit(object sender, ExitEventArgs e)
        {
            ideaLogger.Info("WsApp_Exit called", null);
            if (Bootstrapper != null)
            {
                // to ensure the cleanup
                Bootstrapper.Dispose();
            }

            ideaLogger.Info("WsApp_Exit done", null);
        }

        #endregion
    }
}
