/*
 * Main application window that builds its services and view model, draws its own title bar from
 * the template, and keeps the window between 600 and 1000 pixels wide and never maximized. At
 * startup it sets up a dependency-injection container, makes a view model around the proxy
 * handler, and connects the shared progress, status and license-channel singletons to that view
 * model. Once the native window exists it hooks the window procedure for a registered
 * cross-process message; each such message makes the view model release, refresh and reserve its
 * license seat again. RefreshLicenceStatus fills a status string that Window_Loaded reads to
 * decide whether to show a license prompt and close. On closing, stored window sizes below the
 * minimum are reset to their setting defaults, the seat is released and settings are saved.
 */
using GALVENO.UI.Common.Controls;
using PrideZa.Common.Proxy;
using PrideZa.Controls;
using PrideZa.Controls.Common;
using PrideZa.Controls.Extensions;
using PrideZa.Controls.License;
using PrideZa.Diagnostics;
using PrideZa.License;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.ViewModels;
using SyneLin.WsBase.Controls;
using SyneLin.Controls;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;

namespace PrideZa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    /// 
    public partial class MainWindow : Window
    {
        private const int MyMaxWidth = 1000;
        private const int MyMinWidth = 600;

        /// <summary>
        /// Used as width divided by height; it starts at 4:3 and is replaced by the real ratio in
        /// MainWindow_SourceInitialized. OnClosing uses it to get the minimum height, for example
        /// 600 / (4.0 / 3.0) = 450.
        /// </summary>
        private double sizeRatio = 4.0 / 3.0;

        private readonly ICrossProcessCommunication crossProcessCommunication;
        private readonly IAuthenticationInformationProvider authenticationInformationProvider;
        private readonly ISeatStatusProvider seatStatusProvider;

        private Button closeButton;
        private FrameworkElement titleElement;
        private ViewModel viewModel;

        /// <summary>
        /// Written by RefreshLicenceStatus and read by Window_Loaded, where null, empty and
        /// whitespace all mean there is nothing to report.
        /// </summary>
        private string status = string.Empty;
        private IIdeaLogger ideaLogger;
        /// <summary>
        /// Stays 0 until OnSourceInitialized registers the message, so WndProc compares against 0
        /// before then.
        /// </summary>
        private uint licenseMessageId;
        private IServiceCollection serviceCollection;

        /// <summary>
        /// The system returns the same message number to every process that registers the same
        /// string, so the license process and this window agree on the number without sharing it
        /// directly.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        public MainWindow()
        {
            // Translation, licensing, error handling and proxy services are registered before the
            // provider is built, because the proxy handler is resolved from the provider below.
            serviceCollection = new ServiceCollection();
            serviceCollection
                .AddTranslationStaticLocalizer()
                .AddLicensing()
                .AddAppErrorHandler()
                .AddProxy();

            ServiceProvider serviceProvider = serviceCollection.BuildServiceProvider();

            // The logger is taken from the service collection, not from the built provider.
            ideaLogger = serviceCollection.GetIdeaLogger(Translator.TranslateWithCode(TextResources.CommonKeys.PrideZa), LoggerCreationOptions.NormalLogger);
            ProxyHttpClientHandler proxy = serviceProvider.GetRequiredService<ProxyHttpClientHandler>();
            viewModel = new ViewModel(proxy);

            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // the view model as soon as they are created.
            this.DataContext = viewModel;

            InitializeComponent();

            this.SourceInitialized += MainWindow_SourceInitialized;

            // The shared error handler, progress indicator, status box and license channel each
            // get this window or the view model, so their output goes to this window.
            ErrorHandlerService.Instance.AppErrorHandling.RegisterProvider(this);
            ProgressIndicator.Instance.ProgressData = viewModel;
            StatusBox.Instance.Data = viewModel;
            PrideZa.Controls.License.LicenseCommunicationChannel.Instance.LicenseProcessCommunication = viewModel;

            // These three license objects come from LicenseObjectFactory, not the DI container,
            // and RefreshLicenceStatus and OnSourceInitialized depend on them.
            this.crossProcessCommunication = LicenseObjectFactory.CreateInstance<ICrossProcessCommunication>();
            this.authenticationInformationProvider = LicenseObjectFactory.CreateInstance<IAuthenticationInformationProvider>();
            this.seatStatusProvider = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // In WPF the base call raises SourceInitialized, so MainWindow_SourceInitialized sets
            // the width limits and sizeRatio before the message hook is installed.
            base.OnSourceInitialized(e);

            licenseMessageId = RegisterWindowMessage(crossProcessCommunication.Message);

            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;

            // The hook can only be added when the window is backed by a Win32 HwndSource; without
            // one, cross-process license messages are never received.
            if (source != null)
            {
                source.AddHook(WndProc);
            }
            ErrorHandlerService.Instance.AppErrorHandling.RegisterProvider(this);
        }

        /// <summary>
        /// Only the registered license message is acted on. handled is never set and IntPtr.Zero is
        /// always returned, so every message, this one included, still goes on to the normal
        /// processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // react on messages sent by other processes
            if (msg == licenseMessageId)
            {
                LogHelper.Info(ideaLogger, $"Received license WndProc({msg},{wParam},{lParam})");
                
                // The order matters: the current reservation is released, license data is
                // reloaded, and then a new seat is requested using that refreshed state.
                viewModel.LicenseManager.ResetReservedSeat();
                viewModel.LicenseManager.Refresh(false);
                viewModel.TryReserveSeat();
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Each named part is found in the control template and wired only if it exists, so a
        /// template without a given part still loads.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // A named element that is not of the cast type throws here; the catch logs it, which
            // skips wiring the remaining parts and the base call.
            try
            {
                closeButton = (Button)Template.FindName("closeButton", this);
                if (closeButton != null)
                {
                    closeButton.Click += (sender, e) => this.Close();
                    if (!closeButton.IsEnabled)
                    {
                        // The close button is forced enabled, whatever state the template gave it,
                        // so the user can always close the window.
                        closeButton.IsEnabled = true;
                    }
                }

                Button minButton = (Button)Template.FindName("minimizeButton", this);
                if (minButton != null)
                {
                    minButton.Click += (sender, e) =>
                    {
                        LogHelper.Info(ideaLogger, Translator.TranslateWithCode(TextResources.CommonKeys.Window), Translator.TranslateWithCode(TextResources.CommonKeys.Minimize));
                        this.WindowState = WindowState.Minimized;
                    }; 
                }

                Button optionsButton = (Button)Template.FindName("optionButton", this);
                if (optionsButton != null)
                {
                    optionsButton.Click += Options_Click;
                }

                Button aboutButton = (Button)Template.FindName("aboutButton", this);
                if (aboutButton != null)
                {
                    aboutButton.Click += About_Click;
                }

                titleElement = (FrameworkElement)Template.FindName("titleElement", this);
                if (titleElement != null)
                {
                    // Dragging is started from this element because the window draws its own title
                    // area.
                    titleElement.MouseLeftButtonDown += TitleElement_MouseLeftButtonDown;
                }

                Button reservedLicenseDetailsButton = (Button)Template.FindName("reservedLicenseDetails", this);
                if (reservedLicenseDetailsButton != null)
                {
                    // The binding path refers to the view model in DataContext, so the button runs
                    // its ReservationDetailsCommand.
                    reservedLicenseDetailsButton.SetBinding(ButtonBase.CommandProperty, "ReservationDetailsCommand");
                }
                
                base.OnApplyTemplate();
            }
            catch (Exception exception)
            {
                LogHelper.Error(ideaLogger, "MainWindow", exception);
            }
        }

        /// <summary>
        /// A license counts as present if either authenticated user information or a seat status
        /// exists. In that case a seat is reserved only when the caller asks, and status gets the
        /// SSP-only text for a non-cloud license or null for a cloud license. With neither present,
        /// the process is unregistered and status gets the no-license text.
        /// </summary>
        internal void RefreshLicenceStatus(bool reserveLicenseSeatIfNeeded)
        {
            TextResources localization = new TextResources();
            AuthenticatedUserInformation authenticatedUserInformation = this.authenticationInformationProvider.AuthenticatedUserInformation;
            ISeatStatus seatStatus = this.seatStatusProvider.GetSeatStatus(EmbeddedOperationMode.Inactive);

            if (authenticatedUserInformation != null || seatStatus != null)
            {
                if (reserveLicenseSeatIfNeeded)
                {
                    this.viewModel.TryReserveSeat();
                }

                if (!this.viewModel.IsCloudLicense)
                {
                    this.status = localization.Get(TextResources.Status_SSP_Only);
                }
                else
                {
                    this.status = null;
                }
            }
            else
            {
                this.viewModel.TryUnregisterCurrentProcess();
                this.status = localization.Get(TextResources.Status_NoLicense);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Size is only checked when closing while minimized. For example, a stored width of
            // 500 (below 600) or a stored height of 400 (below 450 at 4:3) replaces both values
            // with the settings' default values, which are parsed from their string form.
            if (this.WindowState == WindowState.Minimized)
            {
                if (PrideZaLib.Properties.SyneLinSettings.Default.WindowWidth < MyMinWidth || PrideZaLib.Properties.SyneLinSettings.Default.WindowHeight < MyMinWidth / sizeRatio)
                {
                    double width = Convert.ToDouble((PrideZaLib.Properties.SyneLinSettings.Default.Properties["WindowWidth"].DefaultValue as string));
                    PrideZaLib.Properties.SyneLinSettings.Default.WindowWidth = width;
                    double height = Convert.ToDouble((PrideZaLib.Properties.SyneLinSettings.Default.Properties["WindowHeight"].DefaultValue as string));
                    PrideZaLib.Properties.SyneLinSettings.Default.WindowHeight = height;
                }
            }

            // The reserved seat is released and the settings saved before the base closing logic
            // runs, so this happens even if a later handler cancels the close.
            viewModel.LicenseManager.ResetReservedSeat();
            PrideZaLib.Properties.SyneLinSettings.Default.Save();
            base.OnClosing(e);
        }

        /// <summary>
        /// Nothing is shown when status is blank and the license is a cloud license. A non-blank
        /// status always ends with the window closing, except when the message box itself throws.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TextResources localization = new TextResources();
            System.Resources.ResourceManager resources = Properties.Resources.ResourceManager;

            if (!String.IsNullOrWhiteSpace(this.status))
            {
                // The status text is matched by its string hash code against fixed values instead
                // of by the text itself.
                int statusHash = this.status.GetHashCode();
                switch (statusHash)
                {
                    case -1562155170:
                    case 1395555978:
                    case -1316942007:
                    case -767493959:
                    case 991363074:
                        // Five hash values share this branch. The no-license text, or the expired
                        // text for one of the values, is used as a key into the application's
                        // resource manager, and the result is shown as a Yes/No question.
                        string message = resources.GetString(localization.Get(TextResources.Status_NoLicense));
                        if (statusHash == 1395555978)
                        {
                            message = resources.GetString(localization.Get(TextResources.Status_Expired));
                        }

                        MessageBoxResult q = this.ShowMessageCaptionOnTopMost(message, MessageBoxButton.YesNo, MessageBoxImage.Hand);

                        if (q == MessageBoxResult.Yes)
                        {
                            try
                            {
                                // The license manager program is started from the folder of the
                                // executing assembly. The window closes whether the start works or
                                // fails, and on failure the exception message is shown first.
                                string appFolder = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                                System.Diagnostics.Process.Start(System.IO.Path.Combine(appFolder, localization.Get(TextResources.LicenseManagerFile)));
                                Close();
                            }
                            catch (Exception ex)
                            {
                                MessageBoxResult a = this.ShowMessageCaptionOnTopMost(ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand); 
                                Close();
                            }
                        }
                        else
                        {
                            Close();
                        }
                        return;

                    case 1762439850:
                        // One hash value swaps the status for the restricted text from the
                        // resources. It and any unmatched status then fall through to the same OK
                        // message and close.
                        this.status = resources.GetString(localization.Get(TextResources.Status_Restricted));
                        break;

                    default:
                        break;
                }

                this.ShowMessageCaptionOnTopMost(this.status, MessageBoxButton.OK, MessageBoxImage.Hand);
                Close();
                return;
            }
            else
            {
                if (!viewModel.IsCloudLicense)
                {
                    MessageBoxResult r = this.ShowMessageCaptionOnTopMost(string.Empty, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        protected override void OnStateChanged(EventArgs e)
        {
            // Maximizing is always undone here, so the window never stays maximized, and the width
            // stays within the limits set in MainWindow_SourceInitialized.
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }

            base.OnStateChanged(e);
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            // The menu action is logged once before the dialog opens and again after it closes.
            LogHelper.Info(ideaLogger, Translator.TranslateWithCode(TextResources.CommonKeys.Menu), Translator.TranslateWithCode(TextResources.CommonKeys.About), null);
            try
            {
                var aboutWindow = new GALVENO.StartupApp.AboutWindow()
                {
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                aboutWindow.ShowDialog();
                LogHelper.Info(ideaLogger, Translator.TranslateWithCode(TextResources.CommonKeys.Menu), Translator.TranslateWithCode(TextResources.CommonKeys.About));
            }
            catch (Exception ex)
            {
                LogHelper.Error(ideaLogger, "MainWindow", ex);
            }
        }

        /// <summary>
        /// Runs once the native window exists. Width is clamped to 600 to 1000, and sizeRatio takes
        /// the window's starting size, for example 800 by 600 gives 1.333.
        /// </summary>
        private void MainWindow_SourceInitialized(object sender, System.EventArgs e)
        {
            ((Window)sender).SetCurrentValue(Window.MinWidthProperty, (double)MyMinWidth);
            ((Window)sender).SetCurrentValue(Window.MaxWidthProperty, (double)MyMaxWidth);

            //Setting initial ratio
            sizeRatio = Width / Height;
        }

        private void Options_Click(object sender, RoutedEventArgs e)
        {
            LogHelper.Info(ideaLogger, Translator.TranslateWithCode(TextResources.CommonKeys.Menu), Translator.TranslateWithCode(TextResources.CommonKeys.Options), null);
            try
            {
                var langs = LangService.GetLangs();
                // An empty stored tag falls back to the system's current language code in upper
                // case. If that code is not in the list, the "EN-US" entry is used; if that is
                // missing too, currentLangR is null.
                var currentLang = PrideZa.Controls.Properties.SyneLinSettings.Default.LangTag;

                if (string.IsNullOrWhiteSpace(currentLang))
                {

                    currentLang = TranslationService.GetLocalizationString(TranslationService.GetCurrentLanguage()).ToUpper();
                }

                LangRec currentLangR = langs.FirstOrDefault(l => l.Tag == currentLang) ?? langs.FirstOrDefault(l => l.Tag == "EN-US");

                var prefs = new WsAppPreferencesVM();
                prefs.Languages = langs;
                prefs.Lang = currentLangR;

                var wsPrefs = prefs;
                var optionsControl = new PrideZa.Controls.OptionsControl()
                {
                    WorkingPrefs = wsPrefs
                };

                SimpleWindow sw = new SimpleWindow()
                {
                    IsResizable = true,
                    Owner = this,
                    ResizeMode = System.Windows.ResizeMode.NoResize,
                    Style = this.TryFindResource("Default") as Style,
                    ViewData = optionsControl,
                    FooterVisibility = Visibility.Visible
                };

                // Changes apply only when the dialog returns true. Cancel, closing the dialog, or
                // a null result leaves the settings as they were.
                var result = sw.ShowDialog(MessageBoxButton.OKCancel);
                LogHelper.Info(ideaLogger, Translator.TranslateWithCode(TextResources.CommonKeys.Menu), Translator.TranslateWithCode(TextResources.CommonKeys.Options));
                if (result.GetValueOrDefault(false) && result.HasValue)
                {
                    // The selected tag is saved before the translation file is rebuilt, so a
                    // failed export does not undo the saved language choice.
                    PrideZa.Controls.Properties.SyneLinSettings.Default.LangTag = wsPrefs.Lang.Tag;
                    PrideZa.Controls.Properties.SyneLinSettings.Default.Save();

                    if (!string.IsNullOrWhiteSpace(wsPrefs.Lang.Tag))
                    {
                        // The translation file is deleted and exported again only when the tag
                        // differs from OriginalLang. Export errors are caught and logged on their
                        // own, so the outer handler does not see them.
                        if (!string.Equals(wsPrefs.Lang.Tag, wsPrefs.OriginalLang.Tag))
                        {
                            var fname = PathService.GetTransFilePath();
                            try
                            {
                                if (System.IO.File.Exists(fname))
                                {
                                    System.IO.File.Delete(fname);
                                }

                                TranslationService.ExportStrTable(wsPrefs.Lang.Tag, fname);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.Error(ideaLogger, "MainWindow export translate", ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ideaLogger, "MainWindow", ex);
            }
        }

        /// <summary>
        /// DragMove needs the left button to be down, which this MouseLeftButtonDown handler
        /// ensures. A maximized window is first restored to normal so it can be dragged.
        /// </summary>
        private void TitleElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }

            this.DragMove();
        }
    }
}
