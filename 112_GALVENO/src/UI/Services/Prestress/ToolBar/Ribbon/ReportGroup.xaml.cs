/*
 * Keeps three report-level toggles mutually exclusive and resets the view model's beam report type
 * when the active toggle is cleared. Checking a toggle unchecks the other two in code. Unchecking
 * one sets BeamReportType to NoReport only if the stored type still matches that toggle's level.
 */
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.Settings.PresentationSettings.PrefSettView;
using Fluent;
using System.Windows;
using System.Windows.Controls.Primitives;



namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for ReportGroup.xaml
	/// </summary>
	public partial class ReportGroup : RibbonGroupBox
	{



		public ReportGroup()
		{
			InitializeComponent();
		}



		private void CheckedBrief(object sender, RoutedEventArgs e)
		{
			// Clearing the other toggles here raises their Unchecked handlers, which act only if
			// their own level is still stored.
			ReportAllStandard.IsChecked = false;
			ReportAllDetailed.IsChecked = false;
		}



		private void UncheckedBrief(object sender, RoutedEventArgs e)
		{
			// Only a stored Brief is cleared, so a different level is never overwritten. For
			// example, with Standard stored, unchecking Brief leaves Standard in place. Without a
			// TendonDesignerViewModel as DataContext nothing happens.
			if (DataContext is TendonDesignerViewModel model
					&& model.PresentationSettings.UncoiledView.BeamReportType == BeamReportType.Brief)
				model.PresentationSettings.UncoiledView.BeamReportType = BeamReportType.NoReport;
		}



		private void CheckedStandard(object sender, RoutedEventArgs e)
		{
			ReportAllBrief.IsChecked = false;
			ReportAllDetailed.IsChecked = false;
		}



		private void UncheckedStandard(object sender, RoutedEventArgs e)
		{
			// The same guard applies here: NoReport is written only while Standard is the stored
			// type.
			if (DataContext is TendonDesignerViewModel model
					&& model.PresentationSettings.UncoiledView.BeamReportType == BeamReportType.Standard)
				model.PresentationSettings.UncoiledView.BeamReportType = BeamReportType.NoReport;
		}



		private void CheckedDetailed(object sender, RoutedEventArgs e)
		{
			ReportAllBrief.IsChecked = false;
			ReportAllStandard.IsChecked = false;
		}



		private void UncheckedDetailed(object sender, RoutedEventArgs e)
		{
			// Same guard: only a stored Detailed is reset to NoReport.
			if (DataContext is TendonDesignerViewModel model
					&& model.PresentationSettings.UncoiledView.BeamReportType == BeamReportType.Detailed)
				model.PresentationSettings.UncoiledView.BeamReportType = BeamReportType.NoReport;
		}
	}
}
