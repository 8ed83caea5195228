/*
 * Project ribbon tab that names its workspace, inspector and model explorer views through
 * IRibbonTab and, when the developer user mode is active, adds a DeveGroup to itself after loading
 * its XAML.
 */
using System;
using GALVENO.UI.Common.Interface;
using SyneLin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.ModelExplorer;
using PrideZa.Plugin;
using PrideZa.RedesignElevation.Presentation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for ProjectTab.xaml
	/// </summary>
	public partial class ProjectTab : RadRibbonTab, IRibbonTab
	{
		public string ContentView => nameof(DRWorkspaceView);

		/// <summary>
		/// Only the view names are given; each of the three type members returns null.
		/// </summary>
		public Type ContentViewType => null;

		public string DataView => nameof(DRInspectorView);

		public Type DataViewType => null;

		public string NavigatorView => nameof(DRModelExplorerView);

		public Type NavigatorViewType => null;

        public ProjectTab()
		{
			this.InitializeComponent();

			if (AppUserMode.IsActive(AppUserModeType.Developer))
			{
				this.AddChildItem(new DeveGroup());
			}
		}
	}
}
