using System;
using System.Collections.Generic;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common.Parameters;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;
using GeneralShapeData = SyneLin.GeometricItems.GeneralShapeData;
using Polyline = SyneLin.GeometricItems.Polyline;
using Region = SyneLin.GeometricItems.Region;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The DRD editor service (058's <see cref="DRDEditor"/>), as the main editor, the report, the
	/// editor tools and the client's calls by name (<c>DRDEditorDAL</c>) use it: the items of the
	/// opened designs, their data, analysis and design runs, checks, exports and scenes.
	/// </summary>
	public interface IDRDEditor : IParametersService
	{
		IDRDEditorItem ActualItem { get; }

		BoolParam ActualItemDataChanged(BoolParam deleteDesignResult);

		BoolParam CanDRDAnalysis();

		BoolParam ClearAreaOptimizationResults();

		BoolParam ClearTopologyDrawingResults();

		BoolParam DRDAnalysis(BoolParam silent);

		BoolParam DRDAnalysisAll(BoolParam silent, List<Guid> calcIds);

		BoolParam DRDReinforcementDesign(IntParam type);

		BoolParam DRDReinforcementDesignReady(IntParam type);

		BoolParam DRDesignResultsReady(IntParam calcCaseId);

		BoolParam DeleteAllResults(List<Guid> selItemChanged);

		bool DirectSetDRDesignItem(Guid idIO, DRDDataContract data);

		BoolParam ExportActualResultsExcel(CheckSetupData setupData, DRDDrawingSetup drawingSetup, BoolParam useCSA, DoubleParam csaRadius, DoubleParam csaMinRatioRadius);

		BoolParam ExportModelBimPlus();

		BoolParam ExportModelIOM();

		BoolParam ExportResultsExcel(CheckSetupData setupData, BoolParam useCSA, DoubleParam csaRadius, DoubleParam csaMinRatioRadius);

		CheckResultsData GetCheckResultsData(CheckSetupData setup, BoolParam summaryInfo);

		IntParam GetCountWallEdges(IntParam wallId);

		DRDesignCmdData GetDRDMaterialData(IntParam materialId);

		LibItemData GetDefaultDRDMaterialLibData(Guid commandGuid);

		IDRDEditorItem GetItem(Guid id);

		CheckResultsData GetLoadResultant(DRDDrawingSetup drawingSetup, IntParam refPointOperationId);

		IMaterial GetMaterialSM(IntParam materialId);

		List<Guid> GetNotOpenItems(List<Guid> checkItems);

		IntParam GetSelectedGeomItemOperationId(IntParam operationId, DoubleParam ptX, DoubleParam ptY);

		Scene2D GraphScene2D(GeneralPolylineData data, GraphShapeDrwSetup drawingSetup, bool revertPolyline);

		BoolParam IsDeflectionCheckAvailable();

		BoolParam IsLineLoadPosEnabled(IntParam operationId);

		BoolParam IsPointLoadPosEnabled(IntParam operationId);

		BoolParam IsReinforcementDispersed(IntParam uniqueId);

		BoolParam ItemDataChanged(List<Guid> selItemChanged);

		Scene2D MaterialGraphScene2D(IntParam materialId, BoolParam ethParameter, IntParam graphIndex);

		BoolParam OnUnitSetingsChanged();

		BoolParam OpenRE();

		Polyline ResultDataGeneralPolyline(GeneralPolylineData data);

		Region ResultDataGeneralShape(GeneralShapeData data);

		BoolParam SaveData(DRDDataContract data);

		BoolParam SaveParams();

		BoolParam SetFlagClearResultItem();

		Scene2D UserDiagramSceneScene2D(UserDiagramReinforcementData data, GraphShapeDrwSetup drawingSetup);
	}
}
