/*
 * WPF application class that sets up logging, picks a plugin language from embedded resource names
 * and installs crash handlers. The constructor initialises the log manager and keeps its handle.
 * It then matches manifest resource names against a satellite-assembly pattern, exports the first
 * captured culture through an environment variable and logs a load event. Startup registers
 * handlers for unhandled exceptions on any thread and on the UI dispatcher. Both handlers log,
 * dispose the handle and exit with one fixed code, while a normal exit logs shutdown and disposes
 * the handle too.
 */
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows;

namespace SyneLin.TeklaCBFEM
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private readonly PrideZa.Diagnostics.IIdeaLogger _logger = IdeaLogManager.GetLogger("App", default(LoggerCreationOptions));
        /// <summary>
        /// Handle from IdeaLogManager.Initialise; both exit paths dispose it and set it to null, so
        /// a later dispose through the null-conditional call does nothing.
        /// </summary>
        private IDisposable idisposable;

        public App()
        {
            //it is necessary to initialize logger there to load the logger configuration before the first use
            idisposable = IdeaLogManager.Initialise("SyneLinCbfemToolGUI.log", fullLoggingIfDebugger: true);

            String l = "";

            try
            {
                String[] resources = Assembly.GetExecutingAssembly().GetManifestResourceNames();

                // Example: a name ending in "PrideZa.TeklaTWO2025.de-AT.resources.dll" captures
                // "de-AT" in group 1, and a two-letter code such as "fr" alone also matches.
                var pattern = @"PrideZa.TeklaTWO2025\.([a-zA-Z]{2}(-[a-zA-Z]{2})?)\.resources\.dll$";
                // Resource names are joined into one string, one name per line, before matching.
                MatchCollection languages = Regex.Matches(string.Join("\n", resources), pattern, RegexOptions.Multiline);

                // Only the first match is used; with no match the variable stays unset and the
                // load event carries an empty language.
                if (languages.Count > 0)
                {
                    if (languages[0].Groups.Count > 1)
                    {
                        l = languages[0].Groups[1].Value;
                        Environment.SetEnvironmentVariable("TEKLA_PLUGIN_LANGUAGE", l);
                    }
                }
                else
                    l = "";
            }
            catch (Exception ex)
            {
                // A failure here is only logged as a warning, so startup continues with an empty
                // language.
                _logger.Warning("Error while selecting language: {Message}", ex);
                l = "";
            }

            _logger.Info(new BimPluginLoadedEvent("TeklaTWO2025", l));
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // local css
            if (!Directory.Exists(path))
            {
                // Runs only when the assembly's directory does not exist, filling it from
                // LocalConstants.ExeDirectory.
                UtilInternal.CopyDirectory(LocalConstants.ExeDirectory, path);
            }
            
            ErrorMessageHelper.SetLogger(_logger);

            // handler for unhandled exceptions for all threads             
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(
            delegate (object s, UnhandledExceptionEventArgs ex)
            {
                _logger.Error("Unhandled exception", ex.ExceptionObject as Exception);
                // The shutdown event is logged and the handle disposed before Environment.Exit
                // ends the process.
                LogShutdownAndDispose(ErrorMessageHelper.UnhandledExceptionExitCode);
                Environment.Exit(ErrorMessageHelper.UnhandledExceptionExitCode);
                this.Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            });

            // handler for unhandled exceptions for the main UI thread
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(
            delegate (object s, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs ex)
            {
                _logger.Error("Unhandled exception in the UI thread", ex.Exception);
                // Marks the exception handled so WPF does not run its own crash handling before
                // the process exits.
                ex.Handled = true;
                LogShutdownAndDispose(ErrorMessageHelper.UnhandledExceptionExitCode);
                Environment.Exit(ErrorMessageHelper.UnhandledExceptionExitCode);
                this.Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            });
        }

        private void LogShutdownAndDispose(int exitCode)
        {
            _logger.Info(BrowserEventLogger.PluginShutdown(exitCode));
            idisposable?.Dispose();
            idisposable = null;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            e.IsAppExit(_logger);
            _logger.Info(BrowserEventLogger.PluginShutdown(e.ApplicationExitCode));

            // The handle may already be null if a crash handler disposed it.
            idisposable?.Dispose();
            idisposable = null;
        }
    }
}
