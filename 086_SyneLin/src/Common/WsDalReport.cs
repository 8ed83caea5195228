using System;
using System.Threading.Tasks;
using SyneLin.Services;
using SyneLin.WsLib;
using Unity;
using SyneLin.Controls.Html;


namespace SyneLin.Common
{
    /// <summary>
    /// Common abstract prototype of report creation. The instance per a session is required!
    /// </summary>
    /// <typeparam name="T">WCF report interface for the service called</typeparam>
    /// <typeparam name="D">type of report data</typeparam>
    public class WsDalReport<T, D> : IWsDalReport<D>, IDisposable where T : class, IWsReport where D : class
    {
        /// <summary>
        /// Report generation time limit in miliseconds
        /// </summary>
        const int ReportGenerationTimeLimit = 30000;
        IWsPipe myService;
        string myInstance;
        /// <summary>
        /// Guid.Empty means no report. The same GuidParam object is passed to service calls; only
        /// its Value changes.
        /// </summary>
        GuidParam myReportId;

        /// <summary>
        /// Accessor to a report service runinig. 
        /// The instance per a session is required!
        /// </summary>
        /// <param name="service">accessor to a project service running</param>
        /// <param name="instance">Unique instance name. Set to null to get application default instance</param>
        public WsDalReport(IWsPipe service, string instance = null)
        {
            myService = service;
            myInstance = instance;
            myReportId = new GuidParam() { Value = Guid.Empty };
        }

        /// <summary>
        /// Change instance to server separate report contexts. Sereral report can serve in the project session
        /// </summary>
        public string Instance { set { myInstance = value; } }

        /// <summary>
        /// True if report has been created and is accessible. Return false on communication error with service. 
        /// </summary>
        public bool IsCreated
        {
            get { return myReportId.Value != Guid.Empty; }
        }

        /// <summary>
        /// Create report
        /// </summary>
        /// <param name="data">report data with input for report generation.</param>
        /// <param name="callbackDoc">callback for DocumentIdentifierData returned from service.</param>
        public void CreateReport(D data, Action<DocumentIdentifierData> callbackDoc)
        {
            // The new id is set before the call, so IsCreated is already true while the request is
            // pending.
            this.myReportId.Value = Guid.NewGuid();
            myService.Invoke<T, DocumentIdentifierData>(myInstance, "CreateReport", new object[] { myReportId, DataSerializer<D>.WriteBIN(data) }, (ret) =>
            {
                // A null answer means creation failed: the id is reset and callbackDoc is not
                // called.
                if (ret == null)
                    this.myReportId.Value = Guid.Empty;
                else
                {
                    OnCreateReport(ret);
                    if (callbackDoc != null)
                        callbackDoc(ret);
                }
            });
        }
        /// <summary>
        /// Returns a task (not started) that creates the report and waits for the service answer.
        /// </summary>
        /// <param name="data">report data with input for report generation.</param>
        /// <returns></returns>
        public Task<DocumentIdentifierData> CreateReport(D data)
        {
            // The task is returned unstarted; the caller must Start it. It uses its own local id,
            // so IsCreated and DeleteReport do not apply to this report.
            Task<DocumentIdentifierData> task = new Task<DocumentIdentifierData>(() =>
            {
                DocumentIdentifierData doc = null;
                using System.Threading.ManualResetEvent myEvent = new (false);
                GuidParam myReportId = new GuidParam() { Value = Guid.Empty };
                myReportId.Value = Guid.NewGuid();
                myService.Invoke<T, DocumentIdentifierData>(myInstance, "CreateReport", new object[] { myReportId, DataSerializer<D>.WriteBIN(data) }, (ret) =>
                {
                    if (ret != null)
                        OnCreateReport(ret);
                    doc = ret;          
                    try
                    {
                        myEvent.Set();
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                });
                // Waits at most 30000 ms; on timeout the task returns null.
                myEvent.WaitOne(ReportGenerationTimeLimit);
                return doc;
            });

            return task;
        }

        /// <summary>
        /// Invoke a custom action on a created remote report
        /// </summary>
        /// <param name="actionName">action name</param>
        /// <param name="parameters">additional parameters</param>
        public void InvokeAction( string actionName, object[] parameters, Action callback)
        {
            myService.Invoke<T>(myInstance, "InvokeAction", new object[] { new StringParam() { Value = actionName }, parameters }, () => 
            {
                if(callback != null)
                    callback();
            });
        }

        /// <summary>
        /// Report created call back
        /// </summary>
        /// <param name="doc">document descriptor</param>
        protected virtual void OnCreateReport(DocumentIdentifierData doc)
        {
        }


        /// <summary>
        /// Request remove report. 
        /// </summary>
        /// <param name="callback">callback on remove</param>
        public void DeleteReport(Action callback = null)
        {
            // With no report, the callback runs synchronously on the calling thread.
            if (myReportId.Value != Guid.Empty)
            {
                myService.Invoke<T>(myInstance, "DeleteReport", new object[] { myReportId }, () =>
                {
                    // The id is cleared only after the service confirms the deletion.
                    this.myReportId.Value = Guid.Empty;
                    OnDeleteReport();
                    // callback inside of report thread
                    if (callback != null)
                        callback();
                });
            }
            else if (callback != null)
                callback();
        }

        /// <summary>
        /// Report deleted call back
        /// </summary>
        protected virtual void OnDeleteReport()
        {
        }

        /// <summary>
        /// <para>C# custom finit method - it does not replace to Idispose - it 
        /// extends Idispose.</para>
        /// <para>the same is for destructor.</para>
        /// </summary>
        public void Dispose()
        {
            // Only requests deletion; it returns before the service confirms.
            DeleteReport();
        }
    }

