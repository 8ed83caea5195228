/*
 * Base class for main pages that send every layout operation to one MainPageLayout2 instance. Each
 * call passes the subclass's DockingManager and the page setup. Once a subclass has built its
 * controls, PostInitializeComponent loads the docking layout and subscribes LayoutChanged to
 * ribbon selection changes. Each ribbon change then switches to a custom vertical layout keyed by
 * the selected value.
 */
using System;
using System.Reflection;
using DW = System.Drawing;
using System.Windows;
using System.Windows.Controls;

using Unity;
using CI.DiagnosticsNamespace;
using CI.GlobalizationNamespace;
using Fluent;
using Prism.Events;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.Navigation;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Setups;
using SyneLin.WsBase;
using SyneLin.WsBase.PlugIn.Framework;

namespace SyneLin.PlugIn.Framework
{
	public abstract class MainPageBase : UserControl, IFrameworkLayout
	{
		#region Data

		private readonly IUnityContainer container;
		private readonly MainPageSetup pageSetup;
		private readonly MainPageLayout2 pageLayout = new MainPageLayout2();

		#endregion Data

		#region Public Constructors

		protected MainPageBase(IUnityContainer container, MainPageSetup setup)
		{
			this.container = container;
			this.pageSetup = setup;
		}

		#endregion Public Constructors

		#region Protected Methods

		/// <summary>
		/// Subclasses call this after InitializeComponent, since the abstract DockingManager must
		/// already exist. The layout is loaded with an empty task identifier.
		/// </summary>
		protected void PostInitializeComponent()
		{
			this.pageLayout.LoadLayoutDocking(DockingManager, pageSetup, String.Empty);

			container.Resolve<IEventAggregator>().GetEvent<RibbonSelectionChangedEvent>()?.Subscribe(LayoutChanged);
		}
		#endregion Protected Methods

		#region Public Properties

		public FrameworkElement AreaWithoutRibbbonAndStatus
		{
			get { return null; }
		}

		public virtual bool DataHidden { get; set; }

		public virtual bool DetailHidden { get; set; }

		public virtual bool NavigatorHidden
		{
			// Unless overridden, the navigator always reports hidden and ignores writes.
			get { return true; }
			set { }
		}

		public abstract RadDocking DockingManager { get; }

		public TypeRibbon RibbonDestination
		{
			get { return TypeRibbon.Telerik; }
		}

		public bool UndoButtonsHidden { get; set; }

		#endregion Public Properties

		#region Public Methods

		public void DockingRefresh()
		{
		}

		public void LayoutChanged(string obj)
		{
			// A null ribbon selection becomes an empty string. The orientation is always vertical
			// and the layout is always treated as custom.
			this.pageLayout.SwitchLayout(DockingManager, TypeLayout.Vertical, this.pageSetup, (obj ?? String.Empty), true);
		}

		public void SaveLayoutDocking()
		{
			this.pageLayout.SaveLayoutDocking(DockingManager, pageSetup);
		}

		public void SetFocus()
		{
		}

		public void SwitchLayout(TypeLayout layout, string taskIdent, bool customLayout)
		{
			this.pageLayout.SwitchLayout(DockingManager, layout, pageSetup, taskIdent, customLayout);
		}

		/// <summary>
		/// Same as the three-argument overload with customLayout set to false.
		/// </summary>
		public void SwitchLayout(TypeLayout layout, string taskIdent)
		{
			SwitchLayout(layout, taskIdent, false);
		}

		/// <summary>
		/// The controller is resolved by name as object. A result that does not implement
		/// IMainRegionControler becomes null, and the call is skipped.
		/// </summary>
		protected void OnLoaded(object sender, RoutedEventArgs e)
		{
			// MainRegionControler
			IMainRegionControler controler = container.Resolve<object>("MainRegionController") as IMainRegionControler;
			if (controler != null)
				controler.OnViewLoaded();
		}
		#endregion Public Methods
	}
}
