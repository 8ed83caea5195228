/*
 * Ribbon group whose three toggles for brief, summary and detailed reports act as one exclusive
 * choice. Checking a toggle unchecks the other two, stores the view model's current navigation
 * state in DocControllerState and navigates to the matching all-document view. Unchecking a toggle
 * resets the project's ActualReportType to Standard and navigates back to the stored state, but
 * only when ActualReportType still names that toggle's report type. Because clearing the other
 * toggles raises their Unchecked handlers, those handlers run before the newly checked toggle
 * navigates.
 */
using System.Windows;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.Report
{
    /// <summary>
    /// Interaction logic for ReportGroup.xaml
    /// </summary>
    public partial class ReportGroup : RibbonGroupBox
    {
        /// <summary>
        /// Registered with a Collapsed default, so the value stays Collapsed until it is set or
        /// bound.
        /// </summary>
        public static readonly DependencyProperty ReportVisibilityProperty = DependencyProperty.Register(
            "ReportVisibility", typeof(Visibility), typeof(ReportGroup), new FrameworkPropertyMetadata(Visibility.Collapsed));
        public Visibility ReportVisibility
        {
            get
            {
                return (Visibility)GetValue(ReportVisibilityProperty);
            }
            set
            {
                SetValue(ReportVisibilityProperty, value);
            }
        }


        /// <summary>
        /// Starts at Sections, so unchecking a toggle before any toggle has been checked navigates
        /// back to the section view.
        /// </summary>
        private ConcServicePresentStateEnum docControllerState = ConcServicePresentStateEnum.Sections;
        public ConcServicePresentStateEnum DocControllerState
        {
            set
            {
                // Only the four input views are stored; any other value, such as a report view, is
                // ignored and the previous value is kept. For example, with DesignMembers stored
                // and ControlerState at BriefDocumentAll when the summary toggle is checked, the
                // stored state stays DesignMembers, so unchecking returns to the design-member
                // view rather than to another report.
                switch (value)
                {
                    case ConcServicePresentStateEnum.Sections:
                    case ConcServicePresentStateEnum.DesignMembers:
                    case ConcServicePresentStateEnum.ReinforcedCrossSections:
                    case ConcServicePresentStateEnum.Materials:
                        docControllerState = value;
                        break;                 
                }
            }
            get { return docControllerState; }
        }
        public ReportGroup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clears the summary and detailed toggles first, so only the brief toggle remains checked.
        /// </summary>
        private void CheckedBrief(object sender, RoutedEventArgs e)
        {
            reportAllSumary.IsChecked = false;
            reportAllDetailed.IsChecked = false;

            // Navigation happens only when the toggle actually reads as checked.
            if (reportAllBrief.IsChecked == true)
            {
                var viewModel = DataContext as SingleCheckViewModel;
                // The state is stored before navigating away, so UncheckedBrief can later return
                // to it.
                DocControllerState = viewModel.ControlerState;
                viewModel.NavigateCommand.Execute(ConcServicePresentStateEnum.BriefDocumentAll);
            }
        }

        private void UncheckedBrief(object sender, RoutedEventArgs e)
        {

            var viewModel = DataContext as SingleCheckViewModel;
            // If ActualReportType is no longer BriefReport, the handler does nothing and does not
            // navigate back.
            if ((viewModel != null) &&
                (viewModel.Project.ResultPresentationSetting.ActualReportType == ActualReportType.BriefReport))
            {
                viewModel.Project.ResultPresentationSetting.ActualReportType = ActualReportType.Standard;
                viewModel.NavigateCommand.Execute(DocControllerState);
            }
        }

        /// <summary>
        /// Handles the summary toggle even though its name says Standard; it clears the brief and
        /// detailed toggles and navigates to SummaryDocumentAll.
        /// </summary>
        private void CheckedStandard(object sender, RoutedEventArgs e)
        {
            reportAllBrief.IsChecked = false;
            reportAllDetailed.IsChecked = false;

            if (reportAllSumary.IsChecked == true)
            {
                var viewModel = DataContext as SingleCheckViewModel;
                DocControllerState = viewModel.ControlerState;
                viewModel.NavigateCommand.Execute(ConcServicePresentStateEnum.SummaryDocumentAll);
            }
        }

        /// <summary>
        /// Resets only when ActualReportType is Summary, and then returns to the stored view.
        /// </summary>
        private void UncheckedStandard(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SingleCheckViewModel;
            if ((viewModel != null) &&
                (viewModel.Project.ResultPresentationSetting.ActualReportType == ActualReportType.Summary))
            {
                viewModel.Project.ResultPresentationSetting.ActualReportType = ActualReportType.Standard;
                viewModel.NavigateCommand.Execute(DocControllerState);
            }
        }

        /// <summary>
        /// Clears the brief and summary toggles, stores the current view and navigates to
        /// DetailedDocumentAll.
        /// </summary>
        private void CheckedDetailed(object sender, RoutedEventArgs e)
        {
            reportAllBrief.IsChecked = false;
            reportAllSumary.IsChecked = false;

            if (reportAllDetailed.IsChecked == true)
            {
                var viewModel = DataContext as SingleCheckViewModel;
                DocControllerState= viewModel.ControlerState;
                viewModel.NavigateCommand.Execute(ConcServicePresentStateEnum.DetailedDocumentAll);
            }
        }

        private void UncheckedDetailed(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as SingleCheckViewModel;
            // Resets to Standard and navigates back only when ActualReportType is still
            // DetailedReport.
            if ((viewModel != null) &&
                (viewModel.Project.ResultPresentationSetting.ActualReportType == ActualReportType.DetailedReport))
            {
                viewModel.Project.ResultPresentationSetting.ActualReportType = ActualReportType.Standard;
                viewModel.NavigateCommand.Execute(DocControllerState);
            }
        }
    }
}
