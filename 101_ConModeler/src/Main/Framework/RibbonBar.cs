/*
 * Main window ribbon whose backstage visibility and contents depend on application mode flags and
 * on the MainController in its DataContext. Open requests are kept in isBackStageOpen and pushed
 * to the ribbon only after loading, so calls made earlier take effect in OnLoad. The
 * project-information backstage item lazily hosts two resource views in one Grid, a project list
 * and a new-connection wizard, and ProjectInformationsState switches between them. The
 * controller's close event closes the backstage, and its command-action events disable the whole
 * ribbon while a command runs.
 */
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Common.Properties;
using ConModeler.Main.View;
using SyneLin;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsBase.Settings;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Unity;

namespace ConModeler.Main.Framework
{
	/// <summary>
	/// Ribbon bar of the main window.
	/// </summary>
	public partial class RibbonBar : UserControl
    {
        #region Fields
        /// <summary>
        /// Requested backstage state; the constructor sets it true, and it is the value applied
        /// when the ribbon loads.
        /// </summary>
        private bool isBackStageOpen;

        /// <summary>
        /// Set by OnLoad; until then CloseBackStage, ShowWizard and ShowUnits only record the
        /// request and leave the ribbon's own IsBackstageOpen untouched.
        /// </summary>
        private bool loaded;
        private IFrameworkLayout myLayout;
        /// <summary>
        /// Created on the first backstage opening from the "projItems" resource and wrapped in the
        /// Grid that ShowWizard later adds the wizard to.
        /// </summary>
        private FrameworkElement projItems;
        /// <summary>
        /// Created on the first ShowWizard call and reused afterwards.
        /// </summary>
        private FrameworkElement wizard;
        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonBar" /> class.
        /// </summary>
        /// <param name="layout">
        /// The layout.
        /// </param>
        public RibbonBar(IFrameworkLayout layout)
        {


            this.InitializeComponent();

            this.myLayout = layout;

            // Limits the backstage overlay to the layout area without ribbon and status bar.
            this.myRibbon.BackstageClippingElement = layout.AreaWithoutRibbbonAndStatus;
            string[] args = Environment.GetCommandLineArgs();
            // The diagnostics mode adds a Parameters navigator tab bound to the controller's
            // connection plug-in.
            if (SharedAppData.IsAppUserMode(AppUserModeType.Diagnostics))
            {
                this.AddParametersTab();
            }

			// In wizard mode, design, check and report each show only when their custom mode flag
			// is set, and the new-project items are hidden unless NewProject is set.
			if (SharedAppData.IsAppUserMode(AppUserModeType.WizardMode))
            {
                this.design.Visibility = SharedAppData.IsAppCustomMode(AppCustomModeType.Design) ? Visibility.Visible : Visibility.Collapsed;
                this.check.Visibility = SharedAppData.IsAppCustomMode(AppCustomModeType.Check) ? Visibility.Visible : Visibility.Collapsed;
                this.report.Visibility = SharedAppData.IsAppCustomMode(AppCustomModeType.Report) ? Visibility.Visible : Visibility.Collapsed;
                if (!SharedAppData.IsAppCustomMode(AppCustomModeType.NewProject))
                {
                    this.newItem.Visibility = Visibility.Collapsed;
                    this.myNewItemContent.Visibility = Visibility.Collapsed;
                }
            }

            // favorite wizard
            if (SharedAppData.IsAppUserMode(AppUserModeType.FavoriteWizard))
            {
                // This block runs after the wizard-mode block, so the new-item elements stay
                // hidden here even when NewProject is set.
                this.newItem.Visibility = Visibility.Collapsed;
                this.myNewItemContent.Visibility = Visibility.Collapsed;
                this.openItem.Visibility = Visibility.Collapsed;
                this.openContent.Visibility = Visibility.Collapsed;
                this.saveAs.Visibility = Visibility.Collapsed;
                this.close.Visibility = Visibility.Collapsed;
            }

            // The backstage is requested open from the start; OnLoad and the Loaded handler apply
            // it.
            this.isBackStageOpen = true;

            // Besides moving the close handler, each DataContext change subscribes
            // OnAsyncCommandAction to the current controller's CommandActionEvent, and skips that
            // when the context is not a MainController.
            this.DataContextChanged += (s, e) =>
            {
                // The same handler method is removed from the old controller and added to the new one.
                if (e.OldValue is MainController mc1)
                {
                    mc1.CloseBackstageEvent -= this.OnCloseBackstageEvent;
                }

                if (e.NewValue is MainController mc2)
                {
                    mc2.CloseBackstageEvent += this.OnCloseBackstageEvent;
                }

                (this.DataContext as MainController)?.EventAgregator.GetEvent<CommandActionEvent>().Subscribe(OnAsyncCommandAction);
            };

            this.myRibbon.Loaded += (s, e) =>
            {
                // Applies the state requested before loading.
                this.myRibbon.IsBackstageOpen = this.isBackStageOpen;
                if (this.isBackStageOpen)
                {
                    // When open, the backstage is closed, the UI thread blocks for about one
                    // second waiting on a sleeping task, and the backstage is then reopened.
                    this.myRibbon.IsBackstageOpen = !this.myRibbon.IsBackstageOpen;

                    var slp = Task.Factory.StartNew(() => Thread.Sleep(1000));
                    Task.WaitAll(slp);

                    this.myRibbon.IsBackstageOpen = !this.myRibbon.IsBackstageOpen;
                }
            };
        }

