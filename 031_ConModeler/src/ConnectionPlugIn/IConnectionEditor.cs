using CI.GraphicModel;
using GALVENO.Services.NonConformity;
using ConModeler.ConnectionBasicTypes.Filter;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.ResultsConnectionPresenter.DataContract;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Communication interface for connection editor (DataProvider; external)
    /// </summary>
    [WsServiceInterface()]
    [Guid("D379F17A-DBBD-40DB-AFE5-AB97DA2EC37E")]
    public interface IConnectionEditor : IWsDataRecorder, IParametersService
    {
        #region Member methods

        #region EXTERNAL

        /// <summary>
        /// Identifies the connection the editor currently works on; not marked as a service method,
        /// so it is reachable only in-process.
        /// </summary>
        System.Guid ActualConnectionId { get; }

        /// <summary>
        /// Get connection data
        /// </summary>
        [WsServiceMethod]
        ConnectionDataContract ReadData();

        /// <summary>
        /// Saves Data to memory in DesignPart/Connection
        /// </summary>
        [WsServiceMethod]
        BoolParam SaveData(ConnectionDataContract data);

        /// <summary>
        /// Executes connection calculation. 
        /// </summary>
        /// <param name="silent">momento non in uso</param>
        [WsServiceMethod]
        BoolParam PlasticAnalysis(BoolParam silent);

        /// <summary>
        /// Executes connection calculation for all connections
        /// </summary>
        /// <param name="connection">main connection data</param>
        /// <param name="silent">if silent run of calculation (no logger window)</param>
        [WsServiceMethod]
        BoolParam PlasticAnalysisAll(ConnectionDataContract connection, BoolParam silent);

        /// <summary>
        /// Executes connection calculation. 
        /// </summary>
        /// <param name="drawSetup">common project settings</param>
        [WsServiceMethod]
        BoolParam StabilityAnalysis(BoolParam silent, ConnectionDrawingSetup drawSetup);

        /// <summary>
        /// Return true if the check results are ready
        /// </summary>
        [WsServiceMethod]
        BoolParam AnalysisResultsReady(ConnectionDrawingSetup drawSetup);

        /// <summary>
        /// True when the analysis results show a singularity for the given drawing setup.
        /// </summary>
        [WsServiceMethod]
        BoolParam AnalysisResultsSingularity(ConnectionDrawingSetup drawSetup);

        /// <summary>
        /// Buckling-specific counterpart of AnalysisResultsReady; check it before asking for
        /// buckling check data.
        /// </summary>
        [WsServiceMethod]
        BoolParam BucklingAnalysisResultsReady(ConnectionDrawingSetup drawSetup);

        /// <summary>
        /// Design part
        /// </summary>
        [WsServiceMethod]
        BoolParam GetIsDataBp();

        /// <summary>
        /// Tells callers whether the buckling analysis may be offered at all.
        /// </summary>
        [WsServiceMethod]
        BoolParam GetBucklingAvailable();

        /// <summary>
        /// Reports whether the basic module is available, so callers can gate features on it.
        /// </summary>
        [WsServiceMethod]
        BoolParam CheckBasicModuleAvailable();

        /// <summary>
        /// Get value that detailing
        /// </summary>
        [WsServiceMethod]
        BoolParam GetDetailing();

        /// <summary>
        /// Returned as an integer code; its meaning is defined by the implementing side.
        /// </summary>
        [WsServiceMethod]
        IntParam GetConeBreakout();

        /// <summary>
        /// True only when every bolt in the connection uses the interaction shear type.
        /// </summary>
        [WsServiceMethod]
        BoolParam AreAllBoltsShearTypesInteraction();

        [WsServiceMethod]
        BoolParam AreAnchorsStraight();

        [WsServiceMethod]
        BoolParam AreStandoffAnchors();

        /// <summary>
        /// Asks whether base plate force is transferred by shear of the shear iron.
        /// </summary>
        [WsServiceMethod]
        BoolParam IsBasePlateForceTransferedByShearOfShearIron();

        [WsServiceMethod]
        BoolParam IsBoltShearAvailable();

        /// <summary>
        /// Number of planes
        /// </summary>
        [WsServiceMethod]
        IntParam MaxNumShearPlanes();

        [WsServiceMethod]
        IntParam GetCapacityDesignPropertyBeam();

        [WsServiceMethod]
        DoubleParam GetCapacityDesignPropertyMy();

        /// <summary>
        /// Returned as an untyped ObjectParam; the caller must know the concrete type to cast to.
        /// </summary>
        [WsServiceMethod]
        ObjectParam GetCapacityDesignBeams();

        [WsServiceMethod]
        IntParam GetWeldEval();

        [WsServiceMethod]
        BoolParam GetIsDataBt();

        [WsServiceMethod]
        BoolParam GetIsDataBf();

        /// <summary>
        /// Combines the given internal force records into one balanced result.
        /// </summary>
        [WsServiceMethod]
        InternalForcesData CalcLoadBalance(List<InternalForcesData> input);

        /// <summary>
        /// Maps a beam operation id to the beam it refers to.
        /// </summary>
        [WsServiceMethod]
        IntParam BeamByOperationId(IntParam beamOperationId);

        [WsServiceMethod]
        List<InternalForcesData> CalcResistances();

        /// <summary>
        /// copy loads from beams on connId to internal forces
        /// </summary>
		[WsServiceMethod]
        CopyLoadsResponse CopyLoadsToConnection(GuidParam connId);

        /// <summary>
        /// Test new connection
        /// </summary>
        [WsServiceMethod]
        Dictionary<IntParam, BeamLoadsImportMappingData> TestConnectionTopology(StringParam connectionFile,
            GuidParam connIdExternal);

        /// <summary>
        /// Test new internal connection
        /// </summary>
        /// <param name="connIdInternal">Id of internal document</param>
        /// <returns>Dictionary for mapping -- beamId(on dbottom)(drawer by ApplicationService._moduleStoreId) BeamLoadsImportMappingData</returns>
        [WsServiceMethod]
        Dictionary<IntParam, BeamLoadsImportMappingData> TestConnectionTopologyInternal(
            GuidParam connIdInternal);

        /// <summary>
        /// Derives an unsigned numeric code from a topology recipe, so topologies can be compared
        /// by code.
        /// </summary>
        [WsServiceMethod]
        InsignedLongParam GetTopologyCode(TopologyConnection topologyRecipe);

        /// <param name="beamId"> ID (BeamOperation) of beam in connection</param>
        /// <param name="isBegin"> is begin (from paramRelationsBetweenBeams)</param>
        [WsServiceMethod]
        DoubleParam CalcForcesPosition(IntParam beamId, BoolParam isBegin);

        /// <summary>
        /// Uses in data change
        /// </summary>
        /// <param name="changedProperties"> name of changed parameter</param>
        [WsServiceMethod]
        void RaiseChangeData(List<StringParam> changedProperties);

        /// <summary>
        /// Notifies listeners that the connection with this id was removed.
        /// </summary>
        [WsServiceMethod]
        void RaiseConnectionDeleted(GuidParam connId);

        #endregion EXTERNAL

        #region INTERNAL

        #region Pictures

        /// <summary>
        /// Get legend picture
        /// </summary>
        [WsServiceMethod]
        byte[] LegendPicture(ConnectionDrawingSetup drawingSetup, IntParam width, IntParam height);

        /// <summary>
        /// Get detailed picture
        /// </summary>
        [WsServiceMethod]
        byte[] DetailedPicture(ConnectionDrawingSetup drawingSetup, IntParam width, IntParam height);

        /// <summary>
        /// Get checkResults picture
        /// </summary>
        [WsServiceMethod]
        byte[] CheckResultsPicture(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, IntParam width, IntParam height);

        /// <summary>
        /// Takes the whole contract although the parameter is named as an id.
        /// </summary>
        [WsServiceMethod]
        void DeleteResults(ConnectionDataContract connectionID);

        #endregion Pictures

        #region GraphicModel

        /// <summary>
        /// Binds a viewport to the scene controller; call before the Scene methods that draw into
        /// it.
        /// </summary>
        void AssignViewportToController(IViewport viewport);

        IClippingBoxService GetClippingBoxService();

        /// <summary>
        /// Regenerate geometry
        /// </summary>
        void SceneRegenerateGeometry(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup);

        /// <summary>
        /// Rebuilds only the load presentation, leaving geometry as is.
        /// </summary>
        void SceneRegenerateLoads(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup);

        /// <summary>
        /// Regenerate design
        /// </summary>
        void SceneRegenerateDesign(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);

        /// <summary>
        /// Regenerate design
        /// </summary>
        void SceneRegenerateCheck(CheckSetupData setup, ConnectionDrawingSetup drawingSetup);

        /// <summary>
        /// Set view
        /// </summary>
        void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup);

        /// <summary>
        /// Show items
        /// </summary>
        INonConformityIssues ItemChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup);

        /// <summary>
        /// Show items
        /// </summary>
        INonConformityIssues ItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup);

        /// <summary>
        /// Same as ItemDataChanged but limited to the actual connection item.
        /// </summary>
        INonConformityIssues ActualItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup);

        #endregion GraphicModel

        /// <summary>
        /// Adds the handler when add is true, removes it otherwise; pair each add with a remove.
        /// </summary>
        void CancelHandler(System.EventHandler cancelHandler, bool add);

        #region Connection Editor

        /// <summary>
        /// Applies palette colours used by the following scene and picture methods.
        /// </summary>
        void SetPaletteSetting(PaletteSettingData palette);

        [WsServiceMethod]
        CI.SceneDrw2D.Scene2D LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData);

        [WsServiceMethod]
        CI.SceneDrw2D.Scene2D DetailedScene(ConnectionDrawingSetup drawingSetup);

        /// <summary>
        /// Returns 2D scene for a given check
        /// </summary>
        /// <param name="drawingSetup">Setup containing draw configuration </param>
        /// <param name="commonDrawSetup">drawing setup</param>
        [WsServiceMethod]
        CI.SceneDrw2D.Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData);

        /// <summary>
        /// Generate chart model
        /// </summary>
        CartesianChartModel StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);

       /// <summary>
       /// Generate chart model
       /// </summary>
        CartesianChartModel TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData);

        #endregion Connection Editor

        /// <summary>
        /// The connection item currently being edited.
        /// </summary>
        IConnEditorItem ActualConnection { get; }

        /// <summary>
        /// Clears what this editor drew into the viewport.
        /// </summary>
        void SceneClean(IViewport viewport);

        #endregion INTERNAL

        (string fileName, byte[] content) CreateConnectionBrowserTemplate(IViewport viewport, bool sortMembers = true);

        /// <summary>
        /// Format is passed as a string and the model is returned as a string in that format.
        /// </summary>
        StringParam ExportToIOM(StringParam format);

        StringParam ExportToIOMModel(StringParam format);

        StringParam SelectTemplate();

        /// <summary>
        /// Lists operation identifiers found in the given template text.
        /// </summary>
        List<string> GetOperationIdentsFromTemplate(string template);

        List<string> GetOpIdentsFromConDesignItem(PrideZa.ConDesignProposer.Common.IConDesignItem designItem,
            PrideZa.ConDesignProposer.Common.ConTypology typology);

        /// <summary>
        /// Opens the template manager interactively; not a service method.
        /// </summary>
        void OpenTemplateManager();

        CMEntityInfo GetCMEntityProperties(object entity);

        IEnumerable<CMEntityInfo> GetCMEntityPropertiesList(IEnumerable<CI.DataModel.IModelItem> entities);

        PrideZa.ConDesignProposer.Common.ConTypology GetConTypology(IEnumerable<int> filter);

        /// <summary>
        /// Turns a filtered selection into model items.
        /// </summary>
        IEnumerable<CI.DataModel.IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection);


        /// <summary>
        /// Captures the current 3D view into the gallery together with the check setup.
        /// </summary>
        void AddPictureIntoGallery(IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);

        /// <summary>
        /// Generate 2D picture after settings save
        /// </summary>
        void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);

        void OpenGallery();

        void RemoveConnectionFromGallery(System.Guid connectionId);

        /// <summary>
        /// Commits pending editor changes.
        /// </summary>
        void Commit();

        void CreateThumbnail();
        
        /// <summary>
        /// Removes the thumbnail stored for the given connection id.
        /// </summary>
        void DeleteThumbnail(System.Guid connId);

        CI.ApplicationSettings.PreDesign.PreferredRounding GetPreferredRounding();

        [WsServiceMethod]
        CheckResultsData GetCheckResultsData(CheckSetupData setup);

        /// <summary>
        /// Adds buckling results onto check data already fetched by GetCheckResultsData.
        /// </summary>
        [WsServiceMethod]
        CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup);
        
        [WsServiceMethod]
        CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup);

        [WsServiceMethod]
        BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId);

        [WsServiceMethod]
        MaterialMprlData ExtractMaterialMprlData(FastenerMprlData mprlId);

        /// <summary>
        /// Plate type is passed as a plain integer code.
        /// </summary>
        [WsServiceMethod]
        PlateEditorReadOnlyData PlateEditorReadOnly(IntParam operationId, IntParam plateType);

        /// <summary>
        /// Converts anchor positions from the grid frame to the plate local frame; the inverse is
        /// PlateEditorTransformAnchorsToGridLCS.
        /// </summary>
        [WsServiceMethod]
        AnchoringEditorData2 PlateEditorTransformAnchorsToPlateLCS(IntParam operationId, IntParam partType, AnchoringEditorData2 anchors);

        /// <summary>
        /// Inverse of PlateEditorTransformAnchorsToPlateLCS.
        /// </summary>
        [WsServiceMethod]
        AnchoringEditorData2 PlateEditorTransformAnchorsToGridLCS(IntParam operationId, IntParam partType, AnchoringEditorData2 anchors);

        /// <summary>
        /// Returns List of tuples, Item1 is "Name", Item2 its value
        /// For specific names see IProjectInfo.PropertyNames
        /// </summary>
        [WsServiceMethod]
        List<System.Tuple<string, string>> GetProjectInfo();

        /// <summary>
        /// Relation between a connected member and the main member, both given by id.
        /// </summary>
        ConModeler.ConnectionPlugIn.DataContract.RelationsBetweenBeams GetRelationsBetweenTwoMembers(int connectedMemberID, int mainMember);

        /// <summary>
        /// Runs the cost estimation for the current connection and returns the collected results.
        /// </summary>
        [WsServiceMethod]
        CostEstimationResults EstimateConnectionCost();
        /// <param name="preDesignType">Pre-Design Type <see cref="PreDesignType"/></param>
        /// <param name="category">Category <see cref="Category"/></param>
        /// <param name="commandData">command data <see cref="OpCommandData"/></param>
        [WsServiceMethod]
        OpCommandData DoPreDesign(PreDesignType preDesignType, Category category, OpCommandData commandData);

        #endregion Member methods
    }
}
