/*
 * Declares the main part of the partial IConnectionEditorDAL interface, which inherits
 * IDalWsDataRecorder and is completed by a second partial declaration holding the cost and
 * pre-design members. Most methods are asynchronous in form: they return void and pass their
 * result to an Action callback, so callers must continue their work inside that callback.
 * AssignViewportToController, the scene regeneration methods, SceneSetView, SetPaletteSetting,
 * OpenTemplateManager and OpenGallery take no callback, so callers get no completion signal from
 * them. Data is the one synchronous read. Drawing and check setups are passed in on each call,
 * because the interface has no member that sets them once.
 */
using ConModeler.ConnectionPlugIn.Service.PDesign;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using GALVENO.Services.NonConformity;
using ConModeler.ConnectionPlugIn.DataContract.PDesign;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Data.View3D;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.GraphicModel;
using CI.SceneDrw2D;
using ConModeler.ConnectionPlugIn.Service.Scene2D;
using SyneLin.ConnectionCheckSetup;
using SyneLin.ConnectionSetup;
using SyneLin.WsLib;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConDesignProposer.Common;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.ConnectionPlugIn
{
    public partial interface IConnectionEditorDAL : IDalWsDataRecorder
    {
        #region Basic Data

		/// <summary>
		/// Reports success or failure as a bool in the callback, and SaveData below uses the same
		/// pattern.
		/// </summary>
		void ReadData(Action<bool> callback);

		void SaveData(Action<bool> callback);
                
        /// <summary>
        /// Plastic Analysis
        /// </summary>
        /// <param name="callback"></param>
        void PlasticAnalysis(bool silent, Action<bool> callback);

        /// <summary>
        /// Stability Analysis
        /// </summary>
        void StabilityAnalysis(bool silent, ConnectionDrawingSetup drawSetup, Action<bool> callback);

        /// <summary>
        /// This method and the next two take the drawing setup and answer yes or no through the
        /// callback: whether results are ready, whether there is a singularity, and whether
        /// buckling results are ready.
        /// </summary>
        void AnalysisResultsReady(ConnectionDrawingSetup drawingSetup, Action<bool> callback);

        void AnalysisResultsSingularity(ConnectionDrawingSetup drawingSetup, Action<bool> callback);

        void BucklingAnalysisResultsReady(ConnectionDrawingSetup drawingSetup, Action<bool> callback);

		void GetCheckResultsData(CheckSetupData setup, Action<CheckResultsData> callback);

        /// <summary>
        /// Takes an already obtained CheckResultsData plus the setup and delivers a
        /// CheckResultsData for buckling, so a caller needs one, such as the one from
        /// GetCheckResultsData, before calling this.
        /// </summary>
        void GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup, Action<CheckResultsData> callback);

        void GetRelationsBetweenTwoMembers(int connectedMemberID, int mainMember, Action<DataContract.RelationsBetweenBeams> callback);

        void GetCheckResultsDataNonconformity(CheckSetupData setup, Action<CheckResultsData> callback);

        void GetIsDataBp(Action<bool> callback);

        void GetDetailing(Action<bool> callback);

        void GetConeBreakout(Action<int> callback);

        void AreAllBoltsShearTypesInteraction(Action<bool> callback);

        void AreAnchorsStraight(Action<bool> callback);

        void AreStandoffAnchors(Action<bool> callback);

        void GetIsDataBt(Action<bool> callback);

        void GetIsDataBf(Action<bool> callback);

        void IsBoltShearAvailable(Action<bool> callback);

        /// <summary>
        /// Reduces a list of InternalForcesData to a single InternalForcesData delivered by the
        /// callback; CalcResistances goes the other way and produces a list.
        /// </summary>
        void CalcLoadBalance(List<InternalForcesData> input, Action<InternalForcesData> callback);

        void CalcResistances(Action<List<InternalForcesData>> callback);

        void BeamByOperationId(int beamOperationId, Action<int> callback);

        void CalcForcesPosition(int beamId, bool isBegin, Action<DoubleParam> callback);

        void MaxNumShearPlanes(Action<int> callback);

		void GetBucklingAvailable(Action<bool> callback);

		void CheckBasicModuleAvailable(Action<bool> callback);
        
		/// <summary>
		/// These three read capacity design values separately, as an int, a double and a list of
		/// ints, each through its own callback, so the values arrive independently and in no
		/// guaranteed order.
		/// </summary>
		void GetCapacityDesignPropertyBeam(Action<int> callback);

		void GetCapacityDesignPropertyMy(Action<double> callback);

		void GetCapacityDesignBeams(Action<IList<int>> callback);

        /// <summary>
        /// Both chart methods take the same three inputs and produce a CartesianChartModel; they
        /// differ only in which chart is built.
        /// </summary>
        void StiffnessChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData, Action<CartesianChartModel> callback);

        void TotalCapacityChartModel(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData, Action<CartesianChartModel> callback);

        void GetWeldEval(Action<int> callback);

        #endregion Basic Data		

        #region 3D Scene
		/// <summary>
		/// Takes no callback, unlike GetClippingBoxService just below, which returns its service
		/// asynchronously for the same kind of viewport argument.
		/// </summary>
		void AssignViewportToController(IViewport viewport);

	    void GetClippingBoxService(IViewport viewport, Action<IClippingBoxService> callback);

        /// <summary>
        /// The four SceneRegenerate methods return nothing and take no callback, so this interface
        /// gives callers no signal for acting after regeneration.
        /// </summary>
        void SceneRegenerateGeometry(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup);

        void SceneRegenerateLoads(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup);

		void SceneRegenerateDesign(AdditionalPresentationData addData, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup);

		void SceneRegenerateCheck(CheckSetupData setup, ConnectionDrawingSetup drawingSetup);

		void SceneSetView(IViewport viewport, ConnectionDrawingSetup drawingSetup);

		/// <summary>
		/// Reports completion through a plain Action, the only method in this region that signals
		/// completion without a value.
		/// </summary>
		void SceneClean(IViewport viewport, Action callback);

		void SetPaletteSetting(PaletteSettingData palette);
        #endregion 3D Scene

        #region Items changed
        /// <summary>
        /// The three change notifications share one signature, and each reports non-conformity
        /// issues back through the callback.
        /// </summary>
        void ItemChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup, Action<INonConformityIssues> callback);

        void ItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup, Action<INonConformityIssues> callback);
        
        void ActualItemDataChanged(IViewport viewport, ConnectionDrawingSetup drawingSetup, Action<INonConformityIssues> callback);
        #endregion

        #region 2D Scene
        void LegendScene(ConnectionDrawingSetup drawingSetup, CheckSetupData setup, CheckResultsData checkResultsData, Action<Scene2D> callback);

        void DetailedScene(ConnectionDrawingSetup drawingSetup, Action<Scene2D> callback);

        void CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup commonDrawSetup, CheckResultsData checkResultsData, Action<Scene2D> callback);

        #endregion 2D Scene
        #region Connection Browser

        /// <summary>
        /// The callback receives a named tuple: an id string and the template content as raw bytes.
        /// </summary>
        void CreateConnectionBrowserTemplate(IViewport viewport, Action<(string id, byte[] content)> callback);

        /// <summary>
        /// Opens the template manager dialog and modifies templates accordingly. 
        /// </summary>
        void OpenTemplateManager();

        /// <summary>
        /// Obtains the filtered connection typology.
        /// </summary>
        /// <param name="filter"> The filter of one level. </param>
        /// <param name="callback"> Called when the value is obtained. </param>
        void GetConTypology(IEnumerable<int> filter, Action<ConTypology> callback);

        /// <summary>
        /// Gets the operation idents from con design item.
        /// </summary>
        /// <param name="designItem"> The design item. </param>
        /// <param name="typology"> The typology. </param>
        /// <param name="callback"> The callback. </param>
        void GetOpIdentsFromConDesignItem(IConDesignItem designItem, ConTypology typology, Action<List<string>> callback);

        /// <summary>
        /// Selects a template.
        /// </summary>
        /// <param name="callback"> The callback. </param>
        void SelectTemplate(Action<string> callback);

        /// <summary>
        /// Gets the operation idents from template.
        /// </summary>
        /// <param name="template"> The name with extension. </param>
        /// <param name="callback"> The callback. </param>
        void GetOperationIdentsFromTemplate(string template, Action<List<string>> callback);

        #endregion Connection Browser

        #region CMD API

        void GetCMEntityProperties(object entity, Action<CMEntityInfo> callback);

        void GetCMEntityPropertiesList(IEnumerable<CI.DataModel.IModelItem> entity, Action<IEnumerable<CMEntityInfo>> callback);

        /// <summary>
        /// Converts selection commands into model items of the same type that
        /// GetCMEntityPropertiesList accepts, so the two calls can be chained.
        /// </summary>
        void ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection, Action<IEnumerable<CI.DataModel.IModelItem>> callback);

        #endregion

        #region 3D DocumentService

        /// <summary>
        /// Add picture to gallery 3D
        /// </summary>
        /// <param name="viewport"></param>
        /// <param name="drawingSetup"></param>
        /// <param name="checkSetup"></param>
        /// <param name="callback"></param>
        void AddPictureIntoGallery(IViewport viewport, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup, Action callback);

        /// <summary>
        /// Add picture to gallery 2D
        /// </summary>
        /// <param name="drawingSetup"></param>
        /// <param name="checkSetup"></param>
        /// <param name="callback"></param>
        void Add2DPictureIntoGallery(ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup, Action callback);
        
        void OpenGallery();

        /// <summary>
        /// Takes the output format as a string and delivers a string result; ExportToIOMModel has
        /// the same shape.
        /// </summary>
        void ExportToIOM(String format, Action<string> callback);

        void ExportToIOMModel(String format, Action<string> callback);
        #endregion

        #region Data

        void RaiseChangeData(IEnumerable<string> changedProperties, Action callback);

        void GetBoltAssemblyData(FastenerMprlData mprlId, Action<BoltAssemblyData> callback);

        void ExtractMaterialMprlData(FastenerMprlData mprlId, Action<MaterialMprlData> callback);
        ConnectionDataContract Data { get; }

        #endregion Data

        #region Plate Editor

        /// <summary>
        /// All three plate editor methods are keyed by an operation id and a PartType; the two
        /// transforms take and return AnchoringEditorData2 and differ only in the target, PlateLCS
        /// or GridLCS.
        /// </summary>
        void PlateEditorReadOnlyData(int operationId, SyneLin.Connections.Data.PlateEditor.PartType partType, Action<PlateEditorReadOnlyData> callback);
        void PlateEditorTransformAnchorsToPlateLCS(int operationId, SyneLin.Connections.Data.PlateEditor.PartType partType, AnchoringEditorData2 anchors, Action<AnchoringEditorData2> callback);
        void PlateEditorTransformAnchorsToGridLCS(int operationId, SyneLin.Connections.Data.PlateEditor.PartType partType, AnchoringEditorData2 anchors, Action<AnchoringEditorData2> callback);

        #endregion Plate Editor

        #region Report Setup

        void RaiseConnectionDeleted(Guid connId, Action callback);

        #endregion Report Setup
        /// <summary>
        /// Copies loads by connection Guid and delivers a CopyLoadsResponse, so the caller learns
        /// the outcome only inside the callback.
        /// </summary>
        void CopyLoadsToConnection(Guid connId, Action<CopyLoadsResponse> callback);

        #region Pre-Design - Topology Matching
        /// <summary>
        /// Two entry points lead to the same kind of result: this one takes a connection file plus
        /// an external connection Guid, and the internal variant below takes only a Guid; both
        /// deliver a dictionary keyed by int.
        /// </summary>
        void TestConnectionTopology(string connectionFile, Guid connIdExternal, Action<Dictionary<int, BeamLoadsImportMappingData>> callback);
        void TestConnectionTopologyInternal(Guid connIdInternal, Action<Dictionary<int, BeamLoadsImportMappingData>> callback);
        #endregion Pre-Design
    }
}
