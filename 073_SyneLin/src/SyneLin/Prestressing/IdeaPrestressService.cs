/*
 * Runs the prestressing user interface as a per-session WCF service. BeginOpenProject and
 * RunServiceUI both go through ShowIPWindow synchronously, and BeginOpenProject wraps the returned
 * state in an async result that is already complete, which EndOpenProject unwraps. ShowIPWindow
 * first asks CheckModule for a license message and, if one comes back, shows it and returns early.
 * Otherwise it sets up the process-wide MPRL manager and resources once, takes project data from
 * appContainer, builds a controller, prepares the FEM result settings, shows the UI and fills in
 * the state flags. Failures are logged and passed to CallException, which reports them through the
 * duplex callback or throws a FaultException.
 */
using CI.BasicTypes;
using CI.Common;
using GALVENO.Prestress.TendonDesignerProject;
using SyneLin.Common;
using SyneLin.LTools;
using SyneLin.MPRL;
using SyneLin.Services;
using PrideZa.Diagnostics;
using SyneLin.WsBase;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using Unity;
using Unity.Resolution;

namespace SyneLin.Prestressing
{
    /// <summary>
    /// PerSession gives each client channel its own instance, so ProjectId and myCallback belong to
    /// a single session. AddressFilterMode.Any accepts messages whatever their To address.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, AddressFilterMode = AddressFilterMode.Any)]
    public class IdeaPrestressService : IDisposable, IIdeaService
    {
        /// <summary>
        /// empty constructor to create from blank and plugin
        /// </summary>
        public IdeaPrestressService()
        {
            // OperationContext.Current is non-null only when WCF creates the instance inside a
            // call, and only then is the duplex callback channel taken.
            if (OperationContext.Current != null)
            {
                myCallback = OperationContext.Current.GetCallbackChannel<IIdeaServiceCallback>();
            }
        }

        /// <summary>
        /// Only this constructor sets appContainer, and ShowIPWindow resolves the pipe, solver
        /// options and main controller from it.
        /// </summary>
        public IdeaPrestressService(IUnityContainer container)
        {
            this.appContainer = container;
        }

        private bool disposed = false;
        /// <summary>
        /// Stays null outside a WCF call. Every notification and the choice inside CallException
        /// check it first.
        /// </summary>
        private IIdeaServiceCallback myCallback = null;
        private IUnityContainer appContainer;

        /// <summary>
        /// One static logger is shared by every instance and session.
        /// </summary>
        static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("services.prestress.service", LoggerCreationOptions.MergeOnFirstEntry);

        // Open prestressing solver for selected project and provides all result values
        public IAsyncResult BeginOpenProject(string projectId, AsyncCallback callback, object asyncState)
        {
            // The whole UI session runs before this returns, so the callback fires on the calling
            // thread with data that is already final.
            this.ProjectId = projectId;
            var serviceStateRes = IdeaPrestressService.RunIP(this);
            var result = new SyneLin.WsBase.DataProvider.CompletedAsyncResult<SyneLin.Services.IIdeaServiceState>(serviceStateRes);
            if (callback != null)
                callback(result);
            return result;
        }

        // Provides operation results (type of result depends on type of invoked operation)
        public IIdeaServiceState EndOpenProject(IAsyncResult result)
        {
            // The "as" cast gives null for any IAsyncResult not made by BeginOpenProject, and
            // reading Data then throws NullReferenceException.
            var res = result as SyneLin.WsBase.DataProvider.CompletedAsyncResult<SyneLin.Services.IIdeaServiceState>;
            return res.Data;
        }

        /// <summary>
        /// Project id as string
        /// </summary>
        public string ProjectId { get; set; }

        public void RunServiceUI()
        {
            RunIP(this);
        }

        private static IIdeaServiceState RunIP(object obj)
        {
            // An argument that is not an IdeaPrestressService becomes null here and throws when
            // ShowIPWindow is called on it.
            return (obj as IdeaPrestressService).ShowIPWindow();
        }

