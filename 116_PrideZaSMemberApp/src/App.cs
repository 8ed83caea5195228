/*
 * Runs a WPF application that sets up telemetry and error reporting when it is built, adds one
 * module to the Prism module catalog, and builds a main window that hosts a member page inside a
 * shell bound to a resolved view model. On startup, if no settings file exists, it shows a
 * first-run dialog, saves the chosen settings, and then either shuts down with a restart exit code
 * or relaunches itself with the same arguments and exits with the child's code. On exit it unloads
 * the connection, shows a message for some nonzero exit codes, logs the end event and disposes the
 * telemetry handle.
 */
#region using

using SyneLin.WsBase.Settings;
using Prism.Modularity;
using PrideZa.SMember;
using PrideZa.SMember.Wizard.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase.PlugIn.Framework;
using PrideZa.MainAppUI.Shell;
using Prism.Ioc;
using Prism.Unity;
using Unity;
using Prism.Events;
using Prism.Services.Dialogs;
using SyneLin.WsCommon;
using System.IO;
using Unity.Lifetime;
using System.Resources;
using System.Diagnostics;
using GALVENO;
using CI.Units;
using PrideZa.SMemberStore.Services;
using PrideZa.Diagnostics;
using SyneLin.WsBase;
using PrideZa.BasicTypes;
using SyneLin.WsLibCssService;
using SyneLin.Common;
using SyneLin.WsCommon.SettingsStorage;
using SyneLin.PlugIn.Framework.Settings;
using PrideZa.AppErrorHandler;

#endregion

namespace PrideZa.SMemberApp
{
  public class App : SyneLin.WsBase.ApplicationBase
  {
    private IIdeaLogger _ideaLogger;
    /// <summary>
    /// Static handle created in the constructor; OnExit disposes it and sets it to null on both of
    /// its exit paths.
    /// </summary>
    private static IDisposable _rollbar;
    public App()
    {
      // Telemetry is created before the logger, so the start event on the next lines goes out
      // after telemetry exists.
      _rollbar = TelemetryService.CreateTelemetry(Constants.MainApp, false, Update.CurrentVersion_MainApplicationVersion, true, Update.Channel, Constants.ProductName, false, SyneLin.WsBase.ApplicationBase.ideaWindowsInformationGetter, null, null, null);
      _ideaLogger = CrossSectionTelemetryLoggerCreator.CreateTelemetryLogger(typeof(App).Assembly.GetName().Name);
      _ideaLogger.LogEvent(new ApplicationStartedEvent());
      // The project and product ids are assigned before Register is called.
      AppErrorHandler.ProjectId = Constants.SteelMemberProjectId;
      AppErrorHandler.ProductId = 29;
      AppErrorHandler.Register(Constants.MainApp);
    }

    protected override IModuleCatalog CreateModuleCatalog()
    {
      // The catalog built by the base class is returned with SMemberModule added to it.
      IModuleCatalog catalog = base.CreateModuleCatalog();
      IModuleCatalog newCatalog = catalog.AddModule(typeof(SMemberModule));
      return catalog;
    }

    /// <summary>
    /// Create the application shell region.
    /// </summary>
    protected override Window CreateShell()
    {
      MainPageSetup mainPageSetup = new MainPageSetup();

      // Import reads MemberInput.xml from the data exchange folder, while export points at the
      // file location of the assembly that holds MainController.
      mainPageSetup.ImportPath = System.IO.Path.Combine(ApplicationInformation.DataExchangeFolder, "MemberInput.xml");
      mainPageSetup.ExportPath = typeof(MainController).Assembly.Location;

      mainPageSetup.ApplicationName = "SMember";

      // This page is not the returned window; it becomes the content of the outer shell below.
      MainPage2 shell = new MainPage2(Container.GetContainer(), mainPageSetup);

      IApplicationCommands applicationCommands = this.Container.Resolve<IApplicationCommands>();
      IDialogService dialogService = Container.Resolve<IDialogService>();
      IEventAggregator eventAggregator =  Container.Resolve<IEventAggregator>();
      ShellViewModelBase viewModel = Container.Resolve<ShellViewModelBase>();
      // The folder info is created by two separate factory calls, one for the view model and one
      // for the shell.
      viewModel.SetPrideZaFolderSetInfo(SyneLin.WsCommon.PrideZaFolderSetFactory.CreateDefaultProductionInfo());
      viewModel.StoredIdeaServiceAppId = Constants.SteelMemberProjectId;
      Shell ideaShell = new Shell(Constants.IdeaDirectory, applicationCommands, dialogService, eventAggregator, SyneLin.WsCommon.PrideZaFolderSetFactory.CreateDefaultProductionInfo());
      ideaShell.DataContext = viewModel;
      ideaShell.ShellControl.Content = shell;

      return ideaShell;
    }

