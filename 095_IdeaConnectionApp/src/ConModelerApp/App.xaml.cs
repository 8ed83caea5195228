using GALVENO;
using CI.Common.Exceptions;
using GALVENO.UI.Common;
using ConModeler;
using ConModelerApp.Properties;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsBase.Settings;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Extension;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Unity;

namespace ConModelerApp
{
    public partial class App : WsApp
    {
        private static IIdeaLogger _logger;

        private static GALVENO.UI.Common.WsAppSettings _appSettings;

        private string _exceptionMessage = string.Empty;

        internal static Bootstrapper Bootstrapper { get; private set; } = null;

        static App()
        {
            // Startup scaffolding must exist before the logger is created and the strategy
            // registered, because later static setup and the shutdown/exit info calls rely on it
            // being in place for the process.
            IDisposable initialStartup = StartupBase.CreateAppStartupObject("", false, "", true, "", "", false, null, WsApp.ideaWindowsInformationGetter);

            _logger = LoggerFactory.CreateLogger(ConnectionPlugInSDK.InvariantConstants.CConnectionPlugIn.Domain);
            _logger.LogInformation(StartupBase.GetStartupInfo(), null);

            LoggerFactory.ApplyConfigurationFile("");

            StrategyProvider.RegisterStrategy(ConnectionPlugInSDK.InvariantConstants.CConnectionPlugIn.PlugInName);

            // Culture is fixed for the static initialisation phase; the first-run path and the
            // language argument in WsOnStartup replace it later on the UI thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("");

            StartupBase.Initialize(8);

            StyleSettings.SetStyleColor(StyleSettings.GetDefaultStyleColor());
        }

        public App() : base()
        {
            // Branding must be resolved before the resource loop below, because FillWorkspace is
            // what assigns _appSettings; without it the loop would dereference null.
            FillWorkspace();

            // load all XAML resources
            foreach (var item in _appSettings.Resources)
            {
                // Dictionaries are appended in array order, so a later brand dictionary overrides
                // keys defined by an earlier one.
                var resources = Application.Current.Resources.MergedDictionaries;

                ResourceDictionary dictionary = new ResourceDictionary();
                dictionary.Source = new Uri(item, UriKind.Relative);

                resources.Add(dictionary);
            }

            // Runs after the merged dictionaries are added so that the PrimaryAccentColor lookup
            // can find the brand's value; a missing key throws here.
            InitStyles();

            GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.App = "ConModeler";
        }

        private void InitStyles()
        {
            GALVENO.UI.Common.Helpers.ResourceHelpers.PrimaryAccentColor = (Color)this.Resources["PrimaryAccentColor"];
        }

        static Assembly AppDomain_AssemblyResolve(string arg)
        {
            return Assembly.Load(arg);
        }

        private static void RegisterRSReferences(object mainViewModel)
        {
            // Lazy so the cast is only done when a brand actually supplies a name or logo. If the
            // view model is not an IWindowProperties, Value is null and the assignments below
            // throw.
            var windowPropertiesInstance = new Lazy<IWindowProperties>(() => mainViewModel as IWindowProperties);
            if (!string.IsNullOrWhiteSpace(_appSettings.AppName))
            {
                Log.AppName = _appSettings.AppName;
                windowPropertiesInstance.Value.AppName = _appSettings.AppName;
            }

            if (_appSettings.Logo != null)
            {
                windowPropertiesInstance.Value.Logo = _appSettings.Logo;
            }

            if (_appSettings.ViewType != null)
            {
                // Registers the brand view under the empty name, so a later resolve of UserControl
                // by that name yields the brand type instead of the default.
                IoC.Container.RegisterType(typeof(System.Windows.Controls.UserControl), _appSettings.ViewType, "");
            }

            if (_appSettings.UserSettings != null)
            {
                UserSettingsHelper.Register(_appSettings.UserSettings);
            }
        }

