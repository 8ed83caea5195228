namespace SyneLin.WsBase.ReportPlugIn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Common;
    using Common.PlugIn;
    using SyneLin.Controls.Report;
    using Unity;

    /// <summary>
    /// The report plug-in's view model: it keeps the report's providers, the report type (the
    /// plug-in's actual task) and what the licence allows (export), makes the report from its
    /// providers, shows it and lets the providers' setup controls navigate in it.
    /// </summary>
    public class ReportEditorVM : VMController<object, object>, IReportNavigationService
    {
        protected List<ReportProviderItem> myListProviders = new List<ReportProviderItem>();
        protected TypeReport myTypeReport = TypeReport.Brief;
        private IList<IReportProvider> myProviders;
        private bool myIsEnabled = true;
        private bool myIsEnabledExport;
        private bool myDisabledExportByStudent;
        private bool myIsEnabledRefresh;
        private ContentControl myReportView;
        private WebBrowser myBrowser;

        public ReportEditorVM(IUnityContainer container, IPlugIn owner) : base(container, owner)
        {
        }

        protected override IWrController<object> CreateDataWrapper(IUnityContainer container, IUrService ur) => null;

        protected override object CreateSetupWrapper(IUnityContainer container, IUrService ur) => null;

        /// <summary>The report's providers, in the order the report takes them.</summary>
        public IList<IReportProvider> ListProviders
        {
            get { return myProviders; }
            set
            {
                myProviders = value;
                myListProviders = value == null ? new List<ReportProviderItem>() : value.Select(p => new ReportProviderItem(p)).ToList();
                RaisePropertyChanged(nameof(ListProviders));
            }
        }

        /// <summary>The same as <see cref="ListProviders"/>.</summary>
        public IList<IReportProvider> ReportProviders
        {
            get { return ListProviders; }
            set { ListProviders = value; }
        }

        public bool IsEnabled
        {
            get { return myIsEnabled; }
            set { myIsEnabled = value; RaisePropertyChanged(nameof(IsEnabled)); }
        }

        /// <summary>Whether the licence lets the report be exported.</summary>
        public bool IsEnabledExport
        {
            get { return myIsEnabledExport; }
            set { myIsEnabledExport = value; RaisePropertyChanged(nameof(IsEnabledExport)); }
        }

        public bool DisabledExportByStudent
        {
            get { return myDisabledExportByStudent; }
            set { myDisabledExportByStudent = value; RaisePropertyChanged(nameof(DisabledExportByStudent)); }
        }

        /// <summary>The same as <see cref="IsEnabledExport"/>.</summary>
        public bool IsLicensed
        {
            get { return IsEnabledExport; }
            set { IsEnabledExport = value; }
        }

        /// <summary>The same as <see cref="DisabledExportByStudent"/>.</summary>
        public bool IsDemo
        {
            get { return DisabledExportByStudent; }
            set { DisabledExportByStudent = value; }
        }

        public TypeReport ReportType
        {
            get { return myTypeReport; }
            set { myTypeReport = value; RaisePropertyChanged(nameof(ReportType)); }
        }

        /// <summary>Whether the shown report is older than the data (the refresh button is on).</summary>
        public bool IsEnabledRefresh => myIsEnabledRefresh;

        public string ReportUrl { get; set; }

        public string ReportWithHeaderUrl { get; set; }

        /// <summary>Where the providers' setup controls navigate the shown report.</summary>
        public IReportNavigationService ReportNavigation => this;

        /// <summary>The plug-in's task is the report's type.</summary>
        public override string TaskID
        {
            get { return base.TaskID; }
            set
            {
                base.TaskID = value;
                ReportTaskID task;
                if (Enum.TryParse(value, out task))
                    ReportType = task == ReportTaskID.ReportPlugIn_Detailed ? TypeReport.Detailed : task == ReportTaskID.ReportPlugIn_BriefOnePage ? TypeReport.OnePage : TypeReport.Brief;
            }
        }

        public void SetEnableRefreshButton(bool enable)
        {
            myIsEnabledRefresh = enable;
            RaisePropertyChanged(nameof(IsEnabledRefresh));
        }

        /// <summary>
        /// The report of <see cref="ReportType"/> from the providers that give one, as a task not yet
        /// started: the caller adds its continuation first. The first provider's document is the
        /// report; a one-page report takes only the providers that go into it.
        /// </summary>
        public Task<DocumentIdentifierData> CreateReport(CancellationToken token)
        {
            List<IReportProvider> providers = myListProviders.Select(p => p.Provider).Where(p => p != null && p.IsReport == true).ToList();
            TypeReport type = myTypeReport;
            CultureInfo culture = CultureInfo.CurrentUICulture;
            return new Task<DocumentIdentifierData>(() =>
            {
                DocumentIdentifierData document = null;
                foreach (IReportProvider provider in providers)
                {
                    token.ThrowIfCancellationRequested();
                    if (type == TypeReport.OnePage && !provider.AddInBriefOnPageReport())
                        continue;
                    Task<DocumentIdentifierData> part = provider.CreateReport(culture, type, null);
                    if (part == null)
                        continue;
                    if (part.Status == TaskStatus.Created)
                        part.Start();
                    part.Wait(token);
                    if (document == null)
                        document = part.Result;
                }
                return document;
            }, token);
        }

        /// <summary>The same as <see cref="CreateReport"/>.</summary>
        public Task<DocumentIdentifierData> GenerateReport(CancellationToken token) => CreateReport(token);

        /// <summary>
        /// Writes the report at <see cref="ReportUrl"/> (the plain one, without its header) as a Word
        /// document, as the report view's export does.
        /// </summary>
        public void GenerateWordFromCmd(string outputPath)
        {
            string source = new Uri(ReportUrl).LocalPath;
            new PrideZa.DocGen.Interop.NativeReportDocumentConverter().ConvertHtmlToWord(new PrideZa.Reporting.Abstractions.ReportConversionRequest
            {
                SourceHtml = System.IO.File.ReadAllText(source),
                OriginalFileAddress = source,
                OutputPath = outputPath,
            });
        }

        /// <summary>Makes the report anew and shows it when it is done.</summary>
        public virtual void RefreshReports()
        {
            SetEnableRefreshButton(false);
            CancellationTokenSource source = new CancellationTokenSource();
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            Task<DocumentIdentifierData> task = CreateReport(source.Token);
            task.ContinueWith(t =>
            {
                source.Dispose();
                if (t.Status == TaskStatus.RanToCompletion && t.Result != null)
                    dispatcher.BeginInvoke(new Action(() => ShowReport(t.Result)));
            });
            task.Start();
        }

        /// <summary>Shows the document in the report view.</summary>
        protected void ShowReport(DocumentIdentifierData document)
        {
            ReportUrl = ReportWithHeaderUrl = document.Url ?? document.Path;
            RaisePropertyChanged(nameof(ReportUrl));
            if (myBrowser != null && ReportUrl != null)
                myBrowser.Navigate(new Uri(ReportUrl));
        }

        public void Navigate(string paragraphID)
        {
            if (myBrowser != null && ReportUrl != null)
                myBrowser.Navigate(new Uri(ReportUrl + "#" + paragraphID));
        }

        /// <summary>The view that shows the report.</summary>
        public override Control GetMainControl()
        {
            if (myReportView == null)
            {
                myBrowser = new WebBrowser();
                myReportView = new ContentControl { Content = myBrowser };
                if (ReportUrl != null)
                    myBrowser.Navigate(new Uri(ReportUrl));
            }
            return myReportView;
        }

        protected override void OnDispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && myBrowser != null)
            {
                myBrowser.Dispose();
                myBrowser = null;
                myReportView = null;
            }
        }
    }
}
