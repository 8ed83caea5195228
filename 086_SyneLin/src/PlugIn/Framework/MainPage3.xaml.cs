/*
 * Code-behind for a page whose docking area is a Telerik RadDocking. The constructor builds the
 * XAML controls and then runs the base post-initialization. The DataHidden and NavigatorHidden
 * flags map directly onto the IsHidden state of two panes.
 */
using System.Windows;
using Unity;
using Telerik.Windows.Controls;
using GALVENO.UI.Common.Events;
using DW = System.Drawing;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// Telerik implementation
	/// </summary>
	public partial class MainPage3 : MainPageBase
	{
		#region Public Constructors

		public MainPage3(IUnityContainer container, MainPageSetup setup)
			: base(container, setup)
		{
			this.InitializeComponent();
			// This must follow InitializeComponent, because the base class loads the layout into
			// dockingManager, which the XAML creates.
			this.PostInitializeComponent();
		}

		#endregion Public Constructors

		#region Public Properties

		public override RadDocking DockingManager
		{
			get { return dockingManager; }
		}

		public override bool DataHidden
		{
			get { return this.myPaneData.IsHidden; }
			set
			{
				// The pane is written only when the value actually changes, so setting the same
				// value causes no pane update.
				if (DataHidden != value)
					this.myPaneData.IsHidden = value;
			}
		}

		public override bool NavigatorHidden
		{
			get { return this.myPaneNavigator.IsHidden; }
			set
			{
				if (NavigatorHidden != value)
					this.myPaneNavigator.IsHidden = value;
			}
		}

		#endregion Public Properties
	}
}
