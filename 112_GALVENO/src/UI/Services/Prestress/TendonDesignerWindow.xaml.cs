/*
 * Builds the Tendon Designer main window by resolving services and views from the Unity container
 * owned by the designer's bootstrapper and filling the named Prism regions (toolbar, status bar,
 * main, info, data, navigator) before InitializeComponent, after which each region is bound to its
 * XAML host control. On load it initializes the view model, sets title and icon, closes the splash
 * screen and checks import status. On closing it commits the structural model and saves
 * presentation settings, application settings and the dock layout. Model-item change events from
 * child bindings are passed on to the bound data item and followed by a commit of the project
 * storage, and Dispose tears down every region view and host control.
 */
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.UI.Common;
using GALVENO.UI.Project;
using GALVENO.UI.Services.Prestress.Presenters;
using GALVENO.UI.Services.Prestress.Views;
using GALVENO.UI.Services.Prestress.Views.CalculationDocDataTable;
using GALVENO.UI.Services.Prestress.Views.ReportData;
using GALVENO.UI.StructModel.Libraries.LibraryUI;
using Fluent;
using SyneLin.Controls;
using SyneLin.Controls.Html;
using SyneLin.ImportUI;
using PrideZa.AppErrorHandler;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Windows.Shell;

using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;

namespace GALVENO.UI.Services.Prestress
{
    #region TendonDesignerWindow

