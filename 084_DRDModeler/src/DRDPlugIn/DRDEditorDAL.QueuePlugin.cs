/*
 * Forwards editor requests to an IDRDEditor reached through the myService pipe inherited from
 * DalWsDataRecorder, and hands each reply to a caller-supplied callback. Calls take one of two
 * routes: Invoke names the remote method with nameof and passes its arguments as an object[] with
 * scalars wrapped in IntParam, BoolParam, DoubleParam, StringParam or GuidParam, while
 * ResolveInterface gives a resolved IDRDEditor to a lambda that calls one of its On-methods
 * directly. The only shared state is myActualData, which ReadData fills, SaveData sends back and
 * Data exposes, so ReadData should succeed before the other two are used. BoolParam replies become
 * a bool through a null check and IsTypeOfProcessEnd, and most other replies go to the callback
 * unchanged, including null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;
using DRDModeler.DockingAdapter;
using DRDModeler.DRDPlugIn.DataContract;
using CI.SceneDrw2D;
using SyneLin.DRDesign.Data.Reinforcement;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Implements IDRDEditorDAL by delegation only; apart from myActualData it keeps no state, and
	/// each call builds its arguments fresh.
	/// </summary>
	public class DRDEditorDAL : DalWsDataRecorder<IDRDEditor, TypeTable>, IDRDEditorDAL
	{
		/// <summary>
		/// Holds the last non-null reply of GetData; it stays null until a ReadData succeeds and is
		/// never cleared afterwards.
		/// </summary>
		DRDDataContract myActualData = null;
		

		/// <summary>
		/// The pipe goes to the base class, which is where the myService used by every method comes
		/// from.
		/// </summary>
		public DRDEditorDAL(IWsPipe service) : base(service)
		{
		}

		/// <summary>
		/// Reports true to the callback only when GetData returns a non-null contract, which is
		/// then kept as the current data.
		/// </summary>
		public void ReadData(Action<bool> callback)
		{
			// GetData takes no arguments, so the argument array is empty rather than null.
			myService.Invoke<IDRDEditor, DRDDataContract>(null, nameof(IDRDEditor.GetData), new object[] { }, ret =>
			{
				bool isOk = false;
				// A null reply leaves any earlier myActualData in place and reports false, so a
				// failed reload does not discard data that was read before.
				if (ret != null)
				{
					myActualData = ret;
					isOk = true;
				}
				callback?.Invoke(isOk);
			});
		}

		/// <summary>
		/// Sends whatever myActualData holds when called, which is null if no ReadData has
		/// succeeded yet.
		/// </summary>
		public void SaveData(Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.SaveData), new object[] { myActualData }, retFunction =>
			{
				// As with the other BoolParam replies in this class, a null reply counts as false.
				callback?.Invoke(retFunction != null && retFunction.IsTypeOfProcessEnd());
			});
		}

		/// <summary>
		/// Makes no remote call and ignores changedProperties; it only runs the callback at once,
		/// on the calling thread.
		/// </summary>
		public void RaiseChangeData(IEnumerable<string> changedProperties, System.Action callback)
		{
			if (callback != null)
				callback();
		}

		#region IDRDEditorDAL Members

		/// <summary>
		/// Fire-and-forget: there is no callback, so the caller gets no sign of completion or
		/// failure.
		/// </summary>
		public void AssignViewportToController(CI.GraphicModel.IViewport viewport)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnAssignViewportToController(viewport));
		}

		/// <summary>
		/// This and the following SceneRegenerate and SceneSetView methods pass the viewport and
		/// setups straight to the matching On-method and return nothing.
		/// </summary>
		public void SceneRegenerateGeometry(CI.GraphicModel.IViewport viewport, GeometrySetupData setup, DRDDrawingSetup drawingSetup)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnRegenerateGeometry(viewport, setup, drawingSetup));
		}

		public void SceneRegenerateLoads(CI.GraphicModel.IViewport viewport, LoadsSetupData setup, DRDDrawingSetup drawingSetup)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnRegenerateLoads(viewport, setup, drawingSetup));
		}

		public void SceneRegenerateReinforcement(CI.GraphicModel.IViewport viewport, ReinforSetupData setup, DRDDrawingSetup drawingSetup)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnRegenerateReinforcement(viewport, setup, drawingSetup));
		}

		public void SceneRegenerateCheckResults(CI.GraphicModel.IViewport viewport, CheckSetupData setup, DRDDrawingSetup drawingSetup)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnRegenerateCheckResults(viewport, setup, drawingSetup));
		}

		public void SceneRegenerateFull3DModel(CI.GraphicModel.IViewport viewport, DRDDrawingSetup drawingSetup)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnRegenerateFull3DModel(viewport, drawingSetup));
		}

		public void SceneRegenerateBOM(CI.GraphicModel.IViewport viewport, BOMSetupData setup, DRDDrawingSetup drawingSetup)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnRegenerateBOM(viewport, setup, drawingSetup));
		}

		public void SceneSetView(CI.GraphicModel.IViewport viewport, DRDDrawingSetup drawingSetup)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnSceneSetView(viewport, drawingSetup));
		}

		/// <summary>
		/// The callback runs inside the lambda after OnSceneClean, so it runs only when
		/// ResolveInterface invokes the lambda, and only once cleaning has returned.
		/// </summary>
		public void SceneClean(CI.GraphicModel.IViewport viewport, System.Action callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				i.OnSceneClean(viewport);
				callback?.Invoke();
			});
		}

		/// <summary>
		/// The scene-building methods from here on follow one pattern: the Scene2D returned by the
		/// editor, null included, goes to the callback unchecked, and a null callback simply drops
		/// it.
		/// </summary>
		public void GeometryScene(GeometrySetupData geometrySetupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnGeometryScene2D(geometrySetupData, dRDDrawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		public void LoadsScene(LoadsSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnLoadsScene2D(setupData, dRDDrawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		public void ReinforcementsScene(ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnReinforcementsScene2D(setupData, dRDDrawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		/// <summary>
		/// Takes only the list of section settings, with no drawing setup, unlike the other scene
		/// builders.
		/// </summary>
		public void InputResultSectionsScene(IList<SectionResultSettings> resultSections, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnResultSectionsScene2D(resultSections);
				if (callback != null)
					callback(scene);
			});
		}

		public void DesignReinforcementLegend(ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnDesignReinforcementLegend(setupData, dRDDrawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		/// <summary>
		/// The editor returns a pair; the scene in Item1 goes to callback and the string in Item2
		/// goes to callback2, and each is skipped on its own when its callback is null.
		/// </summary>
		public void DesignReinforcementDetail(ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback, System.Action<string> callback2)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnDesignReinforcementDetail(setupData, dRDDrawingSetup);
				if (callback != null)
					callback(res.Item1);
				if (callback2 != null)
					callback2(res.Item2);
			});
		}

		public void CheckResultsScene(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnCheckResultsScene2D(setupData, dRDDrawingSetup, checkResultsData);
				if (callback != null)
					callback(scene);
			});
		}

		public void BillOfMaterialScene(BOMSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnBillOfMaterialScene2D(setupData, dRDDrawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		public void BillOfMaterialSceneDXF(BOMSetupData setupData, DRDDrawingSetup dRDDrawingSetup, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnBillOfMaterialSceneDXF(setupData, dRDDrawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		public void CheckResultsDetailScene(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnCheckResultsDetailScene2D(setupData, dRDDrawingSetup, checkResultsData);
				if (callback != null)
					callback(scene);
			});
		}

		public void CheckResultsLegendScene(Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnGetCheckResultsLegendScene2D();
				if (callback != null)
					callback(scene);
			});
		}

		public void GetDefaultCommandLibData(Guid commandGuid, string commandName, Action<LibItemData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The command name travels wrapped in a StringParam, while the Guid is passed as
				// it is.
				LibItemData libItem = i.OnGetDefaultCommandLibData(commandGuid, new StringParam { StringValue = commandName });
				if (callback != null)
					callback(libItem);
			});
		}

		public void CorrectDefaultCommandLibData(Guid commandGuid, int sourceItemId, Action<LibItemData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The source item id is wrapped in an IntParam before it is sent.
				LibItemData libItem = i.OnCorrectDefaultCommandLibData(commandGuid, new IntParam { IntValue = sourceItemId });
				if (callback != null)
					callback(libItem);
			});
		}

		public void GetDependentGeomObject(int checkedItemId, bool checkWall, Action<List<IntParam>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// Both scalars are wrapped, the id in an IntParam and the wall flag in a
				// BoolParam, and the list that comes back is passed on as it is.
				var res = i.OnGetDependentGeomObject(new IntParam { IntValue = checkedItemId }, new BoolParam { BoolValue = checkWall });
				if (callback != null)
					callback(res);
			});
		}

		/// <summary>
		/// Sends one list holding checkedItemId first, then the further ids in their given order;
		/// for example id 5 with further ids [7, 9] sends [5, 7, 9], and a null further list sends
		/// just [5].
		/// </summary>
		public void GetDependentReinfOnGeomObject(int checkedItemId, List<IntParam> nextCheckedItemIds, Action<List<IntParam>> callback)
		{
			// The list is built before ResolveInterface, so its contents are fixed before the
			// editor is reached.
			var filteredIds = new List<IntParam> { new IntParam { IntValue = checkedItemId } };
			if (nextCheckedItemIds != null)
				filteredIds.AddRange(nextCheckedItemIds);

			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnGetDependentReinfOnGeomObject(filteredIds);
				if (callback != null)
					callback(res);
			});
		}

		/// <summary>
		/// Builds the id list exactly as GetDependentReinfOnGeomObject does, then asks for load
		/// cases instead of reinforcement.
		/// </summary>
		public void GetDependentLoadCasesOnGeomObject(int checkedItemId,
			List<IntParam> nextCheckedItemIds, Action<List<IntParam>> callback)
		{
			var filteredIds = new List<IntParam> { new IntParam { IntValue = checkedItemId } };
			if (nextCheckedItemIds != null)
				filteredIds.AddRange(nextCheckedItemIds);

			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnGetDependentLoadCasesOnGeomObject(filteredIds);
				if (callback != null)
					callback(res);
			});
		}

		/// <summary>
		/// Same id list as the two methods above, but the reply is a single IntParam rather than a
		/// list.
		/// </summary>
		public void GetSupportToReconnectIntForces(int checkedItemId,
			List<IntParam> nextCheckedItemIds, Action<IntParam> callback)
		{
			var filteredIds = new List<IntParam> { new IntParam { IntValue = checkedItemId } };
			if (nextCheckedItemIds != null)
				filteredIds.AddRange(nextCheckedItemIds);

			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnGetSupportToReconnectIntForces(filteredIds);
				if (callback != null)
					callback(res);
			});
		}

		public void GetDefaultCommandLibDataFromRegion(SyneLin.GeometricItems.Region region, Action<List<LibItemData>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The region is passed on unchanged and the editor returns a list of library items
				// for it.
				var res = i.OnGetDefaultCommandLibDataFromRegion(region);
				if (callback != null)
					callback(res);
			});
		}

		/// <summary>
		/// The polyline and its width travel together as one tuple, unchanged, and the tendon
		/// variant below takes the same tuple.
		/// </summary>
		public void GetDefaultReinfBarCommandDataFromPolylines(Tuple<SyneLin.GeometricItems.Polyline, double> polylineWidth, Action<LibItemData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnGetDefaultReinfBarCommandDataFromPolylines(polylineWidth);
				if (callback != null)
					callback(res);
			});
		}

		public void GetDefaultTendonCommandDataFromPolylines(Tuple<SyneLin.GeometricItems.Polyline, double> polylineWidth, Action<LibItemData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnGetDefaultTendonCommandDataFromPolylines(polylineWidth);
				if (callback != null)
					callback(res);
			});

		}

		public void AvailableCssForHaunch(int actualCssId, Action<List<IntParam>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The current cross-section id goes out in an IntParam, and the candidate ids come
				// back as a list of IntParam.
				var cssIds = i.OnAvailableCssForHaunch(new IntParam { IntValue = actualCssId });
				if (callback != null)
					callback(cssIds);
			});
		}

		#endregion

		#region IDRDEditorDAL Members

		/// <summary>
		/// Read-only view of myActualData, null until ReadData has succeeded.
		/// </summary>
		public DRDDataContract Data
		{
			get { return myActualData; }
		}

		#endregion

		#region IDRDEditorDAL Members

		public void DRDAnalysis(bool silent, Action<bool> callback)
		{
			// The silent flag is wrapped in a BoolParam, and the result is true only for a
			// non-null reply whose IsTypeOfProcessEnd holds.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.DRDAnalysis), new object[]{new BoolParam { BoolValue = silent }}, ret =>
			{
				if(callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});
		}

		public void DRDAnalysisAll(bool silent, List<Guid> calcIds, Action<bool> callback)
		{
			// The calculation ids are sent as the raw list, unwrapped, after the wrapped silent
			// flag.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.DRDAnalysisAll), new object[] {new BoolParam { BoolValue = silent }, calcIds }, ret =>
			{
				if(callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});
		}

		public void CanDRDAnalysis(Action<bool> callback)
		{
			// Asks only whether analysis can run; false covers both a negative answer and a null
			// reply.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.CanDRDAnalysis), new object[] {}, ret =>
			{
				if(callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});

		}

		public void DRDReinforcementDesign(eDRDesignOptimization type, Action<bool> callback)
		{
			// The optimisation type is sent as its integer value inside an IntParam.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.DRDReinforcementDesign), new object[] { new IntParam { IntValue = (int)type } }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}

		public void GetSelectedGeomItemOperationId(int operationId, System.Windows.Point pt, Action<int> callback)
		{
			// The point is split into two DoubleParams, X then Y, after the operation id; a null
			// reply gives 0, so callers cannot tell it apart from a real id of 0.
			myService.Invoke<IDRDEditor, IntParam>(null, nameof(IDRDEditor.GetSelectedGeomItemOperationId),
				new object[] { new IntParam { IntValue = operationId }, new DoubleParam { DoubleValue = pt.X }, new DoubleParam { DoubleValue = pt.Y } }, ret =>
				{
					if (callback != null)
						callback(ret != null ? ret.IntValue : 0);
				});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GeneralPolylineScene2D(GeneralPolylineData data, GeneralShapeDrwSetup drawingSetup, System.Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnGeneralPolylineScene2D(data, drawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		/// <summary>
		/// A null reply becomes string.Empty here, whereas CreateTemplate and GetCommandParam map a
		/// null reply to null.
		/// </summary>
		public void GeneralPolylineRelatedString(GeneralPolylineData data, Action<string> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnGetGeneralPolylineRelatedString(data);
				if (callback != null)
					callback((res != null) ? res.StringValue : string.Empty);
			});
		}

		public void GeneralShapeScene2D(SyneLin.GeometricItems.GeneralShapeData data, GeneralShapeDrwSetup drawingSetup, Action<Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnGeneralShapeScene2D(data, drawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		public void BarGeneralShape3DScene2D(SyneLin.DRDesign.Data.ReinfBarShapeData data, BarGeneralShapeDrwSetup drawingSetup, Action<CI.SceneDrw2D.Scene2D> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				Scene2D scene = i.OnBarGeneralShape3DScene2D(data, drawingSetup);
				if (callback != null)
					callback(scene);
			});
		}

		/// <summary>
		/// Goes through Invoke rather than ResolveInterface, and the region reply, null included,
		/// is passed on as it is.
		/// </summary>
		public void ResultDataGeneralShape(SyneLin.GeometricItems.GeneralShapeData data, Action<SyneLin.GeometricItems.Region> callback)
		{
			myService.Invoke<IDRDEditor, SyneLin.GeometricItems.Region>(null, nameof(IDRDEditor.ResultDataGeneralShape), new object[] { data },
				ret =>
				{
					if (callback != null)
						callback(ret);
				});
		}

		/// <summary>
		/// Same Invoke route as above, returning a polyline for the given polyline data.
		/// </summary>
		public void ResultDataGeneralPolyline(GeneralPolylineData data, Action<SyneLin.GeometricItems.Polyline> callback)
		{
			myService.Invoke<IDRDEditor, SyneLin.GeometricItems.Polyline>(null, nameof(IDRDEditor.ResultDataGeneralPolyline), new object[] { data },
				ret =>
				{
					if (callback != null)
						callback(ret);
				});
		}
		#endregion

		#region IDRDEditorDAL Members

		/// <summary>
		/// Returns the StringValue of the editor's reply, or null when there is no reply; both
		/// flags are passed as plain bools.
		/// </summary>
		public void CreateTemplate(CI.GraphicModel.IViewport viewport, bool addToTemplateMng, bool useEyeshot, System.Action<string> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnCreateTemplate(viewport, addToTemplateMng, useEyeshot);
				if (callback != null)
					callback((res != null) ? res.StringValue : null);
			});
		}

		public void CreateReinfTemplate(CI.GraphicModel.IViewport viewport, bool addToTemplateMng, bool useEyeshot, System.Action<string> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnCreateReinfTemplate(viewport, addToTemplateMng, useEyeshot);
				if (callback != null)
					callback((res != null) ? res.StringValue : null);
			});
		}

		/// <summary>
		/// No callback and no reply: the flag only picks which template manager the editor opens.
		/// </summary>
		public void OpenTemplateManager(bool reinfTemplete)
		{
			myService.ResolveInterface<IDRDEditor>(i => i.OnOpenTemplateManager(reinfTemplete));
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetCountWallEdges(int wallId, Action<int> callback)
		{
			// A missing reply is reported as 0 edges.
			myService.Invoke<IDRDEditor, IntParam>(null, nameof(IDRDEditor.GetCountWallEdges), new object[] { new IntParam() { IntValue = wallId } }, ret =>
			{
				if (callback != null)
					callback(ret != null ? ret.IntValue : 0);
			});
		}


		public void SetFlagClearResultItem(Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.SetFlagClearResultItem), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}

		public void GetCheckResultsData(CheckSetupData setup, bool summaryInfo, Action<CheckResultsData> callback)
		{
			// The conditional hands over the reply unchanged, so a null reply reaches the callback
			// as null.
			myService.Invoke<IDRDEditor, CheckResultsData>(null, nameof(IDRDEditor.GetCheckResultsData), new object[] { setup, new BoolParam { BoolValue = summaryInfo } }, ret =>
			{
				if (callback != null)
					callback(ret != null ? ret : null);
			});
		}

		public void GetLoadResultant(DRDDrawingSetup drawingSetup, int refPointOperationId, Action<CheckResultsData> callback)
		{
			// The reference point operation id is wrapped in an IntParam after the drawing setup.
			myService.Invoke<IDRDEditor, CheckResultsData>(null, nameof(IDRDEditor.GetLoadResultant), new object[] { drawingSetup, new IntParam { IntValue = refPointOperationId } }, ret =>
			{
				if (callback != null)
					callback(ret != null ? ret : null);
			});
		}
		#endregion

		#region IDRDEditorDAL Members


		public void DRDesignResultsReady(int calcCaseId, Action<bool> callback)
		{
			// Sends the calculation case id wrapped in an IntParam; true means a non-null reply
			// with IsTypeOfProcessEnd set.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.DRDesignResultsReady), new object[] { new IntParam { IntValue = calcCaseId } }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}

		public void ClearTopologyDrawingResults(Action<bool> callback)
		{
			// Takes no arguments and reports the same null-safe bool as the other BoolParam
			// replies.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ClearTopologyDrawingResults), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}

		public void ClearAreaOptimizationResults(Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ClearAreaOptimizationResults), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}


		public void DRDReinforcementDesignReady(eDRDesignOptimization type, Action<bool> callback)
		{
			// Mirrors DRDReinforcementDesign, with the same integer-cast type argument, but calls
			// the readiness query.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.DRDReinforcementDesignReady), new object[] { new IntParam { IntValue = (int)type } }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetDrdSetup(Action<IDRDSetup> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The setup comes back as an IDRDSetup interface and is passed on unchanged.
				var res = i.OnGetDrdSetup();
				if (callback != null)
					callback(res);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void IsReinforcementDispersed(int uniqueId, Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.IsReinforcementDispersed), new object[] { new IntParam { IntValue = uniqueId } }, ret =>
			{
				// A null reply counts as false, as with the other BoolParam replies, and the value
				// is computed even when there is no callback.
				bool dispersed = ret != null && ret.IsTypeOfProcessEnd();
				if (callback != null)
					callback(dispersed);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetDefaultConcreteSetupData(Guid codeType, Action<LibItemData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The code type Guid is wrapped in a GuidParam here, while the other Guid
				// arguments in this class are sent as they are.
				LibItemData libItem = i.OnGetDefaultConcreteSetupData(new GuidParam { GuidValue = codeType });
				if (callback != null)
					callback(libItem);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		/// <summary>
		/// The nested map, keyed by int and then by sub-case type, is handed to the callback
		/// exactly as the editor built it.
		/// </summary>
		public void DRDResultsIncrements(CheckSetupData checkSetupData, Action<Dictionary<int, Dictionary<SyneLin.DRDesign.SubCaseType, List<float>>>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var increments = i.OnGetDRDResultsIncrements(checkSetupData);
				if (callback != null)
					callback(increments);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void ActualItemDataChanged(bool deleteDesignResult, System.Action<bool> callback)
		{
			// The deleteDesignResult flag travels in a BoolParam.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ActualItemDataChanged), new object[] { new BoolParam { BoolValue = deleteDesignResult } }, ret =>
			{
				if (callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void ItemDataChanged(List<Guid> selItemChanged, System.Action<bool> callback)
		{
			// The Guid list is sent raw, without a wrapper.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ItemDataChanged), new object[] { selItemChanged }, ret =>
			{
				if (callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});
		}
        #endregion

		#region IDRDEditorDAL Members

		public void SetPaletteSetting(SyneLin.DRDesignPresenter.PaletteSettingData palette)
		{
			// Fire-and-forget palette update with no callback.
			myService.ResolveInterface<IDRDEditor>(i => i.OnSetPaletteSetting(palette));
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetDRDEntityInfo(object entity, Action<DRDEntityInfo> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The reply is a DRDEntityInfo object and is passed on unchanged.
				var infoString = i.OnGetDRDEntityInfo(entity);
				if (callback != null)
					callback(infoString);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetModelNonconformities(Action<SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var ncInfo = i.OnGetModelNonconformities();
				if (callback != null)
					callback(ncInfo);
			});
		}
		#endregion

		#region IDRDEditorDAL Members


		public void IsPointLoadPosEnabled(int operationId, Action<bool> callback)
		{
			// The point and line variants differ only in the remote method named; both wrap the
			// operation id and report the null-safe bool.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.IsPointLoadPosEnabled), new object[] { new IntParam { IntValue = operationId } }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}

		public void IsLineLoadPosEnabled(int operationId, Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.IsLineLoadPosEnabled), new object[] { new IntParam { IntValue = operationId } }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}

		#endregion

		#region IDRDEditorDAL Members

		public void GetCommandParam(Guid commandGuid, int operationId, string param, Action<string> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// Sends the command Guid as it is, with the operation id and parameter name
				// wrapped; a null reply becomes a null string.
				var ret = i.OnGetCommandParam(commandGuid, new IntParam { IntValue = operationId }, new StringParam { StringValue = param });
				if (callback != null)
					callback((ret != null) ? ret.StringValue : null);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetChangedActiveMemberOnFrameJoint(LibItemData oldData, LibItemData newData, Action<int> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The IntParam reply is unwrapped to its IntValue before the callback is reached,
				// so it is read even when no callback is given.
				var activeMemberId = i.OnGetChangedActiveMemberOnFrameJoint(oldData, newData);
				if (callback != null)
					callback(activeMemberId.IntValue);
			});
		}

		#endregion

		#region IDRDEditorDAL Members

		public void GetDefaultDRDMaterialLibData(Guid commandGuid, Action<LibItemData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The command Guid is passed to the editor as it is, unwrapped.
				LibItemData libItem = i.OnGetDefaultDRDMaterialLibData(commandGuid);
				if (callback != null)
					callback(libItem);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void ExportResultsExcel(CheckSetupData checkSetupData, bool useCSA, double csaRadius, double csaMinRatioRadius, System.Action<bool> callback)
		{
			// The array order is setup, CSA flag, radius, then minimum ratio radius, with each
			// scalar in its own wrapper.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ExportResultsExcel), new object[] { checkSetupData, new BoolParam { BoolValue = useCSA }, new DoubleParam { DoubleValue = csaRadius }, new DoubleParam { DoubleValue = csaMinRatioRadius } }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}


		public void ExportActualResultsExcel(CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, bool useCSA, double csaRadius, double csaMinRatioRadius, System.Action<bool> callback)
		{
			// Same as ExportResultsExcel with the drawing setup inserted second in the argument
			// array.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ExportActualResultsExcel), new object[] { checkSetupData, drawingSetup, new BoolParam { BoolValue = useCSA }, new DoubleParam { DoubleValue = csaRadius }, new DoubleParam { DoubleValue = csaMinRatioRadius } }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetCombinationRules(Action<List<SyneLin.DRDesign.Data.CombinationData>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The combination rules come back as a list and are passed on unchanged.
				var res = i.OnGetCombinationRules();
				if(callback != null)
					callback(res);
			});
		}


		public void SetCombinationRule(SyneLin.DRDesign.Data.CombinationData data, Action<LibItemData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// Sends one combination rule and hands the library item the editor returns to the
				// callback.
				var data2 = i.OnSetCombinationRule(data);
				if (callback != null)
					callback(data2);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetAvailableCalcCase(CheckSetupData.TypeTable table, string advancedParam, Action<List<int>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The table selector is passed raw while advancedParam is wrapped in a
				// StringParam.
				List<int> undisabledCalcCases = i.OnGetAvailableCalcCase(table, new StringParam { StringValue = advancedParam });
				if (callback != null)
					callback(undisabledCalcCases);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		/// <summary>
		/// When sceneType is omitted it takes the default value of its enum, the value 0; the
		/// returned StringValue, or null, goes to the callback.
		/// </summary>
		public void AddPictureIntoGallery(CI.GraphicModel.IViewport viewport, DRDDrawingSetup drawingSetup, GeometrySetupData geomSetup, LoadsSetupData loadsSetup, ReinforSetupData reinfSetup, CheckSetupData checkSetup, Action<string> callback, SyneLin.PictureGallery.eGallerySceneType sceneType = default(SyneLin.PictureGallery.eGallerySceneType))
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var res = i.OnAddPictureIntoGallery(viewport, drawingSetup, geomSetup, loadsSetup, reinfSetup, checkSetup, sceneType);
				if (callback != null)
					callback((res != null) ? res.StringValue : null);
			});
		}


		public void OpenGallery()
		{
			// Fire-and-forget call with no arguments and no reply.
			myService.ResolveInterface<IDRDEditor>(i => i.OnOpenGallery());
		}

		#endregion

		#region IDRDEditorDAL Members

		public void GetInclinedBarAvailableMember(Action<bool> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// A null reply counts as false, as with the other BoolParam replies.
				var bRes = i.OnGetInclinedBarAvailableMember();
				if (callback != null)
					callback(bRes != null && bRes.IsTypeOfProcessEnd());
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetPrestressingLoadCases(Action<IList<int>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The list of ints comes back typed as IList and is passed on unchanged.
				var result = i.OnGetPrestressingLoadCases();
				if (callback != null)
					callback(result);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void OpenRE(Action<bool> callback)
		{
			// The remote operations from here to IsDeflectionCheckAvailable take no arguments and
			// report the same null-safe bool.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.OpenRE), new object[] { }, ret =>
			{
				if (callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void ExportModelIOM(Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ExportModelIOM), new object[] { }, ret =>
			{
				if (callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});
		}

		#endregion

		#region IDRDEditorDAL Members

		public void ExportModelBimPlus(Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.ExportModelBimPlus), new object[] { }, ret =>
			{
				if (callback != null)
					callback((ret != null) && ret.IsTypeOfProcessEnd());
			});
		}

		#endregion

		#region IDRDEditorDAL Members

		public void IsDeflectionCheckAvailable(Action<bool> callback)
		{
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.IsDeflectionCheckAvailable), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}

		#endregion

		#region IDRDEditorDAL Members

		public void RecalculateCheck(DRDModeler.Data.CheckSLSType checkType, Action<bool> callback)
		{
			// Uses ResolveInterface but still reduces the BoolParam reply with a null check and
			// IsTypeOfProcessEnd.
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				var jobDone = i.OnRecalculateCheck(checkType);
				if (callback != null)
					callback((jobDone != null) && jobDone.IsTypeOfProcessEnd());
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void RemoveModelProvider(Guid removeItem, Action<bool> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The Guid of the provider to remove is passed as it is.
				var jobDone = i.OnRemoveModelProvider(removeItem);
				if (callback != null)
					callback((jobDone != null) && jobDone.IsTypeOfProcessEnd());
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetEquilibriumForce(int calcCaseId, Action<List<InternalForcesData>> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The calculation case id is wrapped in an IntParam, and a list of force records
				// comes back.
				var forces = i.OnGetEquilibriumForce(new IntParam { IntValue = calcCaseId });
				if (callback != null)
					callback(forces);
			});

		}


		public void GetEquilibriumForceFrameJoint(int calcCaseId, Action<InternalForcesData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// Same request as GetEquilibriumForce, but a single force record comes back.
				var force = i.OnGetEquilibriumForceFrameJoint(new IntParam { IntValue = calcCaseId });
				if (callback != null)
					callback(force);
			});

		}

		#endregion

		#region IDRDEditorDAL Members

		/// <summary>
		/// Runs at once with no remote call: it builds a new container on every call and returns
		/// the registered LibDataFactory, or null when none is registered.
		/// </summary>
		public SyneLin.WsLib.LibDataFactory GetLibDataFactory()
		{
			System.Type msvcLibFactrType = typeof(SyneLin.WsLib.LibDataFactory);
			// The two casts throw InvalidCastException if myService is not a DalMainModel or its
			// MainDalInterface is not a MainDataProviderService.
			var container = DRDModeler.DRDPlugIn.DRDEditorDialogFactory.CreateContainer((DRDModeler.DataProviderService.MainDataProviderService)((DRDModeler.DalMainModel)myService).MainDalInterface);
			// Checking registration first turns an unregistered type into a null return instead of
			// a failed Resolve; the as-cast also gives null if the resolved object has another
			// type.
			if (container.IsRegistered(msvcLibFactrType))
				return container.Resolve(msvcLibFactrType) as SyneLin.WsLib.LibDataFactory;
			else
				return null;
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetResultTooltip(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, double x, double z, Action<SyneLin.DRDesignPresenter.Graph.ResultTooltipData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// x and z are passed through as plain doubles, and the tooltip data comes back
				// unchanged.
				var scene = i.OnGetResultTooltip(setupData, dRDDrawingSetup, checkResultsData, x, z);
				if (callback != null)
					callback(scene);
			});
		}

		public void GetResultChartData(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, double x, double z, Action<SyneLin.DRDesignPresenter.Graph.ResultChartData> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// Takes the same inputs as GetResultTooltip but asks for chart data.
				var scene = i.OnGetResultChartData(setupData, dRDDrawingSetup, checkResultsData, x, z);
				if (callback != null)
					callback(scene);
			});
		}

		public void ResultDataAvailable(CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, Action<bool> callback)
		{
			myService.ResolveInterface<IDRDEditor>(i =>
			{
				// The editor returns a plain bool here, so no BoolParam reduction is needed.
				var jobDone = i.OnResultDataAvailable(setupData, dRDDrawingSetup, checkResultsData);
				if (callback != null)
					callback(jobDone);
			});
		}
		#endregion

		#region IDRDEditorDAL Members

		public void GetAllParamTypes(Action<SyneLin.Common.Parameters.ParameterTypes> callback)
		{
			// The parameter methods below all use Invoke and pass their replies through unchanged,
			// apart from SaveParams, which reduces its reply to a bool.
			myService.Invoke<IDRDEditor, SyneLin.Common.Parameters.ParameterTypes>(null, nameof(IDRDEditor.GetAllParamTypes), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null ? ret : null);
			});
		}


		public void GetModelProperties(Action<SyneLin.Common.Parameters.ModelPropDescriptor[]> callback)
		{
			myService.Invoke<IDRDEditor, SyneLin.Common.Parameters.ModelPropDescriptor[]>(null, nameof(IDRDEditor.GetModelProperties), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null ? ret : null);
			});
		}


		public void CreateDefaultParam(SyneLin.Common.Parameters.ParameterTypeData paramType, Action<SyneLin.Common.Parameters.ParameterData> callback)
		{
			// The parameter type is sent as the only argument, and the editor returns a new
			// ParameterData built from it.
			myService.Invoke<IDRDEditor, SyneLin.Common.Parameters.ParameterData>(null, nameof(IDRDEditor.CreateDefaultParam), new object[] { paramType }, ret =>
			{
				if (callback != null)
					callback(ret != null ? ret : null);
			});
		}


		public void SaveParams(System.Action<bool> callback)
		{
			// Reports true only for a non-null reply whose IsTypeOfProcessEnd holds.
			myService.Invoke<IDRDEditor, BoolParam>(null, nameof(IDRDEditor.SaveParams), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null && ret.IsTypeOfProcessEnd());
			});
		}


		public void GetObjectsWithParams(Action<SyneLin.Common.Parameters.ObjectWithParamsDesc[]> callback)
		{
			// An array of descriptors comes back, or null, and either way is handed to the
			// callback.
			myService.Invoke<IDRDEditor, SyneLin.Common.Parameters.ObjectWithParamsDesc[]>(null, nameof(IDRDEditor.GetObjectsWithParams), new object[] { }, ret =>
			{
				if (callback != null)
					callback(ret != null ? ret : null);
			});

		}
		#endregion
	}
}