    protected override void OnExit(ExitEventArgs e)
    {
      base.OnExit(e);

      // If Container is null the null-conditional gives null and the unload step is skipped.
      var service = this.Container?.Resolve<IConnControlServiceMember>();
      if (service != null)
      {
        var result = service.UnloadConnectionFromMemory();
      }

      // Exit code zero skips every message and goes straight to the end event and disposal.
      if (e.ApplicationExitCode != 0)
      {
        string errorMessage = string.Empty;
        System.Resources.ResourceManager rm = ApplicationExitCodes.ResourceManager;

        // These four codes show a Yes/No prompt. Its text comes from the resource key
        // "-767493959", except for 1395555978, which uses its own key.
        if (e.ApplicationExitCode == -1562155170 || e.ApplicationExitCode == 1395555978 || e.ApplicationExitCode == -767493959 || e.ApplicationExitCode == 991363074)
        {
          string linkUrl = rm.GetString("-767493959");
          if (e.ApplicationExitCode == 1395555978)
          {
            linkUrl = rm.GetString("1395555978");
          }
          if (MessageBox.Show(linkUrl, rm.GetString("message_title"), MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.Yes)
          {
            try
            {
              // Starts "Download - Release" in the parent of the folder that holds the entry
              // assembly. A failure here is logged; no message is shown for it.
              Process process = Process.Start(Path.Combine(Path.GetDirectoryName(new FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location).DirectoryName), "Download - Release"));
            }
            catch (Exception ex)
            {
              errorMessage = ex.Message;
              _ideaLogger.LogError(errorMessage, ex);
            }
          }
          // Closes the logger and telemetry, then returns early after a Yes/No prompt.
          _ideaLogger.LogEvent(new ApplicationEndedEvent(e.ApplicationExitCode));
          _rollbar.Dispose();
          _rollbar = null;
          return;
        }
        else if (e.ApplicationExitCode == -1316942007)
        {
          errorMessage = rm.GetString("-1316942007");
        }
        else if (e.ApplicationExitCode == 1762439850)
        {
          errorMessage = rm.GetString("1762439850");
        }
        MessageBox.Show(errorMessage, rm.GetString("message_title"), MessageBoxButton.OK, MessageBoxImage.Hand);
      }

      // Normal exit path; it repeats the logging and disposal done before the early return above.
      _ideaLogger.LogEvent(new ApplicationEndedEvent(e.ApplicationExitCode));

      _rollbar.Dispose();
      _rollbar = null;
    }

