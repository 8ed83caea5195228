/*
 * Ribbon tab from markup that hides a tendon-points label inside a child group once loaded.
 */
using System.Windows;
using GALVENO.UI.Common;
using GALVENO.UI.Controls;
using Fluent;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for TendonsSummaryTab.xaml
	/// </summary>
	public partial class TendonsSummaryTab : RibbonTabItem
	{
		public TendonsSummaryTab()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Collapsed, unlike Hidden, also frees the label's layout space.
		/// </summary>
		private void RibbonTabItem_Loaded(object sender, RoutedEventArgs e)
		{
			viewUncoiledGroup.labelTendonPoints.Visibility = Visibility.Collapsed;
		}

	}
}
