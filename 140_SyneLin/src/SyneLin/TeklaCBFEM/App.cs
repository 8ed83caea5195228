/*
 * Starts and stops the WPF application that hosts the plugin, and logs its load and close as
 * events. The constructor initializes the entry point held in app, builds a version label from the
 * running assembly's name and logs it. Application_Startup applies the configured UI language and
 * installs handlers that log any unhandled exception, then shut down with a fixed exit code.
 * OnExit reports usage, logs the exit code and disposes app.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;

namespace SyneLin.TeklaCBFEM
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private IDisposable app;
        IIdeaLogger pluginLogger = PluginLogger.CreateLogger("", default(LoggerCreationOptions));

        public App()
        {
            app = ApplicationEntryPoint.Initialize("", false, "", true, "", "", false, null, null, null, null);

            string teklaVersion;
            try
            {
                string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                // The lazy capture takes the text before the first run of hyphens, so "Abc-Plugin"
                // yields "Abc". A name with no hyphen matches nothing and gets the fallback label.
                MatchCollection m1 = Regex.Matches(assemblyName, @"^(.*?)[-]+", RegexOptions.Singleline);
                if (m1.Count > 0)
                {
                    if (m1[0].Groups.Count > 1)
                    {
                        teklaVersion = m1[0].Groups[1].Value;
                        Console.WriteLine("Plugin - Tekla{0} is loaded", teklaVersion);
                    }
                    else
                    {
                        teklaVersion = "Plugin - Incorrect version of Tekla";
                    }
                }
                else
                {
                    teklaVersion = "Plugin - Incorrect version of Tekla";
                }
            }
            catch (Exception e)
            {
                // A failure while reading the name is logged as a warning and replaced by the
                // fallback label, so the load event below is still logged.
                pluginLogger.LogWarning("Application_Startup", e);
                teklaVersion = "Plugin - Incorrect version of Tekla";
            }

            pluginLogger.LogEvent(new BimPluginLoadedEvent("", teklaVersion));
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            string language = PluginSettings.Default.Language;
            if (!string.IsNullOrEmpty(language))
            {
                // Only a non-empty setting overrides the UI culture; otherwise the translator gets
                // the thread's existing culture.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }

            Translator.SetCulture(CultureInfo.CurrentUICulture);

            // Setting ErrorReporting
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((s, ex) =>
            {
                pluginLogger.LogError("CurrentDomain_UnhandledException", (Exception)ex.ExceptionObject);
                ErrorMessageHelper.OnUnhandledException(ErrorMessageHelper.UnhandledExceptionExitCode);
                this.Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            });

            this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler((s, ex) =>
            {
                pluginLogger.LogError("DispatcherUnhandledException", ex.Exception);
                // Marking the exception handled stops the dispatcher from rethrowing it, so the
                // app ends through Shutdown with the error code.
                ex.Handled = true;
                ErrorMessageHelper.OnUnhandledException(ErrorMessageHelper.UnhandledExceptionExitCode);
                this.Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            });           
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            ErrorReporting.SendUseCaseInfoOnExit(e, pluginLogger);
            pluginLogger.LogEvent(new BimPluginClosedEvent(e.ApplicationExitCode));
            // Disposed last, after the close event is logged.
            app.Dispose();
            app = null;
        }
    }
}