    public partial class TendonDesignerWindow : RibbonWindow, IServiceView, IDisposable
    {
        /// <summary> 
        /// Container storage inherited by the child elements
        /// </summary>
        public static readonly DependencyProperty ContainerStorageProperty =
         WpfModelItemHelper.ContainerStorageProperty.AddOwner(
                typeof(TendonDesignerWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Guards Dispose(bool) so the teardown of regions and host controls runs at most once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Supplies the project and the bootstrapper; it is set to null in Dispose.
        /// </summary>
        private TendonDesigner tendonDesigner;
        /// <summary>
        /// Resolved as TendonDesignerViewModel and cast back at every use; Dispose sets it to null,
        /// so the members that cast it expect to run before disposal.
        /// </summary>
        private IServiceViewModel viewModel;
        /// <summary>
        /// Static, so one logger is shared by all windows; it is passed to the error handler when
        /// loading fails.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("services.prestress.tendon.window");
        /// <summary>
        /// Resolved in the constructor and used only in the catch block of Window_Loaded.
        /// </summary>
        private IErrorHandler errorHandler;

        /// <summary>
        /// Constructor for TendonDesingerWindow
        /// </summary>
        /// <param name="tndDesigner"></param>
        public TendonDesignerWindow(TendonDesigner tndDesigner)
        {
            // To prevent double creation of the message dialog result window, we reset the defult value of owner of the dialog, when 
            // there is change wsventhandler in presenter/mainwindow etc. 
            // looks like problem is that we have window where we set as Owner=SomeWindow when we show media player, video dialog etc and this is use for next dialogs
            // so when we create MessageDialog its use owner from previous dialog and templates crash
            MessageDialog.DefaultOwner = null;

            // Catches the routed model-item-changed event raised by descendant controls, so edits
            // anywhere in the window end in OnModelItemChanged.
            AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));

            // The property was registered with the Inherits option, so child elements read this
            // project storage through property value inheritance.
            this.ContainerStorage = tndDesigner.TendonDesignerProject.ContainerStorage;

            this.tendonDesigner = tndDesigner;
            // Every resolve and registration below uses this one container, so the instances
            // registered here (the main window, the library controller) are what later resolves
            // receive.
            var container = tendonDesigner.Bootstrapper.Container;

            errorHandler = container.Resolve<IErrorHandler>();

            // Project and MainWindow are assigned to the view model before it becomes the
            // DataContext, so bindings see a populated model.
            this.viewModel = container.Resolve<TendonDesignerViewModel>();

            var regionManager = container.Resolve<IRegionManager>();

            (viewModel as TendonDesignerViewModel).Project = tndDesigner.TendonDesignerProject;

            // Represents the main window of the Tendon Designer application
            (viewModel as TendonDesignerViewModel).MainWindow = this;

            // Anything resolving a Window under the name "MainAppWindow" from this container gets
            // this instance.
            container.RegisterInstance<Window>("MainAppWindow", this);
            DataContext = viewModel;

            // The library controller is tied to the design code of the project's structural model.
            ILibraryController libController = new LibraryController(
                container,
                tndDesigner.TendonDesignerProject.StructuralModel.DesignCode);
            // With ContainerControlledLifetimeManager the container keeps this one instance and
            // returns it for every resolve of its type.
            container.RegisterInstance(libController, new ContainerControlledLifetimeManager());

            // initialize toolbar host
            Ribbon toolBar = container.Resolve<Ribbon>("ServiceOneToolBar");
            toolBar.DataContext = viewModel;
            // Regions are filled here, before InitializeComponent; the host controls that display
            // them are bound only at the end of the constructor.
            regionManager.Regions["MainToolBarRegion"].Add(toolBar, "MainToolBar");

            // initialize statusbar host
            Control statusBar = container.Resolve<Control>("ServiceOneStatusBar");
            regionManager.Regions["StatusBarRegion"].Add(statusBar, "MainStatusBar");

            // add all common documents and tools, individual must be solved in specialized code
            IRegion mainRegion = regionManager.Regions["MainRegion"];
            SceneControl3D control = new SceneControl3D();
            // The 3D scene is added only when it has a viewport with a valid license; otherwise
            // null is added under the same "View3D" name.
            if (control.ViewPort != null && control.ViewPort.ValidLicense)
            {
                mainRegion.Add(control, "View3D");
            }
            else
            {
                mainRegion.Add(null, "View3D");
            }

            Scene2DAutoZoom control2D = new Scene2DAutoZoom();
            control2D.ToolbarActions = SceneControl2D.ToolbarAction.Image;
            mainRegion.Add(control2D, "View2D");
            // This same HtmlControlIE instance is added to MainRegion as "ProtocolView" and later
            // to DataRegion as "DocPreview".
            var protocolView = new HtmlControlIE();
            mainRegion.Add(protocolView, "ProtocolView");
            mainRegion.Add(new Scene2DAutoZoom() { ToolbarActions = SceneControl2D.ToolbarAction.Image }, "BeamInternalForces");
            mainRegion.Add(new Scene2DAutoZoom() { ToolbarActions = SceneControl2D.ToolbarAction.Image }, "EquivalentLoad");
            var tendonLossTab = container.Resolve<UserControl>("TendonLosses");
            mainRegion.Add(tendonLossTab, "TendonResult");

            var basicDataControl = new BasicProjectDataControl();
            // Setting Content requires the resolved control to be a UserControl; the as-cast
            // yields null for any other type.
            var presenter = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
            presenter.Content = basicDataControl;
            mainRegion.Add(presenter, "ProjectData");

            var presenterReportSetting = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
            mainRegion.Add(presenterReportSetting, "ProtocolSetting");

            // The variable is reused further down for the "Default" view of DataRegion.
            Control presenterL = container.Resolve<Control>("GenericPropertyPresenter");
            mainRegion.Add(presenterL, "Default");
            ContentControl pluginMainView = new ContentControl();
            mainRegion.Add(pluginMainView, "PluginMainView");

            Control infoPresenter = container.Resolve<Control>("GenericPropertyPresenter");
            IRegion infoRegion = regionManager.Regions["InfoRegion"];
            // The info presenter is added without a view name, unlike the other views.
            infoRegion.Add(infoPresenter);

            var infoControl = container.Resolve<UserControl>("InfoControl");
            infoControl.DataContext = viewModel;

            infoRegion.Add(infoControl, "InfoWindow");

            // add spececialized documents and tools for service TendonDesigner         
            presenterL = container.Resolve<Control>("GenericPropertyPresenter");
            IRegion dataRegion = regionManager.Regions["DataRegion"];
            dataRegion.Add(presenterL, "Default");

            // Only the tendon-layout and stress-calculation presenters receive the library
            // controller; the load-balancing presenter below gets neither the controller nor the
            // view model as DataContext.
            TendonLayoutPresenter tlp = new TendonLayoutPresenter();
            tlp.LibraryController = libController;
            var tnPresenter = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
            tnPresenter.Content = tlp;
            tnPresenter.DataContext = viewModel;
            dataRegion.Add(tnPresenter, "TendonLayout");

            StressCalculationPresenter scp = new StressCalculationPresenter();
            scp.LibraryController = libController;
            var calcPresenter = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
            calcPresenter.Content = scp;
            calcPresenter.DataContext = viewModel;
            dataRegion.Add(calcPresenter, "StressCalculation");

            LoadBalancingTabPresenter lbp = new LoadBalancingTabPresenter();
            var lbPresenter = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
            lbPresenter.Content = lbp;
            dataRegion.Add(lbPresenter, "LoadBalancing");

            SlicePositionsLayoutPresenter splp = new SlicePositionsLayoutPresenter();
            var splPresenter = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
            splPresenter.Content = splp;
            splPresenter.DataContext = viewModel;
            dataRegion.Add(splPresenter, "CheckPositions");

            DesignBeamsLayoutPresenter dlp = new DesignBeamsLayoutPresenter();
            var dlPresenter = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
            dlPresenter.Content = dlp;
            dlPresenter.DataContext = viewModel;
            dataRegion.Add(dlPresenter, "BeamDefinition");


            dataRegion.Add(new Table1x2H(), "PluginDataView");


            UserControl navigatorView = container.Resolve<UserControl>("ServiceOneNavigator");
            navigatorView.DataContext = viewModel;
            IRegion navigatorRegion = regionManager.Regions["NavigatorRegion"];
            navigatorRegion.Add(navigatorView, "MainNavigator");


            // Active document mounting
            dataRegion.Add(protocolView, "DocPreview");

            // InitializeComponent creates the host controls declared in XAML; the BindRegionToGui
            // calls must follow it because those fields are null before.
            InitializeComponent();

            // Links each filled region to the host control that shows it, one call per region name
            // used above.
            tendonDesigner.Bootstrapper.BindRegionToGui("MainToolBarRegion", toolBarHostCtrl);
            tendonDesigner.Bootstrapper.BindRegionToGui("MainRegion", mainHostCtrl);
            tendonDesigner.Bootstrapper.BindRegionToGui("InfoRegion", infoHostCtrl);
            tendonDesigner.Bootstrapper.BindRegionToGui("NavigatorRegion", navigatorHostCtrl);
            tendonDesigner.Bootstrapper.BindRegionToGui("DataRegion", dataHostCtrl);
            tendonDesigner.Bootstrapper.BindRegionToGui("StatusBarRegion", statusBarHostCtrl);
        }

