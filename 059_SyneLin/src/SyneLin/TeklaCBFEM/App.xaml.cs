/*
 * Hosts the WPF application of the Tekla CBFEM plug-in and ties logging to its lifetime. The
 * constructor starts diagnostics, takes a version suffix from the executable's module name, tags
 * the diagnostics scope with it and logs a plug-in-loaded event. Startup applies the saved UI
 * language and sends both kinds of unhandled exception to a critical log entry and a shutdown with
 * a fixed exit code. OnExit logs the exit before it disposes the diagnostics handle.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using GALVENO.UI.Common.Constant;
using SyneLin.Controls;
using SyneLin.WsBase.Properties;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;

namespace SyneLin.TeklaCBFEM
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private System.IDisposable ideaDiagnostics;
        /// <summary>
        /// This is a field initializer, so the logger is obtained before the constructor body calls
        /// IdeaDiagnostics.Init.
        /// </summary>
        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tekla.app");

        public App()
        {
            ideaDiagnostics = IdeaDiagnostics.Init("IdeaTeklaCBFEM.log", false, "SENTRY_DSN_PLACEHOLDER", true, "Idea Tekla CBFEM", "tekla", false);
            var version = string.Empty;
            try
            {
                // The version is whatever text lies between "PrideZa.TeklaCBFEM" and ".exe" in
                // the module name, so "PrideZa.TeklaCBFEM2020.exe" gives "2020". Any other name
                // gives "failed to detect".
                MatchCollection underscoreMatches = Regex.Matches(
                    Assembly.GetExecutingAssembly().ManifestModule.Name,
                    @"PrideZa.TeklaCBFEM(.*)\.exe",
                    RegexOptions.Singleline);

                // Groups[0] is the whole match, so a second group means the capture exists. It is
                // empty for a name of exactly PrideZa.TeklaCBFEM.exe.
                if (underscoreMatches.Count > 0 && underscoreMatches[0].Groups.Count > 1)
                {
                    version = underscoreMatches[0].Groups[1].Value;
                    IdeaDiagnostics.SetGlobalScopeTag("tekla.version", version);
                }
                else
                {
                    version = "failed to detect";
                }
            }
            catch (Exception eVersion)
            {
                ideaLogger.LogWarning("Getting of the Tekla.Structures assembly version failed with error ", eVersion);
                version = "failed to detect";
            }
            // This is logged on every path, with either the detected suffix or "failed to detect".
            ideaLogger.LogEventInformation(new BimPluginLoadedEvent("Tekla", version));
        }

        ~App()
        {
            ideaLogger.LogEventInformation(new BimPluginUnloadedEvent());
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            string uiLanguage = SharedAppSettings.Default.UILanguage;
            // An empty setting keeps the thread's current UI culture. A name that CultureInfo does
            // not recognise throws here.
            if (!string.IsNullOrEmpty(uiLanguage))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiLanguage);
            }

            BaseCompatibilityPreferences.HandleDispatcherRequestProcessingFailure = GlobalOptions.HandleDispatcherRequestProcessingFailure;

            // This catches exceptions from any thread of the domain. It logs them, records the
            // exit code and requests shutdown.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((s, ex) =>
            {
                ideaLogger.LogCritical("Unhandled exception: ", (Exception)ex.ExceptionObject);
                ErrorMessageHelper.SetStartupExitCode(ErrorMessageHelper.UnhandledExceptionExitCode);
                Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            });

            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler((s, ex) =>
            {
                ideaLogger.LogCritical("Dispatcher unhandled exception: ", ex.Exception);
                // Setting Handled stops WPF's default crash, so the application leaves through
                // Shutdown and OnExit with the unhandled-exception exit code.
                ex.Handled = true;
                ErrorMessageHelper.SetStartupExitCode(ErrorMessageHelper.UnhandledExceptionExitCode);
                Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            });
        }

        /// <summary>
        /// Handle the case of application crash
        /// </summary>
        /// <param name="e">Parameters</param>
        protected override void OnExit(ExitEventArgs e)
        {
            // Exit handling and the exit event both log through diagnostics, so disposal has to
            // come after them.
            base.OnExit(e);
            ErrorMessageHelper.HandleApplicationExitError(e, ideaLogger);
            ideaLogger.LogEventInformation(new ApplicationExitedEvent(e.ApplicationExitCode));
            ideaDiagnostics.Dispose();
            ideaDiagnostics = null;
        }
    }
}
