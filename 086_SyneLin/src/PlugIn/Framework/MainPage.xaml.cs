/*
 * A user control that lays out Telerik docking panes and implements IFrameworkLayout. Through that
 * interface, the plug-in framework switches layouts and shows or hides the navigator, data and
 * detail panes. MainPageLayout loads, saves and switches the docking layout, and its LayoutType
 * decides whether the H or V variant of the data and detail panes is meant. The constructor
 * registers a busy-indicator view model in the container and loads the layout. The page starts
 * transparent; after Loaded notifies the main region controller, a one-shot timer makes it
 * visible.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsBase;
using SyneLin.WsBase.PlugIn.Framework;
using Telerik.Windows.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Unity;
using GALVENO.UI.Common;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// Control for distinguish of panes, menus, toolbars and modals  (class MainPage)
	/// </summary>
	public partial class MainPage: UserControl, IFrameworkLayout
	{
		#region Construction and destruction
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container"></param>
		/// <param name="layoutName"></param>
		public MainPage(IUnityContainer container, string layoutName)
			: this(container, new MainPageSetup { LayoutID = layoutName })
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container"></param>
		/// <param name="setup"></param>
		public MainPage(IUnityContainer container, MainPageSetup setup)
		{
			myContainer = container;
			myPageSetup = setup;

			InitializeComponent();

			myBusyVM = new BusyIndicatorVM();
			myBusyIndicator.DataContext = myBusyVM;
			// Components that resolve IBusyIndicator from this container get the same view model
			// that myBusyIndicator is bound to.
			container.RegisterInstance<IBusyIndicator>(myBusyVM);

			// Opacity stays at 0 until the first timer tick after Loaded.
			Opacity = 0;
			// layout
			myPageLayout.LoadLayoutDocking(myDockingManager, myPageSetup, "");
			#region Navigator and input data pane
			// By default the H data and detail panes and the navigator are shown and the V panes
			// hidden; any exception here is ignored and construction continues.
			try
			{
				myPaneDataV.IsHidden = true;
				myPaneDetailV.IsHidden = true;
				myPaneDataH.IsHidden = false;
				myPaneDetailH.IsHidden = false;
				myPaneNavigator.IsHidden = false;
			}
			catch (Exception)
			{
			}
			#endregion

			myTimer = new DispatcherTimer();
			myTimer.Tick += new EventHandler(myTimer_Tick);
			// With a 10 ms interval, the tick handler stops the timer, so opacity is set once per
			// Loaded.
			myTimer.Interval = new TimeSpan(0, 0, 0, 0, 10);
		}
		#endregion

		#region Variables
		private DispatcherTimer myTimer;
		private IUnityContainer myContainer;
		private bool myUndoButtonsHidden = false;
		private TypeRibbon myRibbonDestination = TypeRibbon.Telerik;
		private MainPageSetup myPageSetup;
		private MainPageLayout myPageLayout = new MainPageLayout();
		private BusyIndicatorVM myBusyVM;
		#endregion

		#region Event handler
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The controller is resolved by name as object, and it is notified only if the result
			// implements IMainRegionControler.
			if (myContainer.Resolve<object>("MainRegionController") is IMainRegionControler region)
			{
				region.OnViewLoaded();
			}

			myTimer.Start();
		}

		private void myTimer_Tick(object sender, EventArgs e)
		{
			myTimer.Stop();
			Opacity = 1;
		}
		#endregion

		#region Methods
		public void SaveLayoutDocking()
		{
			myPageLayout.SaveLayoutDocking(myDockingManager, myPageSetup);
		}

		void IFrameworkLayout.SwitchLayout(TypeLayout layout, string taskIdent, bool customLayout)
		{
			myPageLayout.SwitchLayout(myDockingManager, layout, myPageSetup, taskIdent, customLayout);
		}

		void IFrameworkLayout.SwitchLayout(TypeLayout layout, string taskIdent)
		{
			myPageLayout.SwitchLayout(myDockingManager, layout, myPageSetup, taskIdent, false);
		}

		bool IFrameworkLayout.NavigatorHidden
		{
			get { return myPaneNavigator.IsHidden; }
			set
			{
				// Assigning the current value does nothing.
				if (((IFrameworkLayout)this).NavigatorHidden == value) return;
				myPaneNavigator.IsHidden = value;
			}
		}

		bool IFrameworkLayout.UndoButtonsHidden
		{
			get { return myUndoButtonsHidden; }
			set { myUndoButtonsHidden = value; }
		}

		/// <summary>
		/// In the NDD layout this refers to myPaneDataH, otherwise to myPaneDataV. First throws
		/// InvalidOperationException if no pane has that name.
		/// </summary>
		bool IFrameworkLayout.DataHidden
		{
			get
			{
				if (myPageLayout.LayoutType == TypeLayout.NDD)
				{
					return myDockingManager.Panes.First(p => p.Name == "myPaneDataH").IsHidden;
				}
				else
				{
					return myDockingManager.Panes.First(p => p.Name == "myPaneDataV").IsHidden;
				}
			}
			set
			{
				// When the pane is already in the requested state, the setter returns before
				// touching it.
				if (((IFrameworkLayout)this).DataHidden == value)
					return;
				if (myPageLayout.LayoutType == TypeLayout.NDD)
				{
					RadPane pane = myDockingManager.Panes.First(p => p.Name == "myPaneDataH");
					if (pane.IsHidden != value)
					{
						pane.IsHidden = true;
						pane.IsHidden = value;
					}
				}
				else
				{
					RadPane pane = myDockingManager.Panes.First(p => p.Name == "myPaneDataV");
					if (pane.IsHidden != value)
					{
						pane.IsHidden = true;
						pane.IsHidden = value;
					}
				}
			}
		}

		/// <summary>
		/// Same pane choice as DataHidden: myPaneDetailH for NDD, myPaneDetailV otherwise.
		/// </summary>
		bool IFrameworkLayout.DetailHidden
		{
			get
			{
				if (myPageLayout.LayoutType == TypeLayout.NDD)
				{
					return myDockingManager.Panes.First(p => p.Name == "myPaneDetailH").IsHidden;
				}
				else
				{
					return myDockingManager.Panes.First(p => p.Name == "myPaneDetailV").IsHidden;
				}
			}
			set
			{
				if (((IFrameworkLayout)this).DetailHidden == value)
					return;
				if (myPageLayout.LayoutType == TypeLayout.NDD)
				{
					RadPane pane = myDockingManager.Panes.First(p => p.Name == "myPaneDetailH");
					if (pane.IsHidden != value)
					{
						pane.IsHidden = true;
						pane.IsHidden = value;
					}
				}
				else
				{
					RadPane pane = myDockingManager.Panes.First(p => p.Name == "myPaneDetailV");
					if (pane.IsHidden != value)
					{
						pane.IsHidden = true;
						pane.IsHidden = value;
					}
				}
			}
		}

		/// <summary>
		/// The docking manager is the area plug-ins get for content outside ribbon and status bar.
		/// </summary>
		FrameworkElement IFrameworkLayout.AreaWithoutRibbbonAndStatus
		{
			get { return myDockingManager; }
		}

		void IFrameworkLayout.DockingRefresh()
		{
		}

		void IFrameworkLayout.SetFocus()
		{
			myPaneMaine.Focus();
		}

		TypeRibbon IFrameworkLayout.RibbonDestination
		{
			// myRibbonDestination is initialised to Telerik and never assigned elsewhere in this
			// class.
			get { return myRibbonDestination; }
		}
		#endregion
	}
}