    /// <summary>
    /// Common Html report view model.
    /// </summary>
    /// <typeparam name="D"></typeparam>
    public class DalReportVM<D> : WsDalReport<IWsReport, D>, System.ComponentModel.INotifyPropertyChanged where D : class,new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">Pipe to the service calls are processed on a remote instance.</param>
        public DalReportVM(IWsPipe service) : base(service) { Url = null; Data = new D(); }

        /// <summary>
        /// Report input data
        /// </summary>
        public D Data { get; set; }

        /// <summary>
        /// Reference on remote report. Availible in SSAccess on Server =Default or ""
        /// </summary>
        public Uri Url { get; private set; }

         /// <summary>
         /// Regenerate report after input data change - new Data in GenerateSync will be used!
         /// </summary>
        public void Regenerate(Action<DocumentIdentifierData> callback = null)
        {
            // An existing report is deleted first, and the new one is created from the current
            // Data only after deletion completes.
            if (IsCreated)
                DeleteReport(() => { CreateReport(Data, callback); } );
            else
                CreateReport(Data, callback); 
        }

        /// <summary>
        /// Report created call back
        /// </summary>
        /// <param name="doc"></param>
        protected override void OnCreateReport(DocumentIdentifierData doc)
        {
            base.OnCreateReport(doc);
            // Every URL change raises PropertyChanged for Url.
            SetUrl(doc.Url);
        }

        /// <summary>
        /// Report deleted call back. Sets URL to null
        /// </summary>
        protected override void OnDeleteReport()
        {
            base.OnDeleteReport();
            SetUrl(null);
        }

        void SetUrl(string url)
        {
            if (url != null)
            {
                // The string must be an absolute URI; new Uri throws UriFormatException otherwise.
                Url = new Uri(url);
            }
            else
            {
                Url = null;
            }
            OnPropertyChanged(nameof(Url));
        }

        /// <summary>
        /// Show report view in PrideZa UI  
        /// </summary>
        public void PreviewDialog(IUnityContainer container, Action<bool> callback)
        {
            var browser = new HtmlViewer();
            browser.NavigateUrl(this.Url);
            browser.ShowDialog();
            // Reports false when the viewer has no DialogResult set.
            if (callback != null)
                callback(browser.DialogResult.HasValue ? browser.DialogResult.Value : false);
        }

        /// <summary>
        /// Trigger PropertyChanged event. Shuld be called in Set in a property where the change occured.
        /// </summary>
        /// <param name="name">Name of the property in which the change occured.</param>
        protected void OnPropertyChanged(string name)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Report creation incl. callback for reports works well in a thread.
        /// </summary>
        /// <param name="service">Pipe to the service calls are processed on a remote instance.</param>
        /// <param name="instance">Unique instance name. Set to null!</param>
        /// <param name="data">data for generation</param>
        public static void PreviewDialog(IUnityContainer container, string instance, D data, Action callback = null)
        {

            // Each call resolves its own view model. The report is created, previewed, then
            // deleted, and callback runs after the deletion.
            DalReportVM<D> reportVM = container.Resolve<DalReportVM<D>>();
            reportVM.Instance = instance;
            reportVM.CreateReport(data, url =>
            {
                reportVM.PreviewDialog(container, b =>
                {
                    reportVM.DeleteReport(callback);
                });
            });
        }
    }
}