        /// <summary>
        /// Sotrage of the model for current presenter.
        /// </summary>
        public IContainerStorage ContainerStorage
        {
            // Read through the dependency property, so the value set in the constructor flows to
            // children by inheritance.
            get { return (IContainerStorage)GetValue(ContainerStorageProperty); }
            set { SetValue(ContainerStorageProperty, value); }
        }

        private string DockFileName
        {
            get
            {
                // Uses the per-user roaming-and-local config path; for a config file named
                // user.config the result is userDock.config in the same folder.
                string filePath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
                return Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "Dock" + Path.GetExtension(filePath));
            }
        }

        #region Windows Event

        /// <summary>
        /// Raises the System.Windows.Window.Closing event.
        /// </summary>
        /// <param name="e">A System.ComponentModel.CancelEventArgs that contains the event data. This parameter is always null.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The splash screen with the closing message stays visible while the commit and save
            // steps below run.
            string messageBoxtext = FindResource("TDAppCloseMsg") as string;
            string caption = FindResource("TDName") as string;
            SplashWndController.ShowSplash(messageBoxtext, caption, null);

            // Order: commit the model, save presentation settings, save application settings, save
            // the dock layout, then let the base raise Closing; the argument is not inspected, so
            // all saving happens before any Closing handler can cancel.
            tendonDesigner.TendonDesignerProject.StructuralModel.Commit();
            // Ribbon customization
            (viewModel as TendonDesignerViewModel).PresentationSettings.Save();
            Properties.Settings.Default.Save();
            SaveDockLayout();
            base.OnClosing(e);
        }

        /// <summary>
        /// Check if TD can start or not
        /// </summary>
        /// <returns>TRUE if can start</returns>
        internal bool CanStart()
        {
            // When the view model refuses the start, the splash is closed here and false is
            // returned; on success it stays open for Window_Loaded to close.
            if (!(viewModel as TendonDesignerViewModel).CheckStartTD())
            {
                if (SplashWndController.IsOpen)
                {
                    // close splash screen
                    SplashWndController.CloseSplash();
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Forwards the changed binding path to data items that implement IPropertyDataChanged,
        /// then commits the project's container storage on every change, whatever the item type.
        /// </summary>
        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // knowns implementations IPropertyDataChanged expects after property change
            if (e.BindingExpression.DataItem is IPropertyDataChanged)
            {
                (e.BindingExpression.DataItem as IPropertyDataChanged).NotifyPropertyChanged(e.BindingExpression.ParentBinding.Path.Path);
            }
            (viewModel as TendonDesignerViewModel).Project.ContainerStorage.Commit();

            // Marking the event handled stops it from routing further up the tree.
            e.Handled = true;
        }

        /// <summary>
        /// Loaded, OnLoaded - Load data when service is running
        /// </summary>
        /// <param name="sender">Its object, where the method handles the event</param>
        /// <param name="e">The event data.</param>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // An async void handler, so failures are caught here and reported through the error
            // handler rather than propagated to the caller.
            try
            {
                (this.viewModel as TendonDesignerViewModel).Initialize();

                // DataContext is the view model assigned in the constructor, so this reads the
                // same object.
                Title = ((DataContext as TendonDesignerViewModel).WindowTitle);
                // TryFindResource returns null for a missing key, in which case the default icon
                // is kept.
                object icon = TryFindResource("TDModelerSmallIcon");
                if (icon != null)
                {
                    Icon = icon as ImageSource;
                }
                // The splash is closed here and again in finally; the IsOpen checks keep the
                // second close from running on a closed splash.
                if (SplashWndController.IsOpen)
                {
                    // close splash screen
                    SplashWndController.CloseSplash();
                }

                (viewModel as TendonDesignerViewModel).CheckImportStatus();

                // Both calls are needed: the helper raises the window and Activate gives it focus.
                CommonUIHelper.BringWindowToTop(this); // brings window on top (on mac as well)
                this.Activate(); // brings window on top on wfm
            }
            catch (Exception exc)
            {
                // Awaiting lets the error handler finish before the finally block closes the
                // splash.
                await errorHandler.HandleErrorAsync(ideaLogger, exc, "Initialization of the TendonDesignerWindow failed");
            }
            finally
            {
                // close splash screen in all cases
                if (SplashWndController.IsOpen)
                {
                    // close splash screen
                    SplashWndController.CloseSplash();
                }
            }
        }

        /// <summary>
        /// Restores the layout only if the file exists; any exception is swallowed, leaving the
        /// current layout.
        /// </summary>
        private void LoadDockLayout()
        {
            try
            {
                string fileName = DockFileName;
                if (File.Exists(fileName))
                {
                    dockingManager.RestoreLayout(fileName);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any failure to write the layout file is swallowed so closing continues.
        /// </summary>
        private void SaveDockLayout()
        {
            try
            {
                dockingManager.SaveLayout(DockFileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closed event, 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event, when Window got the focus
        /// </summary>
        /// <param name="sender">Its object, where the method handles the event</param>
        /// <param name="e">The event data</param>
        private void Window_Activated(object sender, EventArgs e)
        {
            // The ribbon layout is redrawn every time the window gains focus.
            CommonUIHelper.RedrawRibbonLayout(this);
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed because all cleanup runs in the managed branch.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Tendons designer dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // The view model is released first; its UnityContainer is read afterwards, so
                // Release must leave the container usable.
                if (disposing)
                {
                    (viewModel as TendonDesignerViewModel).Release();
                    IRegionManager regionManager = (viewModel as TendonDesignerViewModel).UnityContainer.Resolve<IRegionManager>();
                    // Regions and their views are copied with ToList because both collections are
                    // modified inside these loops.
                    foreach (var region in regionManager.Regions.ToList())
                    {
                        foreach (object view in region.Views.ToList())
                        {
                            // Clearing DataContext detaches each view's bindings from the view
                            // model before removal.
                            if (view is FrameworkElement)
                            {
                                (view as FrameworkElement).DataContext = null;
                            }
                            // 2D scene views have their scene items cleared when a scene exists.
                            if (view is SceneControl2D)
                            {
                                if ((view as SceneControl2D).Scene != null)
                                {
                                    (view as SceneControl2D).Scene.ClearItems();
                                }
                            }
                            // Each view is removed from its region first and disposed afterwards
                            // when it implements IDisposable.
                            region.Remove(view);
                            if (view is IDisposable)
                            {
                                (view as IDisposable).Dispose();
                            }
                        }
                        // Once its views are gone the region itself is removed from the manager by
                        // name.
                        regionManager.Regions.Remove(region.Name);
                    }

                    // Each host control bound to a region in the constructor is detached from its
                    // data and released.
                    toolBarHostCtrl.DataContext = null;
                    toolBarHostCtrl = null;

                    statusBarHostCtrl.DataContext = null;
                    statusBarHostCtrl = null;

                    navigatorHostCtrl.DataContext = null;
                    navigatorHostCtrl = null;

                    mainHostCtrl.DataContext = null;
                    mainHostCtrl = null;

                    dataHostCtrl.DataContext = null;
                    dataHostCtrl = null;

                    infoHostCtrl.DataContext = null;
                    infoHostCtrl = null;

                    // Finally the window, the designer and the view model references are cleared.
                    DataContext = null;

                    tendonDesigner = null;

                    viewModel = null;
                }
                // The flag is set on both paths, so a later call does nothing even when the first
                // one had disposing false.
                disposed = true;
            }
        }

        #endregion
    }
    #endregion
}
