namespace SyneLin.Controls.Report
{
    using System.Windows.Controls;

    /// <summary>
    /// The list of a report's paragraphs (<see cref="ReportParagraphVM"/> items) in the report
    /// setup; choosing a paragraph makes the navigation service show it in the report.
    /// </summary>
    public class ReportPragraphsControl : ListBox
    {
        /// <summary>Gets or sets the service that moves the report to a paragraph; null while none is connected.</summary>
        public IReportNavigationService NavigationService { get; set; }

        /// <summary>Navigates the report to the paragraph just chosen.</summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (this.NavigationService != null && this.SelectedItem is ReportParagraphVM paragraph)
            {
                this.NavigationService.Navigate(paragraph.ParagraphID);
            }
        }
    }
}
