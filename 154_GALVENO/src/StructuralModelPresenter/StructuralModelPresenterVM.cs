/*
 * Prepares plugins, reporting, commands and the system-length service for the structural model
 * view model, and exposes some of its state as properties. When the view loads, the plugin adapter
 * is registered first. If a plugin manager is registered, the code then reads a country code from
 * the model's transfer parameters, discovers plugins, hands the shared event aggregator to the
 * report plugin, and may start building a report in the background. These members share the Unity
 * `container`, `serviceInputParam` and `eventAggregator` fields. Commands have to be created in
 * InitializeCommands before UpdateCommandCanExecuteStatus can refresh them.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.HandlerBase;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Setup.Steel.SIA;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.StructuralModelPresenter.PluginAdapterUI;
using GALVENO.StructuralModelPresenterGUI;
using GALVENO.StructuralModelPresenterGUI.Commands;
using GALVENO.UI.Common.Commands;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Common.PlugIn.AdapterUI;
using SyneLin.WsBase.ReportPlugIn;
using SyneLin.WsCommon;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Unity;

namespace GALVENO.StructuralModelPresenter
{
#pragma warning disable CS0618
// Type or member is obsolete
#pragma warning disable CS0618
// Type or member is obsolete
    /// <summary>
    /// STRUCTURAL MODEL PRESENTER VIEW MODEL
    /// </summary>
#pragma warning restore CS0618
// Type or member is obsolete
#pragma warning restore CS0618
// Type or member is obsolete
    public partial class StructuralModelPresenterVM : NotifyPropertyChangedImpl, IHandlerController, IDisposable, I3DSceneCommandContext 
#pragma warning restore CS0618
// Type or member is obsolete
#pragma warning restore CS0618
// Type or member is obsolete
    {
#region OnViewLoaded

#pragma warning disable CS0618
// Type or member is obsolete
#pragma warning disable CS0618
// Type or member is obsolete
        public void OnViewLoaded()
#pragma warning restore CS0618
// Type or member is obsolete
#pragma warning restore CS0618
// Type or member is obsolete
        {
            // The adapter wraps this view model and is registered before the plugin-manager check,
            // so it exists even when no plugin manager is registered.
            container.RegisterInstance<SyneLin.Common.PlugIn.AdapterUI.IPluginAdapterUI>(new PluginAdapterUI.PluginAdapterUI(this));
            // Without a plugin manager, all of the plugin and report setup below is skipped.
            if (container.IsRegistered<IWsPluginManager>())
            {
                var mgr = container.Resolve<IWsPluginManager>();
                var input = container.Resolve<IServiceInputParam>();
                var transferParams = input.StructuralModel.DataModel.TransferParams;
                // If the key is missing, `origin` is null, the pattern match below fails, and
                // `countryCode` keeps its initial value.
                transferParams.TryGetValue("ShopDrawingExport/StructuralModelOrigin", out object origin);
                string countryCode = string.Empty;
                if (origin is StructuralModelOrigin sOrigin)
                {
                    countryCode = sOrigin.ToString();
                }

                // The country code is set on the input even when no origin was found, and this
                // happens before the project info is gathered and plugins are discovered.
                input.SetCountryCode(false, countryCode);

                IdeaDesignerProjectInfo projectInfo = GetIdeaDesignerInfo(input);
                mgr.DiscoverPlugins(projectInfo);
                // The report plugin gets the same aggregator instance that the EventAggregator
                // property exposes.
                container.Resolve<IReportPlugIn>().SetEventAggregator(EventAggregator);

                string[] arguments = Environment.GetCommandLineArgs();
                // Arguments are trimmed before the suffix test, so padded file paths still match;
                // a report is started automatically only when the first suffix is present and the
                // second is absent.
                if (arguments.Any(s => s.Trim().EndsWith("uska-m.IdeaCon")))
                {
                    if (!arguments.Any(s => s.Trim().EndsWith("ConnM.IdeaCon")))
                    {
                        // The UrService is registered before CreateDocument runs, so the container
                        // already holds it during document creation.
                        UrService urService = new UrService();
                        container.RegisterInstance<IUrService>(urService);
                        CreateDocument(TypeReport.Default);
                    }

                    // BeginInvoke queues the layout update on the UI dispatcher rather than
                    // running it now, so it runs after OnViewLoaded returns; this happens in both
                    // sub-cases of the outer argument check.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        Application.Current.MainWindow.UpdateLayout();
                    });
                }
            }
        }
#endregion
#region CreateDocument
#pragma warning disable CS0618
// Type or member is obsolete
#pragma warning disable CS0618
// Type or member is obsolete
        protected void CreateDocument(TypeReport repType)
#pragma warning restore CS0618
// Type or member is obsolete
#pragma warning restore CS0618
// Type or member is obsolete
        {
            // The handler owns the cancellation source and receives the finished task; this method
            // keeps no reference to either, so nothing here can cancel the document later.
            DocumentTaskHandler createDoc = new DocumentTaskHandler();
            var reportPlugin = container.Resolve<IReportPlugIn>();
            // Each call builds a fresh editor bound to the report plugin's provider, with the
            // requested report type.
            ReportEditorVM editorVM = new ReportEditorVM(container, null);
            editorVM.SetReportProvider(reportPlugin.GetReportProvider());
            editorVM.ReportType = repType;
            createDoc.cancelTokenSource = new CancellationTokenSource();
            // Task.Start throws on a task that has already been started, so CreateDocumentTask has
            // to return an unstarted task here.
            Task<DocumentIdentifierData> task = editorVM.CreateDocumentTask(createDoc.cancelTokenSource.Token);
            // The continuation is attached before Start and has no continuation options, so the
            // handler runs whether the task completes, faults or is cancelled.
            task.ContinueWith(new Action<Task<DocumentIdentifierData>>(createDoc.OnDocumentTaskCompleted));
            task.Start();
        }
#endregion
#region GetReportProviders
#pragma warning disable CS0618
// Type or member is obsolete
#pragma warning disable CS0618
// Type or member is obsolete
        private List<IReportProvider> GetReportProviders()
#pragma warning restore CS0618
// Type or member is obsolete
#pragma warning restore CS0618
// Type or member is obsolete
        {
            // The view model's own provider always comes first, followed by enabled plugins in
            // their load order.
            List<IReportProvider> result = new List<IReportProvider>();
            result.Add(ReportProvider);
            if (container.IsRegistered<IWsPluginManager>())
            {
                IWsPluginManager mgr = container.Resolve<IWsPluginManager>();
                if (mgr.LoadedPlugins != null)
                {
                    foreach (IPlugIn pl in mgr.LoadedPlugins)
                    {
                        bool? IsEnabled = pl.IsEnabled;
                        // A null IsEnabled counts as disabled. For example, three plugins with
                        // true, null and false give a list of two: ReportProvider plus the first
                        // plugin.
                        if (IsEnabled == null ? false : IsEnabled.Value)
                        {
                            result.Add(pl);
                        }
                    }
                }
            }

            return result;
        }
#endregion
#region InitializeCommands
#pragma warning disable CS0618
// Type or member is obsolete
#pragma warning disable CS0618
// Type or member is obsolete
        private void InitializeCommands()
#pragma warning restore CS0618
// Type or member is obsolete
#pragma warning restore CS0618
// Type or member is obsolete
        {
            // Message subscriptions and the missing-images service are set up before any command
            // is created.
            SubscribeToListenMessagesEvent();
            InitializeMissingReportImagesService();

            // This command gets no CanExecute predicate, unlike most of the others.
            CmdSelectToolByType =  new CISimpleCommand(new Action<object>(ButtonSelectedItem));

            CmdCreate = new CISimpleCommand(new Action<object>(Create), new Func<object, bool>(CanCreate));
            CmdSwitchMainView = new CISimpleCommand(new Action<NavigatorCommands?>(SwitchMainView), new Func<NavigatorCommands?, bool>(CanSwitchMainView));

            CmdOpenDialog = new CISimpleCommand(new Action<object>(OpenDialog), new Func<object, bool>(CanOpenDialog));

            CmdNavigateTo = new CISimpleCommand(new Action<NavigatorCommands?>(NavigateTo), new Func<NavigatorCommands?, bool>(CanNavigateTo));

            CmdUpdateResultsSettings = new CISimpleCommand(new Action<object>(UpdateResultsSettings),
                new Func<object, bool>(CanUpdateResultsSettings));
            // Each call replaces the global results settings with a new default instance.
            resultsSettingsGlobal = new ResultsSettingsGlobal();
            CmdDrawMesh = new CISimpleCommand(new Action<object>(DrawMesh), new Func<object, bool>(CanDrawMesh));
            // This command shares the CanDrawMesh predicate with CmdDrawMesh, so both are enabled
            // or disabled together.
            CmdDrawAnalysisModel = new CISimpleCommand(new Action<object>(AnalysisModelLabels), new Func<object, bool>(CanDrawMesh));
            CmdDebugAction = new CISimpleCommand(new Action<object>(DebugAction), new Func<object, bool>(CanDebugAction));
            CmdMeshGenerator = new CISimpleCommand(new Action<object>(MeshGenerator), new Func<object, bool>(CanMeshGenerator));
            CmdRunSolver = new CISimpleCommand(new Action<object>(RunSolver), new Func<object, bool>(CanRunSolver));
            CmdZoomWindow = new CISimpleCommand(new Action<object>(ZoomWindow), new Func<object, bool>(Canzoom));
            CmdViewStructure = new CISimpleCommand(new Action<object>(ViewStructure), new Func<object, bool>(CanViewStructure));
            CmdPrint = new CISimpleCommand(new Action<object>(Print), new Func<object, bool>(CanPrint));
            CmdShowBOMSetup = new CISimpleCommand(new Action<object>(ShowBOMSetup), new Func<object, bool>(CanShowBOMSetup));
            CmdExportReportFile = new CISimpleCommand(new Action<object>(Export), new Func<object, bool>(CanExport));
        }

        /// <summary>
        /// Update CanExecute state of commands
        /// </summary>
#pragma warning disable CS0618
// Type or member is obsolete
#pragma warning disable CS0618
// Type or member is obsolete
        private void UpdateCommandCanExecuteStatus()
#pragma warning restore CS0618
// Type or member is obsolete
#pragma warning restore CS0618
// Type or member is obsolete
        {
            // Only ten commands are refreshed, from CmdCreate to CmdRunSolver. The select-tool,
            // zoom, view-structure, print, BOM-setup and export commands are not refreshed here,
            // and every refreshed command must already exist, which means InitializeCommands has
            // to run first.
            CmdCreate.UpdateCanExecute();
            CmdSwitchMainView.UpdateCanExecute();
            CmdOpenDialog.UpdateCanExecute();
            CmdNavigateTo.UpdateCanExecute();
            CmdUpdateResultsSettings.UpdateCanExecute();
            CmdDrawMesh.UpdateCanExecute();
            CmdDrawAnalysisModel.UpdateCanExecute();
            CmdDebugAction.UpdateCanExecute();
            CmdMeshGenerator.UpdateCanExecute();
            CmdRunSolver.UpdateCanExecute();
            // The change notification is raised only after every refresh above has finished.
            OnCommandCanExecuteStatusChanged();
        }
#endregion
        private void InitializeSystemLengthProvider()
        {
            // The provider is registered once; if one is already in the container, it is kept and
            // nothing here runs.
            if (!container.IsRegistered<ISystemLengthProvider>())
            {
                var systemLengthProviderData = new SystemLengthProviderData();

                if (serviceInputParam.CodeSetup.CountryCode == CountryCode.ECEN)
                {
                    // Setup item key 1 in the data model is tried first; when it is absent, the
                    // default setup from the model's Setup is used as a fallback.
                    serviceInputParam.StructuralModel.DataModel.GetContainer<ISteelSetupECEN>().Items.TryGetValue(1, out ISteelSetupECEN dimenSet);

                    if (dimenSet == null)
                    {
                        if (serviceInputParam.StructuralModel.Setup != null)
                        {
                            dimenSet = serviceInputParam.StructuralModel.Setup.GetSetup<ISteelSetupECEN>();
                            // The fallback setup is marked as outside steel design and initialised
                            // before its values are copied.
                            dimenSet.IsInSteelDesign = false;
                            dimenSet.Initialize();
                        }
                    }

                    if (dimenSet != null)
                    {
                        systemLengthProviderData.SystemLengthMode = dimenSet.SystemLengthMode;
                        systemLengthProviderData.UseMemberSystemLength = dimenSet.UseMemberSystemLength;
                        systemLengthProviderData.BucklingFactorY = dimenSet.BucklingFactorY;
                        systemLengthProviderData.BucklingFactorZ = dimenSet.BucklingFactorZ;
                        systemLengthProviderData.LateralTorsionalFactor = dimenSet.LateralTorsionalFactor;
                    }
                    else
                    {
                        // With no setup found, only UseMemberSystemLength is set, and the other
                        // factors keep their default values.
                        systemLengthProviderData.UseMemberSystemLength = false;
                    }
                }
                else if (serviceInputParam.CodeSetup.CountryCode == CountryCode.SIA)
                {
                    // The same lookup and fallback as the ECEN branch, with the two null checks
                    // combined into one condition.
                    serviceInputParam.StructuralModel.DataModel.GetContainer<ISteelSetupSIA>().Items.TryGetValue(1, out ISteelSetupSIA dimenSet);

                    if (dimenSet == null && serviceInputParam.StructuralModel.Setup != null)
                    {
                        dimenSet = serviceInputParam.StructuralModel.Setup.GetSetup<ISteelSetupSIA>();
                        dimenSet.IsInSteelDesign = false;
                        dimenSet.Initialize();
                    }

                    if (dimenSet != null)
                    {
                        systemLengthProviderData.SystemLengthMode = dimenSet.SystemLengthMode;
                        systemLengthProviderData.UseMemberSystemLength = dimenSet.UseMemberSystemLength;
                        systemLengthProviderData.BucklingFactorY = dimenSet.BucklingFactorY;
                        systemLengthProviderData.BucklingFactorZ = dimenSet.BucklingFactorZ;
                        systemLengthProviderData.LateralTorsionalFactor = dimenSet.LateralTorsionalFactor;
                    }
                    else
                    {
                        systemLengthProviderData.UseMemberSystemLength = false;
                    }
                }

                // For country codes other than ECEN and SIA, the provider is still built, using
                // default data.
                var systemLengthProvider = new SystemLengthProvider(ServiceInputParam, systemLengthProviderData);
                container.RegisterInstance<ISystemLengthProvider>(systemLengthProvider);
            }
        }

        #region Properties

        /// <summary>
        /// Event aggregator
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get
            {
                // A plain backing field with no change notification, so bound views are not told
                // when it is replaced.
                return eventAggregator;
            }
            set
            {
                eventAggregator = value;
            }
        }

        /// <summary>
        /// Service input parameters
        /// </summary>
        public IServiceInputParam ServiceInputParam { get => serviceInputParam; set => serviceInputParam = value; }

        /// <summary>
        /// Structural Model
        /// </summary>
        public IStructuralModel StructModel { get => serviceInputParam.StructuralModel; set => SetStructModel(value); }
        public IViewSetting ViewSetting { get => viewSetting; set => viewSetting = value; }
        /// <summary>
        /// It checks, if steel results are available
        /// </summary>
        public bool IsSteelAvailable
        {
            get
            {
                // Missing results short-circuit before any model container is touched.
                if (ServiceInputParam.Results == null)
                {
                    return false;
                }

                // The final results are fetched here but checked only after the model checks
                // below.
                var result = ServiceInputParam.Results.Storage
                    .GetResults(TypeResults.Final);

                // This container is reached through ServiceInputParam, while materials go through
                // StructModel; both paths lead to the same structural model, because StructModel
                // returns serviceInputParam.StructuralModel.
                IContainer<IMember1D> members = ServiceInputParam.StructuralModel.DataModel.GetContainer<IMember1D>();
                IContainer<IMaterial> materials = null;
                // A model with no material container counts as not steel.
                if (!StructModel.DataModel.TryGetContainer<IMaterial>(out materials))
                {
                    return false;
                }

                // The property is true only with at least one member, at least one IMatSteel
                // material and non-null final results. For example, two members and only concrete
                // materials give false, even when results exist.
                if (!members.Any() || !materials.Any(m => m is IMatSteel))
                {
                    return false;
                }

                if (result != null)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion
    }
}
