using System;
using System.Collections.Generic;
using CI.SceneDrw2D;
using DRDModeler.DRDPlugIn.DataContract;
using SyneLin.Common;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The client's access to the service's DRD editor (<see cref="IDRDEditor"/>), as
	/// <see cref="DRDEditorDAL"/> gives it: each call goes through the pipe and hands its result to
	/// the callback.
	/// </summary>
	public interface IDRDEditorDAL
	{
		void AssignViewportToController(CI.GraphicModel.IViewport viewport);

		void SceneRegenerateGeometry(CI.GraphicModel.IViewport viewport, GeometrySetupData setup, DRDDrawingSetup drawingSetup);

		void SceneRegenerateLoads(CI.GraphicModel.IViewport viewport, LoadsSetupData setup, DRDDrawingSetup drawingSetup);

		void SceneRegenerateReinforcement(CI.GraphicModel.IViewport viewport, ReinforSetupData setup, DRDDrawingSetup drawingSetup);

		void SceneRegenerateCheckResults(CI.GraphicModel.IViewport viewport, CheckSetupData setup, DRDDrawingSetup drawingSetup);

		void SceneRegenerateFull3DModel(CI.GraphicModel.IViewport viewport, DRDDrawingSetup drawingSetup);

		void SceneRegenerateBOM(CI.GraphicModel.IViewport viewport, BOMSetupData setup, DRDDrawingSetup drawingSetup);

		void SceneSetView(CI.GraphicModel.IViewport viewport, DRDDrawingSetup drawingSetup);

		void SceneClean(CI.GraphicModel.IViewport viewport, System.Action callback);

		void GeometryScene(GeometrySetupData geometrySetupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback);

		void LoadsScene(LoadsSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback);

		void ReinforcementsScene(ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback);

		void InputResultSectionsScene(IList<SectionResultSettings> resultSections, System.Action<Scene2D> callback);

		void DesignReinforcementLegend(ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback);

		void DesignReinforcementDetail(ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback, System.Action<string> callback2);

		void CheckResultsScene(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, System.Action<Scene2D> callback);

		void BillOfMaterialScene(BOMSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback);

		void BillOfMaterialSceneDXF(BOMSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback);

		void CheckResultsDetailScene(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, Action<Scene2D> callback);

		void CheckResultsLegendScene(Action<Scene2D> callback);

		void GetDefaultCommandLibData(Guid commandGuid, string commandName, Action<LibItemData> callback);

		void CorrectDefaultCommandLibData(Guid commandGuid, int sourceItemId, Action<LibItemData> callback);

		void GetDependentGeomObject(int checkedItemId, bool checkWall, Action<List<IntParam>> callback);

		void GetDependentReinfOnGeomObject(int checkedItemId, List<IntParam> nextCheckedItemIds, Action<List<IntParam>> callback);

		void GetDependentLoadCasesOnGeomObject(int checkedItemId, List<IntParam> nextCheckedItemIds, Action<List<IntParam>> callback);

		void GetSupportToReconnectIntForces(int checkedItemId, List<IntParam> nextCheckedItemIds, Action<IntParam> callback);

		void GetDefaultCommandLibDataFromRegion(SyneLin.GeometricItems.Region region, Action<List<LibItemData>> callback);

		void GetDefaultReinfBarCommandDataFromPolylines(Tuple<SyneLin.GeometricItems.Polyline, double> polylineWidth, Action<LibItemData> callback);

		void GetDefaultTendonCommandDataFromPolylines(Tuple<SyneLin.GeometricItems.Polyline, double> polylineWidth, Action<LibItemData> callback);

		void AvailableCssForHaunch(int actualCssId, Action<List<IntParam>> callback);

		DRDDataContract Data { get; }

		void DRDAnalysis(bool silent, Action<bool> callback);

		void DRDAnalysisAll(bool silent, List<Guid> calcIds, Action<bool> callback);

		void CanDRDAnalysis(Action<bool> callback);

		void DRDReinforcementDesign(eDRDesignOptimization type, Action<bool> callback);

		void GetSelectedGeomItemOperationId(int operationId, System.Windows.Point pt, Action<int> callback);

		void GeneralPolylineRelatedString(GeneralPolylineData data, Action<string> callback);

		void ResultDataGeneralPolyline(GeneralPolylineData data, Action<SyneLin.GeometricItems.Polyline> callback);

		void CreateTemplate(CI.GraphicModel.IViewport viewport, bool addToTemplateMng, bool useEyeshot, System.Action<string> callback);

		void CreateReinfTemplate(CI.GraphicModel.IViewport viewport, bool addToTemplateMng, bool useEyeshot, System.Action<string> callback);

		void OpenTemplateManager(bool reinfTemplete);

		void GetCountWallEdges(int wallId, Action<int> callback);

		void SetFlagClearResultItem(Action<bool> callback);

		void GetCheckResultsData(CheckSetupData setup, bool summaryInfo, Action<CheckResultsData> callback);

		void GetLoadResultant(DRDDrawingSetup drawingSetup, int refPointOperationId, Action<CheckResultsData> callback);

		void DRDesignResultsReady(int calcCaseId, Action<bool> callback);

		void ClearTopologyDrawingResults(Action<bool> callback);

		void ClearAreaOptimizationResults(Action<bool> callback);

		void DRDReinforcementDesignReady(eDRDesignOptimization type, Action<bool> callback);

		void GetDrdSetup(Action<IDRDSetup> callback);

		void IsReinforcementDispersed(int uniqueId, Action<bool> callback);

		void GetDefaultConcreteSetupData(Guid codeType, Action<LibItemData> callback);

		void DRDResultsIncrements(CheckSetupData checkSetupData, Action<Dictionary<int, Dictionary<SyneLin.DRDesign.SubCaseType, List<float>>>> callback);

		void ActualItemDataChanged(bool deleteDesignResult, System.Action<bool> callback);

		void ItemDataChanged(List<Guid> selItemChanged, System.Action<bool> callback);

		void SetPaletteSetting(SyneLin.DRDesignPresenter.PaletteSettingData palette);

		void GetDRDEntityInfo(object entity, Action<DRDEntityInfo> callback);

		void GetModelNonconformities(Action<SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities> callback);

		void IsPointLoadPosEnabled(int operationId, Action<bool> callback);

		void IsLineLoadPosEnabled(int operationId, Action<bool> callback);

		void GetCommandParam(Guid commandGuid, int operationId, string param, Action<string> callback);

		void GetChangedActiveMemberOnFrameJoint(LibItemData oldData, LibItemData newData, Action<int> callback);

		void GetDefaultDRDMaterialLibData(Guid commandGuid, Action<LibItemData> callback);

		void ExportResultsExcel(CheckSetupData checkSetupData, bool useCSA, double csaRadius, double csaMinRatioRadius, System.Action<bool> callback);

		void ExportActualResultsExcel(CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, bool useCSA, double csaRadius, double csaMinRatioRadius, System.Action<bool> callback);

		void GetCombinationRules(Action<List<SyneLin.DRDesign.Data.CombinationData>> callback);

		void SetCombinationRule(SyneLin.DRDesign.Data.CombinationData data, Action<LibItemData> callback);

		void GetAvailableCalcCase(CheckSetupData.TypeTable table, string advancedParam, Action<List<int>> callback);

		void AddPictureIntoGallery(CI.GraphicModel.IViewport viewport, DRDDrawingSetup drawingSetup, GeometrySetupData geomSetup, LoadsSetupData loadsSetup, ReinforSetupData reinfSetup, CheckSetupData checkSetup, Action<string> callback, SyneLin.PictureGallery.eGallerySceneType sceneType = default(SyneLin.PictureGallery.eGallerySceneType));

		void OpenGallery();

		void GetInclinedBarAvailableMember(Action<bool> callback);

		void GetPrestressingLoadCases(Action<IList<int>> callback);

		void OpenRE(Action<bool> callback);

		void ExportModelIOM(Action<bool> callback);

		void ExportModelBimPlus(Action<bool> callback);

		void IsDeflectionCheckAvailable(Action<bool> callback);

		void RecalculateCheck(DRDModeler.Data.CheckSLSType checkType, Action<bool> callback);

		void RemoveModelProvider(Guid removeItem, Action<bool> callback);

		void GetEquilibriumForce(int calcCaseId, Action<List<InternalForcesData>> callback);

		void GetEquilibriumForceFrameJoint(int calcCaseId, Action<InternalForcesData> callback);

		void GetResultTooltip(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, double x, double z, Action<SyneLin.DRDesignPresenter.Graph.ResultTooltipData> callback);

		void GetResultChartData(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, double x, double z, Action<SyneLin.DRDesignPresenter.Graph.ResultChartData> callback);

		void ResultDataAvailable(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, Action<bool> callback);

		void GetAllParamTypes(Action<SyneLin.Common.Parameters.ParameterTypes> callback);

		void GetModelProperties(Action<SyneLin.Common.Parameters.ModelPropDescriptor[]> callback);

		void CreateDefaultParam(SyneLin.Common.Parameters.ParameterTypeData paramType, Action<SyneLin.Common.Parameters.ParameterData> callback);

		void SaveParams(System.Action<bool> callback);

		void GetObjectsWithParams(Action<SyneLin.Common.Parameters.ObjectWithParamsDesc[]> callback);
	}
}