        private static void FillWorkspace()
        {
            // The brand and the default feature set are set first, so that the command-line
            // features below are ORed onto the defaults and never replace them.
            Brand brand = BrandHelper.GetBrand();
            BrandHelper.SetBrand(brand);
            AppFeatures.Current = AppFeatures.GetDefault();

            string[] args = Environment.GetCommandLineArgs();
            // Fast path: the flag is expected at position 2 with its value at 3. Otherwise the
            // whole list is scanned and only the first occurrence is used.
            if (args.Length > 3 && args[2] == "")
            {
                AppFeatures.Current = AppFeatures.Current | AppFeatures.Parse(args[3]);
            }
            else
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == "")
                    {
                        i++;
                        // A flag given as the last argument has no value and is ignored rather
                        // than indexing past the end.
                        if (i >= args.Length)
                        {
                            break;
                        }

                        AppFeatures.Current = AppFeatures.Current | AppFeatures.Parse(args[i]);
                        break;
                    }
                }
            }

            GALVENO.UI.Common.WsAppSettings settings;
            switch (brand)
            {
                case Brand.OemFull:
                    {
                        StyleSettings.SetStyleColor(StyleSettings.GetBrandStyleColor());
                        // The brand assembly and resource names are built from the enum name, so
                        // renaming a Brand member changes which assembly is loaded.
                        Assembly brandAssembly = AppDomain_AssemblyResolve(string.Concat("", brand.ToString()));
                        ResourceManager brandResources = new ResourceManager(string.Format("", brand), brandAssembly);

                        settings = new GALVENO.UI.Common.WsAppSettings();
                        settings.Brand = brand;
                        settings.Resources = new string[]
                        {
                            string.Format("", brand),
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            string.Format("", brand),
                            string.Format("", brand)
                        };
                        settings.AppName = brandResources.GetString("");
                        settings.Icon = new BitmapImage(new Uri(string.Format("", brand)));
                        settings.Logo = new BitmapImage(new Uri(string.Format("", brand)));
                        settings.ViewType = brandAssembly.GetType(string.Format("", brand));
                        settings.UserSettings = brandAssembly.GetType(string.Format("", brand)).GetProperty("", BindingFlags.Static | BindingFlags.Public).GetValue(null) as ApplicationSettingsBase;
                        // _appSettings is assigned before the help path lookup, so the brand
                        // settings stay in effect whether or not a help path is present.
                        _appSettings = settings;

                        string helpPath = brandResources.GetString("");
                        if (!string.IsNullOrWhiteSpace(helpPath))
                        {
                            HelpCommands.HelpPath = helpPath;
                            return;
                        }

                        break;
                    }

                case Brand.OemLite:
                    {
                        Assembly brandAssembly = AppDomain_AssemblyResolve(string.Concat("", brand.ToString()));
                        ResourceManager brandResources = new ResourceManager(string.Format("", brand), brandAssembly);

                        settings = new GALVENO.UI.Common.WsAppSettings();
                        settings.Brand = brand;
                        settings.Resources = new string[] { string.Format("", brand) };
                        settings.AppName = brandResources.GetString("");
                        settings.Icon = new BitmapImage(new Uri(string.Format("", brand)));
                        settings.ViewType = brandAssembly.GetType(string.Format("", brand));
                        _appSettings = settings;
                        return;
                    }

                case Brand.Basic:
                    settings = new GALVENO.UI.Common.WsAppSettings();
                    settings.Brand = brand;
                    settings.AppName = "";
                    settings.Resources = new string[] { "", "", "", "", "" };
                    settings.Icon = new BitmapImage(new Uri(""));
                    _appSettings = settings;
                    return;

                default:
                    settings = new GALVENO.UI.Common.WsAppSettings();
                    settings.Brand = brand;
                    settings.Resources = new string[] { "", "", "", "", "" };
                    settings.Icon = new BitmapImage(new Uri(""));
                    _appSettings = settings;
                    break;
            }
        }

        private static bool IsDotNetFramework45Available()
        {
            return Type.GetType("", false) != null;
        }

        protected override void WsOnStartup(StartupEventArgs ev)
        {
            CountryCode countryCode = default(CountryCode);
            CI.Units.EUnitSystem unitSystem = default(CI.Units.EUnitSystem);

            // Only a warning: startup continues after the dialog whatever the user answers.
            if (!IsDotNetFramework45Available())
            {
                var dialogResult = MessageBox.Show(ConModelerApp.Properties.Resources.NET45IsRequired,
                    ConModelerApp.Properties.Resources.AppName, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            try
            {
                Log.AppName = ConModelerApp.Properties.Resources.AppName;

                MainWindow window = new MainWindow();
                // Reads _appSettings.Icon, so FillWorkspace from the constructor must already have
                // run.
                window.Icon = _appSettings.Icon;
                Application.Current.MainWindow = window;

                // The base startup runs after the main window is registered, so that it sees
                // Application.Current.MainWindow set.
                base.WsOnStartup(ev);

                ThemeHelper.ApplyTheme(Application.Current);

                Bootstrapper = new Bootstrapper();
                Bootstrapper.Run();
                DependencyObject shell = Bootstrapper.Shell;
                // Bootstrapper.Run must finish before Shell and Container are read.
                window.Content = shell;

                object mainViewModel = Bootstrapper.Container.Resolve(typeof(object), "");
                RegisterRSReferences(mainViewModel);

                Binding binding = new Binding();
                binding.Source = mainViewModel;
                window.SetBinding(FrameworkElement.DataContextProperty, binding);

                // Set only after the window exists, so that closing any dialog shown earlier does
                // not end the application.
                ShutdownMode = ShutdownMode.OnMainWindowClose;

                WindowPlacementHelper.Restore(window);

                // Pulls user settings from the previous installed version once. The flag is
                // cleared and saved straight away, so the upgrade is not repeated on later runs.
                if (Settings.Default.UpgradeRequired)
                {
                    Settings.Default.Upgrade();
                    Settings.Default.UpgradeRequired = false;
                    Settings.Default.Save();
                    Settings.Default.Reload();
                }

                if (!Settings.Default.IsCodeSettingInitialized)
                {
                    // The first-run code selection is skipped when the marker argument is present.
                    // IsCodeSettingInitialized then stays false, so the editor appears on a later
                    // normal start.
                    if (!ev.Args.Any(arg => arg.Contains("")))
                    {
                        IList<CountryCode> countryCodes = CodeSettingProvider.GetCountryCodes();
                        CodeSettingProvider.GetDefaultSettings(countryCodes, ref countryCode, ref unitSystem);

                        // create codesetting editor
                        var editor = new BasicDesignCodeSettingEditor(countryCodes, (setting) =>
                        {
                            // save selected setting
                            KeyValuePair<CountryCode, string> selected = setting.SelectedCode;
                            CodeType codeType = (CodeType)Enum.Parse(typeof(CodeType), selected.Key.ToString());
                            // Writing null for the chosen code's wizard settings name resets its
                            // stored wizard settings.
                            SyneLin.Common.SettingsStorage.WriteData<ConModeler.ConnectionPlugIn.DataContract.WizardSettings>(codeType.ToSettingsName(), null);
                        }
                        , countryCode);

                        CodeSettingDialog.Create(editor, unitSystem).ShowDialog();

                        KeyValuePair<CountryCode, string> selectedCode = editor.SelectedCode;
                        CodeSettingProvider.SetCountryCode(selectedCode.Key);

                        string culture = WsApp.ideaWindowsInformationGetter.GetInstalledCulture() ?? CultureInfo.CurrentUICulture.Name;
                        if (!string.IsNullOrWhiteSpace(culture))
                        {
                            try
                            {
                                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                            }
                            catch (Exception ex)
                            {
                                _logger.LogWarning("", ex);
                            }

                            StringBuilder arguments = new StringBuilder();
                            foreach (string arg in ev.Args)
                            {
                                arguments.AppendFormat("", arg);
                            }

                            // Relaunches the executable with the same arguments so that the new
                            // culture is applied from the start. The first-run setup is marked as
                            // done and saved before the relaunch, and startup stops after the
                            // shutdown request.
                            Settings.Default.IsCodeSettingInitialized = true;
                            Settings.Default.Save();
                            Process.Start(Assembly.GetEntryAssembly().Location, arguments.ToString());
                            Application.Current.Shutdown();
                            return;
                        }

                        Settings.Default.IsCodeSettingInitialized = true;
                        Settings.Default.Save();
                    }
                }

                string wizardLanguage = ev.Args?.FirstOrDefault(arg => arg.Contains(ConModeler.Wizard.WizardSetting.ParameterLanguage)) ?? string.Empty;

                if (!string.IsNullOrWhiteSpace(wizardLanguage))
                {
                    // Assumes the argument begins with a 9-character prefix; for example, a prefix
                    // of 9 chars followed by "de-DE" yields "de-DE". A shorter match throws
                    // ArgumentOutOfRangeException, which neither catch below handles.
                    string value = wizardLanguage.Substring(9);
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(value);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(value);
                }

                string symbol = ev.Args != null && ev.Args.Length > 0 ? Array.Find(ev.Args, arg => arg.Contains(ConModeler.UI.MainViewModel.CBecUnitsName)) : null;
                if (!string.IsNullOrWhiteSpace(symbol))
                {
                    CI.Common.UnitConverters.UnitsSetting unitsSetting = GALVENO.IsolatedStorage.ConModeler.UnitsSetting;
                    // Same fixed-prefix rule with 10 characters. Any value other than Imperial,
                    // including an unknown one, falls back to Metric.
                    string value = symbol.Substring(10);
                    if (value == GALVENO.UI.Common.Helpers.ItemsDescriptionHelpers.Metric)
                    {
                        unitsSetting.UnitsSystem = CI.Units.EUnitSystem.Metric;
                    }
                    else if (value == GALVENO.UI.Common.Helpers.ItemsDescriptionHelpers.Imperial)
                    {
                        unitsSetting.UnitsSystem = CI.Units.EUnitSystem.Imperial;
                    }
                    else
                    {
                        unitsSetting.UnitsSystem = CI.Units.EUnitSystem.Metric;
                    }

                    unitsSetting.Save();
                }

                window.Show();
            }
            catch (UnauthorizedAccessException uaEx)
            {
                _exceptionMessage = uaEx.Message;
                // A message equal to the marker string means a normal requested shutdown; it is
                // logged as such with the default exit code.
                if (_exceptionMessage.Equals(""))
                {
                    _logger.LogInformation(StartupBase.GetShutdownInfo(), null);
                    this.Shutdown();
                }
                else
                {
                    // The exception message encodes an exit code. OnExit maps that code back to a
                    // user message, so Shutdown must receive it unchanged.
                    int exitCode = StartupBase.GetExitCode(uaEx.Message);
                    string message = "";
                    StartupBase.ELogLevel? logLevel = StartupBase.GetLogLevel(exitCode);
                    // Codes with no known log level are still logged, as errors.
                    if (!logLevel.HasValue)
                    {
                        _logger.LogError(string.Format("", message, exitCode), uaEx);
                    }
                    else
                    {
                        switch (logLevel.Value)
                        {
                            case StartupBase.ELogLevel.Critical:
                                _logger.LogCritical(message, uaEx);
                                break;
                            case StartupBase.ELogLevel.Error:
                                _logger.LogError(message, uaEx);
                                break;
                            case StartupBase.ELogLevel.Warning:
                                _logger.LogWarning(message, uaEx);
                                break;
                            case StartupBase.ELogLevel.Information:
                                _logger.LogInformation(message, uaEx);
                                break;
                            case StartupBase.ELogLevel.Debug:
                                _logger.LogDebug(message, uaEx);
                                break;
                            case StartupBase.ELogLevel.Trace:
                                _logger.LogTrace(message, uaEx);
                                break;
                        }
                    }

                    Shutdown(exitCode);
                }
            }
            catch (IdeaFatalException ex)
            {
                _logger.LogCritical(ConModelerApp.Properties.Resources.StartupApplication + ex.Message);
                var dialogResult = MessageBox.Show(ex.Message, ConModelerApp.Properties.Resources.AppName, MessageBoxButton.OK, MessageBoxImage.Error);
                // Exit code 1 is non-zero, so OnExit also shows an error dialog after the one
                // shown here.
                App.Current.Shutdown(1);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            // A zero exit code is a normal close, and no dialog is shown for it.
            if (e.ApplicationExitCode != 0)
            {
                string message = StartupBase.GetErrorMessage(e.ApplicationExitCode);
                ResourceManager resources = ConModelerApp.Properties.Resources.ResourceManager;

                // Only these exit codes offer to launch the error report tool; all other non-zero
                // codes get a plain error box.
                if (e.ApplicationExitCode == 1395555978 ||
                    e.ApplicationExitCode == -1609701163 ||
                    e.ApplicationExitCode == -1000616430 ||
                    e.ApplicationExitCode == -767493959 ||
                    e.ApplicationExitCode == 991363074)
                {
                    string question = StartupBase.ResourceManager.GetString("");
                    string caption = resources.GetString("");
                    var sendReport = MessageBox.Show(string.Concat(message, Environment.NewLine, question), caption, MessageBoxButton.YesNo, MessageBoxImage.Error);

                    if (sendReport == MessageBoxResult.Yes)
                    {
                        try
                        {
                            // CodeBase is a URI, so it is converted to a local path to find the
                            // tool beside the executable.
                            string directory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                            Process.Start(Path.Combine(directory, ""));
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ConModelerApp.Properties.Resources.SendDataError, ex);
                            _exceptionMessage = ex.Message;
                        }
                    }

                    // Returning here also skips the final exit log entry.
                    return;
                }

                var result = MessageBox.Show(message, resources.GetString(""), MessageBoxButton.OK, MessageBoxImage.Error);
            }

            _logger.LogInformation(StartupBase.GetExitInfo(e.ApplicationExitCode), null);
        }

        private void WsApp_Exit(object sender, ExitEventArgs e)
        {
            // Null when startup failed before the Bootstrapper was created.
            if (Bootstrapper != null)
            {
                Bootstrapper.Dispose();
            }

            HelpCommands.CloseHelpWindow();
        }
    }
}
