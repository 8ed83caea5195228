using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CI.Common.Exceptions;
using GALVENO.Concrete.SingleCheckProject;
using CI.Units;
using Core;
using PrideZa.AppErrorHandler;
using PrideZa.BasicApplication;
using PrideZa.BasicApplication.SupportServices;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using PrideZa.License;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace NorriVio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private IDisposable appSettingsHolder;

        private IBackgroundJobs backgroundJobs;

        /// <summary>
        /// Seat reservation used to obtain the license.
        /// </summary>
        private static ISeatReservation ReservedSeat;

        private bool _contentLoaded;
        private IIdeaLogger Logger = IdeaLoggerFactory.CreateLogger(LoggedApps.NorriVio);

        private IdeaWindowsInformationGetter _ideaWindowsInformationGetter = new IdeaWindowsInformationGetter();

        private App()
        {
            this.ShutdownMode = ShutdownMode.OnMainWindowClose;

            appSettingsHolder = AppSettings.GetInstance("NorriVio",
                                         false,
                                         "NorriVio",
                                         true,
                                         "Settings",
                                         "NorriVio.config",
                                         false,
                                         _ideaWindowsInformationGetter,
                                         null,
                                         null,
                                         null);

            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                ProcessUnhandledException((Exception)e.ExceptionObject, "AppDomain.UnhandledException");
            };
            Dispatcher.UnhandledException += (s, e) =>
            {
                ProcessUnhandledException(e.Exception, "Dispatcher.UnhandledException");
            };
            TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                ProcessUnhandledException(e.Exception, "TaskScheduler.UnobservedTaskException");
            };

            var appStartedEvent = new ApplicationStartedEvent();

            Logger.LogEvent(appStartedEvent);
        }

        internal static Bootstrapper Bootstrapper { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            var localDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var norriVioAppDataDir = Path.Combine(localDataDir, "CLOOP_Prideza", "NorriVio");
            try
            {
                if (Directory.Exists(norriVioAppDataDir))
                {
                    Logger.LogInformation("Deleting the NorriVio AppData directory: " + norriVioAppDataDir);
                    UtilsFileIO.DirectoryDeleteWithWaitTimeout(norriVioAppDataDir);

                    Logger.LogInformation("Deleted the NorriVio AppData directory: " + norriVioAppDataDir);
                }
            }
            catch (Exception deleteDirEx)
            {
                Logger.LogWarning("Could not complete deletion of the NorriVio AppData directory: " + norriVioAppDataDir, deleteDirEx);
            }

            try
            {
                GlobalFlags.IsTouroneCheck = false;
                SingleCheckProject.IsStandAloneRcs = true;
                GlobalFlags.ApplicationName = "NorriVio";
                GlobalFlags.Synchronize(true);
                GlobalFlags.IsSyneLinRun = false;

                if (NorriVio.Properties.Settings.Default.UpgradeRequired)
                {
                    NorriVio.Properties.Settings.Default.Upgrade();
                    CommonSettings.Default.Upgrade();
                    NumberFormatSettings.Default.Upgrade();
                    PresentationSettings.Default.Upgrade();
                    NorriVio.Properties.Settings.Default.UpgradeRequired = false;
                }

                if (LibrarySettings.Default.UpgradeRequired)
                {
                    LibrarySettings.Default.Upgrade();
                    LibrarySettings.Default.UpgradeRequired = false;
                    LibrarySettings.Default.Save();
                    LibrarySettings.Default.Reload();
                }

                if (LanguageSettings.Default.UpgradeRequired)
                {
                    LanguageSettings.Default.Upgrade();
                    LanguageSettings.Default.UpgradeRequired = false;
                    LanguageSettings.Default.Save();
                    LanguageSettings.Default.Reload();
                }

                if (!NorriVio.Properties.Settings.Default.UnitsInitialized)
                {
                    UnitsManager.SetUnitSystem(UnitsManager.CreateUnitSystem(null, EUnitSystem.Metric));
                    NorriVio.Properties.Settings.Default.UnitsInitialized = true;
                    NorriVio.Properties.Settings.Default.Save();
                }

                if (string.IsNullOrEmpty(LanguageSettings.Default.Language))
                {
                    LanguageSettings.Default.Language = CultureInfo.CurrentUICulture.Name;
                    LanguageSettings.Default.Save();
                }

                string language = _ideaWindowsInformationGetter.Language ?? LanguageSettings.Default.Language;
                if (!string.IsNullOrEmpty(language))
                {
                    if (language.IndexOf('-') > 0)
                    {
                        language = language.Substring(0, language.IndexOf('-'));
                    }

                    try
                    {
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                        Thread.CurrentThread.CurrentCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
                        TranslationManager.Instance.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
                    }
                    catch (Exception cultureEx)
                    {
                        Logger.LogWarning("Setting of the application language failed.", cultureEx);
                    }
                }

                if (string.IsNullOrEmpty(NumberFormatSettings.Default.DecimalSeparator))
                {
                    string systemSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    if (systemSeparator == "." || systemSeparator == ",")
                    {
                        NumberFormatSettings.Default.DecimalSeparator = systemSeparator;
                        NumberFormatSettings.Default.Save();
                    }
                }

                if (!NumberFormatSettings.Default.UseSystemSettings)
                {
                    string decimalSeparator = NumberFormatSettings.Default.DecimalSeparator;
                    NumberFormatting.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                    if (!string.IsNullOrEmpty(decimalSeparator))
                    {
                        try
                        {
                            CultureInfo culture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
                            culture.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                            Thread.CurrentThread.CurrentCulture = culture;
                        }
                        catch
                        {
                        }
                    }
                }

                Task.Run(AcquireSeatAsync).Wait();

                backgroundJobs = LicenseObjectFactory.CreateInstance<IBackgroundJobs>();

                BasicAppStartup(out string licenseError);
                if (!string.IsNullOrEmpty(licenseError))
                {
                    throw new IdeaFatalException(licenseError);
                }

                base.OnStartup(e);

                Thread defaultCultureThread = new Thread(() => { });
                Thread.CurrentThread.CurrentUICulture.DateTimeFormat = defaultCultureThread.CurrentCulture.DateTimeFormat;
                Thread.CurrentThread.CurrentCulture.DateTimeFormat = defaultCultureThread.CurrentCulture.DateTimeFormat;
                NumberFormatting.GroupSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator[0];

                Logger.LogInformation("NorriVio started!");

                Bootstrapper = new Bootstrapper(null);
                Bootstrapper.Run();
                Bootstrapper.InitializeModules();
                NorriVio.Properties.Settings.Default.Save();

                MainWindow main = new MainWindow();
                main.Title = "NorriVio";
                Application.Current.MainWindow = main;
                Application.Current.MainWindow.Show();
            }
            catch (IdeaFatalException ex)
            {
                Logger.LogError("OnStartup: Fatal Error", ex);
                MessageBoxResult result = MessageBox.Show(ex.Message, GlobalFlags.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Hand);

                Environment.ExitCode = ErrorMessageHelper.UnhandledExceptionExitCode;
                this.Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            }
            catch (Exception ex)
            {
                int exitCode = AppStartupShutdown.ExitCodeFromException(ex, Logger);
                this.Shutdown(exitCode);
            }
        }

        private void ProcessUnhandledException(Exception ex, string tag)
        {
            string msgPrefix = "Exception occurred (" + tag + "):";

            try
            {
                AssemblyName aN = System.Reflection.Assembly.GetExecutingAssembly().GetName();
                msgPrefix = string.Format("Exception occurred in {0} ({1}):", aN.Name, aN.Version);
            }
            catch (Exception ex2)
            {
                Logger.LogDebug("Getting exe name failed", ex2);
                MessageBox.Show(ex2.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                Logger.LogError(msgPrefix, ex);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (Bootstrapper != null)
            {
                Bootstrapper.Shutdown();
            }

            PrideZa.BasicApplication.ApplicationBase.Shutdown();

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

            AppStartupShutdown.ApplicationExit(e, Logger);
            Logger.LogEvent(new ApplicationExitEvent(e.ApplicationExitCode));

            appSettingsHolder.Dispose();
            appSettingsHolder = null;
        }

        /// <summary>
        /// Determines the licensed level of the application from the license features.
        /// </summary>
        /// <param name="code">Message describing why the license cannot be used, otherwise null.</param>
        /// <returns>The licensed level, or 0 if the license cannot be used.</returns>
        private uint BasicAppStartup(out string code)
        {
            code = null;

            var features = LicenseFactory.GetLicense().Features;
            object firstValue = null, secondValue = null, thirdValue = null, fourthValue = null;
            uint firstLevel = 0u;
            uint secondLevel = 0u;
            uint thirdLevel = 0u;
            uint fourthLevel = 0u;

            if (features.TryGetFeatureValue(1001, ref firstValue) && firstValue != null)
            {
                firstLevel = (uint)firstValue;
            }

            if (features.TryGetFeatureValue(1002, ref secondValue) && secondValue != null)
            {
                secondLevel = (uint)secondValue;
            }

            if (features.TryGetFeatureValue(1009, ref thirdValue) && thirdValue != null)
            {
                thirdLevel = (uint)thirdValue;
            }

            if (features.TryGetFeatureValue(1013, ref fourthValue) && fourthValue != null)
            {
                fourthLevel = (uint)fourthValue;
            }

            uint level = Math.Max(Math.Max(Math.Max(firstLevel, secondLevel), thirdLevel), fourthLevel);

            MessageDecoder decoder = new MessageDecoder();
            if (level == 0u)
            {
                code = decoder.Decode(TrialKeyFactory, 7, '\0');
            }

            uint usable = 1u;
            object restriction = null;
            if (!LicenseGuard.IsValid())
            {
                code = decoder.Decode(ServerKeyFactory, 14, '\0');
                usable = 0u;
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    features.TryGetFeatureValue(1050 + i * 2, ref restriction);
                    if (restriction != null && (uint)restriction != 0u)
                    {
                        code = decoder.Decode(FallbackKeyFactory, 7, '\0');
                        usable = 0u;
                        break;
                    }
                }
            }

            return Math.Min(level, usable);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("App.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            SplashScreen splashScreen = new SplashScreen("splash.png");
            splashScreen.Show(true);

            App app = new App();
            app.InitializeComponent();
            app.Run();
        }

        /// <summary>
        /// Reserves the program's seat before anything else starts; a refusal ends the start in the
        /// caller's catch with its exit code.
        /// </summary>
        private static async Task AcquireSeatAsync()
        {
            ReservedSeat = await LicenseObjectFactory.CreateInstance<ISeatReservationService>().ReserveSeatAsync(null, CancellationToken.None);
        }
    }
}