    protected override void OnStartup(StartupEventArgs e)
    {
      // File storage and configuration are loaded only when the directory exists; the settings
      // check below runs either way.
      if (Directory.Exists(Constants.IdeaDirectory))
      {
        AppError.InitFileStorage(Constants.IdeaDirectory);
        Logger.InitFileStorage(Constants.IdeaDirectory, false);
        ConfigurationService.Load(Constants.IdeaDirectory);
        Update.InitCacheFilesStorage(Constants.IdeaDirectory);
      }

      // Both values start as defaults and are filled through ref by GetDefaults.
      CountryCode countryCode = default;
      EUnitSystem unitSystem = default;
      // The first-run path runs only when no settings file exists and neither of the two exact,
      // case-sensitive arguments is present.
      if (!ConfigurationService.AppSettingsExists(Constants.IdeaDirectory))
      {
        if (!e.Args.Any(x => x.Equals("--forceFirstRun")))
        {
          if (!e.Args.Any(x => x.Equals("--ForeFirstRun")))
          {
            _ideaLogger.LogInformation("Settings file not found, running first run setup.");
            IList<CountryCode> countryCodes = CountryCodeHelper.GetSupportedCountries();
            CountryCodeHelper.GetDefaults(countryCodes, ref countryCode, ref unitSystem);
            // The callback maps the selected country key to the CodeType member with the same
            // name; Enum.Parse throws if no such member exists.
            BasicDesignCodeSettingEditor editor = new BasicDesignCodeSettingEditor(countryCodes, settingEditor =>
            {
              Type codeTypeType = typeof(CodeType);
              KeyValuePair<CountryCode, string> selected = settingEditor.SelectedCountry;
              SyneLin.Common.SettingsStorage.WriteData<WizardSettings>(new WizardSettings((CodeType)Enum.Parse(codeTypeType, selected.Key.ToString()), MaterialType.Steel), null);
            }, countryCode);
            _ideaLogger.LogTrace("Showing first run setup dialog.");
            FirstRunSetup firstRunSetup = new FirstRunSetup(editor, unitSystem);
            firstRunSetup.Topmost = true;
            firstRunSetup.ShowDialog();
            // The dialog result is not checked, so whatever country the editor holds after it
            // closes becomes the default.
            KeyValuePair<CountryCode, string> selectedCountry = editor.SelectedCountry;
            CountryCodeHelper.SetDefaultCountry(selectedCountry.Key);
            // A culture name that CultureInfo rejects throws, which the catch below logs, and
            // startup carries on with the current culture.
            string cultureName = SyneLin.WsBase.ApplicationBase.ideaWindowsInformationGetter.GetLanguage() ?? CultureInfo.CurrentUICulture.Name;
            if (!string.IsNullOrEmpty(cultureName))
            {
              try
              {
                _ideaLogger.LogInformation("Setting culture '" + cultureName + "'");
                Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureName);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
              }
              catch (Exception ex)
              {
                _ideaLogger.LogError("Setting of the culture failed.", ex);
              }
            }
            _ideaLogger.LogInformation("First run setup finished.");
            // Saving and then reloading makes the in-memory configuration match the file, so the
            // relaunched process finds existing settings and skips this path.
            ConfigurationService.Save(Constants.IdeaDirectory, true);
            ConfigurationService.Load(Constants.IdeaDirectory);

            if (e.Args.Any(x => x.Equals("--showMainWindow")))
            {
              _ideaLogger.LogDebug("Restarting application due to --showMainWindow argument usage");
              // The same restart code is recorded and used as the exit code, and no new process is
              // started here.
              Ot2SeOptions.SetAutomatizationAppNeedsRestartRequired(SyneLin.Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode);
              Shutdown(SyneLin.Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode);
              return;
            }

            // Each argument is quoted and followed by a space, e.g. args a and b c become "a" "b c" .
            // Quoting keeps an argument that contains a space as one argument.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string argument in e.Args)
            {
              stringBuilder.AppendFormat("\"{0}\" ", argument);
            }
            // The handler is registered with this instance before the child process is started.
            AppErrorHandler.Register(this);
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            _ideaLogger.LogDebug("Restarting application due to --showMainWindow not set argument, appPath:" + path + ", arguments:" + stringBuilder.ToString() + ".");
            // The child gets the executing assembly path and the rebuilt argument string; this
            // process blocks until the child exits.
            Process process = System.Diagnostics.Process.Start(path, stringBuilder.ToString());
            try
            {
              _ideaLogger.LogInformation(string.Format("Restarting application processId:{0}", process.Id));
              process.WaitForExit();
              int exitCode = process.ExitCode;
              _ideaLogger.LogInformation(string.Format("Restarting application processId:{0} done exitCode:{1}", process.Id, exitCode));
              // The child's exit code is passed on in turn to the options, to AppError and to
              // Shutdown, so callers see the child's result.
              Ot2SeOptions.SetAutomatizationAppNeedsRestartRequired(exitCode);
              AppError.AppExit(exitCode);
              Shutdown(exitCode);
            }
            finally
            {
              if (process != null)
              {
                process.Dispose();
              }
            }
            // Returning here skips base.OnStartup, so this instance never builds its own shell
            // after a relaunch.
            return;
          }
        }
      }

      // Reached when settings already exist or a first-run argument was passed; startup continues
      // through the base class.
      base.OnStartup(e);
      UserRegistryOT2SE.UpdateSettings();
      return;
    }

    /// <summary>
    /// WPF needs its UI thread in a single-threaded apartment, and that thread is this entry
    /// thread.
    /// </summary>
    [STAThread]
    public static void Main()
    {
      // Run starts the message loop and raises startup, which reaches OnStartup above.
      App app = new App();
      app.Run();
    }
  }
}
