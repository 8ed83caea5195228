/*
 * User control that passes a report navigation service to its myParagraphs child through
 * ConnectNavigationService and sets that reference back to null in Dispose.
 */
using SyneLin.Controls.Report;
using PrideZa.SMember.ViewModels.Report;
using Prism.Regions;
using System;
using System.Windows.Controls;


namespace PrideZa.SMember.Views.Report
{
    /// <summary>
    /// Interaction logic for ReportDataView.xaml
    /// </summary>
    public partial class ReportDataView : UserControl
    {
        private bool disposed = false;

        public ReportDataView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A later call replaces the service, and passing null detaches it as Dispose does.
        /// </summary>
        public void ConnectNavigationService(IReportNavigationService navigation)
        {
            this.myParagraphs.NavigationService = navigation;
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A repeated call returns here, so the reference is cleared only on the first call.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                this.myParagraphs.NavigationService = null;
            }

            disposed = true;
        }
    }
}
