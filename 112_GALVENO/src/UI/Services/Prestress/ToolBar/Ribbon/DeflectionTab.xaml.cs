/*
 * Code-behind for a ribbon tab that, once loaded, adjusts controls inside its embedded view
 * groups.
 */
using System.Windows;
using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for DeflectionTab.xaml
	/// </summary>
	public partial class DeflectionTab : RibbonTabItem
	{
		public DeflectionTab()
		{
			InitializeComponent();
		}



		private void RibbonTabItem_Loaded(object sender, RoutedEventArgs e)
		{
			// The member label replaces the tendon-points label. Hidden rather than Collapsed
			// keeps each control's layout space.
			viewUncoiledGroup.labelTendonPoints.Visibility = Visibility.Hidden;
			viewUncoiledGroup.labelMember.Visibility = Visibility.Visible;
			viewBeamGroup.view3D.Visibility = Visibility.Hidden;
		}
	}
}
