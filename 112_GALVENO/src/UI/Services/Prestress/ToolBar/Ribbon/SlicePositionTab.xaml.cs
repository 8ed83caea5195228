/*
 * Code-behind for a ribbon tab that tailors its embedded view groups when it loads.
 */
using Fluent;
using System.Windows;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for SlicePositionTab.xaml
	/// </summary>
	public partial class SlicePositionTab : RibbonTabItem
	{
		public SlicePositionTab()
		{
			InitializeComponent();
		}



		private void RibbonTabItem_Loaded(object sender, RoutedEventArgs e)
		{
			// On Loaded, the tendon-points label is hidden, the member label is shown, and the
			// view3D control is hidden while keeping its layout space.
			viewUncoiledGroup.labelTendonPoints.Visibility = Visibility.Hidden;
			viewUncoiledGroup.labelMember.Visibility = Visibility.Visible;
			viewBeamGroup.view3D.Visibility = Visibility.Hidden;
		}
	}
}
