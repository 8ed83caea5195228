/*
 * Provides the shared WPF start and exit sequence for the Prism applications built on it. The
 * constructor applies the theme, merges brand-dependent resource dictionaries, sets the cultures
 * and primes the decimal-separator replacer. OnStartup then installs crash handlers, parses
 * command-line arguments, upgrades stored settings and reserves a licence seat, then hands over to
 * Prism and checks two start conditions. The seat and the background jobs live in instance fields
 * and are released by DisposeSeat during OnExit. Static members expose the parsed arguments, bit
 * tests against the user mode read once at type load, and small helpers that derived programs call
 * while assembling their shell.
 */
namespace SyneLin.WsBase
    {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media;
    using GALVENO;
    using CI.BasicTypes;
    using CI.Common;
    using GALVENO.UI.Common;
    using PrideZa.AppErrorHandler;
    using PrideZa.Diagnostics;
    using PrideZa.Diagnostics.Internal;
    using PrideZa.License.Seat;
    using PrideZa.License.Tools;
    using SyneLin.Controls.Behaviors;
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.Controls.Tools;
    using SyneLin.WsBase.Properties;
    using SyneLin.WsBase.WindowsTools;
    using PrideZa.Translation;
    using Prism.Regions;
    using Prism.Unity;
    using Telerik.Windows.Controls;
    using GALVENO.UI.Common.Constant;
    using Prism.Ioc;
    using SyneLin.WsBase.PlugIn.Framework;
    using System.IO;
    using System.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Polly;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Derived applications inherit the whole start and exit sequence and only add their own shell
    /// setup through the protected helpers below.
    /// </summary>
    public abstract class ApplicationBase : PrismApplication
        {
        /// <summary>
        /// Shared by static and instance members; it is assigned in the static constructor, so it
        /// exists before any instance constructor or handler can log.
        /// </summary>
        private static IIdeaLogger ideaLogger = null;

        protected static IdeaWindowsInformationGetter ideaWindowsInformationGetter = new IdeaWindowsInformationGetter();

        private IBackgroundJobs backgroundJobs;

        /// <summary>
        /// Filled by ReserveSeat during OnStartup and released, then set to null, by DisposeSeat.
        /// </summary>
        private ISeatReservation ReservedSeat;

        public const string CheckbotName     = "cbt";

        public const string MemberName       = "smember";
        static ApplicationBase()
            {
            // Runs once per process, before the instance constructor, so AppUserMode is fixed for
            // the lifetime of the program.
            ideaLogger = IdeaDiagnostics.GetLogger("synelin.applicationbase", LoggerCreationOptions.None);
            AppUserMode = AppSettingsHelper.GetUserMode();
            }
        protected ApplicationBase()
            {
            // The theme is set before InitializeAppSettings, whose UpdateColors call replaces it
            // again and then writes the accent palette.
            StyleManager.ApplicationTheme = new Office2016Theme();
            InitializeAppSettings();
            // Culture must be set before the next line, because the replacer is primed with the
            // first character of the decimal separator of the culture chosen here, for example ','
            // for a culture that writes 1,5.
            SetCultureInfo();
            DecimalReplacer.Init(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]);
            }
        protected override void ConfigureDefaultRegionBehaviors(IRegionBehaviorFactory regionBehaviors)
            {
            base.ConfigureDefaultRegionBehaviors(regionBehaviors);
            // AddIfMissing leaves an existing behavior registered under the same key in place.
            regionBehaviors.AddIfMissing("DisposeClosedViewsBehavior", typeof(DisposeClosedViewsBehavior));
            }
        public static string AppName { get; protected set; }

        /// <summary>
        /// 16 bits of application ID, 16 for control modes
        /// </summary>
        public static uint AppUserMode { get; }

        /// <summary>
        /// Null until OnStartup has parsed the command line; ProgramArguments.Current reads this
        /// property.
        /// </summary>
        public static ProgramArguments Arguments { get; private set; }

        public static string SubApp { get; protected set; }

        public static void StartLM()
            {
            WsApp.StartLicences();
            }

        public static void UpdateColors(Color accentColor)
            {
            // Hover and pressed colors are fixed, so only the base accent and focused colors
            // follow the argument.
            Color accentMouseOverColor = Color.FromRgb(248, 144, 98);
            Color accentPressedColor = Color.FromRgb(181, 105, 71);
            Telerik.Windows.Controls.StyleManager.ApplicationTheme = new Telerik.Windows.Controls.Office2016Theme();
            Telerik.Windows.Controls.Office2016Palette.Palette.AccentColor = accentColor;
            Telerik.Windows.Controls.Office2016Palette.Palette.AccentFocusedColor = accentColor;
            Telerik.Windows.Controls.Office2016Palette.Palette.AccentMouseOverColor = accentMouseOverColor;
            Telerik.Windows.Controls.Office2016Palette.Palette.AccentPressedColor = accentPressedColor;
            // The property grid keeps its own styling and has to be told about the new accent
            // separately from the Telerik palette.
            SyneLin.Controls.PropertyGrid.PropertyGrid.SetNewStyle(accentColor);
            }

        protected void DisposeSeat()
            {
            // Each field is set to null after disposal, so a second call is a no-op.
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
            }

        protected override void OnExit(ExitEventArgs e)
            {
            ideaLogger.LogTrace("OnExit start.");
            base.OnExit(e);
            // The seat and the background jobs are released after Prism's own exit handling has
            // run.
            DisposeSeat();
            ErrorMessageHelper.HandleApplicationExitError(e, ideaLogger);
            ideaLogger.LogEventInformation(new ApplicationExitedEvent(e.ApplicationExitCode));
            ideaLogger.LogTrace("OnExit end.");
            }

        protected override void OnStartup(StartupEventArgs e)
            {
            ideaLogger.LogDebug("Setting handling of the dispatcher request processing failure mode to throw.");
            // This is done first so the setting already applies when the dispatcher starts
            // processing the startup work below.
            BaseCompatibilityPreferences.HandleDispatcherRequestProcessingFailure = GlobalOptions.HandleDispatcherRequestProcessingFailure;

            // The three handlers are attached before any other startup step, so a failure anywhere
            // later is logged and shown by HandleException, which ends the process.
            AppDomain.CurrentDomain.UnhandledException += (source, ex) =>  
                {
                HandleException("Appdomain unhandled exception: ", ex.ExceptionObject as Exception);
                };

            this.DispatcherUnhandledException += (source, ex) =>
                {
                HandleException("Dispatcher unhandled exception: ", ex.Exception);
                };

            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (source, ex) =>
                {
                HandleException("Task scheduler unobserved exception: ", ex.Exception);
                };

            try
                {
                Arguments = new ProgramArguments(ParseArguments(e.Args));

                // CallUpgrade is true in a fresh settings store. Upgrade copies values from the
                // previous version's store, and saving the cleared flag keeps the copy from
                // repeating on later starts.
                if (SharedAppSettings.Default.CallUpgrade)
                    {
                    SharedAppSettings.Default.Upgrade();
                    SharedAppSettings.Default.CallUpgrade = false;
                    SharedAppSettings.Default.Save();
                    SharedAppSettings.Default.Reload();
                    }
                // The same one-time upgrade for the second settings store, which is versioned
                // independently.
                if (CI.Common.Properties.Settings.Default.CallUpgrade)
                    {
                    CI.Common.Properties.Settings.Default.Upgrade();
                    CI.Common.Properties.Settings.Default.CallUpgrade = false;
                    CI.Common.Properties.Settings.Default.Save();
                    CI.Common.Properties.Settings.Default.Reload();
                    }


                var paneTable = new PaneTable();
                RestartManager.RegisterRestart();
                // The reservation runs on a thread pool thread and the UI thread blocks on Wait.
                // Awaiting on the UI thread would try to resume on the blocked dispatcher. A
                // failure arrives wrapped in an AggregateException and is handled by the catch
                // below.
                Task.Run(async () => await ReserveSeat()).Wait();


                var track = new ApplicationTracking("UA-XXXXXXXXX-X");
                track.TrackApp(SubApp);

                ideaLogger.LogEventInformation(new LicenseUserSignedInEvent());
                ideaLogger.LogScreenViewInformation("Main");

                // Prism's own startup runs only after the seat is reserved and the sign-in and
                // screen view are logged.
                base.OnStartup(e);
           
                object wnd;
                // A missing entry or a stored value of zero both lead to the shutdown below.
                DE.Instance.Data.TryGetValue(1020 + SharedAppData.SubAppId, out wnd);
                if ((wnd == null || (uint)wnd == 0))
                  {   
                      Shutdown(OSHelper.GetHashCodeOfString(paneTable.ExitEmulator(() => { return new byte[] { 73, 8, 102, 10, 127, 12, 76, 14, 99, 16, 125, 18, 124, 20, 98, 22, 114, 24, 125, 26, 93, 28, 120, 30, 126, 32, 85, 34, 86, 36, 87, 38, 66, 40 }; }, 7, '\0')));
                  }
                // The shutdown exit code is derived from the string that ExitEmulator returns,
                // hashed by GetHashCodeOfString.
                if (!CheckModules.CheckLastRelease())
                  {   

                      Shutdown(OSHelper.GetHashCodeOfString(paneTable.ExitEmulator(() => { return new byte[] { 64, 15, 127, 17, 102, 19, 87, 21, 99, 23, 106, 25, 104, 27, 121, 29, 112, 31, 84, 33, 112, 35, 65, 37, 74, 39, 77, 41, 75, 43, 95, 45, 75, 47 }; }, 14, '\0')));
                  }

                }
            catch (Exception ex)
                {
                // The helper logs the exception and supplies the exit code passed to Shutdown.
                int exitCode = ErrorMessageHelper.HandleApplicationStartupException(ex, ideaLogger);
               Shutdown(exitCode);
                }

            // Reached after a normal start and after a handled startup failure alike, since the
            // catch does not return.
            backgroundJobs = LicenseObjectFactory.CreateInstance<IBackgroundJobs>();
            }

        private static void HandleException(string source, Exception ex)
            {
            // For AppDomain failures the object is cast with 'as', so a thrown non-Exception
            // object arrives here as null and is ignored.
            if (ex == null)
                {
                return;
                }

            ideaLogger.LogCritical(source, ex);
            string message = PrideZa.Translation.Resources.UnrecoverableApplicationError;
            string title = PrideZa.Translation.Resources.CriticalErrorMessageBoxTitle;
            // The translated text carries a format placeholder that receives the exception
            // message.
            string text = string.Format(message, ex.Message);

            ideaLogger.LogDebug("Showing OK error dialog to the user with text '" + text + "'.");
            ideaLogger.LogScreenViewInformation("Error_CriticalError");

            MessageBox.Show(text, title, MessageBoxButton.OK);

            ideaLogger.LogDebug("Error dialog was closed.");

            // Ensure that the program will be closed. When a new thread is created it might be started after shutdown
            // and possibly throw another error.
            Environment.Exit(1);
            }

        /// <summary>
        /// Turns raw command-line strings into name/value pairs. Example: ["C:\p\a.prj", "-output:
        /// C:\out"], where the first file exists, gives ("-project", "C:\p\a.prj") and ("-output",
        /// "C:\out").
        /// </summary>
        private static IReadOnlyList<ProgramArgument> ParseArguments(string[] args)
            {
            var arguments = new List<ProgramArgument>(args.Length);

            int startIndex = 0;
            // Only a first argument that is both an absolute path and an existing file is treated
            // as the project, so a relative name falls through to the colon parsing.
            if (args != null && args.Length > 0 && Path.IsPathRooted(args[0]) && File.Exists(args[0]))
                {
                // Positional argument with project file path.
                arguments.Add(new ProgramArgument("-project", args[0]));
                startIndex = 1;
                }

            arguments.AddRange(args.Skip(startIndex).Select(a =>
                {
                    // Splitting into at most two parts keeps later colons in the value, so
                    // "-output:C:\x" yields the value "C:\x". With RemoveEmptyEntries, ":x" gives
                    // the name "x" and an empty value.
                    string[] elements = a.Split(new[] { ':' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    return new ProgramArgument(elements.Length > 0 ? elements[0].Trim() : string.Empty, elements.Length > 1 ? elements[1].Trim() : string.Empty);
                }));

            return arguments.AsReadOnly();
            }

        private static void SetCultureInfo()
            {
            // A locale override returned by the information getter takes precedence over the saved
            // UI language setting. With neither set, only the date-format step below runs.
            string locale = ideaWindowsInformationGetter.GetAppLocaleOverride() ?? SharedAppSettings.Default.UILanguage;

 if (!string.IsNullOrEmpty(locale))
                {
                try
                    { 
                    // According to documentation (https://msdn.microsoft.com/en-us/library/system.threading.thread.currentthread.currentculture.aspx?f=255&MSPPError=-2147217396) 
                    // the default CurrentThread.CurrentCulture clone is read-only (See also property CutlureInfo.IsReadOnly)
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(locale);                     
                    Thread.CurrentThread.CurrentCulture = (System.Globalization.CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                    }
                catch (Exception e)
                    {
                    // An unknown locale name makes the CultureInfo constructor throw; the failure
                    // is logged and the current cultures are kept.
                    ideaLogger.LogWarning("Setting of the current UI culture failed with error: ", e);
                    }
                }
            // Force date time format. Be default, application is running in inavriant culture but as people are used to their standards 
            // let's try to set date in format as they may expect.
            Thread t = new Thread(() => { });
            // Assigning DateTimeFormat on a read-only culture throws InvalidOperationException, so
            // read-only cultures are replaced by writable clones first.
            if (Thread.CurrentThread.CurrentUICulture.IsReadOnly)
                {
                Thread.CurrentThread.CurrentUICulture = (System.Globalization.CultureInfo)Thread.CurrentThread.CurrentUICulture.Clone();
                }
            if (Thread.CurrentThread.CurrentCulture.IsReadOnly)
                {
                Thread.CurrentThread.CurrentCulture = (System.Globalization.CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                }
            // The never-started thread only supplies its CurrentCulture's date format, which both
            // current cultures then adopt.
            Thread.CurrentThread.CurrentUICulture.DateTimeFormat = t.CurrentCulture.DateTimeFormat;
            Thread.CurrentThread.CurrentCulture.DateTimeFormat = t.CurrentCulture.DateTimeFormat;
            }
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Each service is registered as a singleton, so one shared instance is handed out.
            containerRegistry.RegisterSingleton<IApplicationCommands, ApplicationCommands>();
            containerRegistry.RegisterSingleton<GALVENO.UI.Common.Dialogs.IFileFolderDialogService, GALVENO.UI.Common.Dialogs.FileFolderDialogService>();
            containerRegistry.RegisterSingleton<GALVENO.UI.Common.Selection.ISelectionController, GALVENO.Commands.Selection.SelectionController>();
        }

        protected void UpdateColors()
        {
            // The accent is read from the merged resources. This call must follow the merging in
            // InitializeAppSettings, or the key cannot be found and the unboxing cast fails.
            UpdateColors((Color)Resources["AccentColor"]);
        }

        private async Task ReserveSeat()
        {
            // Awaited from OnStartup through Task.Run, so the field is set before startup
            // continues.
            ReservedSeat = await LicenseClient.ReserveSeat();
        }
        /// <summary>
        /// The upper 16 bits of AppUserMode hold the custom flags. Example: AppUserMode 0x00030005
        /// shifted gives 3, so code 2 gives 3 &amp; 2 = 2 and returns true, while code 4 returns
        /// false.
        /// </summary>
        public static bool IsAppCustomMode(int code)
            {
            return (((AppUserMode >> 16) & (ulong)code) > 0);
            }
        public static bool IsAppUserMode(AppUserModeType code)
            {
            return IsAppUserMode((int)code);
            }
        public static bool IsAppUserMode(int code)
            {
            // Tests the lower bits without shifting. With AppUserMode 0x00030005, code 4 gives 5 &
            // 4 = 4 and returns true.
            return (AppUserMode & (ulong)code) > 0;
            }
        public static bool IsCustomUIMode(int code)
            {
            // Outside Custom mode every UI part counts as enabled; only in Custom mode do the
            // individual custom bits decide.
            if (!IsAppUserMode(AppUserModeType.Custom))
                {
                return true;
                }
            return IsAppCustomMode(code);
            }
        /// <summary>
        /// Initialize app variables.
        /// </summary>
        private void InitializeAppSettings()
        {
            // The default projects folder is stored only when none is saved, so a folder the user
            // has chosen is kept.
            if (string.IsNullOrWhiteSpace(SharedAppSettings.Default.ProjectsDir))
            {
                SharedAppSettings.Default.ProjectsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PrideZa " + SyneLin.WsBase.Properties.Resources.Projects);
                SharedAppSettings.Default.Save();
            }

            Brand brand = AppSettingsHelper.GetBrand();

            var appSettings = new WsAppSettings() { Brand = brand };

            // Both lists share their first four dictionaries and differ only in the last two, the
            // Telerik and WPF styles and their NoShell variants.
            if (brand == Brand.Deerlijk)
            {
                appSettings.MergedStyles = new[]
                {
                    "/CI.MainAppResources;component/Converters/Converters.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/Colors.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/Controls.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/StyleCommon.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/TelerikNoShell.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/StyleWPFNoShell.xaml"
                };
            }
            else
            {
                appSettings.MergedStyles = new[]
                {
                    "/CI.MainAppResources;component/Converters/Converters.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/Colors.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/Controls.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/StyleCommon.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/Telerik.xaml",
                    "/SyneLin.WsBase;component/Controls/Ws/StyleWPF.xaml",
                };
            }

            // Dictionaries are merged in list order; for a key defined in several of them, lookup
            // takes the one added last.
            foreach (var styleUri in appSettings.MergedStyles)
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(styleUri, UriKind.Relative) });
            }
            UpdateColors();
        }

        protected string TryGetUl()
            {
            object ul;
            DE.Instance.Data.TryGetValue(867, out ul);
            // A missing entry yields an empty string rather than null.
            return (ul ?? string.Empty).ToString();
            }

        // The start's steps that a program's App calls (026's checkbot): the container, the main page,
        // the shell's view model, ribbon and commands, and the start's log lines.
        protected static Unity.IUnityContainer GetUnityContainer(IContainerProvider containerProvider)
            {
            // Exposes the underlying Unity container that Prism's provider wraps.
            return containerProvider.GetContainer();
            }

        protected static SyneLin.PlugIn.Framework.MainPage3 CreateDefaultMainView(Unity.IUnityContainer container, SyneLin.PlugIn.Framework.MainPageSetup setup)
            {
            // Builds the main page from the container and the setup object supplied by the caller.
            return new SyneLin.PlugIn.Framework.MainPage3(container, setup);
            }

        protected static void SetMainViewModel(SyneLin.WsBase.PlugIn.Framework.ShellViewModelBase viewModel, SyneLin.WsCommon.PrideZaFolderSetInfo folderSetInfo)
            {
            viewModel.SetPrideZaFolderSetInfo(folderSetInfo);
            }

        protected static void InitializeCommandAggregator(SyneLin.WsBase.PlugIn.Framework.ShellViewModelBase viewModel, string appId)
            {
            // The application ID is only stored on the view model here.
            viewModel.StoredIdeaServiceAppId = appId;
            }

        protected static void CreateRibbon(PrideZa.MainAppUI.Shell.Shell shell, SyneLin.WsBase.PlugIn.Framework.ShellViewModelBase viewModel)
            {
            // Setting the DataContext is what binds the shell, including its ribbon, to the view
            // model.
            shell.DataContext = viewModel;
            }

        protected static void InitCommands(PrideZa.MainAppUI.Shell.Shell shell, SyneLin.PlugIn.Framework.MainPage3 mainPage)
            {
            // Places the main page inside the shell's control, so it should be created before this
            // call.
            shell.ShellControl.Content = mainPage;
            }

        /// <summary>
        /// Marks the running program as the checkbot (SubApp "cbt") and shows its shell, as Prism's
        /// OnInitialized does, which the checkbot's App overrides with this call.
        /// </summary>
        protected static void StartCheckbotService(ApplicationBase app)
            {
            // The static property and the shared app data both receive the name, so code reading
            // either sees the same sub-application.
            SubApp = CheckbotName;
            SharedAppData.SubApp = CheckbotName;
            app.MainWindow?.Show();
            }

        protected static void LogInfo(IIdeaLogger logger, string message, params object[] args)
            {
            logger.LogInformation(message, args);
            }

        protected static void LogDebug(IIdeaLogger logger, string message, params object[] args)
            {
            logger.LogDebug(message, args);
            }

        protected static void LogException(IIdeaLogger logger, string message, Exception exception, params object[] args)
            {
            // The message and the exception are written as two separate error entries, the message
            // first.
            logger.LogError(message, args);
            logger.LogError(exception);
            }
        }
    }
