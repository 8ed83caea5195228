/*
 * Acts as the editing, analysis and results front end for one connection held in a data contract.
 * The constructor builds a chain of helpers that share one persistence object and one script
 * context: the model helper regenerates the connection model, the FEM helper keeps analysis
 * models, calc cases and results, the checks helper evaluates checks and the weld helper draws
 * weld diagrams. Edits arrive through Write and SelfModif, which change DataWs, pass change
 * records to the persistence object and then rebuild the model or calc cases. Analyses run through
 * an executor picked by the evaluation type, after which check results are built, cached and
 * written as a summary XML file. The remaining methods turn model and result data into entity
 * descriptions, 2D scenes, legends, charts and gallery pictures.
 */
using AnalysisModel;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.K2Solver;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using CI.SceneDrw2D;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using auxTool = ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using ConModeler.ConnectionPlugIn.Service.Gallery;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.ConnectionPlugIn.Tasks._04_Check;
using ConModeler.Properties;
using ConModeler.Tools;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using SyneLin.Connections.Template;
using SyneLin.Connections.Topology;
using SyneLin.ConnectionService;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;
using SyneLin.ResultsConnectionPresenter;
using SyneLin.Templates;
using SyneLin.WsLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Unity;
using PrideZa.ConDesignProposer.Common;
using PrideZa.FemSolverAbstraction.Model;
using PrideZa.Diagnostics;
using PrideZa.FileLocking;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = CI.Geometry3D.Vector3D;
using Application = System.Windows.Application;


namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Class for signals conntected with editation of domain objects
    /// </summary>
    public class ConnEditorItem :
        IConnEditorItem, IDisposable, IConnectionEditorContext, IConnectionDataRepository
    {
        /// <summary>
        /// Used only by ClassifyConnection, which writes the typology debug text here when the
        /// application runs in the ConOperator user mode.
        /// </summary>
        private static readonly IIdeaLogger ideaLoggerClassification = IdeaDiagnostics.GetLogger("connection.classification");
        /// <summary>
        /// General logger of this class; DeleteResults logs at debug level, and CreateThumbnail
        /// logs the directory it creates and the thumbnail path.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.connectionplugin.conneditoritem");

        /// <summary>
        /// Set once by the constructor and exposed read-only through WsCallBack.
        /// </summary>
        private IWsCallback wsCallBack;
        private IConnItemPersitence connItemPersitence;
        private IConItemModel conItemModel;
        private SyneLin.Connections.IScriptExecutionContext scriptContext;
        private IConItemFEM conItemFEM;
        private IConItemChecks conItemChecks;
        private IConItemWeldPresentation conItemWeldPresentation;
        private IPictureGalleryController galleryController;
        private IConFemSolverService solverService;
        /// <summary>
        /// Cache of the last check results. GetCheckResultsData stores its result object here
        /// before filling it, GetCheckResultsDataSaved returns it while it holds any analysis
        /// entry, and LoadResults hands it to the results command.
        /// </summary>
        private CheckResultsData connectionCheckResults;
        /// <summary>
        /// Presentation used by the last reload in LoadResults; FullRegenerateResults resets it to
        /// inputOnly, so after a regeneration any other presentation forces a new load.
        /// </summary>
        private eSelectedPresentation selectedPresentation;
        /// <summary>
        /// When false, the next LoadResults call reloads whatever the other cached keys say;
        /// LoadResults sets it to true after a load, and callers can clear it through
        /// ResultsLoaded.
        /// </summary>
        private bool resultsLoaded;
        /// <summary>
        /// ResultNodesElements value of the last reload, one of the keys LoadResults compares to
        /// decide whether to reload.
        /// </summary>
        private eResultNodesElements valuesNodes;
        /// <summary>
        /// Factor that turns a check ratio into a percentage in the summary built by GetIOMCheckRes
        /// and its helpers; a unity check of 0.85 is stored as 85.
        /// </summary>
        private const double CheckValRatio = 100d;

        /// <summary>
        /// Builds the helper objects for one connection from the owner's container and keeps the
        /// callback and solver service. CanRefresh starts false, so Refresh reloads only when the
        /// owner's input manager reports a change, and the check-results cache starts empty.
        /// </summary>
        public ConnEditorItem(IConnEditorItemOwner context, IWsCallback wsCallBack, IConFemSolverService solverService)
        {
            // Created first because the script context and every helper below receive this
            // persistence object; ICssFactory is resolved without an IsRegistered check, so Unity
            // throws when it is missing.
            ConnItemPersitence = new ConnItemPersitence(context, context.Container.Resolve<ICssFactory>());
            // Cost estimation is optional: the property stays null when the container has no
            // registration, and ConItemChecks then receives null.
            this.costEstimationService = null;
            if (context.Container.IsRegistered<ICostEstimationService>())
                this.costEstimationService = context.Container.Resolve<ICostEstimationService>();

            // Pre-design is optional too; a null value reaches the script context and
            // ApplyParametersCmdParam, and GetPreferredRounding then falls back to AS_USER_EDITED.
            this.preDesignService = null;
            if (context.Container.IsRegistered<IPreDesignService>())
                this.preDesignService = context.Container.Resolve<IPreDesignService>();

            if (context.Container.IsRegistered<IProjItemTelemetryReporter>())
                TelemetryReporter = context.Container.Resolve<IProjItemTelemetryReporter>();

            // Resolved without a registration check, so a container without an IConnectionBuilder
            // makes the constructor throw.
            IConnectionBuilder conBuilder = context.Container.Resolve<IConnectionBuilder>();

            ScriptContext = new ConnEditorScriptContext(ConnItemPersitence, this.preDesignService);

            // The helpers form a chain over the same persistence object and script context: the
            // model helper builds the connection model, the FEM helper reads it, the checks helper
            // uses FEM, model, script context and cost estimation, and the weld presentation reads
            // FEM data only.
            ConItemModel = new ConItemModel(ConnItemPersitence, conBuilder, ScriptContext);
            ConItemFEM = new ConItemFEM(ConnItemPersitence, ConItemModel);
            ConItemChecks = new ConItemChecks(ConnItemPersitence, ConItemFEM, ScriptContext, ConItemModel, costEstimationService);
            ConItemWeldPresentation = new ConItemWeldPresentation(ConItemFEM);
            this.wsCallBack = wsCallBack;
            this.SolverService = solverService;
            CanRefresh = false;
            this.connectionCheckResults = null;
            // Created last and given this instance, so the parameters service reaches the fully
            // built helpers through it.
            Parameters = new ConParametersService(this);
        }

        private void WriteData_Parameters(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
        }

        /// <summary>
        /// Turns each missing-weld record from the model helper into a tuple whose two plates are
        /// described by GetCMEntityProperties; the rest of the tuple copies the edge and surface
        /// indexes, weld size, weld type and the hollow-or-uncoiled flag. A plate object that
        /// GetCMEntityProperties does not recognise gives a null entry. The list is built eagerly,
        /// so the model is queried once per call.
        /// </summary>
        public IEnumerable<(CMEntityInfo badWeldPlate, CMEntityInfo memberConnectedToPlate, int plateLine, int weldLine, double sizeWeld, WeldTypeCode weldType, bool existsWeldTo)> GetConnectedPlatesWithMissingWelds()
        {
            List<(CMEntityInfo ep, CMEntityInfo sp, int ei, int si, double t, WeldTypeCode wtc, bool ishs)> conMisWeldList = new List<(CMEntityInfo ep, CMEntityInfo sp, int ei, int si, double t, WeldTypeCode wtc, bool ishs)>();
            foreach (MissingWeldInfo conMisWeld in ConItemModel.GetConnectedPlatesWithMissingWelds())
            {
                CMEntityInfo ep = GetCMEntityProperties(conMisWeld.EdgePlate);
                CMEntityInfo sp = GetCMEntityProperties(conMisWeld.SurfacePlate);
                int ei = conMisWeld.EdgeIndex;
                int si = conMisWeld.SurfaceIndex;
                double t = conMisWeld.WeldSize;
                WeldTypeCode wtc = conMisWeld.WeldTypeCode;
                bool ishs = conMisWeld.IsHollow_OrUncoiledSection;
                // Element names differ between the local list and the return type; the values map
                // by position, so the order here must match the declared order of the return type.
                var conMisItem = (ep, sp, ei, si, t, wtc, ishs);
                conMisWeldList.Add( conMisItem );
            }
            return conMisWeldList;
        }
        /// <summary>
        /// Classifies the typology of the current connection model with no filter and, only in the
        /// ConOperator user mode, logs the factory's debug text; the typology itself is not
        /// returned.
        /// </summary>
        public void ClassifyConnection(SyneLin.Connections.IScriptExecutionContext scriptContext)
        {
            ConTypologyFactory conTypology = new ConTypologyFactory();
            conTypology.ClassifyTypology(this.ConItemModel.ConnectionModel, null);
            if (SyneLin.WsBase.SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.ConOperator))
            {
                string log = conTypology.GetDebugTypologyResults();
                ideaLoggerClassification.LogInformation(log);
            }

        }

        /// <summary>
        /// Both optional services are assigned only in the constructor and are null when the
        /// container lacks a registration.
        /// </summary>
        private IPreDesignService preDesignService { get; set; }
        private ICostEstimationService costEstimationService { get; set; }

        public SyneLin.Connections.IScriptExecutionContext ScriptContext { get => scriptContext; internal set => scriptContext = value; }
        /// <summary>
        /// Read from the script context, unlike GetPreferredRounding, which reads the pre-design
        /// settings directly.
        /// </summary>
        public PreferredRounding Rounding { get => ScriptContext.GetPreferredRounding(); }

        public IConnItemPersitence ConnItemPersitence { get => connItemPersitence; set => connItemPersitence = value; }
        public IConItemModel ConItemModel { get => conItemModel; set => conItemModel = value; }
        public IConItemFEM ConItemFEM { get => conItemFEM; set => conItemFEM = value; }
        public IConItemChecks ConItemChecks { get => conItemChecks; set => conItemChecks = value; }
        public IConItemWeldPresentation ConItemWeldPresentation { get => conItemWeldPresentation; set => conItemWeldPresentation = value; }

        /// <summary>
        /// Resolved in the constructor when registered; the analysis methods resolve the reporter
        /// again from the persistence container instead of reading this property.
        /// </summary>
        IProjItemTelemetryReporter TelemetryReporter { get; set; }

        /// <summary>
        /// This id names the summary XML file, the thumbnail PNG and the telemetry entries of this
        /// connection.
        /// </summary>
        public Guid ConnectionID { get { return ConnItemPersitence.ConnectionID; } }
        /// <summary>
        /// DirectRefresh does nothing while this is false, and Refresh also reloads when it is true
        /// even without a reported input change. Both set it back to false after reloading.
        /// </summary>
        public bool CanRefresh { get; set; }

        public IWsCallback WsCallBack { get => wsCallBack; }

        public IConnectionOperations ConnectionOperations { get { return ConItemModel.ConnectionOperations; } }

        /// <summary>
        /// The data contract held by the persistence object; Write, SelfModif and the template
        /// methods change it in place before they record the change.
        /// </summary>
        public ConnectionDataContract DataWs { get => ConnItemPersitence.DataWs; }
        public SyneLin.Connections.Model.IConnectionModel ConnectionModel { get { return ConItemModel.ConnectionModel; } }

        public IParametersService Parameters { get; }

        public IDictionary<int, string> NasPaths { get => ConItemFEM.NasPaths; set => ConItemFEM.NasPaths = value; }

        public IConFemSolverService SolverService { get => solverService; set => solverService = value; }

        public Dictionary<int, ConnectionCalcCase> CalcCases { get => ConItemFEM.CalcCases; }

        public IConnEditorItemOwner Owner { get => ConnItemPersitence.Owner; }

        /// <summary>
        /// These four analysis models are stored by the FEM helper; reading or assigning here reads
        /// or assigns there.
        /// </summary>
        public IAnalysisModel AnalysisModel
        {
            get => ConItemFEM.AnalysisModel;
            set => ConItemFEM.AnalysisModel = value;
        }
        public IAnalysisModel AnalysisModelStiffness
        {
            get => ConItemFEM.AnalysisModelStiffness;
            set => ConItemFEM.AnalysisModelStiffness = value;
        }
        public IAnalysisModel AnalysisModelStability
        {
            get => ConItemFEM.AnalysisModelStability;
            set => ConItemFEM.AnalysisModelStability = value;
        }
        public IAnalysisModel AnalysisModelTotal
        {
            get => ConItemFEM.AnalysisModelTotal;
            set => ConItemFEM.AnalysisModelTotal = value;
        }

        /// <summary>
        /// Replaces the data held by the persistence object; callers rebuild the model and calc
        /// cases afterwards.
        /// </summary>
        void SetWsData(ConnectionDataContract data)
        {
            this.ConnItemPersitence.SetWsData(data);
        }

        /// <summary>
        /// Reads the data from the owner's input-output manager and runs the full initialization;
        /// it returns true in every case and enables zoom-all for the next view.
        /// </summary>
        public bool Initialize()
        {
            DirectInitialize(Owner.InputOutputManager.ReadData());
            myCanZoomAll = true;
            return true;
        }
        /// <summary>
        /// A null argument keeps the data already held. The steps run in a fixed order: the result
        /// manager is initialized, then the connection model, the calc cases and the results are
        /// regenerated from the current data.
        /// </summary>
        public void DirectInitialize(ConnectionDataContract data)
        {
            if (data != null)
            {
                SetWsData(data);
            }
            InitializeResultManager();
            FullRegenerateConnection();
            FullRegenerateCalcCases();
            FullRegenerateResults();
        }

        /// <summary>
        /// After the FEM results are regenerated the cached presentation is reset to inputOnly, so
        /// the next LoadResults call with any other presentation reloads.
        /// </summary>
        private void FullRegenerateResults()
        {
            ConItemFEM.FullRegenerateResults();

            selectedPresentation = eSelectedPresentation.inputOnly;
        }

        /// <summary>
        /// Reloads the data and rebuilds model and calc cases when the input manager reports a
        /// change or CanRefresh is set; results are left as they are, unlike Initialize. Zoom-all
        /// is enabled and true is returned in every case.
        /// </summary>
        public bool Refresh()
        {
            if (Owner.InputOutputManager.IsChanged || CanRefresh)
            {
                SetWsData(Owner.InputOutputManager.ReadData());
                FullRegenerateConnection();
                FullRegenerateCalcCases();
                CanRefresh = false;
            }
            myCanZoomAll = true;
            return true;
        }
        /// <summary>
        /// Only CanRefresh decides here; the input manager's change flag is not consulted. With
        /// null data the model and calc cases are rebuilt from the data already held.
        /// </summary>
        public void DirectRefresh(ConnectionDataContract data)
        {
            if (CanRefresh)
            {
                if (data != null)
                {
                    SetWsData(data);
                }
                FullRegenerateConnection();
                FullRegenerateCalcCases();
                CanRefresh = false;
            }
        }

        public bool Commit()
        {
            return ConnItemPersitence.Commit();
        }

        /// <summary>
        /// Returns null for every contract and record list, so no validation message comes from
        /// this class.
        /// </summary>
        public string ValidateData(string idContract, List<WsDataRecord> data)
        {
            return null;
        }

        /// <summary>
        /// Applies a batch of change records. Material contracts run the geometry handler first.
        /// The contract data is updated for every write type, but the persistence recorder only for
        /// the data type. A decodable transaction id is then dispatched to the handler of its task,
        /// and finally calc cases are rebuilt when the batch holds the record kinds checked below.
        /// Contracts that do not decode skip the dispatch but still reach those checks.
        /// </summary>
        public void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            // A material contract is matched by the enum name and handled like a geometry write
            // with an empty sub-id; it then continues through the generic steps below.
            if (idContract == TypeIdent.Material.ToString())
            {
                WriteData_Geometry(string.Empty, type, data);
            }
            DataWs.DataRecorderUpdate(data);
            // Only real data writes reach the persistence recorder; other write types update the
            // contract records alone.
            if (type == WsDataRecorder_WriteType.data)
            {
                ConnItemPersitence.DataRecorderUpdate(data);
            }
            Tuple<TaskIdent, string> id;
            // TryDecodeTransaction splits the contract id into a task and a sub-id; the sub-id is
            // passed on to the task handler.
            if (TaskTable.TryDecodeTransaction(idContract, out id))
            {
                switch (id.Item1)
                {
                    case TaskIdent.Geommetry:
                        WriteData_Geometry(id.Item2, type, data);
                        break;
                    case TaskIdent.Load:
                        WriteData_Loads(id.Item2, type, data);
                        break;
                    case TaskIdent.Design:
                        WriteData_Design(id.Item2, type, data);
                        break;
                    case TaskIdent.Check:
                        WriteData_Check(id.Item2, type, data);
                        break;
                    case TaskIdent.Report:
                        WriteData_Report(id.Item2, type, data);
                        break;
                    case TaskIdent.Parameters:
                        WriteData_Parameters(id.Item2, type, data);
                        break;
                    default:
                        break;
                }
            }
            // Any of these record kinds triggers a calc-case rebuild: an operation-command record
            // matched together with Update or with ForceMany, or any structural member record.
            if (data.Contains(TypeIdent.OpCommand, TypeIdent.Update) ||
                data.Contains(TypeIdent.StructMember) ||
                data.Contains(TypeIdent.OpCommand, TypeIdent.ForceMany))
            {
                FullRegenerateCalcCases();
            }
            // Under capacity evaluation the calc cases are also rebuilt for analysis records, and
            // a structural member record then causes a second rebuild.
            if (DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.EvaluationOfCapacity)
            {
                if (data.Contains(TypeIdent.StructMember) ||
                    data.Contains(TypeIdent.Analysis))
                {
                    FullRegenerateCalcCases();
                }
            }
        }

        /// <summary>
        /// Removes the FEM results, then this connection's summary XML file when it exists.
        /// </summary>
        public void DeleteResults()
        {
            ideaLogger.LogDebug("Deleting results.");
            ConItemFEM.DeleteResults();
            DeleteResultData();
        }

        /// <summary>
        /// Deletes previous results first, then runs the plastic analysis with the executor that
        /// matches the evaluation type: maximum capacity, otherwise total capacity, otherwise the
        /// default. Each branch assigns solverTasks through its out parameter. On success the check
        /// results of all calculations are built and, when a telemetry reporter is registered, the
        /// calculation is reported as failed if any summary entry has a false check status and as
        /// succeeded otherwise.
        /// </summary>
        public bool PlasticAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken)
        {
            DeleteResults();
            bool result = false;
            if (ConItemFEM.IsMaxCapacityEvaluation())
            {
                AnalysisExecutorCapacity analysisExecutor = new AnalysisExecutorCapacity(this, ConItemFEM, cancellationToken);
                result = analysisExecutor.PlasticAnalysisMaxCapacity(silent, out solverTasks);
            }
            else if (ConItemFEM.IsTotalCapacityEvaluation())
            {
                AnalysisExecutorTotal analysisExecutor = new AnalysisExecutorTotal(this, ConItemFEM, cancellationToken);
                result = analysisExecutor.PlasticAnalysisTotalCapacity(silent, out solverTasks);
            }
            else
            {
                AnalysisExecutor analysisExecutor = new AnalysisExecutor(this, ConItemFEM, cancellationToken);
                result = analysisExecutor.PlasticAnalysisDefault(silent, out solverTasks);
            }
            if (result)
            {
                // Building the results here also caches them and, when plate results exist, writes
                // the summary XML file.
                var data = GetCheckResultsData(null);
                // The reporter is resolved from the persistence container at this point rather
                // than taken from the TelemetryReporter property.
                if (ConnItemPersitence.Container.IsRegistered<IProjItemTelemetryReporter>())
                    ConnItemPersitence.Container.Resolve<IProjItemTelemetryReporter>().Calculation(ConnItemPersitence.ConnectionID.ToString(),
                        data.Summary.Any(rs => rs.Value.CheckStatus == false) ? CalculationStatus.Failed : CalculationStatus.Succeeded);
            }
            return result;
        }

        /// <summary>
        /// Runs only the default executor in its NAS-file mode; on success the analysis model is
        /// committed. Unlike PlasticAnalysis it neither deletes old results nor reports telemetry.
        /// </summary>
        public bool PlasticAnalysisNasFile(out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken)
        {
            AnalysisExecutor analysisExecutor = new AnalysisExecutor(this, ConItemFEM, cancellationToken);
            if (analysisExecutor.PlasticAnalysisDefaultNasFile(out solverTasks))
            {
                ConItemFEM.AnalysisModel.Commit();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Runs the stability executor without deleting previous results first; on success it
        /// builds the check results and reports telemetry the same way PlasticAnalysis does.
        /// </summary>
        public bool StabilityAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken)
        {
            AnalysisExecutorStability analysisExecutor = new AnalysisExecutorStability(this, ConItemFEM, cancellationToken);
            bool result = analysisExecutor.StabilityAnalysis(silent, out solverTasks);
            if (result)
            {
                var data = GetCheckResultsData(null);
                if (ConnItemPersitence.Container.IsRegistered<IProjItemTelemetryReporter>())
                    ConnItemPersitence.Container.Resolve<IProjItemTelemetryReporter>().Calculation(ConnItemPersitence.ConnectionID.ToString(),
                        data.Summary.Any(rs => rs.Value.CheckStatus == false) ? CalculationStatus.Failed : CalculationStatus.Succeeded);
            }
            return result;
        }

        /// <summary>
        /// Clears the temporary solver results and, when a results data object exists, its values.
        /// </summary>
        public void CleanTemporaryResultsData()
        {
            ResultManagerFEM.ClearTemporaryResults();
            ResultsData?.ClearValues();
        }

        public bool GetDetailing()
        {
            return ConnectionAnalysisSetup.CheckDetailing;
        }

        /// <summary>
        /// The analysis-setup enums are returned as their int values.
        /// </summary>
        public int GetConeBreakoutCheckType()
        {
            return (int)ConnectionAnalysisSetup.ConeBreakoutCheckType;
        }

        public int GetWeldEval()
        {
            return (int)ConnectionAnalysisSetup.WeldEvaluationData;
        }

        public int MaxNumShearPlanes()
        {
            return conItemModel.MaxNumShearPlanes();
        }

        public bool IsBoltShearAvailable()
        {
            return conItemModel.IsBoltShearAvailable();
        }

        public bool AreAllBoltsShearTypesInteraction()
        {
            return ConnectionModelHelper.AreAllBoltsShearTypesInteraction(ConnectionModel);
        }
        public bool AreAnchorsStraight()
        {
            return ConnectionModelHelper.AreAnchorsStraight(ConnectionModel);
        }

        /// <summary>
        /// Returns true at the first anchor grid whose base-plate contact type is stand-off; grids
        /// without a contact object or of other kinds are passed over, and a model with no grids
        /// gives false.
        /// </summary>
        public bool AreStandoffAnchors()
        {
            foreach (IFastenerGrid fg in ConnectionOperations.ConnectionModel.ConnectorGrids.Values)
            {
                if (fg is SyneLin.Connections.Model.AnchorGrid)
                {
                    SyneLin.Connections.Model.AnchorGrid ag = fg as SyneLin.Connections.Model.AnchorGrid;
                    if (fg is SyneLin.Connections.Model.AnchorGrid && ag.BasePlateContact?.Type == BasePlateContactType.Stand_off)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any anchor grid transfers shear by a shear lug or a shear iron; a model
        /// without anchor grids gives false.
        /// </summary>
        public bool IsBasePlateForceTransferedByShearOrShearIron()
        {
            foreach (var ag in ConnectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                if (ag.ShearForceTransfer == ShearForceTransferMethods.ShearLug
                    || ag.ShearForceTransfer == ShearForceTransferMethods.ShearIron)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True unless some anchor grid uses friction, so a model with no anchor grids, or with
        /// grids using only other methods such as a shear iron, also returns true.
        /// </summary>
        public bool IsBasePlateForceTransferedByShearLugOnly()
        {
            foreach (var ag in ConnectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                if (ag.ShearForceTransfer == ShearForceTransferMethods.Friction)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when the model has at least one connector grid of any kind.
        /// </summary>
        public bool GetIsDataBt()
        {
            return conItemModel.ConnectionModel.ConnectorGrids.Count > 0;
        }

        /// <summary>
        /// False when GetIsDataBp holds and exactly one connector grid exists; otherwise true
        /// whenever any grid exists. Two grids give true whether or not GetIsDataBp holds, and zero
        /// grids give false.
        /// </summary>
        public bool GetIsDataBf()
        {
            if (ConnectionModelHelper.GetIsDataBp(ConnectionModel) && ConnectionModel.ConnectorGrids.Count == 1)
            {
                return false;
            }
            return ConnectionModel.ConnectorGrids.Count > 0;
        }

        public bool AnalysisResultsReadyAll()
        {
            return ConItemFEM.AnalysisResultsReadyAll();
        }

        /// <summary>
        /// Readiness is asked for the load case currently selected in the drawing setup; the
        /// singularity query below uses the same id.
        /// </summary>
        public bool AnalysisResultsReady(ConnectionDrawingSetup drawingSetup)
        {
            return ConItemFEM.AnalysisResultsReady(drawingSetup.ActualIdLoadCase);
        }

        public bool AnalysisResultsSingularity(ConnectionDrawingSetup drawingSetup)
        {
            return ConItemFEM.AnalysisResultsSingularity(drawingSetup.ActualIdLoadCase);
        }

        /// <summary>
        /// Return if Basic module can check this connection.
        /// </summary>
        /// <returns></returns>
        public bool CheckBasicModuleAvailable()
        {
            // Two member-count limits apply. When GetIsDataBp holds, more than one beam fails.
            // Otherwise cleats are not counted: 5 beams with 2 cleats give 3 and pass, 6 beams
            // with 2 cleats give 4 and fail.
            if (ConnectionModelHelper.GetIsDataBp(ConnectionModel))
            {
                if (ConnectionModel.Beams.Count > 1)
                {
                    return false;
                }
            }
            else
            {
                int cntPlate = ConItemModel.GetNumCleats();

                if (ConItemModel.ConnectionModel.Beams.Count - cntPlate > 3)
                {
                    return false;
                }
            }
            // Every operation in the data must also appear in the list of operations enabled for
            // the small version; the command id is compared as its ToString text, so the list
            // entries must use that same format.
            var enabledOperationsOfBasicVersion = BussinessModels.GetEnabledOperationsOfSmallVersion();

            foreach (var opsdi in DataWs.OpCommands)
            {
                string commandId = opsdi.Value.CommandId.ToString();
                if (!enabledOperationsOfBasicVersion.Contains(commandId))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Buckling is offered only for the Spine and EvaluationOfCapacity analysis types, and then
        /// only when the advanced module is available.
        /// </summary>
        public bool GetBucklingAvailable()
        {
            if (DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Spine ||
                DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.EvaluationOfCapacity)
            {
                if (ConnEditorItemsTools.IsAdvancedModuleAvailable())
                {
                    return true;
                }
            }
            return false;
        }

        public bool BucklingAnalysisResultsReadyAll()
        {
            return conItemFEM.BucklingAnalysisResultsReadyAll();
        }

        public bool BucklingAnalysisResultsReady(ConnectionDrawingSetup drawingSetup)
        {
            return conItemFEM.BucklingAnalysisResultsReady(drawingSetup.ActualIdLoadCase);
        }

        /// <summary>
        /// Creates the gallery controller on first use and keeps it until Dispose. It is rooted in
        /// the project directory under the project path root and gets the 3D and 2D connection
        /// presenters, which the picture and thumbnail methods look up by their registration ids.
        /// </summary>
        public IPictureGalleryController GetPictureGalleryController()
        {
            if (galleryController != null)
                return galleryController;

            galleryController = new PictureGalleryController();
            if (galleryController != null)
            {
                galleryController.SetProjectRootDirectory(System.IO.Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir));
                galleryController.RegisterPresenter(new GallerySupportForConnection(this));
                galleryController.RegisterPresenter(new GallerySupportForConnection2D(this));
            }
            return galleryController;
        }

        private ITemplateProvider GetTemplateProvider()
        {
            // Returns null when the template manager assembly file is not in the application base
            // directory; otherwise the provider type is resolved by its assembly-qualified name
            // through the owner's container, and the result is null when the object is not an
            // ITemplateProvider.
            if (!System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyneLin.TemplateFileManagerUI.dll")))
            {
                return null;
            }
            Type type = Type.GetType("SyneLin.TemplateFileManagerUI.TemplateProvider,SyneLin.TemplateFileManagerUI");
            return Owner.Container.Resolve(type) as ITemplateProvider;
        }

        /// <summary>
        /// Returns null when no template provider exists or the model has no main beam segment.
        /// Otherwise the template list is filtered by the connection's topology code, and the
        /// chosen file path comes back wrapped in a StringParam.
        /// </summary>
        public StringParam SelectTemplate()
        {
            ITemplateProvider templateProvider = GetTemplateProvider();
            if (templateProvider == null)
                return null;

            ConnectionTopologyFactory conTopFactory = new ConnectionTopologyFactory();
            if (ConnectionModel.GetMainBeamSegment() == null)
            {
                return null;
            }
            IConnectionTopology topology = conTopFactory.GetTopology(new ConModelToTopologyData(ConnectionModel));
            // The filter is the topology code appended to ConTopo_, so a topology code T gives
            // ConTopo_T.
            string templateRequestFilter = "ConTopo_" + topology.TopologyCode.ToString();
            string templateFilePath = templateProvider.GetTemplateSync(templateRequestFilter);
            StringParam sp = new StringParam();
            sp.Value = templateFilePath;
            return sp;
        }

        /// <summary>
        /// Adds a snapshot of the given 3D viewport to the gallery, using the first presenter
        /// registered under the 3D connection id; First throws if GetPresenter returns none.
        /// </summary>
        public void AddPictureIntoGallery(IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
        {
            IPictureGalleryController c = GetPictureGalleryController();
            IList<IGalleryItemPresenter> gips = c.GetPresenter(GallerySupportForConnection.registrationID);

            AddSnapshotIntoGalleryCommandArg snapshotArg = new AddSnapshotIntoGalleryCommandArg
                (viewport, gips.First(), c, drawingSetup, checkSetup, ProjectPathRoot,
                ConnectionID, Application.Current.MainWindow);

            AddSnapshotIntoGalleryCommand cmd = new AddSnapshotIntoGalleryCommand();

            cmd.Execute(snapshotArg);
        }

        /// <summary>
        /// Same steps as AddPictureIntoGallery, but with the 2D presenter, no viewport and a
        /// command that draws the 2D scene.
        /// </summary>
        public void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup)
        {
            IPictureGalleryController c = GetPictureGalleryController();
            IList<IGalleryItemPresenter> gips = c.GetPresenter(GallerySupportForConnection2D.registrationID);

            AddSnapshotIntoGalleryCommandArg snapshotArg = new AddSnapshotIntoGalleryCommandArg
                (null, gips.First(), c, drawingSetup, checkSetup, ProjectPathRoot,
                ConnectionID, Application.Current.MainWindow);

            AddScene2DIntoGalleryCommand cmd = new AddScene2DIntoGalleryCommand();

            cmd.Execute(snapshotArg);
        }

        /// <summary>
        /// Renders a thumbnail of the connection into the Thumbnails folder of the project
        /// directory, named by the connection id with a png extension, and creates the folder when
        /// it is missing.
        /// </summary>
        public void CreateThumbnail()
        {
            IList<IGalleryItemPresenter> gips = GetPictureGalleryController()
                .GetPresenter(GallerySupportForConnection.registrationID);

            string newDir = Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, "Thumbnails");
            CreateThumbnailCommandArg thumbnailArg = new CreateThumbnailCommandArg(this, gips.First(), Path.Combine(newDir, $"{ConnectionID.ToString()}.png"));
            // Create directory if not exist
            if (!Directory.Exists(newDir))
            {
                ideaLogger.LogTrace($"Create directory: '{newDir}'");
                Directory.CreateDirectory(newDir);
            }

            // NOTE: There is a race confition if one project is openned simultaneously in two IOM (WSA and FDO)
            // the threads will wait for unlock
            using (LockFile lf = new LockFile(thumbnailArg.FileName + ".lock"))
            {
                // The lock file sits next to the PNG with a .lock suffix and is released when the
                // using block disposes it, so the thumbnail is written only while it is held.
                ideaLogger.LogInformation($"CreateThumbnail: '{thumbnailArg.FileName}'");
                CreateThumbnailCommand.Execute(thumbnailArg);
            }
        }

        /// <summary>
        /// Opens the template manager with two filters, one labelled by the ConnectionTemplates
        /// resource and requested with the text Connection, one labelled by the AllTemplates
        /// resource and requested with an empty string. The call is asynchronous, and its callback
        /// ends it through EndOpenTemplateManager.
        /// </summary>
        public void OpenTemplateManager()
        {
            ITemplateProvider templateProvider = GetTemplateProvider();
            // Filter of Templates
            List<Tuple<string, ITemplateRequest>> filterList = new List<Tuple<string, ITemplateRequest>> {
                    new Tuple<string, ITemplateRequest>(Resources.ConnectionTemplates, new SyneLin.TemplateFileManagerUI.SimpleStringRequest("Connection")),
                    new Tuple<string, ITemplateRequest>(Resources.AllTemplates, new SyneLin.TemplateFileManagerUI.SimpleStringRequest(""))
            };

            templateProvider.BeginOpenTemplateManager(Application.Current.MainWindow, filterList, r => templateProvider.EndOpenTemplateManager(r), null);
        }

        /// <summary>
        /// Classifies the current model limited by the given filter; ClassifyConnection uses the
        /// same factory with a null filter.
        /// </summary>
        public PrideZa.ConDesignProposer.Common.ConTypology GetConTypology(IEnumerable<int> filter)
        {
            ConTypologyFactory conTypology = new ConTypologyFactory();
            return conTypology.ClassifyTypology(ConnectionModel, filter);
        }

        /// <summary>
        /// Returns the operation command ids of a design item's template, or an empty list when the
        /// checks below reject it. The item version is parsed with int.Parse, so a non-numeric
        /// version throws. The template is Base64-decoded to XML and the first Version element in
        /// the data-contract namespace is read. An item version above 3, a template version above
        /// 28 or a LateralTorsionalRestraintData text past the first character gives an empty list;
        /// otherwise each command id is formatted with the D specifier.
        /// </summary>
        public List<string> GetOpIdentsFromConDesignItem(IConDesignItem designItem, PrideZa.ConDesignProposer.Common.ConTypology typology)
        {
            List<string> opIdents = new List<string>();
            // Version 3 doesn't contain the parameter VersionTemplate (=fdo version)
            var versionIOM = int.Parse(designItem.Version);
            string templateAsXmlString = CI.Common.StringHelper.Base64Decode(designItem.DesignData.Manufacture.GetTemplate());
            XmlDocument xmlOfSyneLinTemplate = new XmlDocument();
            xmlOfSyneLinTemplate.LoadXml(templateAsXmlString);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlOfSyneLinTemplate.NameTable);
            nsmgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
            int versionFdo;
            // TryParse leaves 0 when the text is not a number, so such a template passes the
            // version limit below.
            int.TryParse(xmlOfSyneLinTemplate.SelectSingleNode("//dc:Version", nsmgr).InnerText, out versionFdo);
            var xPathSuppressedMembers = "LateralTorsionalRestraintData";
            // IndexOf returns -1 when the text is absent and 0 only when the template starts with
            // it; only positions above 0 count.
            var containSuppressedMembers = templateAsXmlString.IndexOf(xPathSuppressedMembers);

            if (versionIOM > 3 || versionFdo > 28 || containSuppressedMembers > 0)
            {
                return opIdents;
            }

            var syneLinTemplate = ConnectionTemplatesTools.XmlToTemplate(templateAsXmlString);
            foreach (var optrball in syneLinTemplate.Sequence.Operations)
            {
                opIdents.Add(optrball.CommandId.ToString("D"));
            }
            return opIdents;
        }

        /// <summary>
        /// Applies a design item's template to this connection and returns the Add records of the
        /// new operations. The template version is read first and anything above 28 throws.
        /// Preferred plate, weld and section settings are then assembled, the connection operations
        /// produce the new operation data after the largest existing operation id, and each
        /// operation is converted, version-updated when needed and adjusted by the setting before
        /// it is added to DataWs and recorded.
        /// </summary>
        public List<WsDataRecord> ApplyConnectionDesign(string designItemTemplate, PrideZa.ConDesignProposer.Common.ConTypology templateTypology, PrideZa.ConDesignProposer.Common.ConTypology connectionTypology, TemplateSetting setting)
        {
            List<WsDataRecord> dataRecord = new List<WsDataRecord>();

            SyneLin.Connections.Data.ConnectionData conData = null;
            int version = 0;
            XmlDocument xmlOfSyneLinTemplate = new XmlDocument();
            xmlOfSyneLinTemplate.LoadXml(CI.Common.StringHelper.Base64Decode(designItemTemplate));
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlOfSyneLinTemplate.NameTable);
            nsmgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
            // An unparseable version leaves 0, which passes the limit and sends every operation
            // through VersionUpdate below.
            int.TryParse(xmlOfSyneLinTemplate.SelectSingleNode("//dc:Version", nsmgr).InnerText, out version);
            if (version > 28)
            {
                throw new InvalidOperationException(Resources.CanotApplyTemplate);
            }

            // Stored wizard settings are used only when they exist and match the connection's
            // design code; otherwise the defaults of that code are used.
            WizardSettings settings = SettingsStorage.ReadData<WizardSettings>();
            if (settings == null || settings.DesignCode != DataWs.HeaderData.DesignCode)
            {
                settings = WizardSettings.Default(DataWs.HeaderData.DesignCode);
            }

            var prefferedSettings = new ApplyTemplateSettings();
            // Finds the project material whose name equals the default steel; when none matches,
            // neither the plate nor the weld preference is set.
            var PlateMaterial = DataWs.Materials.Values.FirstOrDefault(x => x.IdMprl.MprlName == settings.DefaultSteel.IdMprl.MprlName)?.IdMprl;
            if (PlateMaterial != null)
            {
                // Materials are referenced by id with a leading #, so id 3 becomes #3. Under the
                // EC and Finland codes the weld uses the same material as the plate; other codes
                // use the default welding material's name.
                prefferedSettings.PlateMaterial = "#" + PlateMaterial.Id.ToString();
                switch (DataWs.HeaderData.DesignCode) // weld material
                {
                    case SyneLin.WsLibCssService.CodeType.EC:
                    case SyneLin.WsLibCssService.CodeType.Finland:
                        prefferedSettings.WeldMaterial = "#" + PlateMaterial.Id.ToString();
                        break;

                    default:
                        prefferedSettings.WeldMaterial = settings.DefaultWeldingMaterial.ReadMprlName();
                        break;
                }
            }
            if (setting != null)
            {
                // Section preferences from the setting use the same # id form; a cleat section id
                // of 12 becomes #12.
                prefferedSettings.ProfileName = "#" + setting.DefaultCleatCrossSectionID.ToString();
                prefferedSettings.StiffMemberCrossSectionName = "#" + setting.DefaultStiffMemberCrossSectionID.ToString();
            }
            // 0 when the connection has no operations, otherwise the largest operation id; ids 2,
            // 5 and 9 give 9, which the connection operations receive when they create the new
            // operations.
            int maximumCommandId = 0;
            if (DataWs.OpCommands.Any())
            {
                maximumCommandId = DataWs.OpCommands.Values.Max(val => val.Id);
            }
            conData = this.ConnectionOperations.ApplyConnectionDesign(ScriptContext, designItemTemplate, templateTypology, connectionTypology, prefferedSettings, maximumCommandId);

            foreach (ManufacturingOperationData opSeq in conData.Sequence.Operations)
            {
                // The operation's parameters are looked up by its ParameterId, which also becomes
                // the new operation id.
                ConnectionCmdData opCmdData = conData.Properties.Items[opSeq.ParameterId];
                ILibCmdItem cmdItem = Owner.LibCmdFactory.CreateType(opSeq.CommandId);
                LibItemData data = cmdItem.FromCM(opCmdData, this);

                // Templates below version 28 are upgraded: the library data is version-updated and
                // converted back, and the name is saved and restored so the operation keeps its
                // template name.
                if (version < 28)
                {
                    cmdItem.VersionUpdate(data, version);
                    string opName = opCmdData.Name;
                    opCmdData = cmdItem.ToCM(data, this);
                    opCmdData.Name = opName;
                }

                if (setting != null)
                {
                    // After the setting is applied to the raw command data, the library data is
                    // rebuilt from it so both carry the same values.
                    AplyTemplateSettingCommand.Execute(opCmdData, setting);
                    data = cmdItem.FromCM(opCmdData, this);
                }

                OpCommandData opdata = new OpCommandData()
                {
                    CommandId = opSeq.CommandId,
                    Id = opSeq.ParameterId,
                    Data = data,
                    Name = opCmdData.Name
                };

                // Stores the operation id inside the library data as well.
                cmdItem.SetOperationID(opdata.Id, opdata.Data);

                // Dictionary.Add throws when DataWs already holds an operation with the same id.
                DataWs.OpCommands.Add(opdata.Id, opdata);

                dataRecord.Add(
                    new WsDataRecord()
                    {
                        Action = WsDataRecordAction.Add,
                        Id = opdata.Id,
                        Value = opdata,
                        Type = "cnOpCommand",
                    });
            }

            // All Add records go to the recorder in one call, and the model is rebuilt once after
            // every operation is in place.
            this.ConnItemPersitence.DataRecorderUpdate(dataRecord);
            FullRegenerateConnection();

            return dataRecord;
        }

        public ConnectionCalcCase GetLoadCase(int lcid)
        {
            return ConItemFEM.GetLoadCase(lcid);
        }

        internal string ProjectPathRoot { get => ConnItemPersitence.ProjectPathRoot; }

        /// <summary>
        /// Unity calls this injection method after building the instance and supplies the string
        /// registered under the name ProjectWorkingDir.
        /// </summary>
        [InjectionMethod]
        public void SetProjectWorkingDir([Dependency("ProjectWorkingDir")] string dir)
        {
            ConnItemPersitence.SetProjectWorkingDir(dir);
        }

        /// <summary>
        /// Rebuilds the connection model from the current data through the model helper.
        /// </summary>
        internal void FullRegenerateConnection()
        {
            conItemModel.FullRegenerateConnection();
        }

        /// <summary>
        /// For command line
        /// </summary>
        /// <param name="outputFiles"></param>
        internal void EvaluateResults(IEnumerable<CalculationOutput> outputFiles)
        {
            // Results are evaluated with the archive folder Archiv under the project root.
            string archiveDir = System.IO.Path.Combine(ConnItemPersitence.ProjectPathRoot, "Archiv");
            ConItemChecks.EvaluateResults(outputFiles, archiveDir);
        }

        private void FullRegenerateCalcCases()
        {
            ConItemFEM.FullRegenerateCalcCases();
        }

        public List<InternalForcesData> CalcResistances()
        {
            return ConItemFEM.CalcResistances();
        }

        /// <summary>
        /// Handles self-modifying transactions sent as binary payloads. The contract id is decoded
        /// into a task and sub-id, the payload is deserialized for that sub-id, the change is
        /// applied to DataWs and passed to the recorder, and the model or calc cases are rebuilt.
        /// The returned records describe the change; null comes back for an undecodable id, an
        /// unmatched sub-id, a PreDesign payload without a matching operation, or an exception
        /// inside the guarded branches.
        /// </summary>
        public List<WsDataRecord> SelfModif(string idContract, byte[] dataModif)
        {
            List<WsDataRecord> retVal = null;
            Tuple<TaskIdent, string> id;
            if (TaskTable.TryDecodeTransaction(idContract, out id))
            {
                if (id.Item2 == TaskTable.PreDesign)
                {
                    // The payload is deserialized outside the try block, so a payload that cannot
                    // be read throws to the caller instead of returning null.
                    OpCommandData getopCommandData = DataSerializer<OpCommandData>.ReadBIN(dataModif);
                    try
                    {
                        WsDataRecord modifRecord = null;
                        // FirstOrDefault on a dictionary returns a default pair with a null Value
                        // when nothing matches, which is why Value is tested rather than the pair
                        // itself.
                        KeyValuePair<int, OpCommandData> first = DataWs.OpCommands.FirstOrDefault(op => op.Value.Id == getopCommandData?.Id);
                        if (first.Value != null)
                        {
                            // The stored operation is replaced under its existing key, and only
                            // this single Update record is recorded and returned.
                            DataWs.OpCommands[first.Key] = getopCommandData;
                            modifRecord = new WsDataRecord()
                            {
                                Action = WsDataRecordAction.Update,
                                Id = getopCommandData.Id,
                                Value = getopCommandData,
                                Type = "cnOpCommand",
                            };

                            var data = new List<WsDataRecord>() { modifRecord };
                            ConnItemPersitence.DataRecorderUpdate(data);
                            FullRegenerateConnection();
                            return data;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if (id.Item2 == TaskTable.ApplyTemplate)
                {
                    // Any failure while applying the template, such as a missing file or a newer
                    // template version, makes the whole call return null.
                    ApplyTemplateArg applyTemplateArg = DataSerializer<ApplyTemplateArg>.ReadBIN(dataModif);
                    try
                    {
                        retVal = ApplyTemplate(applyTemplateArg.TemplateFilePath, applyTemplateArg.Setting);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if (id.Item2 == TaskTable.ApplySimpleTemplate)
                {
                    ApplyTemplateArg applySimpleTemplateArg = DataSerializer<ApplyTemplateArg>.ReadBIN(dataModif);
                    try
                    {
                        retVal = ApplySimpleTemplate(applySimpleTemplateArg.TemplateFilePath, applySimpleTemplateArg.Setting, applySimpleTemplateArg.MainMember, applySimpleTemplateArg.AttachedMembers);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                else if (id.Item2 == TaskTable.SetParamToModel)
                {
                    // Sets the new parameter values, then applies the parameters to the model
                    // through the connection builder; the apply step's records are recorded and
                    // returned, and the model is rebuilt.
                    var paramModif = DataSerializer<List<ParameterData>>.ReadBIN(dataModif);

                    UpdateParametersCmdParam updateParamArg = new UpdateParametersCmdParam()
                    {
                        Parameters = DataWs.Parameters,
                        NewParamValues = paramModif
                    };
                    UpdateParametersCommand updateParamCmd = new UpdateParametersCommand();
                    updateParamCmd.Execute(updateParamArg);

                    ApplyParametersCmdParam applyParam = new ApplyParametersCmdParam(ConnItemPersitence, preDesignService);
                    retVal = applyParam.DataRecords;

                    var connectionAsBuilder = new ApplyParametersCommand(ConItemModel.ConnectionBuilder);
                    connectionAsBuilder.Execute(applyParam);

                    this.ConnItemPersitence.DataRecorderUpdate(applyParam.DataRecords);
                    FullRegenerateConnection();
                }
                else if (id.Item2 ==TaskTable.DeleteAllLoading)
                {
                    // Emits a Delete record for every load and every internal force before the
                    // collections are cleared; percentage forces are left as they are, and calc
                    // cases are not rebuilt here.
                    retVal = new List<WsDataRecord>();
                    foreach (KeyValuePair<int, LoadEffectData> item in DataWs.Loads)
                    {
                        retVal.Add(new WsDataRecord()
                        {
                            Action = WsDataRecordAction.Delete,
                            Id = item.Key,
                            Value = item.Value,
                            Type = "cnLoads",
                        });
                    }
                    // Each dictionary is cleared only after its loop, since changing a dictionary
                    // while enumerating it throws.
                    DataWs.Loads.Clear();
                    foreach (KeyValuePair<int, InternalForcesData> item in DataWs.Forces)
                    {
                        retVal.Add(new WsDataRecord()
                        {
                            Action = WsDataRecordAction.Delete,
                            Id = item.Key,
                            Value = item.Value,
                            Type = "cnIForces",
                        });
                    }
                    DataWs.Forces.Clear();
                    this.ConnItemPersitence.DataRecorderUpdate(retVal);

                }
                else if (id.Item2 == TaskTable.UpdateLoading)
                {
                    // Replaces all loading with the calc cases in the payload. The internal forces
                    // referenced by the first load are kept as patterns, then loads, forces and
                    // percentage forces are deleted with records, and UpdateLoadingCommand builds
                    // the new loading from the patterns and the same record list before it is
                    // recorded and the calc cases are rebuilt.
                    retVal = new List<WsDataRecord>();
                    List<InternalForcesData> LoadingPattern = new List<InternalForcesData>();
                    List<InternalForcesData> LoadingPercentagePattern = new List<InternalForcesData>();
                    if (DataWs.Loads.Count > 0)
                    {
                        try
                        {
                            // Only the first load serves as a pattern, and ids missing from the
                            // force dictionaries are passed over. If anything fails,
                            // LoadingPattern becomes null while the percentage pattern keeps what
                            // was gathered.
                            KeyValuePair<int, LoadEffectData> firstValue = DataWs.Loads.First();
                            foreach (int internalForcesId in firstValue.Value.InternalForces)
                            {
                                if (DataWs.Forces.ContainsKey(internalForcesId))
                                {
                                    InternalForcesData changeForces = DataWs.Forces[internalForcesId];
                                    LoadingPattern.Add(changeForces);
                                }
                            }
                            foreach (int percentageInternalForceId in firstValue.Value.InternalForces)
                            {
                                if (DataWs.ForcesPercentage.ContainsKey(percentageInternalForceId))
                                {
                                    InternalForcesData changeForces = DataWs.ForcesPercentage[percentageInternalForceId];
                                    LoadingPercentagePattern.Add(changeForces);
                                }
                            }
                        }
                        catch
                        {
                            LoadingPattern = null;
                        }
                    }

                    foreach (KeyValuePair<int, LoadEffectData> item in DataWs.Loads)
                    {
                        retVal.Add(new WsDataRecord()
                        {
                            Action = WsDataRecordAction.Delete,
                            Id = item.Key,
                            Value = item.Value,
                            Type = "cnLoads",
                        });
                    }
                    DataWs.Loads.Clear();
                    foreach (KeyValuePair<int, InternalForcesData> item in DataWs.Forces)
                    {
                        retVal.Add(new WsDataRecord()
                        {
                            Action = WsDataRecordAction.Delete,
                            Id = item.Key,
                            Value = item.Value,
                            Type = "cnIForces",
                        });
                    }
                    DataWs.Forces.Clear();

                    foreach (KeyValuePair<int, InternalForcesData> item in DataWs.ForcesPercentage)
                    {
                        retVal.Add(new WsDataRecord()
                        {
                            Action = WsDataRecordAction.Delete,
                            Id = item.Key,
                            Value = item.Value,
                            Type = "cnIForcesPercentage",
                        });
                    }
                    DataWs.ForcesPercentage.Clear();

                    // The payload of this sub-id is a list of calc cases.
                    var newCalcCases = DataSerializer<List<CalcCaseData>>.ReadBIN(dataModif);

                    UpdateLoadingCmdParam updateLoad = new UpdateLoadingCmdParam()
                    {
                        LoadCases = newCalcCases,
                        Data = DataWs,
                        DataRecords = retVal,
                        LoadingPattern = LoadingPattern,
                        LoadingPercentagePattern = LoadingPercentagePattern
                    };
                    UpdateLoadingCommand updateLoadCmd = new UpdateLoadingCommand();
                    updateLoadCmd.Execute(updateLoad);


                    this.ConnItemPersitence.DataRecorderUpdate(updateLoad.DataRecords);
                    FullRegenerateCalcCases();
                }
                else if (id.Item2 == TaskTable.AddConnection)
                {
                    // Adds the connection described by the payload; the model is rebuilt after the
                    // records reach the recorder and again after the optional operation clean-up.
                    AddConnectionArg addConnection = DataSerializer<AddConnectionArg>.ReadBIN(dataModif);

                    retVal = AddConnection.Execute(DataWs, addConnection, this.ConnItemPersitence.Owner.Container);

                    this.ConnItemPersitence.DataRecorderUpdate(retVal);
                    FullRegenerateConnection();

                    // The clean-up is skipped under capacity evaluation; otherwise it appends an
                    // Update record per operation to retVal, after the recorder call above.
                    if (DataWs.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.EvaluationOfCapacity)
                    {
                        CleanUpOperations(DataWs.OpCommands.Values, retVal, this.ConnItemPersitence.Owner.Container);
                    }
                    FullRegenerateConnection();
                }
                else if (id.Item2 == TaskTable.SetMemberLenght)
                {
                }
                else if (id.Item2 == TaskTable.ApplyConnectionDesign)
                {
                    // Exceptions from applying the design, including the version limit, return
                    // null.
                    ApplyConDesignItemArg applyCD = DataSerializer<ApplyConDesignItemArg>.ReadBIN(dataModif);
                    try
                    {
                        retVal = ApplyConnectionDesign(applyCD.Template, applyCD.TemplateTypology, applyCD.ConnectionTypology, applyCD.Setting);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            return retVal;
        }


        /// <summary>
        /// Evaluates a parameter expression against DataWs.Parameters and the model and returns the
        /// result as indented JSON with camel-case property names, so a property PlateThickness is
        /// written as plateThickness. An empty expression or a null result returns the text null.
        /// </summary>
        public string EvaluateExpression(string expression, string argumentsJSON)
        {
            object result = null;

            if (String.IsNullOrEmpty(expression))
                return "null";

            var expr = ApplyParametersCommand.GetExpressionInstance(expression, DataWs.Parameters, null, null, null, ConItemModel);
            result = expr.Evaluate();

            if (result == null)
                return "null";

            var Settings = new JsonSerializerSettings
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            string resultToEval = JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.Indented, Settings);
            return resultToEval;
        }

        /// <summary>
        /// Resets default values in every given operation using the pre-design settings and appends
        /// an Update record for each to ret. When no pre-design service is registered it returns
        /// without touching the operations or the list.
        /// </summary>
        private void CleanUpOperations(IEnumerable<OpCommandData> opCommands, List<WsDataRecord> ret, IUnityContainer container)
        {
            IConnectionCommandFactory factory = container.Resolve<IConnectionCommandFactory>();
            var cmdFactory = new LibCommandFactory(container, factory);
            var ctxProvider = container.Resolve<IConnectionEditorContextProvider>();
            if (!container.IsRegistered<IPreDesignService>())
                return;
            var confSettings = container.Resolve<IPreDesignService>().PreDesignSettings;
            foreach (OpCommandData opCmdTD in opCommands)
            {
                ILibCmdItem cmdItem = cmdFactory.CreateType(opCmdTD.CommandId);
                // Each operation's library item cleans its data in place with the current editor
                // context; the last argument is passed as true.
                cmdItem.CleanUpDefaultValues(opCmdTD.Data, ctxProvider.ActualContext, confSettings, true);

                ret.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Update,
                    Id = opCmdTD.Id,
                    Value = opCmdTD,
                    Type = TypeIdent.OpCommand.ToString(),
                });
            }
        }

        /// <summary>
        /// Load an SyneLin template file and apply it to the connection
        /// </summary>
        /// <param name="template">file name of the template, if empty, open template manager</param>
        public List<WsDataRecord> ApplyTemplate(string template, TemplateSetting setting)
        {
            List<WsDataRecord> dataRecord = new List<WsDataRecord>();
            // An empty path lets the user pick a template from the provider, filtered by the
            // connection's topology code; without a provider an empty list is returned.
            if (string.IsNullOrEmpty(template))
            {
                ITemplateProvider templateProvider = GetTemplateProvider();
                if (templateProvider == null)
                    return dataRecord;

                ConnectionTopologyFactory conTopFactory = new ConnectionTopologyFactory();
                IConnectionTopology topology = conTopFactory.GetTopology(new ConModelToTopologyData(ConnectionModel));
                string templateRequestFilter = "ConTopo_" + topology.TopologyCode.ToString();

                // The template path is obtained synchronously, so the emptiness check below sees
                // the user's choice.
                template = templateProvider.GetTemplateSync(templateRequestFilter);
            }
            // pokus si vybral zrusit
            if (string.IsNullOrEmpty(template))
            {
                return dataRecord;
            }

            // The file is opened read-only and must exist; a missing file throws to the caller.
            using (System.IO.FileStream objFile = new System.IO.FileStream(template, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                ApplyTemplateFromStream(objFile, dataRecord, setting);
            }

            return dataRecord;
        }

        /// <summary>
        /// Load an SyneLin simple template file and apply it to the connection
        /// </summary>
        /// <param name="template">file name of the template</param>
        public List<WsDataRecord> ApplySimpleTemplate(string template, TemplateSetting setting, int mainMember, List<int> AttachedMembers)
        {
            // Applies a simple template in two passes over the same file, first the operations,
            // then the template's parameters. An empty path returns an empty list and changes
            // nothing.
            var result = new List<WsDataRecord>();
            if (String.IsNullOrEmpty(template))
            {
                return result;
            }

            // The largest operation id before anything is added, 0 when there are none; ids 3 and
            // 7 give 7. The parameter pass hands it to ReplaceOperationsId.
            int maximalOperationId = DataWs.OpCommands.Keys.DefaultIfEmpty(0).Max();

            using (var fs = new System.IO.FileStream(template, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                ApplyTemplateFromSimpleStream(fs, result, setting, mainMember, AttachedMembers);

            // Each pass gets its own stream; the first one is closed by its using block, and the
            // parameter pass reads the new one from the start.
            using (var fs = new System.IO.FileStream(template, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                ApplyTemplateParametresFromSimpleStream(fs, mainMember, AttachedMembers, maximalOperationId);

            // The model is rebuilt once more after both passes.
            this.FullRegenerateConnection();

            return result;
        }

        /// <summary>
        /// Applies a full template read from a stream and appends an Add record for every created
        /// operation. The stream is read twice, once as XML for the version and material handling
        /// and once by the connection operations, so it must be seekable.
        /// </summary>
        public void ApplyTemplateFromStream(System.IO.Stream templateStream, List<WsDataRecord> dataRecord, TemplateSetting setting)
        {
            SyneLin.Connections.Data.ConnectionData conData = null;

            // Reading starts from the beginning whatever the stream's position is.
            templateStream.Seek(0, SeekOrigin.Begin);

            XDocument templateStreamXml = XDocument.Load(templateStream);
            // The first element named Version anywhere in the document is used, whatever its
            // namespace.
            XElement version = templateStreamXml.Descendants().FirstOrDefault(p => p.Name.LocalName == "Version");

            // Loading stops with an exception when the version is not a number or is above 28: 27
            // loads and is version-updated later, 28 loads unchanged, 29 and abc both throw.
            bool possibleLoad = true;
            int number;
            if (int.TryParse(version.Value, out number))
            {
                if (number > 28)
                {
                    possibleLoad = false;
                }
            }
            else
            {
                possibleLoad = false;
            }
            if (!possibleLoad)
            {
                throw new InvalidOperationException("I can not apply the Template created in later version.");
            }

            // Original materials are used only when the setting asks for them and the template
            // carries SourceConnectionInfo.
            bool useOrigMat = false;
            if (setting != null)
            {
                XElement conInfo = templateStreamXml.Descendants().FirstOrDefault(p => p.Name.LocalName == "SourceConnectionInfo");
                useOrigMat = setting.UseMatFromOrigin && conInfo != null;
            }

            if (useOrigMat)
            {
                // For each plate material element carrying OrigPlateMatId, an empty attribute
                // value is removed; otherwise the element text becomes that value and any nil
                // attribute is dropped.
                var plateMaterialElements = templateStreamXml.Descendants().Where(p => p.Name.LocalName == "PlateMaterialName");
                foreach (XElement plateMatElement in plateMaterialElements)
                {
                    IEnumerable<XAttribute> attributes = plateMatElement.Attributes();
                    XAttribute origPlateMatIdAttribute = attributes.FirstOrDefault(a => a.Name.LocalName == "OrigPlateMatId");
                    if (origPlateMatIdAttribute != null)
                    {
                        string origMPRLName = origPlateMatIdAttribute.Value;
                        if (String.IsNullOrEmpty(origMPRLName))
                        {
                            origPlateMatIdAttribute.Remove();
                        }
                        else
                        {
                            plateMatElement.Value = origMPRLName;
                            // maybe we should delete XSI:null attribute. not sure if it is nessesary or not.
                            XAttribute nilAttribute = attributes.FirstOrDefault(a => a.Name.LocalName == "nil");
                            if (nilAttribute != null)
                            {
                                nilAttribute.Remove();
                            }
                        }
                    }
                }
            }

            // Material preferences come from the setting first, plate and weld material each when
            // non-empty.
            ApplyTemplateSettings appSettings = null;
            if (setting != null && !string.IsNullOrEmpty(setting.PlateMaterial))
            {
                appSettings = new ApplyTemplateSettings()
                {
                    PlateMaterial = setting.PlateMaterial
                };
            }
            if (setting != null && !string.IsNullOrEmpty(setting.WeldMaterial))
            {
                if (appSettings == null)
                {
                    appSettings = new ApplyTemplateSettings();
                }
                appSettings.WeldMaterial = setting.WeldMaterial;
            }
            // When the setting gives neither material, the wizard defaults apply: the default
            // steel for plates and the default welding material for welds, or an empty name when
            // that material has no id.
            if (appSettings == null)
            {
                WizardSettings settings = SettingsStorage.ReadData<WizardSettings>();
                if (settings == null || settings.DesignCode != DataWs.HeaderData.DesignCode)
                {
                    settings = WizardSettings.Default(DataWs.HeaderData.DesignCode);
                }
                appSettings = new ApplyTemplateSettings()
                {
                    PlateMaterial = settings.DefaultSteel.ReadMprlName(), // kdyz neni nastaveni k dispozici tak vraci plate materiál
                    WeldMaterial = settings.DefaultWeldingMaterial.IdMprl == null ? "" : settings.DefaultWeldingMaterial.ReadMprlName()
                };
            }


            // appSettings is never null here, so the section ids and the origin-material flag are
            // copied whenever a setting is given.
            if (setting != null && appSettings != null)
            {
                appSettings.ProfileName = "#" + setting.DefaultCleatCrossSectionID.ToString();
                appSettings.StiffMemberCrossSectionName = "#" + setting.DefaultStiffMemberCrossSectionID.ToString();
                appSettings.UseMatFromOrigin = setting.UseMatFromOrigin;
            }

            // XDocument.Load read the stream to its end, so it is rewound before the connection
            // operations read it again.
            templateStream.Seek(0, SeekOrigin.Begin);

            conData = this.ConnectionOperations.ApplyTemplate(ScriptContext, templateStream, appSettings);

            foreach (ManufacturingOperationData opSeq in conData.Sequence.Operations)
            {
                ConnectionCmdData opCmdData = conData.Properties.Items[opSeq.ParameterId];
                ILibCmdItem cmdItem = Owner.LibCmdFactory.CreateType(opSeq.CommandId);
                LibItemData data = cmdItem.FromCM(opCmdData, this);
                // Only templates below version 28 are upgraded; version 28 is used as it is.
                if (number < 28)
                {
                    cmdItem.VersionUpdate(data, number);
                    string opName = opCmdData.Name;
                    opCmdData = cmdItem.ToCM(data, this);
                    opCmdData.Name = opName;
                }

                if (setting != null)
                {
                    AplyTemplateSettingCommand.Execute(opCmdData, setting);
                    data = cmdItem.FromCM(opCmdData, this);
                }

                OpCommandData opdata = new OpCommandData()
                {
                    CommandId = opSeq.CommandId,
                    Id = opSeq.ParameterId,
                    Data = data,
                    Name = opCmdData.Name
                };

                cmdItem.SetOperationID(opdata.Id, opdata.Data);

                // Add throws when DataWs already holds an operation with this id.
                DataWs.OpCommands.Add(opdata.Id, opdata);

                dataRecord.Add(
                    new WsDataRecord()
                    {
                        Action = WsDataRecordAction.Add,
                        Id = opdata.Id,
                        Value = opdata,
                        Type = "cnOpCommand",
                    });
            }

            this.ConnItemPersitence.DataRecorderUpdate(dataRecord);
            FullRegenerateConnection();
        }


        /// <summary>
        /// Emits a Delete record for each operation, clears them all, records the deletions and
        /// rebuilds the model; with no operations an empty list is recorded.
        /// </summary>
        public void DeleteAllOperations()
        {
            var operationsToDelete = new List<WsDataRecord>();

            foreach (var operation in DataWs.OpCommands.Values)
            {
                operationsToDelete.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Delete,
                    Id = operation.Id,
                    Value = operation,
                    Type = "cnOpCommand",
                });
            }
            DataWs.OpCommands.Clear();
            this.ConnItemPersitence.DataRecorderUpdate(operationsToDelete);
            FullRegenerateConnection();
        }

        /// <summary>
        /// Applies a simple template's operations to the given members. Unlike
        /// ApplyTemplateFromStream, the version is read with XmlDocument and TryParse, so an
        /// unparseable version counts as 0 and passes. ApplyNewIdCommand renumbers each operation's
        /// command data against the largest existing id, and the new operations are collected first
        /// and added to DataWs after the loop.
        /// </summary>
        public void ApplyTemplateFromSimpleStream(System.IO.Stream templateStream, List<WsDataRecord> dataRecord, TemplateSetting setting,
                                                  int mainMember, List<int> AttachedMembers)
        {
            SyneLin.Connections.Data.ConnectionData conData = null;

            int number = 0;

            templateStream.Seek(0, SeekOrigin.Begin);

            XmlDocument xmlOfSyneLinTemplate = new XmlDocument();
            xmlOfSyneLinTemplate.Load(templateStream);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlOfSyneLinTemplate.NameTable);
            nsmgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
            int.TryParse(xmlOfSyneLinTemplate.SelectSingleNode("//dc:Version", nsmgr).InnerText, out number);
            if (number > 28)
            {
                throw new InvalidOperationException("I can not apply the Template created in later version.");
            }

            ApplyTemplateSettings appSettings = null;
            if (setting != null && !String.IsNullOrEmpty(setting.PlateMaterial))
            {
                appSettings = new ApplyTemplateSettings()
                {
                    PlateMaterial = setting.PlateMaterial
                };
            }

            if (setting != null && !String.IsNullOrEmpty(setting.WeldMaterial))
            {
                if (appSettings == null)
                {
                    appSettings = new ApplyTemplateSettings();
                }
                appSettings.WeldMaterial = setting.WeldMaterial;
            }

            // Without material preferences in the setting the wizard defaults apply. Under the EC
            // code a template containing the default weld material tag gets no weld material;
            // otherwise the weld uses the default welding material, or the default steel when that
            // material has no id.
            if (appSettings == null)
            {
                WizardSettings settings = SettingsStorage.ReadData<WizardSettings>();
                if (settings == null || settings.DesignCode != DataWs.HeaderData.DesignCode)
                {
                    settings = WizardSettings.Default(DataWs.HeaderData.DesignCode);
                }

                //kontroluji ze webove IM Template neni default neni nastavena ve verzi iom v1
                templateStream.Seek(0, SeekOrigin.Begin);
                // The template is read as UTF-16 text to search for the tag; the StreamReader is
                // not disposed, so the stream stays open for the calls below.
                var reader = new StreamReader(templateStream, System.Text.Encoding.Unicode);
                string templateTxt = reader.ReadToEnd();
                if (templateTxt.Contains(ConnectionTemplatesTools.DefaultWeldMaterialTag) && settings.DesignCode == SyneLin.WsLibCssService.CodeType.EC)
                {
                    appSettings = new ApplyTemplateSettings()
                    {
                        PlateMaterial = settings.DefaultSteel.ReadMprlName(),
                        WeldMaterial = null
                    };
                }
                else
                {
                    appSettings = new ApplyTemplateSettings()
                    {
                        PlateMaterial = settings.DefaultSteel.ReadMprlName(),
                        WeldMaterial = settings.DefaultWeldingMaterial.IdMprl == null ? settings.DefaultSteel.ReadMprlName() : settings.DefaultWeldingMaterial.ReadMprlName()
                    };
                }
            }

            templateStream.Seek(0, SeekOrigin.Begin);

            // The id and name of every existing operation are passed along with the main and
            // attached members.
            List<Tuple<int, string>> memberIds = new List<Tuple<int, string>>();
            foreach (var op in DataWs.OpCommands)
                memberIds.Add(new Tuple<int, string>(op.Value.Id, op.Value.Name));

            if (setting != null && appSettings != null)
            {
                appSettings.ProfileName = "#" + setting.DefaultCleatCrossSectionID.ToString();
                appSettings.StiffMemberCrossSectionName = "#" + setting.DefaultStiffMemberCrossSectionID.ToString();
            }
            conData = this.ConnectionOperations.ApplySimpleTemplate(ScriptContext, templateStream, appSettings, mainMember, AttachedMembers, memberIds);
            Dictionary<int, OpCommandData> newCommands = new Dictionary<int, OpCommandData>();

            // The largest existing operation id, 0 when there are none; ApplyNewIdCommand receives
            // it for each operation's command data before conversion.
            int maximaltiOperationId = DataWs.OpCommands.Keys.DefaultIfEmpty(0).Max();
            foreach (ManufacturingOperationData opSeq in conData.Sequence.Operations)
            {
                ConnectionCmdData opCmdData = conData.Properties.Items[opSeq.ParameterId];
                ApplyNewIdCommand.Execute(opCmdData, maximaltiOperationId);

                ILibCmdItem cmdItem = Owner.LibCmdFactory.CreateType(opSeq.CommandId);
                LibItemData data = cmdItem.FromCM(opCmdData, this);
                if (number < 28)
                {
                    cmdItem.VersionUpdate(data, number);
                    string opName = opCmdData.Name;
                    opCmdData = cmdItem.ToCM(data, this);
                    opCmdData.Name = opName;
                }

                if (setting != null)
                {
                    AplyTemplateSettingCommand.Execute(opCmdData, setting);
                    data = cmdItem.FromCM(opCmdData, this);
                }

                OpCommandData opData = new OpCommandData()
                {
                    CommandId = opSeq.CommandId,
                    Id = opSeq.ParameterId,
                    Data = data,
                    Name = opCmdData.Name,
                };

                cmdItem.SetOperationID(opData.Id, opData.Data);

                newCommands.Add(opData.Id, opData);

                dataRecord.Add(
                    new WsDataRecord()
                    {
                        Action = WsDataRecordAction.Add,
                        Id = opData.Id,
                        Value = opData,
                        Type = "cnOpCommand",
                    });
            }
            //pridavam tam az uplne na konec aby nedoslo k prepsani parametru ktere se budou aplyovat z templatu
            foreach (var newCommand in newCommands)
            {
                // Dictionary.Add throws when a renumbered id still equals an existing operation
                // id.
                DataWs.OpCommands.Add(newCommand.Key, newCommand.Value);
            }

            this.ConnItemPersitence.DataRecorderUpdate(dataRecord);
            FullRegenerateConnection();
        }

        /// <summary>
        /// Applies the parameters and parameter links of a simple template. Template member 1 maps
        /// to the main member and member 2 to the first attached member, and the template text is
        /// rewritten with these ids and the operation id offset. When the template has parameter
        /// links, its parameters are swapped into the apply data, applied through the connection
        /// builder, recorded and the model rebuilt, after which the original parameters and links
        /// are put back.
        /// </summary>
        public void ApplyTemplateParametresFromSimpleStream(System.IO.Stream templateStream, int mainMember, List<int> AttachedMembers, int OperationIdBeforeApplyTemplate)
        {
            int version = 0;
            templateStream.Seek(0, SeekOrigin.Begin);

            XmlDocument xmlOfSyneLinTemplate = new XmlDocument();
            xmlOfSyneLinTemplate.Load(templateStream);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlOfSyneLinTemplate.NameTable);
            nsmgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
            int.TryParse(xmlOfSyneLinTemplate.SelectSingleNode("//dc:Version", nsmgr).InnerText, out version);
            if (version > 28)
            {
                throw new InvalidOperationException("I can not apply the Template created in later version.");
            }

            Dictionary<int, int> mapOfBeamId = new Dictionary<int, int>
            {
                { 1, mainMember },
            };

            // A null or empty list maps only member 1; for main member 4 and attached members 6
            // and 9 the map is 1 to 4 and 2 to 6, and 9 is not mapped.
            if (AttachedMembers?.Count > 0)
            {
                mapOfBeamId.Add(2, AttachedMembers[0]);
            }
            templateStream.Seek(0, SeekOrigin.Begin);

            // Disposing this reader closes the given stream, so it cannot be read after this
            // method.
            using (System.IO.StreamReader Reader = new System.IO.StreamReader(templateStream, System.Text.Encoding.Unicode))
            {
                ConnectionTemplate iConTemplate = ConnectionTemplatesTools.XmlToTemplate(
                    ConnectionTemplatesTools.ReplaceOperationsId(Reader.ReadToEnd(), mapOfBeamId, OperationIdBeforeApplyTemplate).ToString());
                // Templates without parameter links leave the connection unchanged.
                if (iConTemplate.ParametersModelLinks == null)
                {
                    return;
                }
                if (iConTemplate.Parameters != null && iConTemplate.ParametersModelLinks != null)
                {
                    // The template's parameters are updated with no new values before they are
                    // applied.
                    UpdateParametersCmdParam updateParamArg = new UpdateParametersCmdParam()
                    {
                        Parameters = iConTemplate.Parameters,
                        NewParamValues = null
                    };
                    UpdateParametersCommand updateParamCmd = new UpdateParametersCommand();
                    updateParamCmd.Execute(updateParamArg);

                    ApplyParametersCmdParam applyParam = new ApplyParametersCmdParam(ConnItemPersitence, preDesignService);

                    // The connection's own parameters and links are saved here and restored after
                    // the template ones have been applied.
                    var origianlyParameters = applyParam.Data.Parameters;

                    var origianlyParamModelLinks = applyParam.Data.ParamModelLinks;

                    applyParam.Data.Parameters = iConTemplate.Parameters;
                    applyParam.Data.ParamModelLinks = iConTemplate.ParametersModelLinks;

                    var connectionAsBuilder = new ApplyParametersCommand(ConItemModel.ConnectionBuilder);
                    connectionAsBuilder.Execute(applyParam);

                    this.ConnItemPersitence.DataRecorderUpdate(applyParam.DataRecords);
                    FullRegenerateConnection();

                    applyParam.Data.Parameters = origianlyParameters;
                    applyParam.Data.ParamModelLinks = origianlyParamModelLinks;
                }
            }
        }

        public IConnModelMaterialInfo GetMaterialInfo()
        {
            return ConModelMaterialSummary.GetMaterialInfo(ConnectionModel, ScriptContext);
        }

        /// <summary>
        /// Classifies how a connected member meets a main member, both given by operation id. The
        /// connected member's cross-section type is always set; without a main member nothing else
        /// is. A position within 0.001 of 0.5 on the reference line counts as a midpoint. The
        /// connected member's X and Y axes are taken into the main member's local system and
        /// measured against its local X and Y axes.
        /// </summary>
        public RelationsBetweenBeams GetRelationsBetweenTwoMembers(int connectedMemberID, int mainMemberID)
        {
            var connectedMemberOperation = ConnectionModel.BeamByOperationId(connectedMemberID);
            var mainMemberOperation = ConnectionModel.BeamByOperationId(mainMemberID);
            var relations = new RelationsBetweenBeams()
            {
                ConnectedMemberCSS = connectedMemberOperation.CrossSection.CrossSectionType
            };
            bool isOn50 = connectedMemberOperation.PositionOnRefLine.IsEqual(0.5, 0.001);
            if (mainMemberOperation != null)
            {
                relations.MainMemberCSS = mainMemberOperation.CrossSection.CrossSectionType;

                bool isXOf50 = mainMemberOperation.PositionOnRefLine.IsEqual(0.5, 0.001);

                var projectedStartMemberDirection = mainMemberOperation.LCS.TransformToLCS(
                        connectedMemberOperation.LCS.AxisX);
                var projectedNormalMemberDirection = mainMemberOperation.LCS.TransformToLCS(
                        connectedMemberOperation.LCS.AxisY);

                double angleProStart =
                    GeomOperation.GetAngle(projectedStartMemberDirection, new Vector3D(0.0, 1.0, 0.0));
                double angleProEnd =
                    GeomOperation.GetAngle(projectedStartMemberDirection, new Vector3D(1.0, 0.0, 0.0));
                double angleProNor =
                    GeomOperation.GetAngle(projectedNormalMemberDirection, new Vector3D(1.0, 0.0, 0.0));

                // Neither at a midpoint: a connected X axis within 0.1 of pi from the main X axis
                // gives Line, one within pi/4 of pi/2 or 3pi/2 from the main Y axis gives Corner,
                // anything else T2. An angle of 3.1 to the X axis gives Line.
                if (!isXOf50 && !isOn50)
                {
                    if (angleProEnd.IsEqual(Math.PI, 0.1)) relations.Topology = "Line";
                    else if (
                        angleProStart.IsEqual(Math.PI / 2.0, Math.PI / 4.0) ||
                        angleProStart.IsEqual(Math.PI * 1.5, Math.PI / 4.0))
                        relations.Topology = "Corner";
                    else relations.Topology = "T2";
                }
                else if (isXOf50 && !isOn50)
                {
                    // Main member at its midpoint only: T when either projected axis lies within
                    // pi/4 of perpendicular to the axis it is measured against, otherwise T2.
                    if (angleProStart.IsEqual(Math.PI / 2.0, Math.PI / 4.0) ||
                        angleProStart.IsEqual(Math.PI * 1.5, Math.PI / 4.0))
                        relations.Topology = "T";
                    else if (
                        angleProNor.IsEqual(Math.PI / 2.0, Math.PI / 4.0) ||
                        angleProNor.IsEqual(Math.PI * 1.5, Math.PI / 4.0))
                        relations.Topology = "T";
                    else relations.Topology = "T2";
                }
                else if (isXOf50 & isOn50)
                {
                    // Both at midpoints gives Cross; a connected member at its midpoint on a main
                    // member that is not leaves Topology unset.
                    relations.Topology = "Cross";
                }
            }

            return relations;
        }

        #region IDisposable Support
        bool disposed = false;

        /// <summary>
        /// The object instance is disposed
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The object instance is disposed
        /// </summary>
        /// <param name="disposing">disposing indicator</param>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Dispose managed state (managed objects).
                    if (this.ConItemFEM != null)
                    {
                        this.ConItemFEM.Dispose();
                        this.ConItemFEM = null;
                    }

                    if (galleryController != null)
                    {
                        (galleryController as IDisposable)?.Dispose();
                        galleryController = null;
                    }
                }

                disposed = true;
            }
        }


        #endregion

        /// <summary>
        /// Builds display info for a selected object. Checks run in a fixed order: supported areas
        /// first; then wrappers are unwrapped, a solid block to its assembly, a check result to its
        /// subject and a bolted plate view to its plate; then concrete blocks, plates, welds and
        /// connected beams, and finally anchor, bolt, support, load, plastic weld and fatigue view
        /// models. An object matching none of them, including a connection part of another kind,
        /// returns null.
        /// </summary>
        public CMEntityInfo GetCMEntityProperties(object entity)
        {
            var ThickUnitConv = new ThicknessUnitConverter();
            var Info = new CMEntityInfo();

            SupportedArea sa = entity as SupportedArea;
            if (sa != null)
            {
                // A missing area name becomes empty in the description, while Info.Name keeps the
                // raw value. The description reads name, colon, assembly name and part type with
                // sequence, then the torsional and lateral support types.
                var name = sa.Name ?? "";
                var supportedPlateName = string.Format("{0} {1}-{2}", sa.SupportedPlate.Assembly?.Name, sa.SupportedPlate.PartType, sa.SupportedPlate.PartTypeSequenceNum);
                var torsional = string.Format("{0}", sa.TorsionalRestraint.SupportTypeRX);
                var lateral = string.Format("{0}", sa.LateralRestraint.SupportTypeY);

                var description = name + ": " + supportedPlateName + ", Torsional: " + torsional + ", Lateral: " + lateral;

                Info.EntityType = EntityType.SupportedArea;
                Info.Name = sa.Name;
                Info.Description = description;
                Info.OperationID = sa.OperationId;
                Info.UniqueID = sa.UniqueId;
                Info.Id = sa.Id;
                return Info;
            }

            // The unwrapping steps run in sequence, so a check result whose subject is a bolted
            // plate view ends up as that plate.
            ISolidBlock concModel = entity as ISolidBlock;
            if (concModel != null)
            {
                entity = concModel.Assembly;
            }
            if (entity is CheckResultVM)
            {
                entity = (entity as CheckResultVM)?.Subject;
            }

            if (entity is BoltedPlateVM)
            {
                entity = (entity as BoltedPlateVM)?.BoltedPlate;
            }

            ConcreteBlockVM concBlVM = entity as ConcreteBlockVM;
            if (concBlVM != null)
            {
                Info.EntityType = EntityType.ConcreteBlock;

                StringBuilder sb = new StringBuilder();
                var concBlock = concBlVM.Subject;
                sb.AppendFormat("{0} ({1}): ", Resources.ConcreteBlock, concBlock.Name);
                // A block without material shows NULL in place of the material name.
                sb.AppendFormat("{0} {1}", Resources.MaterialCaption, concBlock.Material != null ? concBlock.Material.Name : "NULL");

                Info.Name = concBlock.Name;
                Info.Description = sb.ToString();
                Info.OperationID = concBlock.OperationId;
                Info.UniqueID = concBlock.UniqueId;
                Info.Id = concBlock.Id;
                return Info;
            }

            IPlate plate = entity as IPlate;
            // A plate with operation id 0, no part type and exactly one weld is described as that
            // weld.
            if (plate != null && plate.OperationId == 0 && plate.PartType == ConnectionPartType.None && plate.MyWelds.Count == 1)
            {
                entity = plate.MyWelds[0];
            }

            IConnectionPart part = entity as IConnectionPart;
            if (part != null)
            {
                Info.Id = part.Id;
                IPlate p = part as IPlate;
                if (p != null)
                {
                    // Plates whose assembly is not a connected beam get no parent name and no
                    // cross-section.
                    var parent = p.Assembly as ConnectedBeam;
                    string css = null;
                    string parentName = null;

                    if (parent != null)
                    {
                        parentName = parent.Name;
                    }
                    // Only these beam-derived plate types show the parent's cross-section name.
                    if (
                        p.PartType == ConnectionPartType.Web ||
                        p.PartType == ConnectionPartType.Flange ||
                        p.PartType == ConnectionPartType.Stiffener ||
                        p.PartType == ConnectionPartType.Extended ||
                        p.PartType == ConnectionPartType.Cleat ||
                        p.PartType == ConnectionPartType.Endplate
                        )
                    {
                        if (parent?.CrossSection != null)
                        {
                            css = parent.CrossSection.Name;
                        }
                    }

                    Info.EntityType = EntityType.Plate;
                    Info.PartType = p.PartType;

                    StringBuilder sb = new StringBuilder();
                    // Plates without a parent name: timber connecting plates get the cap, tongue
                    // or inserted plate caption with the sequence appended from 1 upwards, so
                    // sequence 0 gives the caption alone and 2 gives the caption and 2, while
                    // other part types get an empty caption; other plates use the part type name
                    // with sequence. Both add the part name in brackets. Plates with a parent read
                    // parent name, hyphen, part type with sequence.
                    if (string.IsNullOrEmpty(parentName))
                    {
                        if (p.Parameters is ITimberConnectingPlateParam)
                        {
                            string strCapPlate = Resources.CPLT_CapPlate;
                            string strTonguePlate = Resources.CPLT_TonguePlate;
                            string strInsertedPlate = Resources.CPLT_InsertedPlate;
                            string tempString = "";
                            switch (p.PartType)
                            {
                                case ConnectionPartType.ConnPlate1:
                                    tempString = p.PartTypeSequenceNum < 1 ? strCapPlate : $"{strCapPlate} {p.PartTypeSequenceNum}";
                                    break;
                                case ConnectionPartType.ConnPlate2:
                                    tempString = p.PartTypeSequenceNum < 1 ? strTonguePlate : $"{strTonguePlate} {p.PartTypeSequenceNum}";
                                    break;
                                case ConnectionPartType.CoverPlate:
                                    tempString = p.PartTypeSequenceNum < 1 ? strInsertedPlate : $"{strInsertedPlate} {p.PartTypeSequenceNum}";
                                    break;
                            }
                            sb.AppendFormat("{0} ({1})", tempString, part.Name);
                        }
                        else
                        {
                            sb.AppendFormat("{0} ({1})", ConnectedBeamTools.GetPartTypeNameWithSequence(p), part.Name);
                        }
                    }
                    else
                    {
                        sb.AppendFormat("{0}-{1}", parentName, ConnectedBeamTools.GetPartTypeNameWithSequence(p));
                    }

                    // The name is fixed before the details are appended, so it never contains the
                    // cross-section, material or thickness.
                    Info.Name = sb.ToString();
                    sb.Append(": ");

                    if (css != null)
                    {
                        sb.AppendFormat("{0} {1}, ", Resources.Css, css);
                    }

                    if (!string.IsNullOrEmpty(p.Material?.Name))
                    {
                        sb.AppendFormat("{0} {1}", Resources.MaterialCaption, p.Material.Name);
                    }

                    // The thickness converter is called twice, once for the value and once with
                    // signOnly for the unit sign.
                    sb.AppendFormat(", {0} {1} {2}", Resources.ThicknessCaption, ThickUnitConv.Convert(p.Thickness, typeof(string), null,
                        System.Threading.Thread.CurrentThread.CurrentUICulture), ThickUnitConv.Convert(p.Thickness, typeof(string), "signOnly",
                        System.Threading.Thread.CurrentThread.CurrentUICulture));
                    Info.Description = sb.ToString();
                    Info.OperationID = part.OperationId;
                    Info.OperationSubID = part.OperationSubId;
                    Info.Id = part.Id;
                    Info.UniqueID = part.UniqueId;

                    if (parent != null)
                    {
                        Info.ParentEntityID = parent.OperationId;

                        List<IPlate> allPlatesOfAssembly = parent.Plates.Values.ToList();
                        // PlateIndex is the plate's position among the parent's plate values, or
                        // -1 when IndexOf does not find it.
                        Info.PlateIndex = allPlatesOfAssembly.IndexOf(p);
                    }

                    return Info;
                }

                IWeld w = part as IWeld;
                if (w != null)
                {
                    return GetWeldInfo(w);
                }

                ConnectedBeam cb = part as ConnectedBeam;
                if (cb != null)
                {
                    Info.EntityType = EntityType.ConBeam;
                    // The material shown is that of the first component of the beam's
                    // cross-section.
                    var mat = cb.CrossSection.Components.Items[0].Material;

                    Info.Name = cb.Name;
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}: ", cb.Name);

                    string css = cb?.CrossSection?.Name;
                    if (css != null)
                        sb.AppendFormat("{0} {1}, ", Resources.Css, css);

                    sb.AppendFormat("{0} {1}", Resources.MaterialCaption, mat.Name);

                    Info.Description = sb.ToString();
                    Info.OperationID = part.OperationId;
                    Info.OperationSubID = part.OperationSubId;
                    Info.UniqueID = part.UniqueId;
                    return Info;
                }
            }
            else
            {
                // Anchors and bolts take their operation ids from the grid, and their unique id
                // and id from the fastener itself.
                AnchorVM anchorVM = entity as AnchorVM;
                if (anchorVM != null)
                {
                    Info.EntityType = EntityType.Bolt;
                    Info.Name = anchorVM.Name;
                    Info.Description = string.Format("{0}", anchorVM.Anchor.Properties.BoltAssemblyName);
                    Info.OperationID = anchorVM.Grid.OperationId;
                    Info.OperationSubID = anchorVM.Grid.OperationSubId;
                    Info.UniqueID = anchorVM.Anchor.UniqueId;
                    Info.Id = anchorVM.Anchor.Id;
                    return Info;
                }

                BoltVM boltVM = entity as BoltVM;
                if (boltVM != null)
                {
                    Info.EntityType = EntityType.Bolt;
                    Info.Name = boltVM.Name;
                    Info.Description = string.Format("{0}", boltVM.Connector.Properties.BoltAssemblyName);
                    Info.OperationID = boltVM.Grid.OperationId;
                    Info.UniqueID = boltVM.Connector.UniqueId;
                    Info.OperationSubID = boltVM.Grid.OperationSubId;
                    Info.Id = boltVM.Connector.Id;
                    return Info;
                }

                SupportVM supVM = entity as SupportVM;

                if (supVM != null)
                {
                    Info.EntityType = EntityType.Support;
                    Info.Name = Resources.Support;
                    Info.Description = Resources.Support;
                    // Supports, loads and fatigue entries carry operation id -1.
                    Info.OperationID = -1;
                    Info.Id = -1;
                    return Info;
                }

                LoadInPointVM loadVM = entity as LoadInPointVM;
                if (loadVM != null)
                {
                    Info.EntityType = EntityType.LoadInPoint;
                    Info.Name = loadVM.Label;
                    Info.Description = "";
                    Info.OperationID = -1;
                    Info.UniqueID = loadVM.Id;
                    Info.Id = loadVM.Id;
                    return Info;
                }
                if (entity is PlasticWeldPlateVM)
                {
                    var pwp = (entity as PlasticWeldPlateVM)?.Weld;
                    return GetWeldInfo(pwp);
                }

                if (entity is FatigueSectionsVM)
                {
                    var fVM = entity as FatigueSectionsVM;
                    Info.EntityType = EntityType.FatigueSections;
                    Info.Name = fVM.Name;
                    Info.Description = fVM.Name;
                    Info.OperationID = -1;
                    Info.UniqueID = fVM.Id;
                    Info.Id = fVM.Id;
                    return Info;
                }
                
                if (entity is FatigueVM)
                {
                    var fVM = entity as FatigueVM;
                    Info.EntityType = EntityType.FatigueCheck;
                    Info.Name = fVM.Name;
                    Info.Description = fVM.Name;
                    Info.OperationID = -1;
                    Info.UniqueID = fVM.Id;
                    Info.Id = fVM.Id;
                    return Info;
                }
            }
            return null;
        }

        public IEnumerable<CMEntityInfo> GetCMEntityPropertiesList(IEnumerable<IModelItem> entities)
        {
            var infoList = new List<CMEntityInfo>();
            foreach (var entity in entities)
            {
                var info = GetCMEntityProperties(entity);
                if (info != null)
                {
                    infoList.Add(info);
                }
            }
            return infoList;
        }

        public PreferredRounding GetPreferredRounding()
        {
            if (preDesignService is null)
                return PreferredRounding.AS_USER_EDITED;
            return preDesignService.PreDesignSettings.PreferredRounding;
        }

        /// <summary>
        /// Describes a weld by name, material and size, plus info on up to two connected parts.
        /// </summary>
        private CMEntityInfo GetWeldInfo(IWeld wld)
        {
            var ThickUnitConv = new ThicknessUnitConverter();
            var Info = new CMEntityInfo();
            Info.EntityType = EntityType.Weld;
            Info.Name = wld.Name;
            Info.Id = wld.Id;
            var name = wld.Name;
            // A blank weld name is replaced by the weld caption followed by the owning operation's
            // name in brackets, or empty brackets when no operation has that id.
            if (string.IsNullOrWhiteSpace(wld.Name))
            {
                name = Resources.WeldCaption;
                var op = DataWs.OpCommands.Values.FirstOrDefault(o => o.Id == wld.OperationId);
                name += " (" + (op == null ? string.Empty : op.Name) + ")";
            }
            var material = string.Empty;
            if (wld?.Material != null)
            {
                material = wld.Material.Name;
            }
            // Codes that state welds by leg size get Size times 2 over the square root of 2, that
            // is Size times the square root of 2, so a size of 5 is shown as about 7.07 and
            // labelled as leg size instead of thickness.
            var singleSize = CountrySpecificHelper.LegSizeForWeldThickness(DataWs.HeaderData.DesignCode) ? wld.Size * 2 / Math.Sqrt(2) : wld.Size;
            var weldTypeName = CountrySpecificHelper.LegSizeForWeldThickness(DataWs.HeaderData.DesignCode) ? Resources.LegSize : Resources.ThicknessCaption;
            Info.Description = string.Format("{0}:{1} {2}, {3} {4} {5}",
                name, Resources.MaterialCaption, material, weldTypeName,
                ThickUnitConv.Convert(singleSize, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture),
                ThickUnitConv.Convert(singleSize, typeof(string), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture));
            Info.OperationID = wld.OperationId;
            Info.UniqueID = wld.UniqueId;

            Info.AssociatedEntities = new List<CMEntityInfo>(2);
            // Each connected part adds an entry: a plate with its part type, a beam with its
            // operation id, and any other weldable with default values.
            if (wld.ConnectedParts[0] != null)
            {
                IWeldable part1 = wld.ConnectedParts[0];
                CMEntityInfo info = new CMEntityInfo();
                if (part1 is IPlate)
                {
                    info.EntityType = EntityType.Plate;
                    info.PartType = (part1 as IPlate)?.PartType ?? ConnectionPartType.None;
                }
                else if (part1 is IConnectedBeam)
                {
                    info.EntityType = EntityType.ConBeam;
                    info.OperationID = (part1 as IConnectedBeam)?.OperationId ?? 0;
                    info.PartType = ConnectionPartType.None;
                }
                Info.AssociatedEntities.Add(info);
            }

            if (wld.ConnectedParts[1] != null)
            {
                IWeldable part2 = wld.ConnectedParts[1];
                CMEntityInfo info = new CMEntityInfo();
                if (part2 is IPlate)
                {
                    info.EntityType = EntityType.Plate;
                    info.PartType = (part2 as IPlate)?.PartType ?? ConnectionPartType.None;
                }
                else if (part2 is IConnectedBeam)
                {
                    info.EntityType = EntityType.ConBeam;
                    info.OperationID = (part2 as IConnectedBeam)?.OperationId ?? 0;
                    info.PartType = ConnectionPartType.None;
                }
                Info.AssociatedEntities.Add(info);
            }

            return Info;
        }

        public IEnumerable<IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection)
        {
            return ConnEditorItemsTools.ParseSelectionList(selection, ConnectionModel);
        }

        /// <summary>
        /// Creates a connection-browser template. A beams-only copy of the model is passed with the
        /// current data, parameters and links to the template factory at version 28. When the
        /// returned string is null or empty the result is a pair of nulls; otherwise that string is
        /// returned with a thumbnail drawn when a viewport is given.
        /// </summary>
        public (string fileNameSaveAs, byte[] data) CreateConnectionBrowserTemplate(IViewport viewPort, bool sortMembers = true)
        {

            // create connection model with all members parametrized
            IConnectionModel templateConnectionModel = this.ConItemModel.CreateConModelOnlyBeams();
            // connection template factory will remove members from model that are not parametrized
            ConnectionTemplateFactory templateFactory = new ConnectionTemplateFactory();
            // The string returned by the factory is held in errorMessage and becomes the first
            // element of the result.
            string errorMessage = templateFactory.CreateTemplateAsString(ConnectionOperations.ConnectionData, templateConnectionModel, this.ConItemModel.ConnectionModel, 28, DataWs.Parameters, DataWs.ParamModelLinks, sortMembers);
            if (string.IsNullOrEmpty(errorMessage))
            {
                return (null, null);
            }

            byte[] thumbnail = null;
            if (viewPort != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    var c = GetPictureGalleryController();
                    IPictureGalleryItem newItem = c.GetFactory().CreateItem();
                    newItem.PresenterID = GallerySupportForConnection.registrationID;
                    // The gallery item is set up for a plain geometry view: labels, loads, beam
                    // axes, bolt forces and clipping off, a perspective tall isometric view, the
                    // input-only presentation and opaque display.
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.ActualViewType",
                        Value = TaskIdent.Geommetry.ToString(),
                        ValueType = typeof(string).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.DisplayLoad",
                        Value = false,
                        ValueType = typeof(bool).ToString()
                    });

                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.DisplayMemberLabel",
                        Value = false,
                        ValueType = typeof(bool).ToString()
                    });

                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.DisplayPlateLabel",
                        Value = false,
                        ValueType = typeof(bool).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.DrawBeamLCS",
                        Value = false,
                        ValueType = typeof(bool).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.PerspectiveProjection",
                        Value = true,
                        ValueType = typeof(bool).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.SceneView",
                        Value = eSceneView.tall.ToString(),
                        ValueType = typeof(string).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.SelectedPresentation",
                        Value = eSelectedPresentation.inputOnly.ToString(),
                        ValueType = typeof(string).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.Transparency",
                        Value = eConnectionTransparency.criDgForce.ToString(),
                        ValueType = typeof(string).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.BoltForces",
                        Value = false,
                        ValueType = typeof(bool).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "DrawingSetup.IsClippingBox",
                        Value = false,
                        ValueType = typeof(bool).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "Viewport.DisplayTypeMode",
                        Value = (int)DisplayTypeMode.UseOpaqueModes,
                        ValueType = typeof(int).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "Viewport.CameraProjectionType",
                        Value = (int)CameraProjection.Perspective,
                        ValueType = typeof(int).ToString()
                    });
                    newItem.Setup.Add(new SetupItem()
                    {
                        Key = "Viewport.TypeOfView",
                        Value = (int)ViewType.ISO2AxoLHReverse,
                        ValueType = typeof(int).ToString()
                    });

                    var gip = c.GetPresenter(newItem.PresenterID).First();
                    gip.CreatePicture(ms, newItem);
                    // The viewport is rendered at 1000 by 1000 pixels, resized to 400 by 400 and
                    // saved as PNG into the same memory stream after the gallery picture, and the
                    // whole stream becomes the thumbnail bytes.
                    using (Bitmap bmpInput = BitmapHelper.ResizeBitmap(viewPort.RenderToBitmap(1000, 1000), new System.Drawing.Size(400, 400)))
                    {
                        bmpInput.Save(ms, ImageFormat.Png);
                    }
                    thumbnail = ms.ToArray();
                }
            }

            return (errorMessage, thumbnail);
        }

        /// <summary>
        /// Initialize, Refresh and geometry writes that add or delete structural members set this
        /// to true.
        /// </summary>
        public bool CanZommAll { get => this.myCanZoomAll; set => this.myCanZoomAll = value; }

        /// <summary>
        /// Creates connection model according to drawing settings and filter
        /// </summary>
        /// <param name="operationsfilter">list of operations id</param>
        /// <param name="drawSetup">drawing setup</param>
        /// <returns></returns>
        public IConnectionModel CreateConnectionModel(List<int> operationsfilter, ConnectionDrawingSetup drawSetup)
        {
            auxTool.CreateConnectionModelCommandArg conGenModelArg = new auxTool.CreateConnectionModelCommandArg();
            // The returned model is taken from the connection operations object resolved here
            // rather than from this item's ConnectionModel property.
            conGenModelArg.ConnectionOperations = this.ConnItemPersitence.Owner.Container.Resolve<IConnectionOperations>();
            conGenModelArg.LibCmdFactory = Owner.LibCmdFactory;
            conGenModelArg.WsData = DataWs;
            conGenModelArg.OperationCommandsFilter = operationsfilter;
            // The command is resolved from the container and creates the model with this item's
            // script context and the given operation filter.
            var cmd = this.ConnItemPersitence.Container.Resolve<auxTool.CreateConnectionModelCommand>();
            cmd.Create(ScriptContext, conGenModelArg);

            return conGenModelArg.ConnectionOperations.ConnectionModel;
        }

        /// <summary>
        /// Builds the legend beside the results view. An empty scene is returned unless results are
        /// ready for the selected load case, and also for deformations, an analysis model without
        /// nodes or any transparency other than normal. Weld tables in the check task get weld
        /// stress diagrams, other cases a color spectrum once results are loaded, and fatigue or
        /// section tables replace the content with a shear stress diagram.
        /// </summary>
        public Scene2D LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData)
        {
            Scene2D result = new Scene2D();

            if (this.ConItemChecks.AnalysisResultsReady(drawingSetup.ActualIdLoadCase))
            {
                if (drawingSetup.SelectedPresentation == eSelectedPresentation.Deformations)
                {
                    return result;
                }

                if (!this.AnalysisModel.Nodes.Any())
                {
                    return result;
                }

                if (drawingSetup.Transparency != eConnectionTransparency.criDgNormal)
                {
                    return result;
                }

                // Equivalent-stress weld evaluation shows only the footer diagram with its
                // caption; the other evaluation adds three stress diagrams and a header.
                if ((ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.EquivalentStress))
                {
                    if ((checkResultsData != null) && (setup.SelectedTable == CheckSetupData.TypeTable.Welds) &&
                        (drawingSetup.ActualTaskID == TaskIdent.Check))
                    {
                        result.ClearItems();
                        // Welds are keyed by unique id; the flag tells the helper whether welds
                        // are evaluated by equivalent stress.
                        Dictionary<int, IWeld> uniqueIdWelds = ConnectionModelHelper.GetUniqueIdWelds(ConnectionModel.Welds, ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.EquivalentStress);
                        if (uniqueIdWelds.TryGetValue(setup.ActualItemTable, out var weld))
                        {
                            const double WIDTH_OFFSET = -2.0 / 1000;
                            if (checkResultsData.Welds.TryGetValue(setup.ActualItemTable, out WeldCheckResData weldCheckResData))
                            {
                                // The active result property is saved before the diagram helpers
                                // run and put back afterwards, so drawing the legend leaves it as
                                // it was.
                                var resultsProp = this.ResultsData.ResultsSettings.ActResultsProp;

                                List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> footerDiagrams = new List<Tuple<Scene2D, double, IResultsBeamDrawData3D>>();
                                List<int> numlineForFooterDiagrams = new List<int> { 3 };

                                this.ConItemWeldPresentation.GetGraphWeldDiagrams(weldCheckResData, footerDiagrams, numlineForFooterDiagrams);
                                this.ConItemWeldPresentation.CalcScaleWeldDiagrams(weldCheckResData, footerDiagrams, numlineForFooterDiagrams);
                                this.ConItemWeldPresentation.FillSceneGetGraphWeldDiagrams(weldCheckResData, footerDiagrams, numlineForFooterDiagrams);

                                // The constant named WIDTH_OFFSET is passed as the text height,
                                // and the first diagram's width as the x position of the caption.
                                var footers = GetSceneDescriptions(Resources.EquivalentStress, WIDTH_OFFSET, footerDiagrams[0].Item1.Bounds.Width);
                                const double HEIGHT_OFFSET = -10.0 / 1000;
                                var footersList = new List<Scene2D>();
                                footersList.Add(footerDiagrams[0].Item1);
                                footersList.Add(footers);
                                result.AddBlockInsertStack(footersList, 0, new Point(0, 0), HEIGHT_OFFSET, Scene2D.BlockInsertStack.Orientation.Top);

                                this.ResultsData.ResultsSettings.ActResultsProp = resultsProp;
                            }
                        }
                    }
                    else
                    {
                        SetCalcCaseData(drawingSetup);
                        LoadResults(drawingSetup, setup);
                        // The spectrum is drawn only for presentations whose enum value is above 0
                        // and below Nothing.
                        if ((drawingSetup.SelectedPresentation > 0) && (drawingSetup.SelectedPresentation < eSelectedPresentation.Nothing))
                        {
                            // A single space is passed as the second argument here, while the
                            // branch for the other evaluation uses the shorter overload.
                            result = SpectrumPresenter.CreateColorSpectrum(this.ResultsData, " ");
                        }
                    }
                }
                else
                {
                    if ((checkResultsData != null) && (setup.SelectedTable == CheckSetupData.TypeTable.Welds) &&
                        (drawingSetup.ActualTaskID == TaskIdent.Check))
                    {
                        Dictionary<int, IWeld> uniqueIdWelds = ConnectionModelHelper.GetUniqueIdWelds(ConnectionModel.Welds, ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.EquivalentStress);
                        if (uniqueIdWelds.TryGetValue(setup.ActualItemTable, out var weld))
                        {
                            const double WIDTH_OFFSET = -25.0 / 10000;
                            if (checkResultsData.Welds.TryGetValue(setup.ActualItemTable, out WeldCheckResData weldCheckResData))
                            {
                                var resultsProp = this.ResultsData.ResultsSettings.ActResultsProp;

                                List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> stressDiagrams = new List<Tuple<Scene2D, double, IResultsBeamDrawData3D>>();
                                List<int> numlineForDiagrams = new List<int> { 0, 1, 2 };

                                this.ConItemWeldPresentation.GetGraphWeldDiagrams(weldCheckResData, stressDiagrams, numlineForDiagrams);
                                this.ConItemWeldPresentation.CalcScaleWeldDiagrams(weldCheckResData, stressDiagrams, numlineForDiagrams);
                                this.ConItemWeldPresentation.FillSceneGetGraphWeldDiagrams(weldCheckResData, stressDiagrams, numlineForDiagrams);

                                List<Tuple<Scene2D, double, IResultsBeamDrawData3D>> footerDiagrams = new List<Tuple<Scene2D, double, IResultsBeamDrawData3D>>();
                                List<int> numlineForFooterDiagrams = new List<int> { 3 };

                                this.ConItemWeldPresentation.GetGraphWeldDiagrams(weldCheckResData, footerDiagrams, numlineForFooterDiagrams);
                                this.ConItemWeldPresentation.CalcScaleWeldDiagrams(weldCheckResData, footerDiagrams, numlineForFooterDiagrams);
                                this.ConItemWeldPresentation.FillSceneGetGraphWeldDiagrams(weldCheckResData, footerDiagrams, numlineForFooterDiagrams);

                                var headers = GetSceneDescriptionf(Resources.WeldIntensity, WIDTH_OFFSET, stressDiagrams[0].Item1.Bounds.Width);
                                var footers = GetSceneDescriptions(Resources.EquivalentStress, WIDTH_OFFSET, stressDiagrams[0].Item1.Bounds.Width);

                                const double HEIGHT_OFFSET = -10.0 / 10000;
                                var diagramsList = new List<Scene2D>();
                                // The footer and its equivalent-stress caption are left out for
                                // the USA code.
                                if (DataWs.HeaderData.DesignCode != SyneLin.WsLibCssService.CodeType.USA) {
                                    diagramsList.Add(footerDiagrams[0].Item1);
                                    diagramsList.Add(footers);
                                }
                                // Diagrams are stacked from the top in reverse line order, 2, 1,
                                // 0, with the header last.
                                diagramsList.Add(stressDiagrams[2].Item1);
                                diagramsList.Add(stressDiagrams[1].Item1);
                                diagramsList.Add(stressDiagrams[0].Item1);
                                diagramsList.Add(headers);
                                result.AddBlockInsertStack(diagramsList, 0, new Point(0, 0), HEIGHT_OFFSET, Scene2D.BlockInsertStack.Orientation.Top);

                                this.ResultsData.ResultsSettings.ActResultsProp = resultsProp;
                            }
                        }
                    }
                    else
                    {
                        SetCalcCaseData(drawingSetup);
                        LoadResults(drawingSetup, setup);
                        if ((drawingSetup.SelectedPresentation > 0) && (drawingSetup.SelectedPresentation < eSelectedPresentation.Nothing))
                        {
                            result = SpectrumPresenter.CreateColorSpectrum(this.ResultsData);
                        }
                    }
                }

                // Fatigue and section tables clear whatever was drawn above and show the shear
                // stress diagram of the selected check when one exists.
                if ((checkResultsData != null) && (drawingSetup.ActualTaskID == TaskIdent.Check) &&
                        (setup.SelectedTable == CheckSetupData.TypeTable.Fatigue))
                {
                    result.ClearItems();
                    if (checkResultsData.FatigueChecks.TryGetValue(setup.ActualItemTable, out var fatigueCheckResData))
                    {
                        const double HEIGHT_OFFSET = -10.0 / 1000;
                        const double WIDTH_OFFSET = -3.0 / 1000;
                        Scene2D stressDiagrams = new Scene2D();
                        List<int> numlineForDiagrams = new List<int> { 0 };
                        var resultsProp = this.ResultsData.ResultsSettings.ActResultsProp;
                        var tauDiag =
                            ConItemWeldPresentation.GetGrapStressDiagram(
                                fatigueCheckResData.StressDiagramTau,
                                (int)ResStressType.ressTAU);
                        ConItemWeldPresentation.CalcScaleStressDiagrams(
                            fatigueCheckResData.StressDiagramTau,
                            tauDiag);
                        ConItemWeldPresentation.FillSceneGrapStressDiagrams(
                            tauDiag,
                            stressDiagrams,
                            numlineForDiagrams);
                        Scene2D footers = GetSceneDescriptions(Resources.ShearStress, WIDTH_OFFSET,
                            stressDiagrams.Bounds.Left);
                        var listOfDiagrams = new List<Scene2D>();
                        listOfDiagrams.Add(stressDiagrams);
                        listOfDiagrams.Add(footers);
                        result.AddBlockInsertStack(listOfDiagrams, 0, new Point(0, 0), HEIGHT_OFFSET,
                            Scene2D.BlockInsertStack.Orientation.Top);
                        this.ResultsData.ResultsSettings.ActResultsProp = resultsProp;
                    }
                }
                else if ((checkResultsData != null) && (drawingSetup.ActualTaskID == TaskIdent.Check) &&
                    (setup.SelectedTable == CheckSetupData.TypeTable.Sections))
                {
                    result.ClearItems();
                    if (checkResultsData.FatigueSectionsChecks.TryGetValue(setup.ActualItemTable, out var fatigueCheckResData))
                    {
                        const double HEIGHT_OFFSET = -10.0 / 1000;
                        const double WIDTH_OFFSET = -3.0 / 1000;
                        Scene2D stressDiagrams = new Scene2D();
                        List<int> numlineForDiagrams = new List<int> { 0 };
                        var resultsProp = this.ResultsData.ResultsSettings.ActResultsProp;
                        var tauDiag =
                            ConItemWeldPresentation.GetGrapStressDiagram(
                                fatigueCheckResData.StressDiagramTau,
                                (int)ResStressType.ressTAU);
                        ConItemWeldPresentation.CalcScaleStressDiagrams(
                            fatigueCheckResData.StressDiagramTau,
                            tauDiag);
                        ConItemWeldPresentation.FillSceneGrapStressDiagrams(
                            tauDiag,
                            stressDiagrams,
                            numlineForDiagrams);
                        Scene2D footers = GetSceneDescriptions(Resources.ShearStress, WIDTH_OFFSET,
                            stressDiagrams.Bounds.Left);
                        var listOfDiagrams = new List<Scene2D>();
                        listOfDiagrams.Add(stressDiagrams);
                        listOfDiagrams.Add(footers);
                        result.AddBlockInsertStack(listOfDiagrams, 0, new Point(0, 0), HEIGHT_OFFSET,
                            Scene2D.BlockInsertStack.Orientation.Top);
                        this.ResultsData.ResultsSettings.ActResultsProp = resultsProp;
                    }
                }
            }

            result.Coordinate = new Scene2D.CoordinateSetup() { Coordinate = Scene2D.TypeCoordinate.BottomLeft };
            return result;
        }


        public Scene2D DetailedScene(ConnectionDrawingSetup drawingSetup)
        {
            Scene2D result = new Scene2D();

            result.AddText("Detailed scene", 10.0, new Point(), 0.0, Scene2D.TextAlign.Middle);

            return result;
        }

        public IResultsData ResultsData { get { return ConItemFEM.ResultsData; } }

        public bool ResultsLoaded { get => resultsLoaded; set => resultsLoaded = value; }

        void InitializeResultManager()
        {
            ConItemFEM.Initialize();
        }

        public ISolverResultManager ResultManagerFEM { get { return ConItemFEM.ResultManagerFEM; } }

        public void SetCalcCaseData(ConnectionDrawingSetup drawSetup)
        {
            ConItemFEM.SetCalcCaseData(drawSetup.ActualIdLoadCase);
        }

        /// <summary>
        /// Reloads results only when a cached key differs: presentation, node-or-element values,
        /// load case or results type; the deformations presentation and a cleared ResultsLoaded
        /// always reload. Drawing the same load case twice with the same presentation reuses the
        /// results, while switching from case 1 to case 2 reloads them.
        /// </summary>
        public void LoadResults(ConnectionDrawingSetup drawSetup, CheckSetupData setup)
        {
            if (selectedPresentation != drawSetup.SelectedPresentation
                || valuesNodes != drawSetup.ResultNodesElements
                || actualIdLoadCase != drawSetup.ActualIdLoadCase
                || typeResults != ResultsData.ResultsSettings.TypeResults
                || drawSetup.SelectedPresentation == eSelectedPresentation.Deformations
                || this.resultsLoaded == false) // nesmi se porovnavat pres DrawingSetup diky DrawMesh (pri zmene se prepocitavalo porad aj neco se nestihalo)
            {
                selectedPresentation = drawSetup.SelectedPresentation;
                resultsLoaded = true;
                valuesNodes = drawSetup.ResultNodesElements;
                actualIdLoadCase = drawSetup.ActualIdLoadCase;

                // The command receives the analysis models, both setups, the 2D structural
                // members, the connection model, the solver manager and the cached check results.
                Service.Results.ResultsCommandArg cmdArg = new Service.Results.ResultsCommandArg()
                {
                    AnalysisModel = this.AnalysisModel,
                    AnalysisModelForStability = this.AnalysisModelStability,
                    DrawSetup = drawSetup,
                    CheckSetup = setup,
                    ConnectionAnalysisSetup = ConnectionAnalysisSetup,
                    ResultsData = ResultsData,
                    StructMembers2D = this.ConItemFEM.StructMembers2D,
                    ConnectionModel = ConnectionModel,
                    SolverManager = ResultManagerFEM,
                    ConnectionCheckResults = connectionCheckResults
                };

                Service.Results.LoadResultsCommand cmd = new Service.Results.LoadResultsCommand();
                cmd.Execute(cmdArg);
                // The results type is stored after the command runs, so whatever value the command
                // leaves becomes the cached key.
                typeResults = ResultsData.ResultsSettings.TypeResults;
            }
        }

        bool myCanZoomAll = true;
        /// <summary>
        /// Starts at -1, so the first LoadResults call with any real load case reloads.
        /// </summary>
        int actualIdLoadCase = -1;
        /// <summary>
        /// Cached results type compared by LoadResults; it starts at Combination.
        /// </summary>
        GALVENO.Results.TypeResults typeResults = TypeResults.Combination;

        /// <summary>
        /// Handles geometry writes. Cross-section records reset the cross-sections and rebuild the
        /// model at once; connector and plate-material records reset connectors and materials;
        /// adding or deleting structural members enables zoom-all; the model is rebuilt at the end
        /// in every case.
        /// </summary>
        private void WriteData_Geometry(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            if (data.FirstOrDefault(v => v.Type == TypeIdent.CrossSection.ToString()) != null)
            {
                ConnItemPersitence.ResetCrossSections();   // reset nutny pro zmenu css
                FullRegenerateConnection();
            }
            if (data.FirstOrDefault(v => v.Type == TypeIdent.Connector.ToString()) != null)
            {
                ConnItemPersitence.ResetConnectors();     // reset nutny pro zmenu matTD
                ConnItemPersitence.ResetMaterials();
            }
            if (data.FirstOrDefault(v => v.Type == TypeIdent.Platemat.ToString()) != null)
            {
                ConnItemPersitence.ResetConnectors();   // reset nutny pro zmenu pl matTD
                ConnItemPersitence.ResetMaterials();
            }
            if (data.Any(v => v.Type == TypeIdent.StructMember.ToString() &&
                 (v.Action == WsDataRecordAction.Add || v.Action == WsDataRecordAction.Delete)))
            {
                CanZommAll = true;
            }
            FullRegenerateConnection();
        }

        /// <summary>
        /// Only an Update of the analysis record matters here: it replaces the header data, then
        /// rebuilds the model and calc cases.
        /// </summary>
        private void WriteData_Loads(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            WsDataRecord check = data.FirstOrDefault((WsDataRecord ob) => ob.Type == TypeIdent.Analysis.ToString());
            if (check != null && check.Action == WsDataRecordAction.Update)
            {
                DataWs.HeaderData = check.Value as ConnectionHeaderData;
                FullRegenerateConnection();
                FullRegenerateCalcCases();
            }
        }

        private void WriteData_Design(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            FullRegenerateConnection();
        }

        /// <summary>
        /// Sets the viewport's view type for the fixed views and fits the view; zoomination only
        /// fits, and zoomination_dynamic switches the viewport to interactive zoom without fitting.
        /// Other values keep the current view type. The camera projection is then set from the
        /// setup's perspective flag in every case.
        /// </summary>
        public void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup)
        {
            switch (drawingSetup.SceneView)
            {
                case eSceneView.Front:
                    {
                        viewport.TypeOfView = ViewType.Front;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.Left:
                    {
                        viewport.TypeOfView = ViewType.Left;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.top:
                    {
                        viewport.TypeOfView = ViewType.Top;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.Back:
                    {
                        viewport.TypeOfView = ViewType.Back;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.Right:
                    {
                        viewport.TypeOfView = ViewType.Right;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.Bottom:
                    {
                        viewport.TypeOfView = ViewType.Bottom;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.farstyl:
                    {
                        viewport.TypeOfView = ViewType.ISO1AxoLHReverse;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.tall:
                    {
                        viewport.TypeOfView = ViewType.ISO2AxoLHReverse;
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.zoomination:
                    {
                        viewport.ZoomFit();
                        viewport.Invalidate();
                        break;
                    }
                case eSceneView.zoomination_dynamic:
                    {
                        viewport.ViewActionMode = ViewActionMode.Zoom;
                        viewport.Invalidate();
                        break;
                    }

            }
            if (drawingSetup.PerspectiveProjection)
            {
                viewport.CameraProjectionType = CameraProjection.Perspective;
                viewport.Invalidate();
            }
            else
            {
                viewport.CameraProjectionType = CameraProjection.Orthographic;
                viewport.Invalidate();
            }
        }

        public IConnectionSetup ConnectionAnalysisSetup { get => connItemPersitence.ConnectionAnalysisSetup; }

        /// <summary>
        /// Return check results.
        /// </summary>
        /// <param name="setup">Optional. If null, results of all calculations are return.</param>
        /// <returns></returns>
        public CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup)
        {
            if (connectionCheckResults != null && connectionCheckResults.Analysis.Any())
            {
                return connectionCheckResults;
            }

            return GetCheckResultsData(setup);
        }

        /// <summary>
        /// Return check results.
        /// </summary>
        /// <param name="setup">Optional. If null, results of all calculations are return.</param>
        /// <returns></returns>
        public CheckResultsData GetCheckResultsData(CheckSetupData setup)
        {
            // The result object is stored in the cache before the checks helper fills it, so the
            // cache holds the filled object afterwards. When plate results exist it is converted
            // to the summary form, serialized to XML and written to the summary file.
            CheckResultsData result = CheckResultsData.Default;
            this.connectionCheckResults = result;
            ConItemChecks.GetCheckResultsData(setup, result);
            if (result.Plates.Any())
            {
                GetIOMCheckRes(result, out ConnectionCheckRes conRes);
                StringBuilder sb = SerializeObject(conRes, typeof(ConnectionCheckRes));

                WriteResultData(sb.ToString());
            }
            return result;
        }

        protected void WriteResultData(string result)
        {
            // The summary goes to the summary folder of the project directory, named by the
            // connection id with an xml extension, and is written as UTF-16, matching the utf-16
            // declaration an XmlWriter over a StringBuilder produces; an existing file is
            // overwritten.
            if (!Directory.Exists(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory)))
                Directory.CreateDirectory(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory));
            File.WriteAllText(Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory, ConnectionID.ToString() + ".xml"), result, Encoding.Unicode);
        }

        private void DeleteResultData()
        {
            // Only the summary file of this connection is removed.
            string summaryFile = Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, DefaultFileNames.SummaryDirectory, ConnectionID.ToString() + ".xml");
            if (File.Exists(summaryFile))
                File.Delete(summaryFile);
        }

        public CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup)
        {
            return ConItemChecks.GetCheckResultsDataBuckling(resData, setup);
        }

        public CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup)
        {
            return conItemChecks.GetCheckResultsDataNonconformity(setup);
        }

        public INonConformityIssues GetAllNonconformities()
        {
            return ScriptContext.NonConformityIssues;
        }

        public int GetCapacityDesignPropertyBeam()
        {
            // Returns the analysed member's operation id, or 0 when there is none.
            var beam = conItemFEM.GetAnalysedMember();
            if (beam != null)
            {
                return beam.OperationId;
            }
            return 0;
        }

        public double GetCapacityDesignPropertyMy()
        {
            return this.conItemFEM.GetCapacityDesignPropertyMy();
        }

        /// <summary>
        /// Builds the 2D detail of the selected check item. An empty scene is returned unless
        /// results are ready for the load case and the presentation is not Notes. After results are
        /// loaded and the mesh flag is set, the selected table decides the content: plate isobands
        /// for plate tables, the plate of a weld, the plate of a bolt or anchor, timber bolts,
        /// concrete blocks with effective or supporting areas, or fatigue stress diagrams.
        /// </summary>
        public Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
        {
            Scene2D result = new Scene2D();
            if (this.ConItemChecks.AnalysisResultsReady(drawSetup.ActualIdLoadCase))
            {
                if (drawSetup.SelectedPresentation != eSelectedPresentation.Notes)
                {
                    SetCalcCaseData(drawSetup);
                    LoadResults(drawSetup, drawingSetup);
                    SetDrawingData(drawSetup);

                    if ((drawingSetup.SelectedTable == CheckSetupData.TypeTable.Check) ||
                        (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Stress) ||
                        (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Detailing))
                    {
                        if (this.ConnectionModel.AllPlates.TryGetValue(drawingSetup.ActualItemTable, out IPlate slabPlate))
                        {
                            if (checkResultsData.Plates.TryGetValue(drawingSetup.ActualItemTable, out PlateCheckResData plateCheckResData))
                            {
                                var assembly = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetPlateBeam(slabPlate, ConnectionModel);

                                // Plates with result items are drawn uncoiled: each item plate is
                                // drawn and placed by its first outline start point in the beam's
                                // local system, with Y and Z taken from the plate origin, so
                                // plates at the same height and depth share a row. Otherwise the
                                // single plate is drawn rotated by its own angle.
                                if (plateCheckResData.Items.Count > 0)
                                {
                                    IList<Tuple<Scene2D, IPoint3D>> scenes = new List<Tuple<Scene2D, IPoint3D>>();
                                    var dict = ConnectionModelHelper.GetUniqueIdPlates(ConnectionModel.AllPlates);

                                    foreach (int pid in plateCheckResData.Items)
                                    {
                                        if (dict.TryGetValue(pid, out IPlate p))
                                        {
                                            var slabPresenter = GetIsobandElement(p);
                                            var slabPresenterScene = GetDetailContent(slabPresenter, -1, null, null, false, false, 0.0, checkResultsData, null, null);

                                            var startPoint = assembly.LCS.TransformToLCS(p.Geometry.Outline.ElementAt(0).StartPoint);
                                            var Origin = assembly.LCS.TransformToLCS(p.LCS.Origin);
                                            startPoint.Y = Origin.Y;
                                            startPoint.Z = Origin.Z;

                                            scenes.Add(new Tuple<Scene2D, IPoint3D>(slabPresenterScene, startPoint));
                                        }
                                        result = GetUncoiledScene(scenes);
                                    }
                                }
                                else
                                {
                                    var slabPresenter = GetIsobandElement(slabPlate);
                                    var angle1 = slabPlate.CalculatePlateAngle();
                                    result = GetDetailContent(slabPresenter, -1, null, null, false, false, angle1, checkResultsData, null, null);
                                }
                            }
                        }
                    }
                    else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Welds)
                    {
                        if (ConnectionModelHelper.GetUniqueIdWelds(ConnectionModel.Welds, ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.EquivalentStress).TryGetValue(drawingSetup.ActualItemTable, out IWeld weld))
                        {
                            if (checkResultsData.Welds.TryGetValue(drawingSetup.ActualItemTable, out WeldCheckResData weldCheckResData))
                            {
                                IConnectedBeam beamBeam = null;
                                IPlate plateRoDBw = null;
                                // GetRODparts fills the beam and plate references; when it returns
                                // true, the plate it filled is drawn instead of the weld's first
                                // part.
                                var plateBeam = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetRODparts(weld, ref beamBeam, ref plateRoDBw);

                                IPlate plateWeld = weld.ConnectedParts[0] as IPlate;
                                if (plateBeam)
                                    plateWeld = plateRoDBw;
                                if (plateWeld != null)
                                {
                                    var slabPresenter = GetIsobandElement(plateWeld);
                                    // The weld detail is drawn only when the selected welds lie in
                                    // the plate's plane, as tested by Space3DWeld.
                                    if (!this.Space3DWeld(weldCheckResData.Items, plateWeld))
                                    {
                                        var angle1 = plateWeld.CalculatePlateAngle();
                                        result = GetDetailContent(slabPresenter, -1, weldCheckResData.Items, null, false, false, angle1, checkResultsData, null, null);
                                    }
                                }
                            }
                        }
                    }
                    else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Bolts ||
                        drawingSetup.SelectedTable == CheckSetupData.TypeTable.BoltGrids ||
                        drawingSetup.SelectedTable == CheckSetupData.TypeTable.Bolt ||
                        drawingSetup.SelectedTable == CheckSetupData.TypeTable.AnchorBolts)
                    {
                        if (checkResultsData != null)
                        {
                            // Force maps for the selected load case: bolts, anchors in tension,
                            // pretensioned bolts and anchors in compression.
                            IDictionary<int, Vector3D> loadBolts = CheckDispatcher.GetLoadBolts(checkResultsData.Bolts, drawSetup.ActualIdLoadCase);
                            IDictionary<int, Vector3D> loadAnchors = CheckDispatcher.GetLoadBolts(checkResultsData.BoltsAnchor, drawSetup.ActualIdLoadCase);
                            IDictionary<int, Vector3D> preBolts = CheckDispatcher.GetLoadBolts(checkResultsData.PreBolts, drawSetup.ActualIdLoadCase);
                            IDictionary<int, Vector3D> anchorsInCompression = CheckDispatcher.GetLoadBolts(checkResultsData.BoltsAnchorCompression, drawSetup.ActualIdLoadCase);
                            // Tension and compression anchor forces are merged by id keeping the
                            // first value, so an anchor present in both keeps its tension force.
                            var allLoadAnchors = loadAnchors.Concat(anchorsInCompression).GroupBy(d => d.Key)
                                .ToDictionary(d => d.Key, d => d.First().Value);

                            foreach (var gridPair in ConnectionModel.ConnectorGrids)
                            {
                                foreach (var bolt in gridPair.Value.Fasteners)
                                {
                                    // The fastener is matched by unique id and drawn only when its
                                    // grid has connected parts.
                                    if (bolt.UniqueId == drawingSetup.ActualItemTable && (gridPair.Value as IContact).ConnectedParts.Count > 0)
                                    {
                                        IAnchorGrid connectionGrid = gridPair.Value as IAnchorGrid;
                                        if (connectionGrid != null)
                                        {
                                            // The foundation plate of an anchor grid is preferred,
                                            // and the base plate is used when there is none.
                                            var partPlate = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.AnchorBasePlateFoundation(connectionGrid);
                                            if (partPlate == null)
                                                partPlate = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.AnchorBasePlate(connectionGrid);
                                            var anchorsSlabPresenter = GetIsobandElement(partPlate);
                                            var angle = ConnectionModelHelper.CalculatePlateAngle(partPlate);

                                            // An anchor without a tension force entry draws
                                            // nothing and ends the search in this grid; the loop
                                            // goes on with the next grid.
                                            if (!loadAnchors.ContainsKey(bolt.UniqueId))
                                            {
                                                break;
                                            }

                                            result = GetDetailContent(anchorsSlabPresenter, bolt.UniqueId, null, allLoadAnchors, true, drawSetup.BoltForces, angle, checkResultsData, null, null);
                                            break;
                                        }
                                        else
                                        {
                                            IPlate connectedPart = SlabPresenterFEM.Plate2DPresentation(gridPair.Value);
                                            IBoltGrid boltGrid = gridPair.Value as IBoltGrid;
                                            var slabPresenter = GetIsobandElement(connectedPart);
                                            var angle = ConnectionModelHelper.CalculatePlateAngle(connectedPart);
                                            // Bolt grids draw pretension forces for the
                                            // ShearPlusBearing shear type and load forces for
                                            // every other type; cone areas are not drawn for
                                            // bolts.
                                            result = GetDetailContent(slabPresenter, bolt.UniqueId, null, boltGrid.ApplyInteractionBolt == BoltShearType.ShearPlusBearing ?
                                                preBolts : loadBolts, false, drawSetup.BoltForces, angle, checkResultsData, null, null);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.TimberBolts)
                    {
                        if (checkResultsData != null)
                        {
                            IDictionary<int, Vector3D> loadBolts = CheckDispatcher.GetLoadBolts(checkResultsData.BoltCheckResDataTimbers, drawSetup.ActualIdLoadCase);
                            foreach (IBoltGrid boltGrid in ConnectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
                            {
                                // Timber bolt grids are searched without stopping, so when several
                                // fasteners match, the last one drawn is kept.
                                if (AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.IsTimberGrid(boltGrid))
                                {
                                    foreach (var timberBolt in boltGrid.Fasteners)
                                    {
                                        if (timberBolt.UniqueId == drawingSetup.ActualItemTable && (boltGrid as IContact).ConnectedParts.Count > 0)
                                        {
                                            IPlate connectedPart = SlabPresenterFEM.Plate2DPresentation(boltGrid);
                                            var slabPresenter = GetIsobandElement(connectedPart);
                                            var angle = connectedPart.CalculatePlateAngle();
                                            result = GetDetailContent(slabPresenter, timberBolt.UniqueId, null, loadBolts, false, drawSetup.BoltForces, angle, checkResultsData, null, null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.CRTblock)
                    {
                        // The selected concrete block is drawn as its outline in the local system
                        // of the first anchor grid's base plate, then each grid with a base plate
                        // adds its isobands and either the stored effective area or supporting
                        // areas computed from the foundation stress files. Without results for the
                        // block nothing is drawn.
                        foreach (var cp in ConnectionModelHelper.AnchoringBlocks(ConnectionModel))
                        {
                            if (cp.Key.UniqueId == drawingSetup.ActualItemTable)
                            {
                                ConcreteBlockCheckResData cbCheckResData = null;
                                if (!checkResultsData.ConcreteBlocks.TryGetValue(cp.Key.UniqueId, out cbCheckResData))
                                {
                                    break;
                                }

                                var cbCoordSys = cp.Value.FirstOrDefault().BasePlate.LCS;

                                SlabPresenterFEM.AddPolyLine(result, cp.Key.Geometry.Outline, cbCoordSys as Matrix44);
                                foreach (var anchorGrid in cp.Value)
                                {
                                    if (anchorGrid.BasePlate != null)
                                    {
                                        var cbPresenter = GetIsobandElement(anchorGrid.BasePlate);

                                        // hack mapping rod aby byl crt block na stejne plosce jako basePlate
                                        if (conItemFEM.AnalysisModel.MapCrtBlock.TryGetValue(cp.Key.UniqueId, out int baseId))
                                        {
                                            cbPresenter = GetIsobandElement(baseId);
                                        }
                                        cbPresenter.ViewLCS = cbCoordSys;

                                        var scene = GetDetailContent(cbPresenter, -1, null, null, false, false, 0.0, checkResultsData, cbCheckResData, anchorGrid.BasePlate);
                                        result.AddBlockInsert(scene, 1.0, 0.0, new Point(), string.Empty);


                                        if (cbCheckResData.EffAreaOfBasePlates.ContainsKey(anchorGrid.BasePlate.UniqueId))
                                        {
                                            // The effective area is drawn with orientation 1 when
                                            // the base plate and block share a direction, and -1
                                            // otherwise.
                                            int orientation = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CommonDirrection(anchorGrid.BasePlate, cp.Key) ? 1 : -1;
                                            Scene2D contact_stressScene = cbPresenter.DrawEffArea(cbCheckResData.AddBearingWidth, cbCheckResData.Aeff, cbCheckResData.EffAreaOfBasePlates[anchorGrid.BasePlate.UniqueId], anchorGrid.BasePlate, (short)orientation);
                                            result.AddBlockInsert(contact_stressScene, 1.0, 0.0, new Point());
                                        }
                                        else
                                        {
                                            // The foundation stress files are opened for the
                                            // contact stress border and closed after the
                                            // supporting areas have been drawn.
                                            GALVENO.Results.SolverK2Files aux = new GALVENO.Results.SolverK2Files();
                                            aux.OpenFondationStressFiles(conItemFEM.AnalysisModel);
                                            var basePlates = ConnectionModelHelper.BasePlates(cp.Value);
                                            double dTolerance = 0.001;
                                            var contactWindow = CheckDispatcher.GetContactStressBorder(aux, conItemFEM.AnalysisModel, cp.Key.UniqueId, basePlates, dTolerance);
                                            Point3D compressionCentre = CheckDispatcher.GetCrtCompressionCenter(basePlates, cp.Key.LCS, conItemFEM.AnalysisModel);
                                            // The support-area calculator comes from the code
                                            // object factory of the check's code type and works on
                                            // the contact window, the grid's concrete block, the
                                            // compression centre and the first base plate.
                                            var supArea = new CrtBlockSupportAreasCalculationWrapper(
                                                new PrideZa.ConnectionPlugIn.CodeObjFactory(
                                                    checkResultsData.CodeType).GetCrtBlockSupportAreaCalculator()).
                                                    Calculate(contactWindow, anchorGrid.ConcreteBlock, compressionCentre,
                                                        basePlates.FirstOrDefault(), ConnectionModel, ConnectionAnalysisSetup);
                                            if (supArea.SupportingRegions != null)
                                            {
                                                Scene2D additionalScene = cbPresenter.DrawSupportAreas(anchorGrid, compressionCentre, supArea.SupportingRegions,
                                                    checkResultsData.CodeType);
                                                result.AddBlockInsert(additionalScene, 1.0, 0.0, new Point());
                                            }
                                            aux.CloseFondationStressFiles();
                                        }
                                    }
                                }
                                // Only the first block with a matching unique id is drawn.
                                break;
                            }
                        }
                    }
                    else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Fatigue)
                    {
                        result.ClearItems();
                        if (checkResultsData.FatigueChecks.TryGetValue(drawingSetup.ActualItemTable, out var fatigueCheckResData))
                        {
                            const double HEIGHT_OFFSET = -10.0 / 1000;
                            const double WIDTH_OFFSET = -3.0 / 1000;
                            Scene2D stressDiagrams = new Scene2D();
                            List<int> numlineForDiagrams = new List<int> { 0 };
                            var resultsProp = this.ResultsData.ResultsSettings.ActResultsProp;
                            // Fatigue tables in the detail view draw the normal stress diagram,
                            // whereas the legend shows the shear stress diagram of the same check.
                            var tauDiag =
                                ConItemWeldPresentation.GetGrapStressDiagram(
                                    fatigueCheckResData.StressDiagram,
                                    (int) ResStressType.ressNORMAL);
                            ConItemWeldPresentation.CalcScaleStressDiagrams(
                                fatigueCheckResData.StressDiagram,
                                tauDiag);
                            ConItemWeldPresentation.FillSceneGrapStressDiagrams(
                                tauDiag,
                                stressDiagrams,
                                numlineForDiagrams);
                            Scene2D footers = GetSceneDescriptions(Resources.NormalStress, WIDTH_OFFSET,
                                stressDiagrams.Bounds.Left);
                            var listOfDiagrams = new List<Scene2D>();
                            listOfDiagrams.Add(stressDiagrams);
                            listOfDiagrams.Add(footers);
                            result.AddBlockInsertStack(listOfDiagrams, 0, new Point(0, 0), HEIGHT_OFFSET,
                                Scene2D.BlockInsertStack.Orientation.Top);
                            this.ResultsData.ResultsSettings.ActResultsProp = resultsProp;
                        }
                    }
                    else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Sections)
                    {
                        result.ClearItems();
                        if (checkResultsData.FatigueSectionsChecks.TryGetValue(drawingSetup.ActualItemTable, out var fatigueCheckResData))
                        {
                            const double HEIGHT_OFFSET = -10.0 / 1000;
                            const double WIDTH_OFFSET = -3.0 / 1000;
                            Scene2D stressDiagrams = new Scene2D();
                            List<int> numlineForDiagrams = new List<int> { 0 };
                            var resultsProp = this.ResultsData.ResultsSettings.ActResultsProp;
                            var tauDiag =
                                ConItemWeldPresentation.GetGrapStressDiagram(
                                    fatigueCheckResData.StressDiagram,
                                    (int) ResStressType.ressNORMAL);
                            ConItemWeldPresentation.CalcScaleStressDiagrams(
                                fatigueCheckResData.StressDiagram,
                                tauDiag);
                            ConItemWeldPresentation.FillSceneGrapStressDiagrams(
                                tauDiag,
                                stressDiagrams,
                                numlineForDiagrams);
                            Scene2D footers = GetSceneDescriptions(Resources.NormalStress, WIDTH_OFFSET,
                                stressDiagrams.Bounds.Left);
                            var listOfDiagrams = new List<Scene2D>();
                            listOfDiagrams.Add(stressDiagrams);
                            listOfDiagrams.Add(footers);
                            result.AddBlockInsertStack(listOfDiagrams, 0, new Point(0, 0), HEIGHT_OFFSET,
                                Scene2D.BlockInsertStack.Orientation.Top);
                            this.ResultsData.ResultsSettings.ActResultsProp = resultsProp;
                        }
                    }
                }
            }
            result.Coordinate = new Scene2D.CoordinateSetup() { Coordinate = Scene2D.TypeCoordinate.BottomLeft };
            return result;
        }

        /// <summary>
        /// Copies the mesh flag of the drawing setup to the global results settings when they
        /// exist.
        /// </summary>
        private void SetDrawingData(ConnectionDrawingSetup drawSetup)
        {
            if (ResultsData != null && ResultsData.ResultsSettings != null)
            {
                ResultsData.ResultsSettings.ResultsSettingsGlobal.DrawMesh = drawSetup.DrawMesh;
            }
        }

        /// <summary>
        /// Returns the total-capacity chart of the selected item, titled with the analysis type and
        /// the load case, or null when the item has no total-capacity entry.
        /// </summary>
        public CartesianChartModel TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
        {
            AnalysisCheckResData ldMoment = null;
            if (checkResultsData.TotalCapacity != null && checkResultsData.TotalCapacity.TryGetValue(drawingSetup.ActualItemTable, out ldMoment))
            {
                return StiffnessChartModelFactory.CreateCapacityDiagram(string.Format(Resources.AnalysisType_TotalCapacity, "") + ", " + ldMoment.LoadCase, ldMoment);
            }
            return null;
        }

        /// <summary>
        /// Returns the stiffness chart of the selected item once results are loaded. The stiffness
        /// table picks the chart by load component: Mx has its own moment diagram, My and Mz share
        /// the moment diagram and N uses the normal-force diagram. The axial table draws only N.
        /// Any other case returns null.
        /// </summary>
        public CartesianChartModel StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData)
        {
            if (this.ConItemChecks.AnalysisResultsReady(drawSetup.ActualIdLoadCase))
            {
                SetCalcCaseData(drawSetup);
                LoadResults(drawSetup, drawingSetup);

                if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.Stiffness)
                {
                    if (checkResultsData.Stiffnesess != null && checkResultsData.Stiffnesess.TryGetValue(drawingSetup.ActualItemTable, out StiffnessChekData stiff))
                    {
                        string componentName = "";
                        switch (stiff.ComponentId)
                        {
                            case StiffnessChekData.LoadComponent.Mx:
                                componentName = "Mx - ϕ";
                                return StiffnessChartModelFactory.CreateMomentStiffnessDiagramx(
                                    string.Format(Resources.StiffnessDiagram, componentName) + ", " + stiff.LoadCase, stiff);
                            case StiffnessChekData.LoadComponent.My:
                                componentName = "My - ϕy";
                                return StiffnessChartModelFactory.CreateMomentStiffnessDiagram(
                                    string.Format(Resources.StiffnessDiagram, componentName) + ", " + stiff.LoadCase, stiff);
                            case StiffnessChekData.LoadComponent.Mz:
                                componentName = "Mz - ϕz";
                                return StiffnessChartModelFactory.CreateMomentStiffnessDiagram(
                                    string.Format(Resources.StiffnessDiagram, componentName) + ", " + stiff.LoadCase, stiff);
                            case StiffnessChekData.LoadComponent.N:
                                componentName = "N - δ";
                                return StiffnessChartModelFactory.CreateNormalForceStiffnessDiagram(
                                    string.Format(Resources.StiffnessDiagram, componentName) + ", " + stiff.LoadCase, stiff);
                        }
                    }
                }
                else if (drawingSetup.SelectedTable == CheckSetupData.TypeTable.StiffnessAxial)
                {
                    if (checkResultsData.StiffnesessAxial != null && checkResultsData.StiffnesessAxial.TryGetValue(drawingSetup.ActualItemTable, out StiffnessChekData stiff))
                    {
                        string componentName = "";
                        if (stiff.ComponentId == StiffnessChekData.LoadComponent.N)
                        {
                            componentName = "N - δ";
                            return StiffnessChartModelFactory.CreateNormalForceStiffnessDiagram(
                                string.Format(Resources.StiffnessDiagram, componentName) + ", " + stiff.LoadCase, stiff);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when any selected weld that uses MPC and has a plate as first part has the start or
        /// end of its first line more than 0.001 out of the given plate's plane in the plate's
        /// local Z; a point at Z 0.002 returns true, one at 0.0005 does not.
        /// </summary>
        public bool Space3DWeld(IList<int> selectedWeldIds, IPlate plateStruct)
        {
            var coordSys = plateStruct.LCS;
            foreach (KeyValuePair<int, IWeld> w in ConnectionModel.Welds)
            {
                if (w.Value != null)
                {
                    IWeld weld = w.Value;
                    if (weld.UseMPC && (weld.ConnectedParts[0] is IPlate))
                        if (selectedWeldIds.Contains(w.Value.UniqueId))
                        {
                            var point1 = coordSys.TransformToLCS(weld.Geometry.Line1[0].StartPoint);
                            var point2 = coordSys.TransformToLCS(weld.Geometry.Line1[0].EndPoint);
                            if (!point1.Z.IsEqual(0, 0.001))
                            {
                                return true;
                            }
                            if (!point2.Z.IsEqual(0, 0.001))
                            {
                                return true;
                            }
                        }
                }
            }
            return false;
        }
        #region private

        private IDictionary<int, ConnectionCalcCase> GetCalcCases(CheckSetupData setup)
        {
            return ConItemFEM.GetCalcCases(setup);
        }

        /// <summary>
        /// Return scene of bolt's or weld's detail.
        /// </summary>
        /// <param name="slabPresenter">Slab presenter.</param>
        /// <param name="selectedBolt">If -1, not draw bolts.</param>
        /// <param name="selectedWelds"></param>
        /// <param name="boltForces"></param>
        /// <param name="coneAreas"></param>
        /// <param name="drawForces"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        private Scene2D GetDetailContent(
            SlabPresenterFEM slabPresenter,
            int selectedBolt,
            IList<int> selectedWelds,
            IDictionary<int, Vector3D> boltForces,
            bool coneAreas,
            bool drawForces,
            double angle,
            CheckResultsData checkResultsData,
            ConcreteBlockCheckResData crtResData,
            IPlate plate
            )
        {
            // A missing presenter, such as a plate with no 2D element in the results, gives an
            // empty scene.
            if (slabPresenter == null)
            {
                return new Scene2D();
            }
            Scene2D isoband = slabPresenter.DrawIsobands(0.8);
            Scene2D outline = slabPresenter.DrawAnalysisModel(false, 1.0);

            // Layers are stacked in order, isobands, outline, bolts, optional cone areas and
            // optional welds, each rotated by the same angle.
            var boltScene = slabPresenter.AddAdditionalEntitiesBolt(selectedBolt, drawForces, boltForces, angle, AnalysisModel);
            Scene2D coneScene = null;
            if (coneAreas)
            {
                // Cone areas use each anchor's Heff and N0rkc values, the group of anchor grids
                // around the selected bolt and, when anchor results exist, the summed additional
                // anchor area.
                var heffs = GetHeffs(checkResultsData);
                var n0rkcList = GetN0rkc(checkResultsData);
                var anchorGroup = ConnectionModelHelper.AnchorGridsGroup(ConnectionModelHelper.AnchorGrid(selectedBolt, this.ConnectionModel), this.ConnectionModel);
                double? totalAncArea = null;
                if (checkResultsData.BoltsAnchor != null && checkResultsData.BoltsAnchor.Count > 0)
                {
                    totalAncArea = CalculateTotalAncArea(checkResultsData.BoltsAnchor.Values.ToList());
                }
                coneScene = slabPresenter.DrawConeAreas(anchorGroup, selectedBolt, boltForces, heffs, n0rkcList, totalAncArea);
            }
            Scene2D result = new Scene2D();
            result.AddBlockInsert(isoband, 1.0, angle, new Point());
            result.AddBlockInsert(outline, 1.0, angle, new Point());
            result.AddBlockInsert(boltScene, 1.0, angle, new Point());
            if (coneScene != null)
            {
                result.AddBlockInsert(coneScene, 1, angle, new Point());
            }
            if (selectedWelds != null)
            {
                Scene2D weldsScene = slabPresenter.AddAdditionalEntitiesWeld(selectedWelds);
                result.AddBlockInsert(weldsScene, 1, angle, new Point());
            }
            return result;
        }

        /// <summary>
        /// Sums the larger of Acn and Anc over anchors that list group ids, counting each group
        /// once: an anchor is passed over when an earlier counted anchor listed its id. Anchor 1
        /// listing 1 and 2 with Acn 0.04 and Anc 0.05 adds 0.05, anchor 2 is passed over, and
        /// anchor 3 listing 3 with Acn 0.03 and Anc 0.02 brings the total to 0.08. With no such
        /// anchor the result is 0, not null.
        /// </summary>
        private double? CalculateTotalAncArea(IList<BoltCheckResData> anchors)
        {
            // add additional ancAreas
            double totalAncArea = 0;
            List<int> countedAncar = new List<int>();
            foreach (BoltCheckResData acotherAnchor in anchors)
            {
                if (acotherAnchor.ListOfAncAnchorIDs != null && acotherAnchor.ListOfAncAnchorIDs.Count > 0 && !countedAncar.Contains(acotherAnchor.Id))
                {
                    totalAncArea += Math.Max(acotherAnchor.Acn, acotherAnchor.Anc);
                    countedAncar.AddRange(acotherAnchor.ListOfAncAnchorIDs);
                }
            }
            return totalAncArea;
        }

        /// <summary>
        /// Converts check results into the summary form written to disk. With summary entries it
        /// copies summaries, plates, welds, bolts, anchors and concrete blocks; without them it
        /// lists the non-conformity messages that map to known message numbers instead.
        /// </summary>
        internal void GetIOMCheckRes(CheckResultsData checkRes, out ConnectionCheckRes conRes)
        {
            conRes = new ConnectionCheckRes();
            conRes.Name = ConnectionModel.Name;
            if (checkRes != null && checkRes.Summary != null && checkRes.Summary.Any())
            {
                foreach (SummaryCheckResData sumResult in checkRes.Summary.Values)
                {
                    CheckResSummary result = new CheckResSummary();
                    // Ratios become percentages: a check value of 0.87 is stored as 87.
                    result.CheckValue = CheckValRatio * sumResult.CheckValue;
                    result.CheckStatus = sumResult.CheckStatus;
                    result.Name = sumResult.Name;
                    result.UnityCheckMessage = sumResult.UnityCheckMessage();
                    conRes.CheckResSummary.Add(result);
                }

                if (checkRes.Plates != null && checkRes.Plates.Any())
                {
                    foreach (PlateCheckResData pCheckRes in checkRes.Plates.Values)
                    {
                        CheckResPlate plateRes = new CheckResPlate();
                        plateRes.Name = pCheckRes.Name;
                        // Strain is multiplied by 10000 and stress by 0.000001, so a strain of
                        // 0.0025 is stored as 25 and a stress of 250000000 as 250.
                        plateRes.MaxStrain = 10000d * pCheckRes.MaxStrain;
                        plateRes.MaxStress = 0.000001 * pCheckRes.MaxStress;
                        plateRes.CheckStatus = pCheckRes.CheckStatus;
                        plateRes.LoadCaseId = pCheckRes.LoadCaseId;
                        // The items are kept only when they are a list of int; any other
                        // collection type gives null.
                        plateRes.Items = pCheckRes.Items as List<int>;
                        conRes.CheckResPlate.Add(plateRes);
                    }
                }

                if (checkRes.Welds != null && checkRes.Welds.Any())
                {
                    foreach (WeldCheckResData weldCheckResData in checkRes.Welds.Values)
                    {
                        CheckResWeld weldRes = new CheckResWeld();
                        weldRes.Name = weldCheckResData.Name;
                        weldRes.Id = weldCheckResData.Id;
                        weldRes.UnityCheck = CheckValRatio * weldCheckResData.UnityCheckStress;
                        weldRes.CheckStatus = weldCheckResData.CheckStatus;
                        weldRes.LoadCaseId = weldCheckResData.LoadCaseId;
                        weldRes.Items = weldCheckResData.Items as List<int>;
                        conRes.CheckResWeld.Add(weldRes);
                    }
                }

                // Bolts and pretensioned bolts share one list, and so do anchors in tension and in
                // compression.
                AddBoltsResults(checkRes.Bolts, conRes.CheckResBolt);
                AddBoltsResults(checkRes.PreBolts, conRes.CheckResBolt);

                AddAnchorsResults(checkRes.BoltsAnchor, conRes.CheckResAnchor);
                AddAnchorsResults(checkRes.BoltsAnchorCompression, conRes.CheckResAnchor);

                if (checkRes.ConcreteBlocks != null && checkRes.ConcreteBlocks.Any())
                {
                    foreach (ConcreteBlockCheckResData cbCheckResData in checkRes.ConcreteBlocks.Values)
                    {
                        CheckResConcreteBlock res = new CheckResConcreteBlock();
                        res.Name = cbCheckResData.Name;
                        res.UnityCheck = CheckValRatio * cbCheckResData.UnityCheckStress;
                        res.CheckStatus = cbCheckResData.CheckStatus;
                        res.LoadCaseId = cbCheckResData.LoadCaseId;
                        conRes.CheckResConcreteBlock.Add(res);
                    }
                }
            }
            else if (ScriptContext.NonConformityIssues != null)
            {
                conRes.Messages = new SyneLin.OpenModel.Message.OpenMessages
                {
                    Messages = ScriptContext.NonConformityIssues.NonConformity.Select(n => CreateOpenMessage(n)).Where(n => n != null).ToList()
                };
            }
        }

        /// <summary>
        /// Serializes an object to indented XML in a StringBuilder. The empty prefix-to-namespace
        /// mapping stops the serializer from writing the xsi and xsd namespace declarations, and
        /// writing into a StringBuilder makes the declaration state utf-16.
        /// </summary>
        public StringBuilder SerializeObject(object pObject, Type type)
        {
            StringBuilder result = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = false
            };

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            XmlSerializer xmlSerializer = new XmlSerializer(type, "");

            using (XmlWriter writer = XmlWriter.Create(result, settings))
            {
                xmlSerializer.Serialize(writer, pObject, ns);
            }
            return result;
        }

        /// <summary>
        /// Maps a non-conformity to a message number by comparing its purpose with the GUIDs of
        /// known non-conformity types; warning-load and stiffness-load issues both map to
        /// AnalysisErrorMaxLoad. Other purposes return null, and the caller drops those.
        /// </summary>
        private static SyneLin.OpenModel.Message.OpenMessage CreateOpenMessage(INonConformityIssue ni)
        {
            SyneLin.OpenModel.Message.MessageNumber resMsgType = SyneLin.OpenModel.Message.MessageNumber.Undefined;
            INonConformity n = ni.GetNonConformity();
            if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorClosedBolts).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorClosedBolts;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErroClosedEdge).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErroClosedEdge;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorContacts).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorContacts;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorMaterialE).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorMaterialE;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorMaterialEGP).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorMaterialEGP;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorPreloaded).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorPreloaded;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorWarningLoad).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorMaxLoad;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorStiffnessLoad).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorMaxLoad;
            }
            else if (n.Purpose == typeof(SyneLin.Connections.NonConformity.AnalysisErrorMaterialWeld).GUID)
            {
                resMsgType = SyneLin.OpenModel.Message.MessageNumber.AnalysisErrorMaterialWeld;
            }
            else
            {
                return null;
            }
            return SyneLin.OpenModel.Message.OpenMessage.Create(resMsgType, null, null, ni.Description, null);
        }

        /// <summary>
        /// Appends one summary entry per bolt with its unity check in percent; null or empty input
        /// adds nothing.
        /// </summary>
        private static void AddBoltsResults(IDictionary<int, BoltCheckResData> bolts, IList<CheckResBolt> results)
        {
            if (bolts != null && bolts.Any())
            {
                foreach (BoltCheckResData bolt in bolts.Values)
                {
                    CheckResBolt result = new CheckResBolt();
                    result.Name = bolt.Name;
                    result.UnityCheck = CheckValRatio * bolt.MaxUnityCheck;
                    result.CheckStatus = bolt.CheckStatus;
                    result.LoadCaseId = bolt.LoadCaseId;
                    results.Add(result);
                }
            }
        }

        /// <summary>
        /// Same as AddBoltsResults, for anchors.
        /// </summary>
        private static void AddAnchorsResults(IDictionary<int, BoltCheckResData> anchors, IList<CheckResAnchor> results)
        {
            if (anchors != null && anchors.Any())
            {
                foreach (BoltCheckResData anchor in anchors.Values)
                {
                    CheckResAnchor result = new CheckResAnchor();
                    result.Name = anchor.Name;
                    result.UnityCheck = CheckValRatio * anchor.MaxUnityCheck;
                    result.CheckStatus = anchor.CheckStatus;
                    result.LoadCaseId = anchor.LoadCaseId;
                    results.Add(result);
                }
            }
        }

        /// <summary>
        /// Keys are copied from the BoltsAnchor dictionary, so Add never meets a duplicate key.
        /// </summary>
        private IDictionary<int, double> GetHeffs(CheckResultsData checkResultsData)
        {
            IDictionary<int, double> res = new Dictionary<int, double>();
            foreach (var bolt in checkResultsData.BoltsAnchor)
            {
                res.Add(bolt.Key, bolt.Value.Heff);
            }
            return res;
        }
        private IDictionary<int, double> GetN0rkc(CheckResultsData checkResultsData)
        {
            IDictionary<int, double> res = new Dictionary<int, double>();
            foreach (var bolt in checkResultsData.BoltsAnchor)
            {
                res.Add(bolt.Key, bolt.Value.N0rkc);
            }
            return res;
        }

        /// <summary>
        /// Finds the 2D element whose id equals the plate's unique id by a linear search of the
        /// results selection list; null when there is none.
        /// </summary>
        private SlabPresenterFEM GetIsobandElement(IPlate plate)
        {
            IElement2D element = null;
            foreach (IModelItem modelItem in this.ResultsData.ResultsSettings.SelectionItemList.ListUI)
            {
                if (modelItem is IElement2D && modelItem.Id == plate.UniqueId)
                {
                    element = modelItem as IElement2D;
                    break;
                }
            }
            if (element != null)
            {
                return new SlabPresenterFEM(element, AnalysisModel, ResultsData, ConnectionModel, Owner.PaletteSettings);
            }
            return null;
        }

        /// <summary>
        /// Same search by a given structural id, used for concrete blocks mapped to a base plate.
        /// </summary>
        private SlabPresenterFEM GetIsobandElement(int structId)
        {
            IElement2D element = null;
            foreach (IModelItem modelItem in this.ResultsData.ResultsSettings.SelectionItemList.ListUI)
            {
                if (modelItem is IElement2D && modelItem.Id == structId)
                {
                    element = modelItem as IElement2D;
                    break;
                }
            }
            if (element != null)
            {
                return new SlabPresenterFEM(element, AnalysisModel, ResultsData, ConnectionModel, Owner.PaletteSettings);
            }
            return null;
        }

        internal IList<double> GetLoadFactors(IAnalysisModel analysisModel)
        {
            return conItemChecks.GetLoadFactors(analysisModel);
        }

        private Scene2D GetSceneDescription(string text, double height)
        {
            Scene2D result = new Scene2D();
            result.AddText(text, height, new Point(0, 0), 0.0, Scene2D.TextAlign.BottomCenter);
            return result;
        }

        /// <summary>
        /// Caption of the form name and unit sign in square brackets, with the sign from
        /// F_LConverter, right-aligned at xpos, plus a short white line of length 0.0001 ending at
        /// xpos.
        /// </summary>
        private Scene2D GetSceneDescriptionf(string comp, double height, double xpos)
        {
            Scene2D result = new Scene2D();
            var str = new F_LConverter().Convert(0.0, typeof(double), "signOnly", null) as string;
            var text = $"{comp} [{str}]";
            result.AddText(text, height, new Point(xpos, 0), 0.0, Scene2D.TextAlign.BottomRight);
            result.AddLine(new Point(xpos + 1e-4, 0), new Point(xpos, 0), new Scene2D.Pen(System.Windows.Media.Colors.White, 1e-5));
            return result;
        }

        /// <summary>
        /// Caption with the stress unit sign from StressConverter, centred at xpos.
        /// </summary>
        private Scene2D GetSceneDescriptions(string comp, double height, double xpos)
        {
            Scene2D result = new Scene2D();
            var str = new StressConverter().Convert(0.0, typeof(double), "signOnly", null) as string;
            var text = $"{comp} [{str}]";
            result.AddText(text, height, new Point(xpos, 0), 0.0, Scene2D.TextAlign.BottomCenter);
            return result;
        }

        /// <summary>
        /// Stacks plate scenes into one uncoiled picture. The first scene's bounds choose the
        /// direction: when its top lies above its bottom, scenes are placed from last to first and
        /// the offset moves down by each scene's bottom; otherwise from first to last by each top.
        /// Later scenes with the same Y and Z share the row of the scene that found them, placed at
        /// their own X and aligned to its top or bottom, and are not placed again.
        /// </summary>
        private Scene2D GetUncoiledScene(IList<Tuple<Scene2D, IPoint3D>> scenes)
        {
            var scene = new Scene2D();
            double currentY = 0;
            if (scenes.Any())
            {
                var firstScene = scenes.FirstOrDefault().Item1;
                if (firstScene.Bounds.Top > firstScene.Bounds.Bottom)
                {
                    IList<Tuple<Scene2D, IPoint3D>> addedScenes = new List<Tuple<Scene2D, IPoint3D>>();
                    for (int i = scenes.Count - 1; i >= 0; i--)
                    {
                        var soulScene = scenes[i];
                        if (!addedScenes.Contains(soulScene))
                        {
                            var iHaveScene = soulScene.Item1;
                            currentY -= iHaveScene.Bounds.Bottom;
                            scene.AddBlockInsert(iHaveScene, 1, 0, new Point(scenes[i].Item2.X, currentY));
                            foreach (var ssScene in SplitedParts(scenes, soulScene, i))
                            {
                                var distance = iHaveScene.Bounds.Bottom - ssScene.Item1.Bounds.Bottom;
                                scene.AddBlockInsert(ssScene.Item1, 1, 0, new Point(ssScene.Item2.X, currentY + distance));
                                addedScenes.Add(ssScene);
                            }
                        }
                    }
                }
                else
                {
                    IList<Tuple<Scene2D, IPoint3D>> addedScenes = new List<Tuple<Scene2D, IPoint3D>>();
                    for (int i = 0; i < scenes.Count; i++)
                    {
                        var soulScene = scenes[i];
                        if (!addedScenes.Contains(soulScene))
                        {
                            var iHaveScene = soulScene.Item1;
                            currentY -= iHaveScene.Bounds.Top;
                            scene.AddBlockInsert(iHaveScene, 1, 0, new Point(soulScene.Item2.X, currentY));
                            foreach (var ssScene in SplitedParts(scenes, soulScene, i))
                            {
                                var distance = iHaveScene.Bounds.Top - ssScene.Item1.Bounds.Top;
                                scene.AddBlockInsert(ssScene.Item1, 1, 0, new Point(ssScene.Item2.X, currentY + distance));
                                addedScenes.Add(ssScene);
                            }
                            // When the first scene's top lies below its bottom, the offset also
                            // moves by each placed scene's bottom.
                            if (firstScene.Bounds.Top < firstScene.Bounds.Bottom)
                            {
                                currentY += iHaveScene.Bounds.Bottom;
                            }
                        }
                    }
                }
            }
            return scene;
        }

        /// <summary>
        /// Returns the scenes after index ai, from the last one towards it, whose Y and Z equal
        /// those of the given scene within 0.000001.
        /// </summary>
        private IList<Tuple<Scene2D, IPoint3D>> SplitedParts(IList<Tuple<Scene2D, IPoint3D>> scenes, Tuple<Scene2D, IPoint3D> actual, int ai)
        {
            IList<Tuple<Scene2D, IPoint3D>> result = new List<Tuple<Scene2D, IPoint3D>>();
            for (int k = scenes.Count - 1; k > ai; k--)
            {
                Tuple<Scene2D, IPoint3D> candidate = scenes[k];
                if (candidate.Item2.Y.IsEqual(actual.Item2.Y, 0.000001) == true &&
            candidate.Item2.Z.IsEqual(actual.Item2.Z, 0.000001) == true)
                {
                    result.Add(candidate);
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Copies the header values of the first analysis record into the current header data.
        /// </summary>
        private void WriteData_Check(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            ConnectionHeaderData.Copy((data.FirstOrDefault(ob =>
                                    ob.Type == TypeIdent.Analysis.ToString()).Value as ConnectionHeaderData),
                                    this.DataWs.HeaderData);
        }

        private void WriteData_Report(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
        }
    }
}
