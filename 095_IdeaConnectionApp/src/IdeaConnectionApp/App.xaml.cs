/*
 * Starts the WPF connection application. The static constructor builds one shared service
 * collection with proxy support and a retrying HTTP client for the design proposer backend, then
 * sets process-wide defaults such as UI culture, number precision and theme. The instance
 * constructor picks a brand and fills the static appSettings from it, and later steps read the
 * icon, product name, logo, about control and settings provider from there. WsOnStartup creates
 * the main window, runs the bootstrapper on the shared collection and binds the resolved main view
 * model. On a first run it shows a wizard and relaunches the process instead of showing the
 * window.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Configuration;
using GALVENO;
using CI.Common.Exceptions;
using CI.Common.UnitConverters;
using CI.Units;
using GALVENO.UI.Common;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsBase.Settings;
using SyneLin.WsLibCssService;
using PrideZa.AppErrorHandler;
using PrideZa.Common.Proxy;
using PrideZa.Diagnostics;
using PrideZa.SolutionRepository;
using Microsoft.Extensions.DependencyInjection;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Unity;

namespace IdeaConnectionApp
{
    public partial class App : WsApp
    {
        private static readonly IIdeaLogger logger = IdeaLoggerFactory.Create("IdeaConnectionApp.App", LoggerCreationOptions.Default);
        /// <summary>
        /// Handle returned by ProxyIO.EnableProxyIO. It lives until OnExit disposes it and sets it
        /// to null.
        /// </summary>
        private static IDisposable subscription;
        /// <summary>
        /// Filled once in the static constructor and later passed to the bootstrapper in
        /// WsOnStartup, so every registration made here, including the typed HTTP client, goes with
        /// it.
        /// </summary>
        private static readonly IServiceCollection collection;

        /// <summary>
        /// Used instead of ProposerUrl only when IsAutomationRun returns true. The chosen address
        /// is logged once at startup.
        /// </summary>
        private const string StagingProposerUrl = "https://staging.design-proposer.example/";
        private const string ProposerUrl = "https://design-proposer.example/";

        /// <summary>
        /// Assigned only in InitBrand, which the instance constructor calls. The constructor's
        /// dictionary loop, WsOnStartup and RegisterServices read it afterwards, so it is null
        /// until an App instance has been constructed.
        /// </summary>
        private static WsAppSettings appSettings;

        /// <summary>
        /// Assigned in WsOnStartup. It stays null if startup throws before that point, which is why
        /// WsApp_Exit checks it before disposing.
        /// </summary>
        internal static ConModeler.Bootstrapper Bootstrapper { get; private set; }

        static App()
        {
            // The static constructor runs once, before the first App instance. Registrations added
            // below are therefore in place before the bootstrapper receives the collection.
            collection = new ServiceCollection();
            IServiceCollection apiInfoCollection = collection.AddWebClientApiInfo();
            IServiceCollection proxyCollection = collection.AddProxyHttpClientService();

            // The proxy handler resolved a few lines below comes from a provider built from the
            // collection as it is at that moment. The HTTP client registered afterwards is not
            // part of that provider.
            WebProxyInitializer.InitializeSystemProxy(collection, ideaCurrentUserInformationGetter);

            // Proxy io is initiolized before the app is run.
            subscription = ProxyIO.EnableProxyIO(
                "Connection",
                false,
                "proxy",
                true,
                "cache",
                "Wpf",
                false,
                ideaWindowsInformationGetter,
                ideaCurrentUserInformationGetter,
                null,
                collection.BuildServiceProvider().GetRequiredService<ProxyHttpClientHandler>());

            // Selects the backend base address before the typed client below captures it in its
            // configuration lambda.
            string proposerUrl = IsAutomationRun() ?
                StagingProposerUrl :
                ProposerUrl;

            logger.LogInformation("Connection design proposer url '" + proposerUrl + "'", null);

            // add http service to connect to backend
            collection
                .AddHttpClient<ConnectionBrowserCloudClient>(c => c.BaseAddress = new Uri(proposerUrl))
                .AddTransientHttpErrorPolicy(p => p
                    .WaitAndRetryAsync(Backoff.DecorrelatedJitterBackoffV2(TimeSpan.FromSeconds(1), 3)))
                .AddApiInfoHandler()
                .AddProxyHandler()
                .AddErrorHandler()
                .AddLogging("ConnectionBrowserCloudClient", LoggerCreationOptions.Default);

            // Startup information is logged before the application name and process type are set
            // just below.
            logger.LogEvent(ApplicationInfo.GetStartupInfo(), null, null);

            ApplicationInfo.SetApplicationName("Connection");
            ApplicationInfo.SetProcessType("Wpf");
            // English is the baseline UI culture for this thread. The first-run language or a
            // -culture argument in WsOnStartup may replace it later.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            NumberFormatSettings.SetPrecision(8);
            ThemeManager.Apply(ThemeManager.DefaultTheme);
        }

        public App()
        {
            // InitBrand must run before the loop below, because it is the only place that assigns
            // appSettings.
            InitBrand();
            InitTemplatePath();

            // Each entry is a relative URI. Dictionaries merge in array order, so a key defined in
            // a later dictionary wins over the same key in an earlier one.
            foreach (string item in appSettings.ResourceDictionaries)
            {
                Resources.MergedDictionaries.Add(
                    new ResourceDictionary
                        { Source = new Uri(item, UriKind.Relative) });
            }

            // Has to follow the merge, because the "primaryColor" key comes from the brand's
            // merged dictionaries.
            InitPrimaryColor();

            GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.App = "Connection";
        }

        private void InitPrimaryColor()
        {
            // The Resources indexer also searches merged dictionaries. If none of them defines the
            // key, the lookup yields null and the unboxing cast to Color throws.
            BrandColors.SetPrimaryColor((Color)Resources["primaryColor"]);
        }

        protected override void WsOnStartup(StartupEventArgs e)
        {
            // Both are filled through ref by RegionDefaults.Get, and only on the first-run wizard
            // path.
            CountryCode countryCode = default;
            EUnitSystem unitSystem = default;

            // Only a warning: startup continues once the message box is closed.
            if (!IsNet45Installed())
            {
                logger.LogWarning(".NET Framework 4.5 was not found", null);
                string message = IdeaConnectionApp.Properties.Resources.NET45IsRequired;
                logger.LogTrace("Showing message box");
                logger.LogInformation("Message box text '" + message + "'", null);
                MessageBox.Show(message, IdeaConnectionApp.Properties.Resources.AppName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                logger.LogInformation("Message box closed", null);
            }

            try
            {
                ApplicationInfo.SetProductName(IdeaConnectionApp.Properties.Resources.AppName);

                // Created and assigned to Current.MainWindow before base.WsOnStartup runs, so the
                // base startup already sees the window.
                MainWindow mainWindow = new MainWindow();
                mainWindow.Icon = appSettings.Icon;
                Current.MainWindow = mainWindow;

                base.WsOnStartup(e);

                ExceptionHandler.Register(Current, new ExceptionHandler.ExceptionHandlerDelegate(mainWindow.ErrorHandler.HandleMprlUserTablesInitException));

                // Receives the collection filled in the static constructor, so the bootstrapper
                // sees the typed HTTP client and proxy registrations made there.
                Bootstrapper = new ConModeler.Bootstrapper(collection);
                Bootstrapper.Run();

                DependencyObject shell = Bootstrapper.Shell;
                mainWindow.Content = shell;

                // The view model is resolved by the registration name "MainViewModel" and handled
                // only as object. RegisterServices and the binding below then work on it.
                object windowViewModel = Bootstrapper.Container.Resolve(typeof(object), "MainViewModel");
                RegisterServices(windowViewModel);

                // A binding with only a Source makes the window's DataContext the resolved view
                // model itself.
                Binding binding = new Binding();
                binding.Source = windowViewModel;
                mainWindow.SetBinding(FrameworkElement.DataContextProperty, binding);

                ShutdownMode = ShutdownMode.OnMainWindowClose;
                WindowHelper.RestorePlacement(mainWindow);

                // UpgradeRequired defaults to true, so a fresh user settings file (for example
                // after a version change) triggers one Upgrade, which copies the previous
                // version's user values. Clearing the flag and saving keeps this from repeating,
                // and Reload re-reads the saved values.
                if (IdeaConnectionApp.Properties.Settings.Default.UpgradeRequired)
                {
                    IdeaConnectionApp.Properties.Settings.Default.Upgrade();
                    IdeaConnectionApp.Properties.Settings.Default.UpgradeRequired = false;
                    IdeaConnectionApp.Properties.Settings.Default.Save();
                    IdeaConnectionApp.Properties.Settings.Default.Reload();
                }

                if (!IdeaConnectionApp.Properties.Settings.Default.FirstRunDone)
                {
                    // Matched by prefix. Skipping leaves FirstRunDone false, so the next start
                    // without the switch shows the wizard again.
                    if (!e.Args.Any(arg => arg.StartsWith("-skipfirstrun")))
                    {
                        logger.LogInformation("Showing first run wizard", null);

                        IList<CountryCode> countries = CountryCodeHelper.GetAvailableCountries();
                        // Proposes a starting country and unit system from the available
                        // countries. The country seeds the editor and the unit system seeds the
                        // wizard window.
                        RegionDefaults.Get(countries, ref countryCode, ref unitSystem);

                        // SaveWizardSettings is passed to the editor as a callback; it turns the
                        // selected country into a code type and stores it.
                        BasicDesignCodeSettingEditor editor = new BasicDesignCodeSettingEditor(countries, SaveWizardSettings, countryCode);

                        logger.LogTrace("Showing first run dialog");
                        new FirstRunWizardWindow(editor, unitSystem).ShowDialog();

                        // Read after ShowDialog returns, so this is the user's final choice.
                        KeyValuePair<CountryCode, string> selectedCountry = editor.SelectedCountry;
                        CountryCodeSettings.SetDefault(selectedCountry.Key);

                        // Falls back to the thread's UI culture when no user language is returned.
                        // An empty result leaves the current culture unchanged.
                        string language = ideaWindowsInformationGetter.GetUserLanguage();
                        if (language == null)
                        {
                            language = CultureInfo.CurrentUICulture.Name;
                        }

                        if (!string.IsNullOrEmpty(language))
                        {
                            // An unknown culture name makes the CultureInfo constructor throw.
                            // That error is logged, and startup continues with the previous
                            // culture.
                            try
                            {
                                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                                Thread.CurrentThread.CurrentCulture = new CultureInfo(language);
                            }
                            catch (Exception ex)
                            {
                                logger.LogError("Setting the user language failed", ex, null);
                            }
                        }

                        logger.LogInformation("First run wizard finished", null);

                        // Saved before any restart, so the relaunched process skips this whole
                        // branch.
                        IdeaConnectionApp.Properties.Settings.Default.FirstRunDone = true;
                        IdeaConnectionApp.Properties.Settings.Default.Save();

                        // In automation mode the process does not relaunch itself. It exits with a
                        // dedicated exit code, and the caller is expected to start it again.
                        if (e.Args.Any(arg => arg.StartsWith("-automation")))
                        {
                            logger.LogDebug(string.Format("Application needs restart, exit code {0}", SyneLin.Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode), null);
                            ApplicationExitCode.Set(SyneLin.Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode);
                            Shutdown(SyneLin.Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode);
                        }
                        else
                        {
                            // Rebuilds the original arguments, each wrapped in quotes after a
                            // space. For example, {"a b", "-x"} becomes ` "a b" "-x"`.
                            StringBuilder arguments = new StringBuilder();
                            foreach (string arg in e.Args)
                            {
                                arguments.AppendFormat(" \"{0}\"", arg);
                            }

                            // The lock is released before the new process starts, so the
                            // relaunched copy is not blocked by this one.
                            ReleaseSingleInstanceLock();

                            string exePath = Assembly.GetEntryAssembly().Location;
                            logger.LogDebug(string.Concat(new string[] { "Restarting '", exePath, "' with arguments '", arguments.ToString(), "'" }), null);

                            // This process blocks until the relaunched copy exits, then adopts its
                            // exit code through ApplicationExitCode, Environment.ExitCode and
                            // Shutdown.
                            using (Process process = Process.Start(exePath, arguments.ToString()))
                            {
                                logger.LogInformation(string.Format("Started process {0}", process.Id), null);
                                process.WaitForExit();
                                int exitCode = process.ExitCode;
                                logger.LogInformation(string.Format("Process {0} exited with code {1}", process.Id, exitCode), null);
                                ApplicationExitCode.Set(exitCode);
                                Environment.ExitCode = exitCode;
                                Shutdown(exitCode);
                            }
                        }

                        // The main window is never shown in this process after the wizard,
                        // whichever of the two paths was taken.
                        return;
                    }
                }

                string cultureArgument;
                // When there are no arguments the value is empty. Array.Find returns null when no
                // argument matches. IsNullOrEmpty below covers both cases.
                if (e.Args == null || e.Args.Length == 0)
                {
                    cultureArgument = string.Empty;
                }
                else
                {
                    cultureArgument = Array.Find(e.Args, arg => arg.StartsWith("-culture="));
                }

                if (!string.IsNullOrEmpty(cultureArgument))
                {
                    // 9 is the length of "-culture=", so "-culture=de-DE" yields "de-DE". An
                    // unknown name throws here, and the general catch at the end of this method
                    // handles it and shuts down.
                    string culture = cultureArgument.Substring(9);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                }

                string unitsArgument;
                if (e.Args == null || e.Args.Length == 0)
                {
                    unitsArgument = string.Empty;
                }
                else
                {
                    unitsArgument = Array.Find(e.Args, arg => arg.StartsWith("-measures="));
                }

                if (!string.IsNullOrEmpty(unitsArgument))
                {
                    UnitsSetting unitsSetting = UnitsSetting.Current;
                    // 10 is the length of "-measures=", so "-measures=imperial" yields "imperial".
                    // Any other value, including an empty one, falls back to metric, and the
                    // choice is saved for later runs.
                    string unitSystemName = unitsArgument.Substring(10);
                    if (unitSystemName == "metric")
                    {
                        unitsSetting.UnitSystem = EUnitSystem.Metric;
                    }
                    else if (unitSystemName == "imperial")
                    {
                        unitsSetting.UnitSystem = EUnitSystem.Imperial;
                    }
                    else
                    {
                        unitsSetting.UnitSystem = EUnitSystem.Metric;
                    }

                    unitsSetting.Save();
                }

                // Shown only after the culture and unit arguments have been applied.
                mainWindow.Show();
            }
            catch (IdeaFatalException ex)
            {
                // Fatal startup errors show their own message and exit with the
                // unhandled-exception code. Any other exception goes to ErrorMessageHelper below.
                logger.LogCritical("Fatal error during startup", ex, null);
                logger.LogTrace("Showing message box");
                MessageBox.Show(ex.Message, IdeaConnectionApp.Properties.Resources.AppName, MessageBoxButton.OK, MessageBoxImage.Hand);
                logger.LogInformation("Message box closed", null);
                // Set explicitly as well as passed to Shutdown, so both report the same code.
                Environment.ExitCode = ErrorMessageHelper.UnhandledExceptionExitCode;
                Shutdown(ErrorMessageHelper.UnhandledExceptionExitCode);
            }
            catch (Exception ex)
            {
                // ShowAndLog reports the error and returns the exit code used for shutdown.
                int exitCode = ErrorMessageHelper.ShowAndLog(ex, logger);
                Shutdown(exitCode);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The base exit logic runs first. The exit code and exit event are logged next, and
            // the proxy subscription is disposed last.
            base.OnExit(e);
            ExitCodeLogger.Log(e, logger);
            logger.LogEvent(ApplicationInfo.GetExitInfo(e.ApplicationExitCode), null, null);
            subscription.Dispose();
            subscription = null;
        }

        private void WsApp_Exit(object sender, ExitEventArgs e)
        {
            // Bootstrapper is null when startup failed before it was created.
            if (Bootstrapper != null)
            {
                Bootstrapper.Dispose();
            }

            ApplicationInfo.OnExit();
        }

        #region Private methods

        private static System.Reflection.Assembly LoadAssemblySatellite(string name)
        {
            // Loads by assembly name, for example "Brand.Oem". If the assembly cannot be found,
            // Assembly.Load throws, and the exception reaches the App constructor.
            return System.Reflection.Assembly.Load(name);
        }

        /// <summary>
        /// Register all instances for this application.
        /// </summary>
        private static void RegisterServices(object windowObject)
        {
            // Lazy defers the cast until ProductName or Logo is actually present. In those cases
            // the view model must implement IWindowProperties; otherwise Value is null and the
            // assignment throws.
            Lazy<IWindowProperties> windowProperties = new Lazy<IWindowProperties>(() => windowObject as IWindowProperties);

            if (!string.IsNullOrEmpty(appSettings.ProductName))
            {
                ApplicationInfo.SetProductName(appSettings.ProductName);
                windowProperties.Value.Title = appSettings.ProductName;
            }

            if (appSettings.Logo != null)
            {
                windowProperties.Value.Logo = appSettings.Logo;
            }

            if (appSettings.AboutControlType != null)
            {
                // Makes the brand's about control resolvable as a UserControl under the name
                // "mapp". Only the Oem and OemLite brands set this type.
                ContainerProvider.Container.RegisterType(typeof(UserControl), appSettings.AboutControlType, "mapp");
            }

            if (appSettings.Settings != null)
            {
                // Only the Oem brand supplies a settings object. It is null when the reflected
                // Default value is not an ApplicationSettingsBase.
                SettingsProviderRegistry.Register(appSettings.Settings);
            }
        }

        private static void InitBrand()
        {
            Brand brand = BrandProvider.GetBrand();
            BrandProvider.Initialize(brand);
            DebugFeatures.Flags = DebugFeatures.Default;

            // args[0] is the executable path. The quick check reads "-flags" as the second
            // argument and its value as the third, for example {exe, file, "-flags", "4"}.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 3 && args[2] == "-flags")
            {
                // Bits are OR-combined with the defaults. With flags "4", bit value 4 is added and
                // the default bits are kept. A non-numeric value makes int.Parse throw.
                DebugFeatures.Flags = DebugFeatures.Flags | int.Parse(args[3]);
            }
            else
            {
                // Otherwise only the first "-flags" anywhere is used. A trailing "-flags" with no
                // value leaves the defaults in place.
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == "-flags")
                    {
                        i++;
                        if (i >= args.Length)
                        {
                            break;
                        }

                        DebugFeatures.Flags = DebugFeatures.Flags | int.Parse(args[i]);
                        break;
                    }
                }
            }

            WsAppSettings settings;
            // Brands supply different parts of the settings. Oem fills everything and may set a
            // home page. OemLite has no logo and no settings object. Lite uses a fixed product
            // name. The default branch sets no product name, so the name set in WsOnStartup stays.
            switch (brand)
            {
                case Brand.Oem:
                    {
                        // Replaces the default theme applied in the static constructor; only this
                        // brand does so.
                        ThemeManager.Apply(ThemeManager.BrandTheme);
                        Assembly brandAssembly = LoadAssemblySatellite("Brand." + brand.ToString());
                        ResourceManager brandResources = new ResourceManager(string.Format("Brand.{0}.Properties.Resources", brand), brandAssembly);
                        settings = new WsAppSettings();
                        settings.Brand = brand;
                        settings.ResourceDictionaries = new string[]
                        {
                            string.Format("/Brand.{0};component/Themes/Colors.xaml", brand),
                            "Themes/Colors.xaml",
                            "Themes/Fonts.xaml",
                            "Themes/Brand/Controls.xaml",
                            "Themes/Brand/Buttons.xaml",
                            "Themes/Brand/Ribbon.xaml",
                            "Themes/Brand/Grids.xaml",
                            "Themes/Brand/Icons.xaml",
                            "Themes/Brand/Icons.xaml",
                            "Themes/Brand/Dialogs.xaml",
                            string.Format("/Brand.{0};component/Themes/Styles.xaml", brand),
                            string.Format("/Brand.{0};component/Themes/Images.xaml", brand)
                        };
                        settings.ProductName = brandResources.GetString("ProductName");
                        settings.Icon = new BitmapImage(new Uri(string.Format("pack://application:,,,/Brand.{0};component/Images/Icon.ico", brand)));
                        settings.Logo = new BitmapImage(new Uri(string.Format("pack://application:,,,/Brand.{0};component/Images/Logo.png", brand)));
                        settings.AboutControlType = brandAssembly.GetType(string.Format("Brand.{0}.AboutControl", brand));
                        // Reads the brand settings singleton through its public static Default
                        // property. The as cast yields null for any other type.
                        settings.Settings = brandAssembly.GetType(string.Format("Brand.{0}.Properties.Settings", brand))
                            .GetProperty("Default", BindingFlags.Static | BindingFlags.Public)
                            .GetValue(null) as ApplicationSettingsBase;
                        appSettings = settings;

                        // A missing or empty home page leaves the application links unchanged.
                        string homePage = brandResources.GetString("HomePage");
                        if (!string.IsNullOrEmpty(homePage))
                        {
                            ApplicationLinks.SetHomePage(homePage);
                        }
                        break;
                    }

                case Brand.OemLite:
                    {
                        Assembly brandAssembly = LoadAssemblySatellite("Brand." + brand.ToString());
                        ResourceManager brandResources = new ResourceManager(string.Format("Brand.{0}.Properties.Resources", brand), brandAssembly);
                        settings = new WsAppSettings();
                        settings.Brand = brand;
                        settings.ResourceDictionaries = new string[]
                        {
                            string.Format("/Brand.{0};component/Themes/Images.xaml", brand)
                        };
                        settings.ProductName = brandResources.GetString("ProductName");
                        settings.Icon = new BitmapImage(new Uri(string.Format("pack://application:,,,/Brand.{0};component/Images/Icon.ico", brand)));
                        settings.AboutControlType = brandAssembly.GetType(string.Format("Brand.{0}.AboutControl", brand));
                        appSettings = settings;
                        break;
                    }

                case Brand.Lite:
                    settings = new WsAppSettings();
                    settings.Brand = brand;
                    settings.ProductName = "Connection Lite";
                    settings.ResourceDictionaries = new string[]
                    {
                        "Themes/Default.xaml",
                        "Themes/Colors.xaml",
                        "Themes/Fonts.xaml",
                        "Themes/Lite/Styles.xaml",
                        "Themes/Lite/Images.xaml"
                    };
                    settings.Icon = new BitmapImage(new Uri("pack://application:,,,/IdeaConnection;component/Images/Icon.ico"));
                    appSettings = settings;
                    break;

                // Used for every brand value not listed above. Its dictionaries and icon come from
                // the main assembly rather than a brand assembly.
                default:
                    settings = new WsAppSettings();
                    settings.Brand = brand;
                    settings.ResourceDictionaries = new string[]
                    {
                        "Themes/Default.xaml",
                        "Themes/Colors.xaml",
                        "Themes/Fonts.xaml",
                        "Themes/Standard/Styles.xaml",
                        "Themes/Standard/Images.xaml"
                    };
                    settings.Icon = new BitmapImage(new Uri("pack://application:,,,/IdeaConnection;component/Images/Icon.ico"));
                    appSettings = settings;
                    break;
            }
        }

        private static void InitTemplatePath()
        {
            // Runs in the constructor, before WsOnStartup, so the template folder is already set
            // when the first-run wizard saves settings.
            TemplateManager.Instance.SetTemplateFolder(SyneLin.Constants.SettingsTemplateFolder);
        }

        private static bool IsNet45Installed()
        {
            // ReflectionContext first appeared in .NET Framework 4.5, so finding the type shows
            // that version or later is present. Passing false returns null instead of throwing.
            return Type.GetType("System.Reflection.ReflectionContext", false) != null;
        }

        private static void SaveWizardSettings(BasicDesignCodeSettingEditor editor)
        {
            KeyValuePair<CountryCode, string> selectedCountry = editor.SelectedCountry;
            // Converts by enum member name, so CodeType needs a member spelled like the selected
            // CountryCode; otherwise Enum.Parse throws.
            CodeType codeType = (CodeType)Enum.Parse(typeof(CodeType), selectedCountry.Key.ToString());
            // Writes the chosen code type through SettingsStorage as WizardSettings, with null as
            // the second argument.
            SettingsStorage.WriteData<WizardSettings>(new WizardSettings(codeType), null);
        }
        #endregion
    }
}
