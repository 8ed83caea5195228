/*
 * Builds, runs and tears down the main ribbon window. The constructor registers shared controllers
 * and this window in the Unity container and creates the view model. It fills named Prism regions
 * with scenes, property presenters, list views and a status bar, then binds those regions to host
 * controls. On load the window restores the dock layout, initializes the view model and checks the
 * seat and a license value, closing itself if either fails. On close it saves the layout only if
 * it was restored, detaches views and host content, disposes the view model and drops the
 * container.
 */
using CI.Common;
using CI.ControlLibraryWpf;
using CI.DataModel;
using GALVENO.Services.Common.Setup;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.UI.Common;
using GALVENO.UI.Common.PropertyPresentation;
using GALVENO.UI.Project;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Protocol;
using GALVENO.UI.Services.ServiceOne.StatusBar;
using GALVENO.UI.StructModel;
using GALVENO.UI.StructModel.Libraries.LibraryUI;
using GALVENO.UI.StructModel.SteelStructureModelView;
using GALVENO.UI.StructModelPresentation;
using GALVENO.UI.StructModelPresentation.StructuralData;
using GALVENO.UI.StructModelPresentation.StructuralData.Char;
using GALVENO.UI.StructModelPresentation.StructuralData.Cond;
using GALVENO.UI.StructModelPresentation.StructuralData.ConSup;
using GALVENO.UI.StructModelPresentation.StructuralData.Load;
using CI.UIServices.Presentation.PropertyPresentation;
using SyneLin.ImportUI;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Unity;