        private IIdeaServiceState ShowIPWindow()
        {
            // A fresh container for each call, so registrations made for one UI run never reach
            // the next. The finally block disposes it.
            IUnityContainer uiContainer = new UnityContainer();
            GALVENO.UI.Services.Prestress.IdeaController ipc = null;
            // Early exits, and a caught failure that has a callback, return this initial state
            // unchanged.
            var result = new IdeaServiceState(ServiceState.StartedCloseShowApp);

            try
            {
                Application app = Application.Current;
                // CheckModule returns null when every check passes, so both null and empty count
                // as no problem.
                string msg = CheckModule();
                if (msg != String.Empty && msg != null)
                {
                    StringEncoder enc = new StringEncoder();
                    var manager = GALVENO.UI.Common.Properties.Resources.ResourceManager;
                    // Chooses the dialog from a hash of the message. Five hash values show a
                    // Yes/No error whose Yes starts a program next to this assembly. One value
                    // swaps msg for a resource text, and any other message is shown as it is.
                    switch (msg.GetHashCodeOfString())
                    {
                        case 991363074:
                        case 1395555978:
                        case -767493959:
                        case -1562155170:
                        case -1316942007:
                            // Resource keys and the file name are kept XOR-encoded and decoded at
                            // run time with StringEncoder before use.
                            string text = manager.GetString(enc.Decrypt(new Func<byte[]>(() => new byte[] { 124, 49, 91, 51, 87, 53, 120, 55, 87, 57, 78, 59, 122, 61, 81, 63, 53, 65, 44, 67, 32, 69 }), 48));
                            // A second check on the same hash swaps in a different resource text
                            // for one of the five cases.
                            if (msg.GetHashCodeOfString() == 1395555978)
                                text = manager.GetString(enc.Decrypt(new Func<byte[]>(() => new byte[] { 71, 10, 100, 12, 121, 14, 78, 16, 125, 18, 127, 20, 122, 22, 96, 24, 124, 26, 127, 28, 91, 30, 122, 32, 64, 34, 87, 36, 80, 38, 85, 40, 76, 42 }), 9));

                            // If Yes is chosen but starting the program throws, the exception text
                            // is shown and flow falls through to the same notify-and-return as No.
                            if (MessageBox.Show(text, manager.GetString("Error"), MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes)
                            {
                                try
                                {
                                    // CodeBase is a file URI, and LocalPath turns it into a
                                    // file-system path whose directory holds the program that is
                                    // started.
                                    Uri appUri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                                    string path = Path.GetDirectoryName(appUri.LocalPath);
                                    Process.Start(Path.Combine(path, enc.Decrypt(new Func<byte[]>(() => new byte[] { 13, 66, 42, 68, 38, 70, 34, 72, 39, 74, 56, 76, 40, 78, 97, 80, 52, 82, 43, 84, 48, 86 }), 65)));
                                    if (this.myCallback != null)
                                        this.myCallback.OnServiceStateChanged(ServiceState.StartedCloseShowApp);
                                    return result;
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }

                            if (this.myCallback != null)
                                this.myCallback.OnServiceStateChanged(ServiceState.StartedCloseShowApp);
                            return result;
                        case 1762439850:
                            msg = manager.GetString(enc.Decrypt(new Func<byte[]>(() => new byte[] { 94, 17, 125, 19, 96, 21, 85, 23, 109, 25, 104, 27, 110, 29, 123, 31, 78, 33, 86, 35, 118, 37, 67, 39, 68, 41, 79, 43, 77, 45, 93, 47, 85, 49 }), 16));
                            break;
                        default:
                            break;
                    }
                    // Reached both by the resource-text case and by the default case, which shows
                    // msg as CheckModule returned it.
                    MessageBox.Show(msg, manager.GetString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);

                    if (this.myCallback != null)
                        this.myCallback.OnServiceStateChanged(ServiceState.StartedCloseShowApp);

                    return result;
                }

                // SharedServiceData is static, so this setup, including both merged dictionaries,
                // runs once per process. Later sessions reuse the same manager.
                if (SharedServiceData.MprlManager == null)
                {
                    //MPRL initialization
                    SharedServiceData.MprlManager = new SyneLin.MprlManager.MprlManager();
                    // A relative pack URI that loads the shared XAML dictionary from the named
                    // assembly.
                    app.Resources.MergedDictionaries.Add((ResourceDictionary)Application.LoadComponent(new Uri("SyneLin.PrestressService;component/CommonDictionary.xaml", UriKind.Relative)));

                    // Puts translated strings under fixed keys so that XAML resource lookups in
                    // the prestressing views can find them.
                    var modelerDict = new ResourceDictionary();
                    modelerDict["TDReturnToModeler"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDReturnToModeler;
                    modelerDict["TDReturnToModelerKT"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDReturnToModelerKT;
                    modelerDict["TDReturnToModelerTT"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDReturnToModelerTT;
                    modelerDict["TDSelectMemberFromModelerTT"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDSelectMemberFromModelerTT;
                    modelerDict["TDModelerName"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDModelerName;
                    modelerDict["TDName"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDName;
                    modelerDict["TDModelerFileFilter"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDModelerFileFilter;
                    modelerDict["TDDetailedCheck"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDDetailedCheck;
                    modelerDict["TDDetailedCheckTooltipHeader"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDDetailedCheckTooltipHeader;
                    modelerDict["TDDetailedCheckTooltip"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDDetailedCheckTooltip;
                    modelerDict["TDAppStartMsg"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDAppStartMsg;
                    modelerDict["TDAppCloseMsg"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDAppCloseMsg;
                    modelerDict["TDZennefenWebSite"] = PrideZa.Translation.Resources.SyneLinPrestressService_CommonDictionary_TDZennefenWebSite;
                    app.Resources.MergedDictionaries.Add(modelerDict);
                }
                // The shared manager is registered into the container made for this call, so each
                // UI run resolves the same instance.
                uiContainer.RegisterInstance<IMprlManager>(SharedServiceData.MprlManager);

                string wsPipeProjectPath = string.Empty;
                // With no MainRegionController registered, ProjectName below gets an empty string.
                if (this.appContainer.IsRegistered<object>("MainRegionController"))
                {
                    wsPipeProjectPath = ((IMainRegionControler)appContainer.Resolve<object>("MainRegionController")).CurrentProjectFilePath;
                }

                SyneLin.ImportUI.SplashWndController.ShowSplash(SyneLin.ImportUI.Properties.Resources.StartingModuleMsg, SyneLin.ImportUI.Properties.Resources.IdeaPrestressingModuleName, null);

                // Being dynamic, DataProvider is bound at run time. A missing member throws a
                // binder exception, which the catch below handles.
                dynamic _wsPipe = appContainer.Resolve<IWsPipe>();
                GALVENO.Services.Common.IServiceInputParam sip = ((IIdeaProject)_wsPipe.DataProvider.CurrentIdeaProject).ServiceInputParam;

                sip.ProjectName = wsPipeProjectPath;

                //----Adding IP specific TD functions-----------
                List<TDFunction> list = new List<TDFunction>() { TDFunction.Modeler, TDFunction.Report }; // Modeler , Report
                // The comparison ignores case through ToUpper. A null SubApp makes the left side
                // null, so only the Modeler and Report functions stay.
                if (SyneLin.WsBase.SharedAppData.SubApp?.ToUpper() == nameof(SyneLin.WsBase.SubModule.Beam).ToUpper())
                    list.AddRange(new TDFunction[] { TDFunction.Detailing, TDFunction.Cracking, TDFunction.Excentric });

                var solverOpt = appContainer.Resolve<SolverOptions>("SolverOptions");
                GALVENO.Services.Common.IFESolver solver = null;
                // Analysis types other than these two leave solver null, and it is passed to the
                // controller that way.
                if (solverOpt.AnalysisType == SolverOptions.CalculationType.K2)
                    solver = new GALVENO.K2Solver.K2SolverService(); // K2 solver
                else if (solverOpt.AnalysisType == SolverOptions.CalculationType.IdeaConstantForce)
                    solver = new GALVENO.TDASolver.TDASolverService();

                ipc = new GALVENO.UI.Services.Prestress.IdeaController(uiContainer, sip, solver, list, solverOpt.IsCalculated);
                // When the project is not OK, the UI is skipped but the callback is still notified
                // below.
                if (ipc.ProjectOK)
                {
                    //------ Set up result settings for TD project
                    var grs = new GALVENO.Results.ResultsSettingsGlobal();

                    // Only the first solver result manager is set up. If there is none, or no FEM
                    // provider, results are left as they are.
                    GALVENO.Results.ISolverResultManager currSolverResultManager = sip.ProjectResultManager.GetFirstSolverResultManager(); // solver "manager"
                    if (currSolverResultManager != null)
                    {
                        GALVENO.Results.IFemResultsProvider femprovider = currSolverResultManager.GetResultProvider(sip, GALVENO.Results.TypeResults.FEMeshResults);
                        if (femprovider != null)
                        {
                            // Temporary results are cleared first. Both branches then set FE mesh
                            // results, global settings with local-axis 2D internal forces, and
                            // reread the results with those settings.
                            femprovider.ClearTemporaryResultsInProvider();
                            if (femprovider.ResultsSettings != null)
                            {
                                femprovider.ResultsSettings.TypeResults = GALVENO.Results.TypeResults.FEMeshResults;
                                femprovider.ResultsSettings.ResultsSettingsGlobal = grs;
                                femprovider.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = GALVENO.Results.InternalForceDirection.LocalAxes; //Local directions
                                femprovider.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = GALVENO.Results.InternalForcesSolverDimensional.TwoD;
                                femprovider.ReadResults(femprovider.ResultsSettings);
                            }
                            else
                            {
                                GALVENO.Results.IResultsSettings rsettFem = new GALVENO.Results.ResultsSettings();
                                rsettFem.TypeResults = GALVENO.Results.TypeResults.FEMeshResults;
                                rsettFem.ResultsSettingsGlobal = grs;
                                rsettFem.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = GALVENO.Results.InternalForceDirection.LocalAxes; // Local directions
                                rsettFem.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = GALVENO.Results.InternalForcesSolverDimensional.TwoD;
                                femprovider.ResultsSettings = rsettFem;
                                femprovider.ReadResults(rsettFem);
                            }
                        }
                    }

                    ipc.ShowPrestressingUI(uiContainer);
                    // The flags are read after the UI closes. Data synchronization is needed
                    // exactly when not all calculations are done, and CalculationNeeded is always
                    // false on this path.
                    result.IsSolverCalculated = ipc.Project.FemCalcManager.IsAllCalculated;
                    result.CalculationNeeded = false;
                    result.DataSynchronizationNeeded = !result.IsSolverCalculated;
                }

                if (this.myCallback != null)
                    this.myCallback.OnServiceStateChanged(ServiceState.StartedCloseShowApp);
            }
            catch (Exception e)
            {
                // With no callback, CallException throws a FaultException from inside this catch.
                // The finally still runs, but nothing is returned.
                ideaLogger.LogError("SyneLin.Prestressing.ShowIPWindow failed with error:", e);
                CallException(e, "SyneLin.PrestressService - ShowIPWindow");
            }
            finally
            {
                // Runs on every exit, including the early returns, so the splash, the controller
                // and the per-call container are always released.
                if (SyneLin.ImportUI.SplashWndController.IsOpen)
                    SyneLin.ImportUI.SplashWndController.CloseSplash();
                if (ipc != null)
                {
                    ipc.Dispose();
                    ipc = null;
                }
                uiContainer.Dispose();
            }
            return result;
        }
        
        /// <summary>
        /// Called when internal call fails
        /// </summary>
        /// <param name="e"></param>
        public void CallException(Exception e, string function)
        {
            Trace.TraceError("SyneLin.PrestressService - Service exception Method : {0}, Details : {1}", function == null ? string.Empty : function,
                e != null && e.Message != null ? e.Message : string.Empty);
            // With a callback, the error reaches the client through it and the method returns
            // normally. Otherwise WCF sends it as a typed fault carrying the message.
            if (this.myCallback != null)
            {
                myCallback.ExceptionMessage(function, e.Message);
            }
            else
            {
                FaultException<IdeaServiceException> fault =
                    new FaultException<IdeaServiceException>(new IdeaServiceException()
                        { Message = e.Message});
                throw fault;
            }
        }

        /// <summary>
        /// Used for disposing the resources gracefully
        /// </summary>
        public void Dispose()
        {
            // Only drops the container reference and does not dispose the container itself.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag turns any later call into a no-op.
            if (!disposed)
            {
                if (disposing)
                {
                    appContainer = null;
                }

                disposed = true;
            }
        }
        
        /// <summary>
        /// Check module license
        /// </summary>
        /// <returns></returns>
        private string CheckModule()
        {
            // Returns null when both checks pass. The module check runs after the release check,
            // so its message wins when both fail.
            StringEncoder enc = new StringEncoder();
            string moduleMsg = enc.Decrypt(new Func<byte[]>(() => new byte[] { 229, 187, 216, 189, 155, 191, 175, 193, 169, 195, 183, 197, 229, 199, 254, 201, 255, 203, 254, 205 }), 186);

            string ret = null;

            // Check if release is older, display Error
            if (!WsBase.CheckModules.CheckLastRelease())
                ret = enc.Decrypt(new Func<byte[]>(() => new byte[] { 64, 15, 127, 17, 102, 19, 87, 21, 99, 23, 106, 25, 104, 27, 121, 29, 112, 31, 84, 33, 112, 35, 65, 37, 74, 39, 77, 41, 75, 43, 95, 45, 75, 47 }), 14);

            // The cast throws InvalidCastException if Data is not an IDictionary<int, object>.
            var cd = (IDictionary<int, object>)CI.Common.DE.Instance.Data;

            // Check if module is not empty, display Error
            if (cd.TryGetValue(1006, out object code))
            {
                // Entry 1006 must hold a boxed nonzero uint. If it is missing, null or zero, the
                // result is moduleMsg, and a boxed value of any other type throws on unboxing.
                if (code == null || (uint)code == 0)
                    ret = moduleMsg;
            }
            else
                ret = moduleMsg;

            return ret;
        }
    }
}