        private void OnAsyncCommandAction(CommandActionEventArg arg)
        {
            // Started and WaitStarted disable the whole ribbon; any other status enables it again.
            if (arg.Status == CommandStatus.Started || arg.Status == CommandStatus.WaitStarted)
            {
                this.IsEnabled = false;
            }
            else
            {
                this.IsEnabled = true;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Set a state.
        /// </summary>
        public string ProjectInformationsState
        {
            // Write-only; it has no effect until both wizard and projItems exist. "Wizard" shows
            // the wizard and hides the project items, and any other value, including the empty
            // string, does the reverse.
            set
            {
                if (this.wizard != null && this.projItems != null)
                {
                    if (value == "Wizard")
                    {
                        this.wizard.Visibility = Visibility.Visible;
                        this.projItems.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.wizard.Visibility = Visibility.Collapsed;
                        this.projItems.Visibility = Visibility.Visible;
                    }
                }
            }
        }



        #endregion

        #region Public methods and operators

        public void CloseBackStage()
        {
            // The closed state is recorded even before loading, so OnLoad keeps the backstage
            // closed; after loading, the ribbon's backstage is also closed at once.
            if (this.loaded)
            {
                this.myRibbon.IsBackstageOpen = false;
            }

            this.isBackStageOpen = false;
        }

        /// <summary>
        /// Shows a wizard content.
        /// </summary>
        public void ShowWizard()
        {
            if (this.loaded)
            {
                this.myRibbon.IsBackstageOpen = true;
            }

            this.isBackStageOpen = true;

            // The wizard is taken from resources once, its DataContext bound to
            // MainPlugIn.MainVM.NewConnectionVM of the current DataContext, and added to the
            // projectInformations Grid; that content must already be a Grid, such as the one
            // OnApplicationMenuOpenStateChanged builds.
            if (this.wizard == null)
            {
                this.wizard = this.Resources["wizard"] as FrameworkElement;
                this.wizard.SetBinding(FrameworkElement.DataContextProperty, "MainPlugIn.MainVM.NewConnectionVM");
                Grid grid = this.projectInformations.Content as Grid;
                grid.Children.Add(this.wizard);
            }

            // Selects the project-information item, then shows the wizard over the project items
            // if both views exist.
            this.projectInformations.IsSelected = true;
            this.ProjectInformationsState = "Wizard";
        }
        /// <summary>
        /// Shows a content of Units backstage item.
        /// </summary>
        internal void ShowUnits()
        {
            if (this.loaded)
            {
                this.myRibbon.IsBackstageOpen = true;
            }

            this.isBackStageOpen = true;

            // A selectable item is simply selected; otherwise the units view is built and shown
            // directly, as a mouse click on the item would do.
            if (this.unitsItem.IsSelectable)
			{
                this.unitsItem.IsSelected = true;
            }
            else
            {
                this.ShowUnitsInternal(this.unitsItem);
            }
        }
		#endregion

		#region Methods

		private void AddParametersTab()
		{
			// Header and command parameter are fixed; the tab's plug-in comes from a binding to
			// ConnectionPlugIn on the DataContext.
			var parameter = new NavigatorTab
			{
				Header = "Parameters [NT]",
				CommandParameter = "connParameters",
			};

			_ = parameter.SetBinding(NavigatorTab.PlugInProperty, "ConnectionPlugIn");

			this.myRibbon.Items.Add(parameter);
		}

		private void OnApplicationMenuOpenStateChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            if (this.DataContext is MainController mc)
            {
                // Refreshing CanExecute keeps the Escape check in RibbonBackstage current. The 3D
                // view is Hidden, not Collapsed, while the backstage is open, so it keeps its
                // layout space.
                mc.CloseBackstageCommand.RaiseCanExecuteChanged();
                if (mc.ConnectionPlugIn is ConnectionPlugIn.ConnectionPlugIn cpi && cpi.EyeshotControl != null)
                {
                    cpi.EyeshotControl.Visibility = this.myRibbon.IsBackstageOpen ? Visibility.Hidden : Visibility.Visible;
                }
            }

            // On opening with the project-information item as default, the project items are
            // wrapped once in a new Grid that becomes the item's content and later also hosts the
            // wizard.
            if (this.myRibbon.IsBackstageOpen)
            {
                if (this.projectInformations.IsDefault)
                {
                    if (this.projItems == null)
                    {
                        this.projItems = this.Resources["projItems"] as FrameworkElement;

                        Grid grid = new Grid();
                        grid.Children.Add(this.projItems);
                        this.projectInformations.Content = grid;
                    }
                }
            }

            // Closing resets the state to empty, so the next opening shows the project items
            // rather than the wizard.
            if (!this.myRibbon.IsBackstageOpen)
            {
                this.ProjectInformationsState = string.Empty;
            }
        }

        private void OnAboutPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var bi = sender as RadRibbonBackstageItem;
            if (bi != null)
            {
                // Only an unselected item is filled; an "AboutView" registered in the container
                // takes precedence over the local resource, which gets the application name and
                // the main window icon.
                if (!bi.IsSelected)
                {
                    UserControl content = null;
                    if (SharedAppData.Container.IsRegistered<UserControl>("AboutView"))
                    {
                        content = SharedAppData.Container.Resolve<UserControl>("AboutView");
                    }

                    if (content == null)
                    {
                        var view = this.Resources["AboutView"] as AboutView;
                        view.AppName = SharedAppData.ApplicationName;
                        view.Icon = Application.Current.MainWindow.Icon;
                        content = view;
                    }

                    // CloseOnClick false keeps the backstage open on the About page; marking the
                    // event handled stops further handling of this click.
                    bi.CloseOnClick = false;
                    bi.IsSelectable = true;
                    bi.IsSelected = true;
                    bi.Content = content;
                    e.Handled = true;
                }
            }
        }

