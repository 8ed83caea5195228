/*
 * Runs the desktop application's startup, shell creation and exit handling. OnStartup upgrades
 * stored user settings once. On a first run without a language argument, it also shows a
 * code-setting dialog, applies the chosen country code, sets the thread culture, starts a new
 * process of the executable and shuts this one down. CreateModuleCatalog and CreateShell build the
 * Prism module list and the shell window from services resolved from the container. OnExit shuts
 * down the connection control service, shows message boxes for non-zero exit codes and logs an
 * exit event, and the ideaLogger field created in the constructor serves all of these.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using SyneLin.WsBase;
using PrideZa.Diagnostics;
using SyneLin.Common;
using PrideZa.SMember;
using PrideZa.SMember.Wizard.Settings;
using PrideZa.SMemberStore.Services;
using SyneLin.WsLibCssService;
using System.Text;
using GALVENO;
using CI.Units;
using SyneLin.WsBase.Settings;
using Prism.Ioc;
using Prism.Unity;

namespace PrideZa.SMemberApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : ApplicationBase
    {
        /// <summary>
        /// Created once in the constructor, so it is available to OnStartup and OnExit for error
        /// and lifecycle logging.
        /// </summary>
        private IIdeaLogger ideaLogger;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public App() : base("CSMember", false, "", true, "", "", false, null, ApplicationBase.ideaWindowsInformationGetter)
        {
            ideaLogger = IdeaLoggerFactory.CreateLogger("");
            // Logged before OnStartup runs, so the start event is recorded even when the first-run
            // path shuts the process down.
            ideaLogger.LogInformation(new ApplicationStartedEvent(), null);
        }

        /// <summary>
        /// Create module catalog of modules that should be loaded to app.
        /// </summary>
        /// <returns>IModuleCatalog.</returns>
        protected override Prism.Modularity.IModuleCatalog CreateModuleCatalog()
        {
            // Starts from the base catalog so the modules it already lists are kept, and the
            // member module is added to them.
            Prism.Modularity.IModuleCatalog catalog = base.CreateModuleCatalog();

            return catalog.AddModule(
                moduleType: typeof(PrideZa.SMember.SMemberModule));
        }

        protected override System.Windows.Window CreateShell()
        {
            SyneLin.PlugIn.Framework.MainPageSetup setup = new SyneLin.PlugIn.Framework.MainPageSetup();
            setup.HtmlSource = PrideZa.SMember.MemberPlugInDataModel.Resources.HtmlGuiconTemplate.WebPath(SyneLin.PlugIn.Framework.ClientSettings.HtmlPath, "");
            setup.DefaultController = typeof(SyneLin.PlugIn.Framework.MainController).Name;
            setup.IndexPage = "";
            // The main view is built from the container and the setup above, and the shell below
            // receives it through SetMainView.
            SyneLin.PlugIn.Framework.MainPage2 MainView = SyneLin.PlugIn.Framework.MainPage2.CreateFromUriAndViewModel(Container.GetContainer(), setup);

            SyneLin.WsBase.PlugIn.Framework.IApplicationCommands appCommands = Container.Resolve<SyneLin.WsBase.PlugIn.Framework.IApplicationCommands>();
            Prism.Services.Dialogs.IDialogService dialogService = Container.Resolve<Prism.Services.Dialogs.IDialogService>();
            Prism.Events.IEventAggregator eventAggregator = Container.Resolve<Prism.Events.IEventAggregator>();
            SyneLin.WsBase.PlugIn.Framework.ShellViewModelBase shellViewModel = Container.Resolve<SyneLin.WsBase.PlugIn.Framework.ShellViewModelBase>();
            // The same AllowSingleInstance value goes to both the view model and the shell
            // constructor so the two stay consistent.
            shellViewModel.AllowSingleInstance = ApplicationBase.AllowSingleInstance;
            SyneLin.PlugIn.Framework.Shell shell = new SyneLin.PlugIn.Framework.Shell(Properties.Settings.Default, appCommands, dialogService, eventAggregator, ApplicationBase.AllowSingleInstance);
            shell.ShellViewModel = shellViewModel;
            shell.SetMainView(MainView);
            return shell;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The base handling runs first, then service shutdown and any message box, so the exit
            // event is logged after all of them.
            base.OnExit(e);

            // The null-conditional access yields null when Container is null, and Shutdown is then
            // skipped.
            var connControlService = this.Container?.Resolve<IConnControlServiceMember>();
            if (connControlService != null)
            {
                connControlService.Shutdown();
            }

            // An exit code of zero shows no message and goes straight to logging the exit event.
            if (e.ApplicationExitCode != 0)
            {
                string msg = string.Empty;
                var rs = Properties.Resources.ResourceManager;
                // For these four codes the user is asked whether to open the crash file, and one
                // of them uses a prompt that also mentions the logger.
                if (e.ApplicationExitCode == -1562155170 ||
                    e.ApplicationExitCode == 1395555978 ||
                    e.ApplicationExitCode == -767493959 ||
                    e.ApplicationExitCode == 991363074)
                {
                    string openText = rs.GetString(nameof(Resource2.MsgOpenLog));
                    if (e.ApplicationExitCode == 1395555978)
                    {
                        openText = rs.GetString(nameof(Resource2.MsgOpenLogAndLogger));
                    }

                    bool result = MessageBox.Show(openText, rs.GetString(nameof(Resource2.ErrCaption)), MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.Yes;
                    if (result)
                    {
                        try
                        {
                            // The crash file sits two directories above the entry executable, e.g.
                            // \A\B\app.exe gives directory \A\B, then \A, combined with
                            // CrashFileName.
                            System.Diagnostics.Process.Start(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location)), Resource2.CrashFileName));
                        }
                        catch (Exception xe)
                        {
                            // A failure to open the file is logged here, because the method
                            // returns below without showing msg.
                            msg = xe.GetCompleteExceptionMessage();
                            ideaLogger.LogError(msg, xe);
                        }
                    }

                    // Returning here also skips the exit-event log at the end of the method for
                    // these four codes.
                    return;
                }
                else if (e.ApplicationExitCode == -1316942007)
                {
                    msg = rs.GetString(nameof(Resource2.MsgInvalidLogFolder));
                }
                else if (e.ApplicationExitCode == 1762439850)
                {
                    msg = rs.GetString(nameof(Resource2.MsgUnhandledExceptionLogFolder));
                }

                // Reached for every non-zero code outside the four above, and codes other than the
                // two handled leave msg as string.Empty.
                MessageBoxResult result2 = MessageBox.Show(msg, rs.GetString(nameof(Resource2.ErrCaption)), MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            ideaLogger.LogInformation(new ApplicationExitedEvent(e.ApplicationExitCode), null);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // CallUpgrade defaults to true, so a fresh settings store triggers Upgrade, which
            // pulls values from a previous version's stored settings. The flag is then cleared and
            // saved so the upgrade runs only once.
            if (Properties.Settings.Default.CallUpgrade)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.CallUpgrade = false;
                Properties.Settings.Default.Save();
                Properties.Settings.Default.Reload();
            }

            if (!Properties.Settings.Default.FirstRunSetupHasBeenShown)
            {
                // A run whose arguments contain Const.LANGUAGE skips the whole setup, even while
                // the first-run flag is still false.
                if (!e.Args.Any(x => x.Contains(Const.LANGUAGE)))
                {
                    IList<CountryCode> cArgs = SMemberCommands.CountryCodes();
                    CountryCode ccAct = default;
                    EUnitSystem euAct = default;
                    // ccAct and euAct are filled by reference with the active code and unit
                    // system, which preselect the editor and the window.
                    SMemberCommands.GetActiveCodeArgs(cArgs, ref ccAct, ref euAct);

                    // The callback maps the selected country code to the CodeType of the same
                    // name. Enum.Parse throws when no CodeType member has that name.
                    var editor = SMemberCommands.CreateBasicDesignCodeSettingEditor(cArgs, (cev) =>
                    {
                        KeyValuePair<CountryCode, string> selected = cev.SelectedCode;

                        SettingsStorage.WriteData<WizardSettings>(
                            data: LogSettingUtils.GetAppLogSetting(
                            (CodeType)Enum.Parse(typeof(CodeType), selected.Key.ToString())),
                            file: null);
                    }, ccAct);

                    bool? dialogResult = SMemberCommands.CreateCodeSettingWindow(editor, euAct).ShowDialog();

                    // The code is taken from the editor after the dialog closes, whatever
                    // dialogResult holds.
                    KeyValuePair<CountryCode, string> applyCode = editor.SelectedCode;
                    SMemberCommands.SetActiveCountryCode(applyCode.Key);

                    // A null language from the information getter falls back to the current UI
                    // culture name.
                    string language = ApplicationBase.ideaWindowsInformationGetter.Language ?? System.Globalization.CultureInfo.CurrentUICulture.Name;
                    if (!string.IsNullOrEmpty(language))
                    {
                        // The CultureInfo constructor throws for an unknown culture name, and the
                        // error is only logged so the restart still happens.
                        try
                        {
                            System.Threading.Thread.CurrentThread.CurrentCulture =
                                new System.Globalization.CultureInfo(language);
                            System.Threading.Thread.CurrentThread.CurrentUICulture =
                                new System.Globalization.CultureInfo(language);
                        }
                        catch (Exception ex)
                        {
                            ideaLogger.LogError("", ex);
                        }

                        StringBuilder restartArgs = new StringBuilder();
                        foreach (string arg in e.Args)
                        {
                            restartArgs.AppendFormat("", arg);
                        }

                        // The flag is saved before the new process starts, so that process skips
                        // this setup.
                        Properties.Settings.Default.FirstRunSetupHasBeenShown = true;
                        Properties.Settings.Default.Save();
                        System.Diagnostics.Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, restartArgs.ToString());
                        // Shutting down and returning keeps base.OnStartup from running, so this
                        // process never creates a shell.
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }

                    // Set and saved here when no restart happens, so the next run skips the
                    // setup.
                    Properties.Settings.Default.FirstRunSetupHasBeenShown = true;
                    Properties.Settings.Default.Save();
                }
            }

            // Reached on normal runs and after a first-run setup that found no language, which is
            // where the shell is created.
            base.OnStartup(e);
        }
    }
}
