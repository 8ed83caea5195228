/*
 * Builds an HTML report for the current project each time a report refresh event arrives while
 * this view is navigated to. OnNavigatedTo subscribes to that event on the UI thread and
 * OnNavigatedFrom removes the subscription with the stored token. CreateReport reads the store
 * state and writes one view.html per connection point and per selection stack item, opening each
 * through its own connection service. It then passes the list of written documents to a report
 * assembler and exposes the URL that comes back as ReportUrl. Progress callbacks are routed into
 * ReportProgress.
 */
using CI.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Mvvm;
using SyneLin.Common;
using SyneLin.ConnectionService.Service;
using SyneLin.IdeaProject;
using SyneLin.MprlModel.StorageManager;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.Services.ViewService.Service;
using SyneLin.WsLib;
using PrideZa.Emulator;
using PrideZa.Plugin;
using PrideZa.Store.States;
using Prism.Events;
using Prism.Regions;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace PrideZa.ViewModels.Report
{
    public class ReportDataViewModel : ReduxViewModelBase<State>, IProgressCallback, INavigationAware
    {
        #region Fields

        /// <summary>
        /// Set on each OnNavigatedTo, so leaving the view unsubscribes only the latest
        /// subscription.
        /// </summary>
        private SubscriptionToken subscriptionToken;

        private readonly IEventAggregator eventAggregator;

        #endregion

        #region Properties

        public Uri ReportUrl { get; private set; }

        private int MaxProgress { get; set; }

        private string ProgressMessage { get; set; }

        #endregion

        #region Constructor   

        public ReportDataViewModel(IStore<State> store, IEventAggregator ea) : base(store)
        {
            eventAggregator = ea;
        }
        #endregion    

        #region IProgressCallback

        void IProgressCallback.ExceptionMessage(string function, string message)
        {
            // Errors use progress index -1, the same value IterationMessage uses when the
            // iteration text is not a number.
            this.ReportProgress(-1, message);
        }
        #endregion

        #region INavigationAware

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes navigation reuse this instance instead of creating a new one.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            eventAggregator.GetEvent<ReportRefreshEvent>().Unsubscribe(this.subscriptionToken);            
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // UIThread delivery matters because CreateReport raises PropertyChanged for ReportUrl
            // and may show a MessageBox.
            subscriptionToken = eventAggregator.GetEvent<ReportRefreshEvent>().Subscribe((e) => {
                this.CreateReport(e.ForceRefresh);
            }, ThreadOption.UIThread);
        }
        #endregion

        #region IProgressCallback

        void IProgressCallback.ProgressMessage(double percent, string message)
        {
        }

        void IProgressCallback.IterationMessage(double percent, string message, string iteration)
        {            
            int index;
            // For example, "3" gives index 3 and "abc" gives -1.
            if (!Int32.TryParse(iteration, out index))
            {
                index = -1;
            }
            this.ReportProgress(index, message);
        }
        #endregion

        #region Methods
        private void CreateReport(bool forceRefresh = false)
        {
            var state = this.store.GetState();
            try
            {
                var solutionLocation = state.WindowState.Project().AssemblerData()
                    .ReportProjectPath();
                // This path is used as a directory: view folders are created under it and it is
                // handed to the assembler as the output location.
                var reportFilePath = solutionLocation + "/Report.xml";
                // On a forced refresh the directory is deleted, recreated and waited for before
                // any view is written into it.
                if (forceRefresh)
                {
                    // delete all files in the temp folder
                    FullLocation.DeleteDirectory(reportFilePath);
                    Thread.Sleep(0);
                    Directory.CreateDirectory(reportFilePath);
                    Thread.Sleep(0);
                    FullLocation.WaitForDirectory(reportFilePath);
                }
                var solutionPath = state.WindowState
                    .Project().AssemblerData()
                    .ModelPath();

                var connectionPoints = state.Connections().GetContainer<IConnectionPoint>();
                // Connection points come first, then selection items, each tagged so the loop can
                // tell them apart. With 2 connection points and 1 selected item, views 0 and 1 are
                // connections and view 2 is the selection.
                var cpIds = connectionPoints.Select(cp => new Tuple<int, SelectedItemType>(cp.Id, SelectedItemType.InConnection)).Concat(
                    state.SelectionStack().Select(lc => new Tuple<int, SelectedItemType>(lc.ToToken(), SelectedItemType.NotInConnection)
                ));

                var reportSettings = new ReportSettings();
                reportSettings.ReportType = ReportType.FullResults;
                reportSettings.FormulasType = FormulasType.Analytic;
                reportSettings.Unity = UnitType.SI;
                var projectData = new ProjectData();
                ProjectData pd = projectData;
                pd.Name = "Report";
                pd.Number = "1";

                // A null AppTempDir makes this comparison false, so the project is loaded here
                // only when the string is non-null and empty.
                if (ConnectionSrvSingleton.AppTempDir?.Length == 0)
                {
                    var productPath =
                        state.WindowState.Project().AssemblerData().ReportProjectPath();
                    EmulatorCore.LoadProject(productPath, Application.Current, StorageType.Connection, false);
                    ConnectionSrvSingleton.IsSelfHosted = true;
                }
                
                var assemblerData = new WsReportAssemblerData();
                assemblerData.DocumentIdentifiers = new List<DocumentIdentifierData>();
                assemblerData.ReportType = reportSettings.ReportType;

                var i = 0;
                foreach (var cpId in cpIds)
                {
                    // For i = 2 this gives reportFilePath + "\view/2".
                    var viewPath = reportFilePath + string.Format(@"\{0}/{1}", "view", i);
                    Directory.CreateDirectory(viewPath);
                    var filePath = viewPath + @"\view.html";

                    string rootGId;
                    // If the NotInConnection bit is clear, the item is a connection point and its
                    // path is the model path plus the connection name. Otherwise the selected item
                    // is looked up by token, and a missing item leaves rootGId null.
                    if ((cpId.Item2 & SelectedItemType.NotInConnection) == 0)
                    {
                        rootGId = solutionPath + connectionPoints.GetById(cpId.Item1).Name;
                    }
                    else
                    {
                        var selected = state.SelectionStack().FirstOrDefault(lc => lc.ToToken() == cpId.Item1);
                        rootGId = selected?.Path();
                    }
                                                            
                    // Each item gets a new connection service, which is disposed once its report
                    // is written.
                    using (var connectionService = this.CreateConnectionService())
                    {
                        connectionService.OpenIdeaProjectFile(rootGId, 0);
                        var reportContent = connectionService.GenerateReport(reportSettings, projectData);
                        File.WriteAllText(filePath, reportContent);

                        var documentIdentifiers = assemblerData.DocumentIdentifiers;
                        var document = new DocumentIdentifierData();
                        // The document Id equals the view folder index, which ties each entry to
                        // its own view.html.
                        document.Id = i.ToString();
                        document.IsTemporary = false;
                        document.Path = filePath;
                        documentIdentifiers.Add(document);
                    }
                    i++;
                }

                var reportAssembler = new WsReportAssembler();
                var idParam = new GuidParam();
                idParam.Value = Guid.Empty;
                var req = reportAssembler.AssembleReport(
                    idParam,
                    assemblerData,
                    reportFilePath,
                    Thread.CurrentThread.CurrentCulture);
                this.ReportUrl = new Uri(req.Url);
                // ReportUrl has a plain private setter, so the binding is only notified by this
                // explicit call.
                this.RaisePropertyChanged("ReportUrl");
            }
            catch (Exception ex)
            {
                // Any failure stops the whole run. Views already written stay on disk, and
                // ReportUrl keeps its previous value.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void ReportProgress(int progress, object userState = null)
        {}
        #endregion
    }
}
