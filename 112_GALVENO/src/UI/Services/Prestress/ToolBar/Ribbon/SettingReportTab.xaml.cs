/*
 * Code-behind for a ribbon tab that embeds a ReportGroup and, once loaded, hides that group's
 * three report-all toggles.
 */
using Fluent;
using System.Windows;



namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for SettingReportTab.xaml
	/// </summary>
	public partial class SettingReportTab : RibbonTabItem
	{



		public SettingReportTab()
		{
			InitializeComponent();
		}



		private void RibbonTabItem_Loaded(object sender, RoutedEventArgs e)
		{
			// Hidden rather than Collapsed keeps the space the toggles occupy in the group's
			// layout.
			ReportGroup.ReportAllBrief.Visibility = Visibility.Hidden;
			ReportGroup.ReportAllStandard.Visibility = Visibility.Hidden;
			ReportGroup.ReportAllDetailed.Visibility = Visibility.Hidden;
		}
	}
}
