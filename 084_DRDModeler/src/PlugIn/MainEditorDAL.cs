/*
 * Adapts the web-service pipe to the main editor's data-access interface. Each operation gets the
 * remote IMainEditor from the pipe, either by resolving the interface and calling a typed method
 * or by invoking an operation by name. The result then goes to an optional callback. The stored
 * data contract is shared state: MainScene2D reads it implicitly, the Data property can swap it,
 * and the other scene methods take their data as arguments.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;
using DRDModeler.Data;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.WsLib;
using SyneLin.DRDesign.Data;

namespace DRDModeler.PlugIn
{
  // The callbacks are System.Action, not the part's own DRDModeler.Action.
  using Action = System.Action;

  public class MainEditorDAL : IMainEditorDAL
  {
    /// <summary>
    /// Pipe through which every call reaches the remote editor; it is fixed at construction.
    /// </summary>
    IWsPipe myService;
    /// <summary>
    /// Current model contract. MainScene2D sends this rather than a parameter, so replacing it
    /// through Data changes what later main-scene requests draw.
    /// </summary>
    MainDataContract myActualData;

    public MainEditorDAL(IWsPipe service, MainDataContract data)
    {
      myService = service;
      myActualData = data;
    }

    public IWsPipe WsPipe { get { return myService; } }
    #region IMainEditorDAL Members

    /// <summary>
    /// Builds the main 2D scene from the stored contract, not from an argument. The editor call
    /// runs inside the resolve callback, and with a null callback the call is still made but the
    /// scene is dropped.
    /// </summary>
    public void MainScene2D(MainPresenterSetup drawingSetup, Action<CI.SceneDrw2D.Scene2D> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          CI.SceneDrw2D.Scene2D ret = editor.MainScene2D(myActualData, drawingSetup);
          if (callback != null)
            callback(ret);
        });
    }

    public void SectionScene2D(MainDataContract data, int sectionID, SectionPresenterSetup setup, Action<CI.SceneDrw2D.Scene2D> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          CI.SceneDrw2D.Scene2D ret = editor.SectionScene2D(data, sectionID, setup);
          if (callback != null)
            callback(ret);
        });
    }

    /// <summary>
    /// Calls the editor by operation name, so the string must match the remote method; the GUID
    /// travels wrapped in a GuidParam.
    /// </summary>
    public void CreateDesignCode(Guid guid, Action<WsLibData> callback)
    {
      myService.Invoke<IMainEditor, WsLibData>(null, "CreateDesignCode", new object[]{new GuidParam(guid)},
       ret =>
       {
         if (callback != null)
           callback(ret);
       });
    }

    /// <summary>
    /// Name-based call without a return value; the callback only signals completion and carries no
    /// result.
    /// </summary>
    public void DeleteAllResults(List<Guid> selItemChanged, Action callback)
    {
      myService.Invoke<IMainEditor>(null, "DeleteAllResults", new object[] { selItemChanged }, () =>
        {
          if (callback != null)
            callback();
        });
    }

    public void OnUnitSetingsChanged(Action callback)
    {
      // An empty argument array is passed because the operation is invoked without parameters.
      myService.Invoke<IMainEditor>(null, "OnUnitSetingsChanged", new object[0], () =>
        {
          if (callback != null)
            callback();
        });
    }

    public void GetDefaultDRDMaterialLibData(Guid commandGuid, Action<LibItemData> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          LibItemData ret = editor.GetDefaultDRDMaterialLibData(commandGuid);
          if (callback != null)
            callback(ret);
        });
    }

    public void GraphScene2D(DRDModeler.DRDPlugIn.GeneralPolylineData data, DRDModeler.DRDPlugIn.GraphShapeDrwSetup drawingSetup, bool revertPolyline,
      Action<CI.SceneDrw2D.Scene2D> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          CI.SceneDrw2D.Scene2D ret = editor.GraphScene2D(data, drawingSetup, revertPolyline);
          if (callback != null)
            callback(ret);
        });
    }

    public void UserDiagramSceneScene2D(DRDModeler.DRDPlugIn.UserDiagramReinforcementData data, DRDModeler.DRDPlugIn.GraphShapeDrwSetup drawingSetup,
      Action<CI.SceneDrw2D.Scene2D> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          CI.SceneDrw2D.Scene2D ret = editor.UserDiagramSceneScene2D(data, drawingSetup);
          if (callback != null)
            callback(ret);
        });
    }

    public void MaterialGraphScene2D(int materialId, bool ethParameter, int graphIndex, Action<CI.SceneDrw2D.Scene2D> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          // Primitive arguments are wrapped in IntParam and BoolParam before the call, as in the
          // other material queries below.
          CI.SceneDrw2D.Scene2D ret = editor.MaterialGraphScene2D(new IntParam(materialId), new BoolParam(ethParameter), new IntParam(graphIndex));
          if (callback != null)
            callback(ret);
        });
    }

    public void GetDRDMaterialData(int materialId, Action<DRDesignCmdData> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          DRDesignCmdData ret = editor.GetDRDMaterialData(new IntParam(materialId));
          if (callback != null)
            callback(ret);
        });
    }

    public void GetMaterialSM(int materialId, Action<IMaterial> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          IMaterial ret = editor.GetMaterialSM(new IntParam(materialId));
          if (callback != null)
            callback(ret);
        });
    }

    #endregion

    #region IMainEditorDAL Members


    /// <summary>
    /// The lambdas capture this, so a replaced contract is seen by any MainScene2D callback that
    /// runs afterwards.
    /// </summary>
    public MainDataContract Data
    {
      get { return myActualData; }
      set { myActualData = value; }
    }
    #endregion

    #region IMainEditorDAL Members


    /// <summary>
    /// The checked GUIDs are sent as given, and the editor's computed list comes back through the
    /// callback.
    /// </summary>
    public void GetNotOpenItems(List<Guid> checkedItems, Action<List<Guid>> callback)
    {
      myService.ResolveInterface<IMainEditor>(editor =>
        {
          List<Guid> ret = editor.GetNotOpenItems(checkedItems);
          if (callback != null)
            callback(ret);
        });
    }

    #endregion
  }
}
