/*
 * Declares the contract for one disposable connection editing item. It exposes the item's
 * connection model, owner and services, and offers members to load and refresh data, validate and
 * write data records, run plastic and stability analyses, query model and result properties, build
 * 2D scenes and charts, handle templates and design proposals, and manage pictures, results and
 * operations. Several members come in pairs, such as a bool-returning Initialize or Refresh beside
 * a Direct variant that takes a ConnectionDataContract. The interface fixes no call order and
 * holds no state beyond its properties.
 */
using GALVENO;
using CI.Controls;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.K2Solver;
using CI.SceneDrw2D;
using CI.ServicesCommon.Progress;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using System;
using System.Collections.Generic;
using GALVENO.Results;
using SyneLin.Connections.DataItemCollection;
using CI.HighFormat.NonConformity;
using GALVENO.Services.NonConformity;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Connections.ClassificationModel;
using SyneLin.ConnectionDetailing;
using SyneLin.ConnectionDetailing.MessageModel;
using PrideZa.ConDesignProposer.Common;
using CI.Primitives;
using CI.AppInfo;
using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLibCssService;
using System.Threading;
using SyneLin.WsBase.DataProvider;
using ConModeler.Report.HtmlReport;
using SyneLin.Connections.Model.Detailing;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interface that implements the management of one item
    /// </summary>

    public interface IConnEditorItem: IDisposable
    {
        bool CanRefresh { get; set; }
        IConnectionModel ConnectionModel { get; }
        IConnEditorItemOwner Owner { get; }
        IParametersService Parameters { get; }
        /// <summary>
        /// Unlike the other service properties, this one has a setter, so the solver service can be
        /// replaced after the item exists.
        /// </summary>
        IConFemSolverService SolverService { get; set; }
        IConnectionSetup ConnectionAnalysisSetup { get; }
        IScriptExecutionContext ScriptContext { get; }
        IConItemChecks ConItemChecks { get; }

        bool Initialize();
        /// <summary>
        /// Takes the data contract directly and returns no success flag, unlike the parameterless
        /// Initialize.
        /// </summary>
        void DirectInitialize(ConnectionDataContract data);

        bool Refresh();
        void DirectRefresh(ConnectionDataContract data);
        bool Commit();

        /// <summary>
        /// Takes the same contract id and record list as Write, which lets a caller check records
        /// before writing them; the verdict comes back as a string, not a bool.
        /// </summary>
        string ValidateData(string idContract, List<WsDataRecord> data);
        void Write(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data);

        /// <summary>
        /// By C# out rules an implementation must assign solverTasks before any normal return, so
        /// the list is set even when the result is false.
        /// </summary>
        bool PlasticAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken);
        bool StabilityAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks, CancellationToken cancellationToken);
        /// <summary>
        /// Readiness is asked per drawing setup here, while AnalysisResultsReadyAll and
        /// BucklingAnalysisResultsReadyAll take no setup.
        /// </summary>
        bool AnalysisResultsReady(ConnectionDrawingSetup drawingSetup);
        bool AnalysisResultsSingularity(ConnectionDrawingSetup drawingSetup);
        bool BucklingAnalysisResultsReady(ConnectionDrawingSetup drawingSetup);
        bool GetBucklingAvailable();
        bool CheckBasicModuleAvailable();

        bool AnalysisResultsReadyAll();
        bool BucklingAnalysisResultsReadyAll();
        bool GetDetailing();
        /// <summary>
        /// Returns a plain int. The interface gives its values no meaning, and the same holds for
        /// GetWeldEval and GetCapacityDesignPropertyBeam, so callers must match the
        /// implementation's codes.
        /// </summary>
        int GetConeBreakoutCheckType();
        bool AreAllBoltsShearTypesInteraction();
        bool AreAnchorsStraight();
        bool AreStandoffAnchors();
        bool IsBasePlateForceTransferedByShearOrShearIron();
        bool IsBasePlateForceTransferedByShearLugOnly();
        int GetWeldEval();
        bool IsBoltShearAvailable();
        int MaxNumShearPlanes();
        int GetCapacityDesignPropertyBeam();
        double GetCapacityDesignPropertyMy();
        bool GetIsDataBt();
        bool GetIsDataBf();
        
        //Presentation
        bool CanZommAll { get; set; }
        /// <summary>
        /// Works on a caller-supplied viewport, whereas the members below return Scene2D or chart
        /// models built from setup data alone.
        /// </summary>
        void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup);
        Scene2D LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData);
        Scene2D DetailedScene(ConnectionDrawingSetup drawingSetup);
        /// <summary>
        /// Here the parameter named drawingSetup is the CheckSetupData and drawSetup is the
        /// ConnectionDrawingSetup, the reverse of how LegendScene names its setups.
        /// </summary>
        Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);
        SyneLin.Controls.CartesianChart.Model.CartesianChartModel StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);
        SyneLin.Controls.CartesianChart.Model.CartesianChartModel TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);


        // Get Results
        CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup);
        /// <summary>
        /// Each of these takes only a CheckSetupData, while GetCheckResultsDataBuckling also takes
        /// an existing CheckResultsData.
        /// </summary>
        CheckResultsData GetCheckResultsData(CheckSetupData setup);
        CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup);
        CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup);
        INonConformityIssues GetAllNonconformities();

        //Template
        List<WsDataRecord> SelfModif(string idContract, byte[] dataModif);
        (string fileNameSaveAs,byte[] data) CreateConnectionBrowserTemplate(IViewport viewPort, bool sortMembers);
        /// <summary>
        /// Returns a StringParam while ApplyTemplate takes a plain string, so a caller passing this
        /// result on has to take the string out first.
        /// </summary>
        SyneLin.WsLib.StringParam SelectTemplate();
        /// <summary>
        /// Returns data records of the same type Write takes, as do SelfModif and
        /// ApplyConnectionDesign.
        /// </summary>
        List<WsDataRecord> ApplyTemplate(string template, ConModeler.ConnectionPlugIn.DataContract.TemplateSetting setting);
        void OpenTemplateManager();
		
        //Design Proposer
        ConTypology GetConTypology(IEnumerable<int> filter);
        /// <summary>
        /// Needs a typology, such as the one GetConTypology returns for an int filter.
        /// </summary>
        List<string> GetOpIdentsFromConDesignItem(IConDesignItem designItem, ConTypology typology);

        //Picture gallery
        SyneLin.PictureGallery.IPictureGalleryController GetPictureGalleryController();

        void AddPictureIntoGallery(IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);
        /// <summary>
        /// Mirrors AddPictureIntoGallery but takes no viewport.
        /// </summary>
        void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);

        IConnModelMaterialInfo GetMaterialInfo();
        ConModeler.ConnectionPlugIn.DataContract.CMEntityInfo GetCMEntityProperties(object entity);
        IEnumerable<ConModeler.ConnectionPlugIn.DataContract.CMEntityInfo> GetCMEntityPropertiesList(IEnumerable<IModelItem> entities);
        /// <summary>
        /// Produces the IModelItem sequence that GetCMEntityPropertiesList consumes.
        /// </summary>
        IEnumerable<IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection);

        void DeleteResults();

        void CleanTemporaryResultsData();

        void CreateThumbnail();
        /// <summary>
        /// Argument order matters: the connected member id comes first and the main member second.
        /// </summary>
        RelationsBetweenBeams GetRelationsBetweenTwoMembers(int connectedMemberID, int mainMember);
        /// <summary>
        /// Each tuple is named element by element: plate and member entity info, plate and weld
        /// line numbers, weld size, weld type code and an existsWeldTo flag.
        /// </summary>
        IEnumerable<(ConModeler.ConnectionPlugIn.DataContract.CMEntityInfo badWeldPlate, ConModeler.ConnectionPlugIn.DataContract.CMEntityInfo memberConnectedToPlate, int plateLine, int weldLine, double sizeWeld, WeldTypeCode weldType, bool existsWeldTo)> GetConnectedPlatesWithMissingWelds();
        List<InternalForcesData> CalcResistances();
        PreferredRounding GetPreferredRounding();

        /// <summary>
        /// Receives a script context as an argument even though the ScriptContext property exposes
        /// one, so the caller chooses which context is used.
        /// </summary>
        void ClassifyConnection(IScriptExecutionContext scriptContext);

		/// <summary>
		/// Takes two typologies, one for the template and one for the connection, plus the same
		/// TemplateSetting type that ApplyTemplate uses.
		/// </summary>
		List<WsDataRecord> ApplyConnectionDesign(string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, ConModeler.ConnectionPlugIn.DataContract.TemplateSetting setting);
        void DeleteAllOperations();
    }
}
