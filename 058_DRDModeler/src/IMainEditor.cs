using System;
using System.Collections.Generic;
using CI.SceneDrw2D;
using DRDModeler.Data;
using DRDModeler.DRDPlugIn;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;

namespace DRDModeler
{
	/// <summary>
	/// The DRD modeler's main editor on the service side, as the client's MainEditorDAL calls it:
	/// the main and section pictures and scenes, the design code, and the requests that the service
	/// hands on to its DRD editor (results, units, materials, graphs, items not open).
	/// </summary>
	[WsServiceInterfaceAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("92E62536-EC4B-497A-A714-F480F58BF6F2")]
	public interface IMainEditor
	{
		[WsServiceMethodAttribute()]
		byte[] MainPicture(MainDataContract data, MainPresenterSetup drawingSetup, IntParam width, IntParam height);

		[WsServiceMethodAttribute()]
		byte[] SectionPicture(MainDataContract data, IntParam sectionID, SectionPresenterSetup setup, IntParam width, IntParam height);

		Scene2D MainScene2D(MainDataContract data, MainPresenterSetup drawingSetup);

		Scene2D SectionScene2D(MainDataContract data, int sectionID, SectionPresenterSetup setup);

		[WsServiceMethodAttribute()]
		WsLibData CreateDesignCode(GuidParam codeType);

		[WsServiceMethodAttribute()]
		void DeleteAllResults(List<Guid> selItemChanged);

		[WsServiceMethodAttribute()]
		void OnUnitSetingsChanged();

		LibItemData GetDefaultDRDMaterialLibData(Guid commandGuid);

		Scene2D GraphScene2D(GeneralPolylineData data, GraphShapeDrwSetup drawingSetup, bool revertPolyline);

		Scene2D UserDiagramSceneScene2D(UserDiagramReinforcementData data, GraphShapeDrwSetup drawingSetup);

		Scene2D MaterialGraphScene2D(IntParam materialId, BoolParam ethParameter, IntParam graphIndex);

		DRDesignCmdData GetDRDMaterialData(IntParam materialId);

		IMaterial GetMaterialSM(IntParam materialId);

		List<Guid> GetNotOpenItems(List<Guid> checkItems);
	}
}
