using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Controls;
using FrameModeler.ViewModels;
using SyneLin.Common;
using SyneLin.Common.PlugIn;

namespace FrameModeler
{
    /// <summary>
    /// The frame project's report for the report plug-in: there is a report once the project is
    /// calculated. The report's chapters and its setup are in no file: no setup control and no
    /// document are made.
    /// </summary>
    public class ReportProvider : IReportProvider
    {
        private readonly MainViewModel myViewModel;

        public ReportProvider(MainViewModel viewModel)
        {
            myViewModel = viewModel;
        }

        public bool? IsReport => myViewModel != null && myViewModel.IsCalculate;

        public bool AddInBriefOnPageReport()
        {
            return false;
        }

        public void GetReportSetupControl(TypeReport type, Action<Control> callback)
        {
            callback(null);
        }

        public Task<DocumentIdentifierData> CreateReport(CultureInfo culture, TypeReport type, IEnumerable<ModelItemIdentifier> items)
        {
            return Task.FromResult<DocumentIdentifierData>(null);
        }
    }
}
