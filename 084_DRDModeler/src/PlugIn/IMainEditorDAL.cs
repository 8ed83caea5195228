using System;
using System.Collections.Generic;
using DRDModeler.Data;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;

namespace DRDModeler.PlugIn
{
	/// <summary>
	/// The client's access to the service's main editor (<see cref="IMainEditor"/>), as
	/// <see cref="MainEditorDAL"/> gives it: each call goes through the pipe and hands its result to
	/// the callback.
	/// </summary>
	public interface IMainEditorDAL
	{
		IWsPipe WsPipe { get; }

		MainDataContract Data { get; set; }

		void MainScene2D(MainPresenterSetup drawingSetup, Action<CI.SceneDrw2D.Scene2D> callback);

		void SectionScene2D(MainDataContract data, int sectionID, SectionPresenterSetup setup, Action<CI.SceneDrw2D.Scene2D> callback);

		void CreateDesignCode(Guid guid, Action<WsLibData> callback);

		void DeleteAllResults(List<Guid> selItemChanged, System.Action callback);

		void OnUnitSetingsChanged(System.Action callback);

		void GetDefaultDRDMaterialLibData(Guid commandGuid, Action<LibItemData> callback);

		void GraphScene2D(DRDModeler.DRDPlugIn.GeneralPolylineData data, DRDModeler.DRDPlugIn.GraphShapeDrwSetup drawingSetup, bool revertPolyline, Action<CI.SceneDrw2D.Scene2D> callback);

		void UserDiagramSceneScene2D(DRDModeler.DRDPlugIn.UserDiagramReinforcementData data, DRDModeler.DRDPlugIn.GraphShapeDrwSetup drawingSetup, Action<CI.SceneDrw2D.Scene2D> callback);

		void MaterialGraphScene2D(int materialId, bool ethParameter, int graphIndex, Action<CI.SceneDrw2D.Scene2D> callback);

		void GetDRDMaterialData(int materialId, Action<DRDesignCmdData> callback);

		void GetMaterialSM(int materialId, Action<IMaterial> callback);

		void GetNotOpenItems(List<Guid> checkedItems, Action<List<Guid>> callback);
	}
}