namespace GALVENO.UI.Services.ServiceOne
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Fluent.RibbonWindow, ISteelServiceOneUI
	{
		#region fields
		//*******************************************************************
		private bool loaded = false;
		/// <summary>
		/// Adds this window as an owner of the WpfModelItemHelper property with Inherits set, so
		/// elements below the window read the project's container storage without setting it
		/// themselves; the close handler resets it to null.
		/// </summary>
		public static readonly DependencyProperty ContainerStorageProperty = WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(MainWindow),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		public IContainerStorage ContainerStorage
		{
			get
			{
				return (IContainerStorage)GetValue(ContainerStorageProperty);
			}
			set
			{
				SetValue(ContainerStorageProperty, value);
			}
		}

		/// <summary>
		/// Set in the constructor and set to null in the close handler; dockingManager_Loaded
		/// checks it for null before it resolves the dock controller.
		/// </summary>
		private Unity.IUnityContainer container;

		/// <summary>
		/// Created when the field is initialized and used twice: the load handler checks the seat
		/// before anything else runs, and the close handler calls it again, reporting errors in a
		/// message box.
		/// </summary>
		private ISeatStatusProvider seatStatusProvider = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();

		/// <summary>
		/// Created in the constructor and used as the DataContext of the window, navigator,
		/// toolbar, beam list and member list; disposed and set to null on close, so ViewModel
		/// returns null afterwards.
		/// </summary>
		private SteelServiceOneViewModel mainVM;
		public SteelServiceOneViewModel ViewModel
		{
			get
			{
				return this.mainVM;
			}
			set
			{
				mainVM = value;
			}
		}
		#endregion

		#region ctor
		//*******************************************************************
		public MainWindow(Unity.IUnityContainer container, Bootstrapper bootstrapper, SteelServiceOneModel project, Action<Window> initCallback = null)
		{
			// Must run first: the dockingManager and the host controls passed to BindRegionToGui
			// below are created by the XAML.
			this.InitializeComponent();

			this.container = container;
			IRegionManager region = this.container.Resolve<IRegionManager>();

			DockController dockController = new DockController(region, new LayoutDefault(),
				this.dockingManager);
			// Registered as a singleton so the Loaded and Closed handlers resolve this same
			// instance to restore and save the layout.
			this.container.RegisterInstance(dockController, new Unity.Lifetime.ContainerControlledLifetimeManager());

			IStructuralModel iProject = project.StructModel;
			// Set before the view model and child views are built, so they can read the inherited
			// storage as soon as they join the visual tree.
			this.ContainerStorage = iProject.ContainerStorage;
			this.container.RegisterInstance<Window>("MainView", this, new Unity.Lifetime.ContainerControlledLifetimeManager());
			this.container.RegisterInstance<Window>("AboutView", new About());

			//ID de Instance, constructor de la VM
			this.mainVM = new SteelServiceOneViewModel(this.container, region, iProject);
			this.DataContext = mainVM;

			/**** Load Library *******************/
			ILibraryController lib = new LibraryController(container, iProject.DesignCode);
			// Built from the project's design code and registered as a singleton; the beam and
			// member list views below take this same instance.
			this.container.RegisterInstance(lib, new Unity.Lifetime.ContainerControlledLifetimeManager());

			IRegion mainRegion = region.Regions[RegionNames.MainRegion.ToString()];
			IScene3DSetup scene3DSetup;
			// A scene setup registered elsewhere in the container takes precedence; otherwise a
			// default Scene3DSetup is used.
			if (this.container.IsRegistered(typeof(IScene3DSetup)))
            {
				scene3DSetup = this.container.Resolve<IScene3DSetup>();
			}
			else
            {
				scene3DSetup = new Scene3DSetup();
			}
			SceneControl3D sceneCtrl3D = new SceneControl3D(scene3DSetup);
			// The 3D view starts with the origin symbol hidden and a parallel camera projection.
			sceneCtrl3D.ViewPort.HideOriginSymbol();
			sceneCtrl3D.ViewPort.CameraProjectionType = CI.GraphicModel.CameraProjection.Parallel;
			mainRegion.Add(sceneCtrl3D, Viewnames.View3D.ToString());

			SceneControl2D sceneView2D = new SceneControl2D();
			mainRegion.Add(sceneView2D, Viewnames.View2D.ToString());

			mainVM.Project = project;

			#region  Navigator Region
			// Navigator and toolbar are resolved by registration name and share the window's view
			// model as DataContext.
			UserControl navigatorView = this.container.Resolve<UserControl>("ServiceOneNavigator");
			navigatorView.DataContext = this.mainVM;
			region.Regions[RegionNames.NavigatorRegion.ToString()].Add(navigatorView, Viewnames.NavigatorView.ToString());
			#endregion

			#region Toolbar Region
			UserControl toolBar = this.container.Resolve<UserControl>("ServiceOneToolBar");
			toolBar.DataContext = this.mainVM;
			region.Regions[RegionNames.ToolBarRegion.ToString()].Add(toolBar, Viewnames.ToolBarView.ToString());
			#endregion

			DataGrid viewResults = this.container.Resolve<DataGrid>("CI.Results.ResultsBasicDataItemPresent");
			mainRegion.Add(viewResults, Viewnames.ResultsBasicDataItemPresent.ToString());

			#region Ipe Protocol ?

			CheckDocumentViewer viewProt = new CheckDocumentViewer();
			mainRegion.Add(viewProt, Viewnames.DocumentView.ToString());
			#endregion

			#region Design Option Data & Steel Project
			SteelProjectDataControl svVM = new SteelProjectDataControl();
			// The generic presenter acts as a wrapper whose Content is set to the specific view;
			// presenters added without Content, such as the combination list and buckling
			// coefficients, keep the presenter's own content.
			UserControl showProjectData = this.container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			showProjectData.Content = svVM;
			mainRegion.Add(showProjectData, Viewnames.SteelProjectDataControl.ToString());

			UserControl combinationList = this.container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			mainRegion.Add(combinationList, Viewnames.CombiListPresenter.ToString());

			GALVENO.ServiceOnePresentation.DesignOptionSteelSWCCDataVM designOptionVM = new GALVENO.ServiceOnePresentation.DesignOptionSteelSWCCDataVM();
			UserControl designOptionCtrl = this.container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			designOptionCtrl.Content = designOptionVM;
			mainRegion.Add(designOptionCtrl, Viewnames.DesignOptionSteelData.ToString());

			UserControl protData = this.container.Resolve<Control>("CI.ServiceOnePresentation.DocumentSettings") as UserControl;
			// Added under a literal name instead of a Viewnames value, so lookups must use this
			// exact string.
			mainRegion.Add(protData, "ProtocolSettingPresenter");
			#endregion

			#region Property Region
			Control showProperties = this.container.Resolve<Control>("GenericPropertyPresenter");
			IRegion propertyRegion = region.Regions[RegionNames.PropertyRegion.ToString()];
			// Added without a view name, so it cannot be fetched by name later with GetView.
			propertyRegion.Add(showProperties);

			UserControl showDataProperties = this.container.Resolve<UserControl>("CI.UI.StructModel.SteelStructureModelView.SteelDataPropVM");
			propertyRegion.Add(showDataProperties, Viewnames.SteelDataPropVM.ToString());
			#endregion

			#region Data Region
			IRegion dataRegion = region.Regions[RegionNames.DataRegion.ToString()];

			Control listView = this.container.Resolve<Control>("ListPropertyPresenter");
			dataRegion.Add(listView, Viewnames.ListView.ToString());

			#region Diagram ListView Item
			// The views wrapped for ListOfCSS, BeamPresenterList, DataGroupListView,
			// NormalSegmentDataList and LateralSegmentDataList must remain ListView types, because
			// DetachListView casts the wrapper's Content to ListView on close.
			CSSListView viewDiagram = new CSSListView();
			UserControl userControl = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControl.Content = viewDiagram;
			dataRegion.Add(userControl, Viewnames.ListOfCSS.ToString());
			#endregion

			#region Beam List View Item
			BeamListView viewBeamList = new BeamListView(lib);
			viewBeamList.DataContext = mainVM;
			UserControl userControl2 = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControl2.Content = viewBeamList;
			dataRegion.Add(userControl2, Viewnames.BeamPresenterList.ToString());
			#endregion

			#region Member List View Item
			DataGroupListView viewMember = new DataGroupListView(lib);
			viewMember.DataContext = mainVM;
			UserControl userControl12 = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControl12.Content = viewMember;
			dataRegion.Add(userControl12, Viewnames.DataGroupListView.ToString());
			#endregion

			#region Bucklaing coefficient item
			// Holds no inner view; on close only its DataContext is cleared.
			UserControl userControl8 = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			dataRegion.Add(userControl8, Viewnames.BucklingCoeff.ToString());
			#endregion

			Control messageControl = this.container.Resolve<Control>("MessageControl");
			dataRegion.Add(messageControl, Viewnames.MessageControl.ToString());

			#region Normal Segment Data
			NormalSegmentDataListView viewNormalSegment = new NormalSegmentDataListView();
			UserControl userControl3 = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControl3.Content = viewNormalSegment;
			dataRegion.Add(userControl3, Viewnames.NormalSegmentDataList.ToString());
			#endregion

			#region Lateral Segment Data
			LateralSegmentDataListView viewLateralSegment = new LateralSegmentDataListView();
			UserControl userControl4 = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControl4.Content = viewLateralSegment;
			dataRegion.Add(userControl4, Viewnames.LateralSegmentDataList.ToString());
			#endregion

			#region DocumentView
			{
				// Uses the same view name as the viewer in the main region; view names only have
				// to be unique within one region.
				CheckDocumentViewer viewIpe = new CheckDocumentViewer();
				dataRegion.Add(viewIpe, Viewnames.DocumentView.ToString());
			}
			#endregion

			#region LTB Restraint View Item
			UserControl viewLTBRestraint = container.Resolve<Control>("LTBRestrainsDataView") as UserControl;
			dataRegion.Add(viewLTBRestraint, Viewnames.LTBRestrainsDataView.ToString());
			#endregion

			#region web opening View Item
			WebOpeningListView viewWebOpening = new WebOpeningListView();
			UserControl userControl5 = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControl5.Content = viewWebOpening;
			dataRegion.Add(userControl5, Viewnames.WebOpeningDataList.ToString());
			#endregion web opening View Item

			#region Notch View Item
			NotchListView viewNotch = new NotchListView();
			UserControl userControlNotch = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControlNotch.Content = viewNotch;
			dataRegion.Add(userControlNotch, Viewnames.NotchDataList.ToString());
			#endregion Notch View Item

			#region Normal Restraint View Item
			NormalRestraintListView viewNormalRestraint = new NormalRestraintListView();
			UserControl userControlNormalRestraint = container.Resolve<Control>("GenericPropertyPresenter") as UserControl;
			userControlNormalRestraint.Content = viewNormalRestraint;
			dataRegion.Add(userControlNormalRestraint, Viewnames.normalRestraintList.ToString());
			#endregion Normal Restraint View Item
			#endregion

			// One modeless property dialog is created up front and registered by name so other
			// code can resolve it.
			PropertyEditModelessDlg propertyEditModelessDlg = new PropertyEditModelessDlg(this.container);
			this.container.RegisterInstance<Window>("PropEditModelessDlg", propertyEditModelessDlg);

			#region StatusBar
			Control statusBar = this.container.Resolve<Control>("ConcServicePointStatusBar");
			region.Regions[RegionNames.StatusBarRegion.ToString()].Add(statusBar, Viewnames.MainStatusBar.ToString());
			#endregion

			// The taskbar entry starts with zero progress and no progress indicator.
			System.Windows.Shell.TaskbarItemInfo taskBarIn = new System.Windows.Shell.TaskbarItemInfo();
			taskBarIn.ProgressValue = 0; ;
			taskBarIn.ProgressState = System.Windows.Shell.TaskbarItemProgressState.None;
			this.TaskbarItemInfo = taskBarIn;

			// Connects each region to its host control in this window; the data region is hosted
			// by dockInternalForces, and the literal names correspond to the RegionNames members
			// used above.
			bootstrapper.BindRegionToGui("ToolBarRegion", this.toolBarHostCtrl);
			bootstrapper.BindRegionToGui("MainRegion", this.mainHostCtrl);
			bootstrapper.BindRegionToGui("PropertyRegion", this.propertyHostCtrl);
			bootstrapper.BindRegionToGui("NavigatorRegion", this.navigatorHostCtrl);
			bootstrapper.BindRegionToGui("DataRegion", this.dockInternalForces);

			bootstrapper.BindRegionToGui("StatusBarRegion", this.statusBarHostCtrl);
			// Added to the main region after the bindings, alongside the earlier main-region
			// views.
			mainRegion.Add(new ProtocolControl(), Viewnames.Protocol.ToString());

			//last 
			if (initCallback != null)
				initCallback(this);
		}
		#endregion

		/// <summary>
		/// Teardown runs in order: save the layout, detach list views, clear host controls, dispose
		/// the view model, clear storage and container, then recheck the seat. The view model is
		/// disposed only after views stop binding to it.
		/// </summary>
		private void MainWindowClosed(object sender, EventArgs e)
		{
			// loaded is true only after dockingManager_Loaded has run, so a layout is saved only
			// when the docking manager finished loading.
			if (loaded)
			{
				//Save Layout
				DockController dockControl = this.container.Resolve<DockController>();
				dockControl.SaveLayoutCommand.Execute(null);
			}

			IRegionManager reg = this.container.Resolve<IRegionManager>();

			#region Data Region
			IRegion dataRegion = reg.Regions[RegionNames.DataRegion.ToString()];

			(dataRegion.GetView(Viewnames.ListView.ToString()) as Control).DataContext = null;
			// Each call clears the bindings of the inner ListView and then empties its wrapper.
			DetachListView(dataRegion, Viewnames.ListOfCSS.ToString());
			DetachListView(dataRegion, Viewnames.BeamPresenterList.ToString());
			DetachListView(dataRegion, Viewnames.DataGroupListView.ToString());
			(dataRegion.GetView(Viewnames.BucklingCoeff.ToString()) as UserControl).DataContext = null;
			DetachListView(dataRegion, Viewnames.NormalSegmentDataList.ToString());
			DetachListView(dataRegion, Viewnames.LateralSegmentDataList.ToString());
			#endregion

			{
				// Clinear Toolbar items, this will dispose them
				if (this.toolBarHostCtrl.Content != null && this.toolBarHostCtrl.Content is IDisposable)
					(this.toolBarHostCtrl.Content as IDisposable).Dispose();
				// Each host is emptied; toolbar and navigator content is disposed first when it
				// implements IDisposable.
				this.toolBarHostCtrl.Content = null;
			}
			{
				this.mainHostCtrl.Content = null;
			}
			{
				this.propertyHostCtrl.Content = null;
			}
			{ //navigator Title is binded to Project name. Project does not exist anymore
				if (this.navigatorHostCtrl.Content != null && this.navigatorHostCtrl.Content is IDisposable)
					(this.navigatorHostCtrl.Content as IDisposable).Dispose();
				this.navigatorHostCtrl.Content = null;
			}
			{
				this.dockInternalForces.Content = null;
			}
			{ //statusbar is binded to property. Property does not exist anymore
				this.statusBarHostCtrl.Content = null;
			}

			// After this, ViewModel returns null.
			mainVM.Dispose();
			mainVM = null;

			this.SetValue(ContainerStorageProperty, null);
			// With the container gone, a later dockingManager_Loaded skips restoring the layout.
			container = null;

			try
			{
				// Any failure here is shown as a message box with the innermost non-aggregate
				// exception message and the localized Error caption; the window still closes.
				seatStatusProvider.EnsureSeatReserved(null);
			}
			catch (Exception ex)
			{
				System.Resources.ResourceManager resources = GALVENO.UI.Common.Properties.Resources.ResourceManager;
				MessageBox.Show(ex.GetNonAggregatedException().Message, resources.GetString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Requires that the named view exists in the region and that its Content is a ListView,
		/// otherwise a NullReferenceException follows. The ListView's DataContext, ItemsSource and
		/// SelectedItem are cleared before the wrapper's DataContext and Content.
		/// </summary>
		private static void DetachListView(IRegion dataRegion, string viewName)
		{
			UserControl userControl = dataRegion.GetView(viewName) as UserControl;
			ListView listView = userControl.Content as ListView;
			listView.SetValue(FrameworkElement.DataContextProperty, null);
			listView.SetValue(ItemsControl.ItemsSourceProperty, null);
			listView.SetValue(Selector.SelectedItemProperty, null);
			userControl.DataContext = null;
			userControl.Content = null;
		}

		/// <summary>
		/// Restores the saved dock layout and then marks the window as loaded, which lets the close
		/// handler save the layout.
		/// </summary>
		private void dockingManager_Loaded(object sender, RoutedEventArgs e)
		{
			if (container != null)
			{
				//Load Layout
				DockController dockControl = this.container.Resolve<DockController>();
				dockControl.RestoreLayoutCommand.Execute(null);
			}
			loaded = true;
		}

		#region MainWindow

		/// <summary>
		/// The view model is initialized first. A failure in the seat check or a license value of
		/// zero closes the window and returns before the reset event is published. The finally
		/// block still closes the splash window and activates this window.
		/// </summary>
		private void MainWindowLoaded(object sender, RoutedEventArgs e)
		{
			try
			{
				mainVM.InitStartWindow();

				try
				{
					seatStatusProvider.EnsureSeatReserved(null);

					// issue #35478, we should close application if there is Concrete license, but no Steel license
					if (CheckSteelLicense() == 0)
						throw new Exception("_d%oks#652");
				}
				catch (Exception)
				{
					this.Close();
					return;
				}

				IEventAggregator EAgg = this.container.Resolve<IEventAggregator>();
				// Published only after both checks pass, with the payload string "1.3".
				EAgg.GetEvent<ResetControlEvent>().Publish("1.3");
			}
			finally
			{
				// let's close splashwindow at the end when mainwwindow occured 
				if (SplashWndController.IsOpen)
					SplashWndController.CloseSplash();

				// Runs even after Close was called in the failure path.
				this.Activate();
			}
		}

		private void MainWindowActivated(object sender, EventArgs e)
		{
			// Runs on every activation of the window.
			CommonUIHelper.RedrawRibbonLayout(this);
		}

		/// <summary>
		/// Checks if steel version is licensed
		/// </summary>
		/// <returns>Version of steel which can be used.</returns>
		private uint CheckSteelLicense()
		{
			// Steel & Concrete licenses
			uint serviceCode = 0;
			// Each entry falls back to 0 when its key is missing or holds null, and a present
			// value must be a boxed uint for the cast to succeed.
			uint designCode = 0;
			// Looks up two entries in DE.Instance.Data under the numeric keys 1020 and 1008.
			if (DE.Instance.Data.TryGetValue(1020, out object serviceValue) && serviceValue != null)
				serviceCode = (uint)serviceValue;
			if (DE.Instance.Data.TryGetValue(1008, out object codeValue) && codeValue != null)
				designCode = (uint)codeValue;
			// The smaller value is returned, so a single zero decides the result: values 2 and 5
			// give 2 and loading continues, while a missing second entry gives 0 and the load
			// handler closes the window.
			return Math.Min(serviceCode, designCode);
		}
		#endregion
	}
}
