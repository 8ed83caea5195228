/*
 * Ribbon tab whose UpdateVisibility reads the SingleCheckViewModel from DataContext, resets the
 * member-creation buttons, collapses them by protection checks and project code, and enables one
 * of its two groups by report type. It then asks the view model to refresh the ribbon.
 */
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	public partial class DesignMembers : Fluent.RibbonTabItem, IUpdateVisibility
	{
		#region Interface

		public DesignMembers()
		{
			this.InitializeComponent();
		}

		public void UpdateVisibility()
		{
			var viewModel = this.DataContext as SingleCheckViewModel;

			// Resetting to Visible first makes each call start fresh, so a button hidden by an
			// earlier call shows again once its condition no longer holds.
			this.memberGroup.newMember1D.Visibility = Visibility.Visible;
			this.memberGroup.newMember2D2.Visibility = Visibility.Visible;

			if (Protection1D() == false)
			{
				this.memberGroup.newMember1D.Visibility = Visibility.Collapsed;
			}
			var is2dCode = viewModel.Project.ProjectData.Code == GALVENO.Code.CountryCode.Slovakia;
			// Slovakia projects hide the 2D button even when the 2D protection check passes.
			if (Protection2D() == false || is2dCode)
			{
				this.memberGroup.newMember2D2.Visibility = Visibility.Collapsed;
			}

			this.memberGroup.Visibility = viewModel.IsStandAloneRCSVisibility;

			bool caseStandaloneReport = viewModel.Project.ResultPresentationSetting.ActualReportType == UI.Services.Concrete.ReinforcedSection.ActualReportType.StandardReport;
			// The two groups are enabled in opposite cases: a standard report enables the member
			// group, and any other report type enables the print group.
			this.memberGroup.IsEnabled = caseStandaloneReport;
			this.printGroup.IsEnabled = viewModel.Project.ResultPresentationSetting.ActualReportType != UI.Services.Concrete.ReinforcedSection.ActualReportType.StandardReport;
			(this.DataContext as SingleCheckViewModel).UpdateRibbonAndButtons();
		}

		/// <summary>
		/// Check Protection
		/// </summary>
		private bool Protection1D()
		{
			return (this.DataContext as SingleCheckViewModel).Protection1D();
		}

		/// <summary>
		/// Check Protection
		/// </summary>
		private bool Protection2D()
		{
			return (this.DataContext as SingleCheckViewModel).Protection2D();
		}

		#endregion End of interface
	}
}