        private void OnBackstageButtonClick(object sender, RoutedEventArgs e)
        {
            this.CloseBackStage();
        }

        private void OnCloseBackstageEvent(object sender, EventArgs e)
        {
            this.CloseBackStage();
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // From here on, open and close requests reach the ribbon directly.
            this.loaded = true;
            this.myRibbon.IsBackstageOpen = this.isBackStageOpen;
        }

        private void OnPreferencesPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var bi = sender as RadRibbonBackstageItem;
            if (bi != null)
            {
                // The preferences view model is rebuilt on each click of an unselected item, using
                // the controller's event aggregator and the connection palette profile, so
                // DataContext must be a MainController here.
                if (!bi.IsSelected)
                {
                    // The wait cursor covers the view-model build and is reset after the content
                    // is shown.
                    this.SetWaitingCursor();
                    var view = this.Resources["PreferencesView"] as PreferencesView;
                    view.DataContext = PreferencesVM.BuildPreferencesViewModel((this.DataContext as MainController).EventAgregator, PaletteSettingVM.PaletteProfile.Connection);
                    TelerikHelpers.ShowBackstageItemContentOnDemand(bi, view, AppStrings.ApplicationPreferences, true);

                    e.Handled = true;

                    this.RestoreCursor();
                }
            }
        }

        private void OnUnitsPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var bi = sender as RadRibbonBackstageItem;
            if (bi != null)
            {
                // An already selected item is left as it is.
                if (!bi.IsSelected)
                {
                    this.ShowUnitsInternal(bi);
                    e.Handled = true;
                }
            }
        }

        private void RestoreCursor()
        {
            // Null removes the override, so elements show their own cursors again.
            Mouse.OverrideCursor = null;
        }

        private void SetWaitingCursor()
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        private void ShowUnitsInternal(RadRibbonBackstageItem bi)
        {
            this.SetWaitingCursor();
            // Shared by the click handler and ShowUnits; the units view model is rebuilt each time
            // with the controller's event aggregator and a steel unit filter, so DataContext must
            // be a MainController.
            var view = this.Resources["WsUnitsView"] as WsUnitsView;
            view.BuildViewModel((this.DataContext as MainController).EventAgregator, CI.Common.UnitConverters.UnitsEnumFilterFactory.CreateFilterForSteel());
            TelerikHelpers.ShowBackstageItemContentOnDemand(bi, view, AppStrings.Units, true);
            this.RestoreCursor();
        }
		#endregion
	}
}
