using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.ServiceModel;
using System.Threading;
using PrideZa.Diagnostics;
using Unity;
using Unity.Lifetime;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Process-wide static state: the DI container, main window and dispatcher, the dispatcher pool
    /// and the user mode flags.
    /// </summary>
    public class SharedAppData
    {
        private static IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("ws.desktop.shareddata");

        public SharedAppData()
        {
        }

        public static System.Windows.Window MainWindow { get; private set; }
        
        private static System.Windows.Threading.Dispatcher MainDispatcher { get; set; }

        public static DispatcherPool DispatcherPool { get; set; }

        /// <summary>
        /// Temporaly directory for app project
        /// </summary>
        public static string AppProjectTempDir { get; set; }

        /// <summary>
        /// Container Dependenncy Injection
        /// </summary>
        public static IUnityContainer Container { get; set; }

        /// <summary>
        /// Aktula subapp
        /// </summary>
        public static string SubApp { get; set; }

        /// <summary>
        /// Subapp Id
        /// </summary>
        public static int SubAppId { get; set; }

        /// <summary>
        /// Application Name
        /// </summary>
        public static string ApplicationName { get; set; }

        /// <summary>
        /// Replaces Container and DispatcherPool without disposing the previous ones. winInPool is
        /// only logged.
        /// </summary>
        public static void Create(System.Windows.Application app, int winInPool = -1)
        {
            ideaLogger.LogDebug($"Create(app, winInPool = {winInPool}).");

            Container = new UnityContainer();
            MainWindow = app.MainWindow;
            MainDispatcher = app.Dispatcher;
            DispatcherPool = new DispatcherPool();
        }

        public static void ReCreateIxvolix()
        {
            ideaLogger.LogDebug("ReCreateIxvolix().");

            Container = new UnityContainer();
            // A bare hidden Window1 serves as main window without an Application. The calling
            // thread must be STA for WPF.
            MainWindow = new Window1();
            MainDispatcher = MainWindow.Dispatcher;
            DispatcherPool = new DispatcherPool();
        }

        /// <summary>
        /// This function is assumed to be called from the service call.
        /// This method will create a new application. This application will run in a new thread.
        /// So the application will not be affected by any Win Lock issues with the service call
        /// </summary>
        /// <param name="createDispatcherPool">If set to true, the dispatcher pool will be created within the same thread as this application </param>
        public static void CreateNewApplication(bool createDispatcherPool)
        {
            ideaLogger.LogDebug($"CreateNewApplication(createDispatcherPool = {createDispatcherPool}).");

            // init Container DependencyInjection
            Container = new UnityContainer();

            ManualResetEvent applicationReadyEvent = new ManualResetEvent(false);
            // OperationContext.Current is per thread. It is captured here and reinstated on the
            // new thread, so code there sees the caller's WCF context.
            OperationContext context = OperationContext.Current;
            Thread t = new Thread(() =>
            {
                ideaLogger.LogDebug("Initializing thread start.");
                try
                {
                    using (new OperationContextScope(context))
                    {
                        ideaLogger.LogTrace("Creating application...");
                        Application app = new Application();

                        ideaLogger.LogTrace("Creating window...");
                        app.MainWindow = new Window1();
                        MainWindow = app.MainWindow;
                        MainDispatcher = app.MainWindow.Dispatcher;

                        ideaLogger.LogTrace("Showing window...");
                        app.MainWindow.Show();

                        if (createDispatcherPool)
                        {
                            ideaLogger.LogTrace("Creating dispatcher pool...");
                            DispatcherPool = new DispatcherPool();
                        }

                        ideaLogger.LogDebug("Setting the ready event...");
                        // Set only after MainWindow, MainDispatcher and the pool are assigned, so
                        // the waiting caller sees them. If setup throws, this is never reached and
                        // the caller times out.
                        applicationReadyEvent.Set();
                        ideaLogger.LogTrace("Successfully created.");
                        Dispatcher.Run();
                    }
                }
                catch (Exception ex)
                {
                    ideaLogger.LogDebug("Initializing thread failed with error", ex);
                }
                ideaLogger.LogDebug("Initializing thread exitting.");
            });

            ideaLogger.LogDebug("Starting initializing thread.");
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();

            ideaLogger.LogDebug("Waiting for the successful initialization.");
            // Waits at most 30 seconds. On timeout the caller gets an exception, while the thread
            // is not stopped.
            var success = applicationReadyEvent.WaitOne(TimeSpan.FromSeconds(30));
            if (success)
                applicationReadyEvent.Dispose();
            if (success)
            {
                ideaLogger.LogDebug("Successfully initialized.");
                return;
            }

            ideaLogger.LogError("Initialization failed with timeout.");
			throw new Exception("CreateWithNewApplicationToBeRemoved failed to initialize application within 30s timeout.");
        }

        /// <summary>
        /// Release shared data
        /// </summary>
        public static void Release()
        {
            // Clears Container and DispatcherPool, so a second call does nothing. MainWindow and
            // MainDispatcher are kept.
            if (Container != null)
            {
                Container.Dispose();
                Container = null;
            }

            if (DispatcherPool != null)
			{
				DispatcherPool.Dispose();
				DispatcherPool = null;
			}

        }

        #region Help Application Mode Properties


        /// <summary>
        /// The low 16 bits hold user mode flags. IsAppCustomMode reads custom flags from the high
        /// 16 bits.
        /// </summary>
        private static uint appUserMode = 0;
        public static uint AppUserMode
        {
            get { return appUserMode; }
            set { appUserMode = value; }
        }

        public static bool IsAppUserMode(AppUserModeType code)
		{
			return IsAppUserMode((int)code);
		}

		public static Boolean IsAppUserMode(int code)
		{
			// True when any bit of code is set. Example: AppUserMode 0x5 with code 0x4 is true,
			// and with code 0x2 is false.
			return (AppUserMode & (uint)code) > 0;
		}

		public static Boolean IsAppCustomMode(int code)
		{
			// Tests code against the upper half. Example: AppUserMode 0x00030000 with code 2 gives
			// (3 & 2) > 0, which is true.
			return ((AppUserMode >> 16) & (uint)code) > 0;
		}

		/// <summary>
		/// Test if we are Custom or CustomEverything
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static Boolean IsCustomUIMode()
		{
			return IsAppUserMode(AppUserModeType.Custom) || IsAppUserMode(AppUserModeType.CustomEverithing);
		}

		/// <summary>
		/// Without CustomEverithing every part counts as enabled; with it, only the parts of code.
		/// </summary>
		public static Boolean IsCustomUIMode(int code)
		{
			// Without CustomEverithing every part counts as enabled. With it, only parts whose bit
			// is set in the upper half count.
			if (!IsAppUserMode(AppUserModeType.CustomEverithing))
				return true;

			return IsAppCustomMode(code);
		}
		#endregion
	}
}
