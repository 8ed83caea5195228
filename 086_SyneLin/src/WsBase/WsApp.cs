/*
 * Serves as the shared WPF application base class. Its constructor reads the command-line switches
 * and the saved language to set thread cultures and WPF's default language, then hooks Startup. At
 * startup both settings stores are upgraded, a license seat is reserved while the UI thread waits,
 * and the virtual WsOnStartup runs the module and release checks, starts a four-minute seat
 * refresh timer and fixes culture formats. The extensions, settings, reserved seat and logger live
 * in static state shared by all members. OnExit releases shared data, then the seat and background
 * jobs, then the timer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Threading;
using CI.Common;
using CI.Common.Properties;
using CI.Common.UnitConverters;
using CI.SceneDrw2D.Tools;
using GALVENO.UI.Common.Constant;
using CI.Units;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.Controls.Tools;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Properties;
using SyneLin.WsBase.Settings;
using SyneLin.WsBase.WindowsTools;
using SyneLin.WsBasicTypes;
using PrideZa.AppErrorHandler;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using PrideZa.License;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Telerik.Windows.Controls;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// WsApp : spolecny objekt pro aplikace PrideZa
    /// </summary>
    public class WsApp : Application
    {
        /// <summary>
        /// Per-sub-application settings, persisted through SettingsStorage under
        /// SharedAppData.SubApp, so each sub-application keeps its own copy.
        /// </summary>
        [DataContract]
        public class SettingsApp
        {
            /// <summary>
            /// A freshly constructed instance takes the culture name current at that moment, for
            /// example "en-US", as its language.
            /// </summary>
            public SettingsApp()
            {
                UILanguage = System.Globalization.CultureInfo.CurrentCulture.Name;
            }

            [DataMember]
            public string UILanguage { get; set; }
        }

        public const string BaseFileExtension = ".ws";
        /// <summary>
        /// Holds the active document extension. It starts as the base ".ws" and is replaced by
        /// SetFileExtension through the ApplicationFileExtension setter.
        /// </summary>
        private static string myFileExt = WsApp.BaseFileExtension;


        public const string BaseFileBinExtension = ".idea";
        private static string myFileBinExt = WsApp.BaseFileBinExtension;

        private static WsApp.SettingsApp mySettings;

        /// <summary>
        /// Logger for WsApp logging
        /// </summary>
        private static IIdeaLogger ideaLogger;

        protected static IdeaWindowsInformationGetter ideaWindowsInformationGetter;

        protected static IIdeaCurrentUserInformationGetter ideaCurrentUserInformationGetter;

        private IBackgroundJobs backgroundJobs;

        /// <summary>
        /// Static, so the one seat reserved at startup lives as long as the process and is disposed
        /// only in DisposeSeat.
        /// </summary>
        private static ISeatReservation ReservedSeat;

        /// <summary>
        /// Created in WsOnStartup, so it stays null when startup stops earlier, for example after a
        /// failed seat reservation; OnExit therefore disposes it with a null check.
        /// </summary>
        private Timer myTimer;

        /// <summary>
        /// Runs before any instance exists and gives the shared data neutral defaults. A SubAppId
        /// of -1 makes WsOnStartup skip its module-key check until a derived class sets a real id.
        /// </summary>
        static WsApp()
        {
            ideaLogger = IdeaDiagnostics.GetLogger("wsapp");
            ideaWindowsInformationGetter = new IdeaWindowsInformationGetter();
            ideaCurrentUserInformationGetter = new IdeaCurrentUserInformationGetter();

            myFileExt = WsApp.BaseFileExtension;
            myFileBinExt = WsApp.BaseFileBinExtension;
            SharedAppData.SubApp = "base";
            SharedAppData.SubAppId = -1;
            SharedAppData.ApplicationName = string.Empty;
            ApplicationDescription = string.Empty;
            ApplicationCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // Weak event listening is left enabled for OSHelper.
            OSHelper.DisableWeakEventListening = false;
        }

        /// <summary>
        /// Instance-wide PaneTable used by CheckIndianChinneseCode. WsOnStartup declares its own
        /// local of the same name.
        /// </summary>
        PaneTable enc = new PaneTable();

        public WsApp()
        {
            // The theme is set first so that controls created later pick up the Office_Black
            // theme.
            DefaultStyle();

            UnitDataControler.IsWsSettings = true;

            string[] args = Environment.GetCommandLineArgs();
            bool cultureSpec = false;
            if (args.Length > 1)
            {
                // Matching ignores case; the switch turns off DataGrid virtualization.
                if (args.Any(s => s.Equals("-UITEST", StringComparison.OrdinalIgnoreCase)))
                {
                    SyneLin.Controls.DataGrid.DisableVirtualization = true;
                }

                // Array.Find returns the first argument starting with "-CULTURE:" in any case, or
                // null. The length test drops a bare switch, so "-culture:de-DE" yields "de-DE"
                // after Substring(9).
                string cul = Array.Find(args, s =>
                {
                    String s2 = s.ToUpper();
                    return s2.Length > 9 && s2.Substring(0, 9).Equals("-CULTURE:");
                });
                if (!string.IsNullOrEmpty(cul))
                {
                    System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(cul.Substring(9));
                    System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
                    // Remembers an explicit culture so the saved or overridden locale below does
                    // not replace it.
                    cultureSpec = true;
                }
            }
            // args[0] is the program path, so this search runs only when at least two arguments
            // follow it; "-tempdir:C:\x" then sets AppMainDir to "C:\x".
            if (args.Length > 2)
            {
                string tmpDir = Array.Find(args, s =>
                {
                    String s2 = s.ToUpper();
                    return s2.Length > 9 && s2.Substring(0, 9).Equals("-TEMPDIR:");
                });
                if (!string.IsNullOrEmpty(tmpDir))
                {
                    SettingsStorage.AppMainDir = tmpDir.Substring(9);
                }
            }

            if (!cultureSpec)
            {
                // A Windows-level locale override wins; a null result falls back to the saved
                // UILanguage, and an empty value leaves the cultures untouched.
                string loc = ideaWindowsInformationGetter.GetAppLocaleOverride() ?? SharedAppSettings.Default.UILanguage;
                if (!string.IsNullOrEmpty(loc))
                {
                    // Setting locale for whole app (this change is local to current thread only).
                    try
                    {
                        System.Threading.Thread.CurrentThread.CurrentUICulture =
                            new System.Globalization.CultureInfo(loc);
                        // Clone returns a writable copy, so later code in WsOnStartup can assign
                        // DateTimeFormat to CurrentCulture.
                        System.Threading.Thread.CurrentThread.CurrentCulture =
                            (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogWarning("Setting of the current UI culture failed with error: ",
                            ex);
                    }
                }
            }

            // zmena jazyka WE 
            LocalizationManager.Manager = new LocalizationManager()
            {
                ResourceManager = CI.Common.Properties.Resources.ResourceManager
            };
            // WPF elements otherwise format bindings with en-US. Overriding the Language default
            // with the current culture's IETF tag makes every FrameworkElement format with it;
            // metadata for this type can be overridden only once per AppDomain.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                    typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(
                        System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
            // Captures the UI culture after all switches and overrides have been applied.
            ApplicationCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;


            // The real initialization is deferred to Startup, when the Application instance is
            // fully constructed.
            Startup += WsApp_Startup;
        }


        /// <summary>
        /// Tranferred app startup parameters
        /// </summary>
        public string[] Args { get; private set; }

        /// <summary>
        /// Application description for errors and messages
        /// </summary>
        public static string ApplicationDescription { get; protected set; }

        /// <summary>
        /// Application code for .NET license methods
        /// </summary>
        public static string ApplicationCode { get; protected set; }

        /// <summary>
        /// Aktive Application Culture
        /// </summary>
        public static System.Globalization.CultureInfo ApplicationCulture { get; protected set; }


        /// <summary>
        /// Aplikacni pripona
        /// </summary>
        public static string ApplicationFileExtension
        {
            get
            {
                return myFileExt;
            }
            private set
            {
                // The base extension is always prefixed, so setting "abc" gives ".wsabc" and a
                // second call with "xyz" gives ".wsxyz", not a combined value.
                myFileExt = BaseFileExtension + value;
            }
        }

        /// <summary>
        /// Binarni aplikacni pripona uzivatelskych souboru
        /// </summary>
        public static string ApplicationFileBinExtension
        {
            get
            {
                return myFileBinExt;
            }
            private set
            {
                // Same composition as the document extension: "abc" gives ".ideaabc".
                myFileBinExt = BaseFileBinExtension + value;
            }
        }

        /// <summary>
        /// Nastavi typ projektu.
        /// Tato metoda by se mela volat vzdy jako prvni v konstruktoru o odvozene tridy WsApp, 
        /// aby se spravne nastavil projekt
        /// </summary>
        /// <param name="name">Nazev projektu</param>
        public static void SetFileExtension(string name)
        {
            ApplicationFileExtension = name;
            ApplicationFileBinExtension = name;
            // The same name also becomes the license application code, unprefixed.
            ApplicationCode = name;
        }

        public static GALVENO.UI.Common.Brand Brand { get; protected set; }

        protected static void DefaultStyle()
        {
            // Telerik's StyleManager theme applies application-wide to Telerik controls.
            StyleManager.ApplicationTheme = new Office_BlackTheme();
        }

        /// <summary>
        /// Handling of an application startup. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WsApp_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // On the first run after an update, CallUpgrade is still true. Upgrade copies the
                // previous version's values, and clearing the flag then saving makes this happen
                // once; Reload refreshes the in-memory values from the saved file.
                if (SharedAppSettings.Default.CallUpgrade)
                {
                    SharedAppSettings.Default.Upgrade();
                    SharedAppSettings.Default.CallUpgrade = false;
                    SharedAppSettings.Default.Save();
                    SharedAppSettings.Default.Reload();
                }
            }
            catch (System.Configuration.ConfigurationErrorsException excp)
            {
                // A corrupt settings file only logs a warning, so startup continues with the
                // values that could be read.
                ideaLogger.LogWarning("Upgrade of the shared app settings failed", excp);
            }

            try
            {
                if (CI.Common.Properties.Settings.Default.CallUpgrade)
                {
                    CI.Common.Properties.Settings.Default.Upgrade();
                    CI.Common.Properties.Settings.Default.CallUpgrade = false;
                    CI.Common.Properties.Settings.Default.Save();
                    CI.Common.Properties.Settings.Default.Reload();
                }
            }
            catch (System.Configuration.ConfigurationErrorsException excp)
            {
                ideaLogger.LogWarning("Upgrade of the app settings failed", excp);
            }

            try
            {
                // The async reservation runs on the thread pool and the UI thread blocks on Wait.
                // The await inside has no dispatcher context to resume on, so blocking here does
                // not deadlock. Any failure arrives wrapped in an AggregateException.
                Task.Run(async () =>
                {
                    // Ensure seat is reserved so that service has valid access token
                    // This keeps the long-running singleton (ISeatStatusProvider) alive even outside license dialog scope
                    ReservedSeat = await LicenseClient.ReserveSeat();
                }).Wait();
            }
            catch (Exception ex)
            {
                // The helper reports the failure and picks the exit code. The early return keeps
                // WsOnStartup and the timer from running without a seat.
                int exitCode = ErrorMessageHelper.HandleApplicationStartupException(ex, ideaLogger);
                // Explicit shutdown here since the exception was caught and handled.
                Shutdown(exitCode);
                return;
            }

            // Created only after a seat exists; disposed together with the seat in DisposeSeat.
            backgroundJobs = LicenseObjectFactory.CreateInstance<IBackgroundJobs>();

            // Call internal startup method.
            this.WsOnStartup(e);

            // If the app has initialized MainWindow, make it the default owner.
            if (Current.MainWindow != null)
            {
                // Only a window assigned by WsOnStartup becomes the owner of message dialogs;
                // otherwise the default owner is left unchanged.
                MessageDialog.DefaultOwner = Current.MainWindow;
            }
        }

        /// <summary>
        /// Method for initialization of the application after its start
        /// </summary>
        protected virtual void WsOnStartup(StartupEventArgs e)
        {
            ideaLogger.LogTrace($"WsOnStartup start.");
            ideaLogger.LogDebug("Setting handling of the dispatcher request processing failure mode to throw.");
            // The failure mode comes from GlobalOptions and must be set before the dispatcher
            // handles further requests.
            BaseCompatibilityPreferences.HandleDispatcherRequestProcessingFailure = GlobalOptions.HandleDispatcherRequestProcessingFailure;
            DispatcherUnhandledException += WsApp_DispatcherUnhandledException;
            // Registers the process with the Windows restart manager.
            RestartManager.RegisterRestart();
            this.Args = e.Args;

            // This local shadows the enc field; the checks in this method decode through it, while
            // CheckIndianChinneseCode uses the field.
            PaneTable enc = new PaneTable();
            // Logs a decoded format string with SubAppId as its argument.
            ideaLogger.LogDebug(string.Format(enc.ExitEmulator(() => { return new byte[] { 0xfc, 0xb0, 0xc4, 0xb2, 0xd1, 0xb4, 0xf4, 0xb6, 0xc7, 0xb8, 0xc9, 0xba, 0x9b, 0xbc, 0xd4, 0xbe, 0xdb, 0xc0, 0xe1, 0xc2, 0xb8, 0xc4, 0xf5, 0xc6, 0xba, 0xc8, 0xe7, 0xca }; }, 0xaf), SharedAppData.SubAppId));

            // check PrideZa application name (subapp)                        
            string sRr = string.Empty;
            // sRr stays empty when every check passes. Each failing check overwrites it, so the
            // last failing check's text is the one thrown.
            if (SharedAppData.SubAppId != -1)
            {
                if (SharedAppData.SubAppId == 22)
                {
                    object proj;
                    // For SubAppId 22 the keys are 1042 and 1043. The cast unboxes, so a stored
                    // value must be a boxed uint or an InvalidCastException is thrown.
                    CI.Common.DE.Instance.Data.TryGetValue(1020 + SharedAppData.SubAppId, out proj);
                    object module;
                    CI.Common.DE.Instance.Data.TryGetValue(1021 + SharedAppData.SubAppId, out module);

                    // Sub-application 22 fails only when both keys are missing or zero; either one
                    // being non-zero is enough.
                    if (((proj == null || (uint)proj == 0) && (module == null || (uint)module == 0)))
                    {
                        sRr = enc.ExitEmulator(() => { return new byte[] { 0x49, 0x08, 0x66, 0x0a, 0x7f, 0x0c, 0x4c, 0x0e, 0x63, 0x10, 0x7d, 0x12, 0x7c, 0x14, 0x62, 0x16, 0x72, 0x18, 0x7d, 0x1a, 0x5d, 0x1c, 0x78, 0x1e, 0x7e, 0x20, 0x55, 0x22, 0x56, 0x24, 0x57, 0x26, 0x42, 0x28 }; }, 0x07);
                    }
                }
                else
                {
                    object module;
                    // For other ids a single key is checked, for example SubAppId 5 reads key
                    // 1025.
                    CI.Common.DE.Instance.Data.TryGetValue(1020 + SharedAppData.SubAppId, out module);

                    if ((module == null || (uint)module == 0))
                    {
                        sRr = enc.ExitEmulator(() => { return new byte[] { 0x49, 0x08, 0x66, 0x0a, 0x7f, 0x0c, 0x4c, 0x0e, 0x63, 0x10, 0x7d, 0x12, 0x7c, 0x14, 0x62, 0x16, 0x72, 0x18, 0x7d, 0x1a, 0x5d, 0x1c, 0x78, 0x1e, 0x7e, 0x20, 0x55, 0x22, 0x56, 0x24, 0x57, 0x26, 0x42, 0x28 }; }, 0x07);
                    }
                }
            }
            CheckIndianChinneseCode(ref sRr);
            // Runs after the key checks, so a failed release check replaces any earlier error
            // text.
            if (!CheckModules.CheckLastRelease())
            {
                sRr = enc.ExitEmulator(() => { return new byte[] { 0x40, 0x0f, 0x7f, 0x11, 0x66, 0x13, 0x57, 0x15, 0x63, 0x17, 0x6a, 0x19, 0x68, 0x1b, 0x79, 0x1d, 0x70, 0x1f, 0x54, 0x21, 0x70, 0x23, 0x41, 0x25, 0x4a, 0x27, 0x4d, 0x29, 0x4b, 0x2b, 0x5f, 0x2d, 0x4b, 0x2f }; }, 0x0e);
            }
            if (!string.IsNullOrEmpty(sRr))
            {
                // The exception leaves WsOnStartup and WsApp_Startup, where it is not caught, so
                // the timer and tracking below never start.
                throw new Exception(sRr);
            }

            myTimer = new(); //4 minutes
            // 4 × 60 × 1000 = 240000 ms. The timer repeats by default and raises Elapsed on a
            // thread-pool thread, not the UI thread.
            myTimer.Interval = 4 * 60 * 1000;
            myTimer.Elapsed += (object sender, ElapsedEventArgs el) =>
            {
                // Timer thread: do not throw exceptions, otherwise the whole application may crash.
                try
                {
                    // A new provider instance is requested on each tick; the null argument is
                    // passed through as it stands.
                    LicenseObjectFactory.CreateInstance<ISeatStatusProvider>().EnsureSeatReserved(null);
                }
                catch (Exception ex)
                {
                    // Log error, but do not throw exception, t is thrown already on application startability level.
                    ideaLogger.LogDebug("Refresh failed", ex);
                }
            };
            myTimer.Start();

            Tracking = new ApplicationTracking("UA-000000000-0");
            Tracking.TrackApp(SharedAppData.ApplicationName);

            // Log license user information.
            ideaLogger.LogEventInformation(
                new LicenseUserSignedInEvent());
            
            // Log App Central visit page canculation.
            ideaLogger.LogScreenViewInformation("Main");

#pragma warning disable SYSLIB0014 // Type or member is obsolete
            // The default is computed and saved only once, when no projects folder is stored. It
            // is a folder under the user's Personal (Documents) folder, named from a fixed prefix
            // plus the localized Projects text.
            if (string.IsNullOrWhiteSpace(SharedAppSettings.Default.ProjectsDir))
            {
                SharedAppSettings.Default.ProjectsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), $"PrideZa {SyneLin.WsBase.Properties.Resources.Projects}");
                SharedAppSettings.Default.Save();
            }
#pragma warning restore SYSLIB0014 // Type or member is obsolete

            // A new, never-started thread carries the process default culture, so its
            // DateTimeFormat restores default date formats even when the UI culture came from a
            // switch or setting.
            System.Threading.Thread reference = new System.Threading.Thread(() => { });
            System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat = reference.CurrentCulture.DateTimeFormat;
            System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat = reference.CurrentCulture.DateTimeFormat;
            // Only the first character of the decimal separator is used, for example '.' under
            // en-US or ',' under de-DE.
            DecimalReplacer.Init(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]);
            ideaLogger.LogTrace($"WsOnStartup end.");
        }

        /// <summary>
        /// The program runs under the automation: its command line has the "-automation" switch.
        /// </summary>
        protected static bool IsAutomationRun()
        {
            // The match is a plain prefix test on each argument, so "-automationMode" also counts,
            // while "-Automation" does not.
            return System.Environment.GetCommandLineArgs().Any(arg => arg.StartsWith("-automation"));
        }

        /// <summary>
        /// The null checks and resets make repeated calls harmless; both objects are disposed at
        /// most once.
        /// </summary>
        protected void DisposeSeat()
        {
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

        /// <summary>
        /// Takes this process out of the user's list of running copies (PrideZa.Protection's
        /// IdeaVerifyRunning), so that a copy started in its place (the connection app's restart
        /// after its first-run wizard) does not count it as still running.
        /// </summary>
        protected void ReleaseSingleInstanceLock()
        {
            PrideZa.Protection.IdeaVerifyRunning.RemoveAppFromList();
        }

        private ApplicationTracking Tracking { get; set; }

        /// <summary>
        /// Called at the end of the application execution
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            // Teardown order: shared data is released and base.OnExit raises Exit, and only then
            // are the seat, background jobs and timer disposed.
            ideaLogger.LogDebug($"OnExit start.");

            SharedAppData.Release();
            base.OnExit(e);

            DisposeSeat();

            // Timer is checking period loading of licences
            myTimer?.Dispose();
        }
        
        /// <summary>
        /// e.Handled is never set. The message is shown and the app shuts down with the exception's
        /// HResult as exit code, for example a negative value for most .NET exceptions.
        /// </summary>
        private void WsApp_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ideaLogger.LogCritical($"Dispatcher unhandled exception: ", e.Exception);
            MessageBox.Show("An unhandled exception occurred and the application is terminating.\n\n" + e.Exception.Message, "Error", MessageBoxButton.OK);
            Shutdown(e.Exception.HResult);
        }
        
        #region Application settings ********************************************

        /// <summary>
        /// Application settings
        /// </summary>
        public static SettingsApp Settings
        {
            get
            {
                // Lazy load on first access; later reads return the cached instance without
                // touching storage.
                if (mySettings == null)
                {
                    ReadSettings();
                }

                return mySettings;
            }
            private set
            {
                mySettings = value;
            }
        }

        /// <summary>
        /// Save settings after change
        /// </summary>
        public static void SaveSettings()
        {
            // Writes whatever instance is cached, under the key of the current sub-application.
            SettingsStorage.WriteData(mySettings, SharedAppData.SubApp);
        }

        /// <summary>
        /// Read settings from file
        /// </summary>
        private static void ReadSettings()
        {
            try
            {
                mySettings = SettingsStorage.ReadData<SettingsApp>(SharedAppData.SubApp);
                // A missing store yields defaults that are saved at once, so the next read finds a
                // stored copy.
                if (mySettings == null)
                {
                    mySettings = new SettingsApp();
                    SaveSettings();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // throw; keeps the original stack trace after the user has seen the message.
                throw;
            }
        }
        #endregion  Application settings

        #region dialogs *********************************************************

        /// <summary>
        /// Open info window about application
        /// </summary>
        internal static void AboutDialog()
        {
            Window aboutDlg;

            // Registration of the controls in the container
            if (SharedAppData.Container.IsRegistered<Window>("AboutView") &&
                (aboutDlg = SharedAppData.Container.Resolve<Window>("AboutView")) != null)
            {
                // Enabled registration in the container. AboutView may be ModalDialog or ChildView, which works better.
            }
            else
            {
                // default dialog
                string aboutName = SharedAppData.ApplicationName;
                // A name beginning with the fixed prefix loses it and the surrounding spaces, so
                // only the remainder is shown in the dialog.
                if (aboutName.StartsWith("PrideZa"))
                {
                    aboutName = aboutName.Substring("PrideZa".Length).Trim();
                }

                aboutDlg = new About() { AppName = aboutName, CloseButton = true };
            }

            aboutDlg.ShowDialog();
        }

        /// <summary>
        /// Open unit settings dialog
        /// </summary>
        public static void UnitsDialog(Prism.Events.IEventAggregator eag = null, System.Collections.Generic.IList<UnitsEnum> filter = null)
        {
            // Both arguments may be null; they are passed unchanged to the dialog, which
            // ShowDialog opens modally.
            WsUnitsDlg dlg = new WsUnitsDlg(eag, filter);
            dlg.ShowDialog();
        }

        /// <summary>
        /// The languages the program's texts exist in, that a program's own preferences dialog
        /// offers (158's App).
        /// </summary>
        protected System.Collections.Generic.IEnumerable<LangRec> m_langs => WsAppPreferencesVM.GetLanguages();

        /// <summary>
        /// Contains Preferences dialog
        /// </summary>
        /// <param name="eag">PRISM event aggregator - should be used in Idea units</param>
        public virtual void PreferencesDialog(Prism.Events.IEventAggregator eag = null)
        {
            SimpleWindow pf = new SimpleWindow();

            pf.ResizeMode = ResizeMode.NoResize;
            pf.Header = SyneLin.WsBase.Properties.Resources.PreferencesDlgTite;
            var langs = WsAppPreferencesVM.GetLanguages();
            IUnitSetting unitSetting = UnitDataControler.Instance.Setting;
            // Imperial is tested first, then metric; a setting that is neither leaves None, and
            // WriteChangesOfPreferences then keeps the unit settings untouched.
            EUnitSystem unitSystem = unitSetting.IsImperialUnitSystem() ? EUnitSystem.Imperial : EUnitSystem.None;
            if (unitSystem == EUnitSystem.None)
            {
                unitSystem = unitSetting.IsMetricUnitSystem() ? EUnitSystem.Metric : EUnitSystem.None;
            }

            // MVVM - vm
            WsAppPreferencesVM vm = new WsAppPreferencesVM(eag)
            {
                LangList = langs,
                SelectedLang = langs.FirstOrDefault(rc => rc.Lang == SharedAppSettings.Default.UILanguage),
                UnitSystem = unitSystem
            };

            // With no saved language in the list, the first language is preselected; an empty list
            // makes First throw.
            if (vm.SelectedLang == null)
            {
                vm.SelectedLang = langs.First();
            }

            // View
            WsAppPreferencesControl prefControl = new WsAppPreferencesControl();
            pf.DataContext = vm;
            pf.Content = prefControl;
            // The handler is attached before ShowDialog, so a click is handled while the modal
            // loop runs.
            pf.ResultClick += OnPreferencesChanged;
            pf.ShowDialog();
        }

        /// <summary>
        /// Call license client for the specified module
        /// </summary>
        internal static void StartLicences()
        {
            ILicenseAppRunner runner = LicenseObjectFactory.CreateInstance<ILicenseAppRunner>();
            // Starts the license process in ModuleOwnedShared mode.
            runner.RunLicenseProcess(LicenseRunMode.ModuleOwnedShared);
        }

        private void OnPreferencesChanged(object sender, ResultClickEventArgs args)
        {
            SimpleWindow window = sender as SimpleWindow;
            WsAppPreferencesVM vm = window.DataContext as WsAppPreferencesVM;
            // Only an explicit true result writes changes; false or null just detaches the
            // handler.
            if (args.DialogResult.HasValue == true)
            {
                if (args.DialogResult.Value == true)
                {
                    WriteChangesOfPreferences(vm);
                }
            }
            window.ResultClick -= OnPreferencesChanged;
        }

        /// <summary>
        /// Write changes when user exits preferences dialog.
        /// </summary>
        public static void WriteChangesOfPreferences(WsAppPreferencesVM vm)
        {
            // The full name, for example "de-DE", is stored for the next start, while the running
            // UI thread switches to the neutral "de". IndexOf > 0 leaves a name that starts with
            // '-' unchanged.
            SharedAppSettings.Default.UILanguage = vm.SelectedLang.Lang;
            string cname = SharedAppSettings.Default.UILanguage;
            if (cname.IndexOf('-') > 0)
            {
                cname = cname.Substring(0, cname.IndexOf('-'));
            }

            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cname);

            // None means neither system was chosen, so unit defaults stay as they are. Otherwise
            // the enum's numeric value less one selects the defaults, they are applied and saved,
            // and subscribers are notified.
            if (vm.UnitSystem != EUnitSystem.None)
            {
                UnitDataControler.Instance.Setting.Default((int)vm.UnitSystem - 1);
                UnitDataControler.Instance.RewriteSetting(UnitDataControler.Instance.Setting);
                UnitDataControler.Instance.Setting.Save();

                if (vm.EventAggregator != null)
                {
                    vm.EventAggregator.GetEvent<UnitsSettingsChangedEvent>().Publish(true);
                }
            }
#pragma warning disable SYSLIB0014 // Type or member is obsolete
            SharedAppSettings.Default.Save();
#pragma warning restore SYSLIB0014 // Type or member is obsolete
            // Reading Settings loads it if needed, so SaveSettings never writes a null cache.
            if (Settings != null)
            {
                SaveSettings();
            }

            // The logo is replaced only when a new path is given, differs from the current one and
            // exists on disk.
            if (string.IsNullOrEmpty(vm.NewCustLogo) == false && vm.NewCustLogo.Equals(vm.CustLogo) == false)
            {
                if (System.IO.File.Exists(vm.NewCustLogo))
                {
                    string fileLogo = FilePathHelper.GetCustomerLogoFilePath();
                    try
                    {
                        if (System.IO.File.Exists(fileLogo))
                        {
                            System.IO.File.Delete(fileLogo);
                        }

                        // The file is moved, not copied, so the chosen source file no longer
                        // exists afterwards. Any IO error is logged and shown, possibly after the
                        // old logo has already been deleted.
                        System.IO.File.Move(vm.NewCustLogo, fileLogo);
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogWarning("Saving of the customer logo failed", ex);
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }
        #endregion  Dialogs

        #region LocalVariables

        /// <summary>
        /// Skipped for SubAppId 8. Otherwise keys 1050 and 1052 are read (i × 2 steps by two), and
        /// the first non-zero one sets errstr and returns. When both are zero or missing, errstr
        /// keeps any earlier error.
        /// </summary>
        private void CheckIndianChinneseCode(ref string errstr)
        {
            if (SharedAppData.SubAppId != 8)
            {
                for (int i = 0; i < 2; i++)
                {
                    object val;
                    CI.Common.DE.Instance.Data.TryGetValue(1050 + i * 2, out val);
                    if (val != null && (uint)val != 0)
                    {
                        errstr = enc.ExitEmulator(() => { return new byte[] { 0x49, 0x08, 0x66, 0x0a, 0x7f, 0x0c, 0x4c, 0x0e, 0x63, 0x10, 0x7d, 0x12, 0x7c, 0x14, 0x62, 0x16, 0x72, 0x18, 0x7d, 0x1a, 0x5d, 0x1c, 0x78, 0x1e, 0x7e, 0x20, 0x55, 0x22, 0x56, 0x24, 0x57, 0x26, 0x42, 0x28 }; }, 0x07);
                        return;
                    }
                }
            }
        }
        #endregion LocalVariables
    }
}
