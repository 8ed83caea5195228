/*
 * Sets up diagnostics and a logger once in the static constructor, then at startup builds the main
 * window, runs the bootstrapper, puts its shell in the window and binds a container-resolved view
 * model as DataContext. A startup exception becomes the shutdown exit code; on exit the code is
 * logged and diagnostics disposed.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Holders;
using SyneLin.WsBase;
using PrideZa.Diagnostics;

namespace SlabModelerApp
{
    public partial class App : WsApp
    {
        private static IIdeaLogger ideaLogger;
        private static IDisposable ideaDiagnostics;

        /// <summary>
        /// The static constructor runs before WsOnStartup or OnExit can read ideaLogger or
        /// ideaDiagnostics, so both are set by then; diagnostics is created before the logger.
        /// </summary>
        static App()
        {
            ideaDiagnostics = InstanceHolder34.Invoke(StringTable.GetString(189), false, StringTable.GetString(214), true, StringTable.GetString(362), StringTable.GetString(381), false, WsApp.ideaWindowsInformationGetter, null, null, null);
            ideaLogger = InstanceHolder89.Invoke(StringTable.GetString(390), default(LoggerCreationOptions));
            LogHolder.Invoke(ideaLogger, InstanceHolder90.Invoke(), null, null);
            InstanceHolder01.Invoke(StringTable.GetString(407));
            InstanceHolder58.Invoke(StringTable.GetString(407));
            InstanceHolder84.Invoke(2);
            InstanceHolder29.Invoke();
        }

        public App()
        {
        }

        internal static SlabModeler.Bootstrapper Bootstrapper { get; private set; }

        protected override void WsOnStartup(StartupEventArgs e)
        {
            try
            {
                Bootstrapper = InstanceHolder87.Invoke();
                InstanceHolder13.Invoke(InstanceHolder52.Invoke());
                Window mainWindow = InstanceHolder86.Invoke();
                ElementHolder.Invoke(mainWindow, StringTable.GetString(1));
                Current.MainWindow = mainWindow;
                InstanceHolder68.Invoke(this, e);
                InstanceHolder56.Invoke(Current);
                InstanceHolder27.Invoke(InstanceHolder49.Invoke());
                Bootstrapper.Run();
                DependencyObject shell = SharedHolder15.Invoke(Bootstrapper);
                ElementHolder.Invoke(shell as FrameworkElement, StringTable.GetString(34));
                mainWindow.Content = shell;
                // The view model is resolved by name (entry 65) as plain object, and
                // Binding.Source points the window's DataContext at that one instance.
                object viewModel = Bootstrapper.Container.Resolve(typeof(object), StringTable.GetString(65));
                Binding binding = new Binding();
                binding.Source = viewModel;
                Current.MainWindow.SetBinding(FrameworkElement.DataContextProperty, binding);
                // With OnMainWindowClose, closing this window ends the application, which then
                // raises Exit and OnExit.
                Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
                Current.MainWindow.Show();
            }
            catch (Exception ex)
            {
                int exitCode = ErrorHolder.Invoke(ex, ideaLogger);
                Shutdown(exitCode);
            }
        }

        private void WsApp_Exit(object sender, ExitEventArgs e)
        {
            // Bootstrapper stays null when startup failed before it was assigned, and then the
            // hand-off is skipped.
            if (Bootstrapper != null)
            {
                ExitHolder.Invoke(Bootstrapper);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            InstanceHolder06.Invoke(e, ideaLogger);
            LogHolder.Invoke(ideaLogger, InstanceHolder57.Invoke(e.ApplicationExitCode), null, null);
            // The diagnostics object is disposed last, after the exit code has been logged through
            // ideaLogger.
            ideaDiagnostics.Dispose();
            ideaDiagnostics = null;
        }
    }
}
