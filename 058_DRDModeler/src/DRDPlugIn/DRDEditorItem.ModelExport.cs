/*
 * Supplies editor-side helpers for the DR design document. It fills in default data for new fixing
 * devices and frame joints, and rebuilds library data for walls, slabs and members from an
 * existing child object. It finds which geometry objects depend on a wall-like object or a bearing
 * plate by parsing each object's master component path. It also clears calculation results, lazily
 * builds the picture gallery controller and adds snapshots to it. Models are exported by loading
 * an exporter assembly by name and calling it through dynamic binding. All lookups read the
 * geometry and material dictionaries of myWsData and convert stored data through
 * myOwner.LibDataFactory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

using CI.Geometry2D;
using CI.Graph.Layout;
using CI.Graphic2D.Presentation;
using CI.SceneDrw2D;
using CI.Widget;
using CI.WSLib;
using CI.WidgetPresentation;

using SyneLin.CssLink;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignDRModel2D;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignModel;
using SyneLin.DRDesignPresenter;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.PictureGallery;
using SyneLin.TemplateFileManager;
using SyneLin.WsLib;
using SyneLin.WsLib.DRDesignAppRunner;
using SyneLin.WsLibCssService;
using PrideZa.Trace;
using PrideZa.WsStructuralModelTools;
using SyneLin.DRDesignModel.WsGeometry;
using SyneLin.DRDSEditor;
using DRDModeler.DRDPlugIn.Service;
using DRDModeler.DRDPlugIn.Service.Gallery;
using DRDModeler.DRDPlugIn.Service.Scene3D;
using SyneLin.BaseCore;
using CI.Presentation2D;
using CI.BasicTypes;
using CI.ServicesPresentTypes;
using DRDModeler.DRDPlugIn.Service.DRDDraw;
using SyneLin.Controls;
using PrideZa.AnalysisModel;
using CI.GraphicModel;
using CI.CrossSection;

using CalcServer;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// This object retains the joint data and the DR document data.
  /// </summary>
  public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
  {
    /// <summary>
    /// Fills a fixing device with placement defaults taken from the current model; nothing is
    /// changed when either the device data or the workspace data is null.
    /// </summary>
    void SetDefaultFixingDeviceData(FixingDeviceData drdData)
    {
      if (drdData == null || myWsData == null)
        return;
      // Find any concrete material 
      MaterialData material = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.eCMPT_CONC);
      // The first concrete material in dictionary order is used, and its name is the id prefixed
      // with '#', so id 7 becomes "#7"; with no concrete material the name is left as it was.
      if (material != null)
        drdData.MaterialName = "#" + material.Id.ToString();
      // Find any wall or member1d
      GeomData masterComp = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0
      || g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
      // Walls and 1D members take precedence over slabs: a diaphragm is searched for only when
      // neither a wall nor a 1D member exists.
      if (masterComp != null)
      {
        drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterComp.Id);
        drdData.MasterPoint = 1; // 1 represents intermediate point
        drdData.PositionX = 0.5;
        drdData.PositionY = 0.5;
      }
      // If any wall or member1d wasn't found it's likely that there is a slab 
      // In that case fixing device needs to be placed on any slab edge - slab needs to be a master component instead of a wall or member1d
      else
      {
        masterComp = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0);
        if (masterComp != null)
        {
          drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterComp.Id);
          drdData.MasterPoint = 0; // 0 represents first rib point
          drdData.PositionX = -0.5;
          drdData.PositionY = -0.2;
        }
      }

      // The support flags are set whether or not a master component was found, so a model with no
      // wall, member or slab still gets these support settings but no master path.
      drdData.IsSupport = true;
      drdData.X = true; //Dx = True
      drdData.Y = true; //Dy = True
      drdData.Rz = false; //Rz = False
      drdData.PointSupportRotation = 0;
      // Default values for load circles
      drdData.RadiusOfLoadCircle = 0.1; 
    }

    /// <summary>
    /// Chooses the frame joint type from the command name; any name other than the three listed
    /// throws NotImplementedException, so each new joint command needs its own case here.
    /// </summary>
    void SetDefaultFrameJointData(FrameJointData drdData, StringParam commandName)
    {
      if (drdData == null)
        return;

      switch (commandName.Value)
      {
        case "*NewKneeJoint":
          drdData.FrameJointType = FrameJointType.eFJKnee;
          break;
        case "*NewBeamCrossJoint":
          drdData.FrameJointType = FrameJointType.eFJBeamCross;
          break;
        case "*NewColumnCrossJoint":
          drdData.FrameJointType = FrameJointType.eFJColumnCross;
          break;
        default:
          throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Builds library data for a new wall, diaphragm or 1D member created from an existing item. It
    /// looks for a child of the source item (a cut corner of a wall, a rectangular cut of a ribbed
    /// slab, or a haunch of a member). It converts that child's stored data with the new command's
    /// library type, points it at the source item and converts it back. Null is returned when the
    /// workspace is missing, the command is another type, no such child exists or the conversion
    /// yields another data class.
    /// </summary>
    public LibItemData CorrectDefaultCommandLibData(Guid commandGuid, IntParam sourceItemId)
    {
      if (myWsData == null)
        return null;

      ILibDataItem libData = myOwner.LibDataFactory.CreateType(commandGuid);

      if (commandGuid.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
      {
        GeomData prop = myWsData.Geometry.Values.FirstOrDefault(geom => geom.CommandId.CompareTo(DRDesignCmdTypes.CreateCutCornerCommandGuid) == 0
          && (geom.Data.ParentId == sourceItemId.Value) && (geom.Data.ParentTypeId == (int)DRDGeometryParentType.eDRDGeometryParentTypeWall));
        if (prop != null)
        {
          // Converting through the new command's factory type with an as-cast means a child whose
          // data is not WallData falls through to the final null.
          WallData drdData = libData?.ToDRD(prop.Data) as WallData;
          if (drdData != null)
          {
            // The master path points at the source item itself, not at the child found above.
            drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, sourceItemId.Value);
            drdData.MasterPoint = 4; //Second corner
            drdData.InsertPoint = 1; //Third corner
            return libData.FromDRD(drdData);
          }
        }
      }
      else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
      {
        GeomData prop = myWsData.Geometry.Values.FirstOrDefault(geom => geom.CommandId.CompareTo(DRDesignCmdTypes.CreateSlabCutRectCommandGuid) == 0
          && (geom.Data.ParentId == sourceItemId.Value) && (geom.Data.ParentTypeId == (int)DRDGeometryParentType.eDRDGeometryParentTypeRibbedSlab));
        if (prop != null)
        {
          DiaphragmData drdData = libData?.ToDRD(prop.Data) as DiaphragmData;
          if (drdData != null)
          {
            drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, sourceItemId.Value);
            drdData.MasterPoint = 4; //Second corner
            drdData.InsertPoint = 1; //Third corner
            return libData.FromDRD(drdData);
          }
        }
      }
      else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
      {
        GeomData prop = myWsData.Geometry.Values.FirstOrDefault(geom => geom.CommandId.CompareTo(DRDesignCmdTypes.CreateHaunchCommandGuid) == 0
          && (geom.Data.ParentId == sourceItemId.Value) && (geom.Data.ParentTypeId == (int)DRDGeometryParentType.eDRDGeometryParentTypeMember1D));
        if (prop != null)
        {
          Member1DData drdData = libData?.ToDRD(prop.Data) as Member1DData;
          if (drdData != null)
          {
            // 1D members keep their master under MasterMemberPath instead of MasterComponentPath.
            drdData.MasterMemberPath = LibCmdTools.GetGeomObjectPath(this, sourceItemId.Value);
            drdData.MasterPoint = 2; //Start of haunch
            drdData.InsertPoint = 1; //End of haunch
            return libData.FromDRD(drdData);
          }
        }
      }
      return null;
    }

    /// <summary>Get list of ids of geom objects, which are dependent on geom object. If checkSameType is true - search only components with same type.</summary>
    /// <param name="checkedItem">Checked geom object</param>
    /// <param name="checkSameType">Flag - should search only objects with same type as checkedObject</param>
    /// <returns>List of dependent geom objects, if no object found return empty list (not null).</returns>
    List<IntParam> GetDependentGeomObjectWall(GeomData checkedItem, bool checkSameType)
    {
      // A checked item that is not a wall, diaphragm or 1D member gets null here rather than an
      // empty list, so callers must handle both results.
      if (checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) != 0
       && checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) != 0
       && checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) != 0)
        return null;

      // Counts the wall-like objects in the whole model, the checked item included; this count
      // drives the single-object shortcut below.
      int wallObjCount = myWsData.Geometry.Values.Count(g =>
       g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0
        || g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0
        || g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);

      List<IntParam> depObjs = new List<IntParam>();

      //Collect all objects (GeomData): wall, member and slab, opening, ...
      foreach (GeomData geomObj in myWsData.Geometry.Values.Where(
        (geomObj) => ((geomObj.Id != checkedItem.Id))))
      {
        // Every other geometry object is converted to its typed data, so each stored command id
        // must have a factory type.
        DRDesignCmdData geomData = myOwner.LibDataFactory.CreateType(geomObj.CommandId).ToDRD(geomObj.Data);

        string masterComponentPath = string.Empty;

        if ((geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0) ||
            (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0) ||
            (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0))
        {
          // With checkSameType false, other walls, diaphragms and members keep an empty path;
          // since the checked item is wall-like, the shortcut below cannot apply to them either,
          // so they are never added.
          if (checkSameType)
          {
            if (geomData is WallData)
            {
              masterComponentPath = ((WallData)geomData).MasterComponentPath;
            }
            else if (geomData is DiaphragmData)
            {
              masterComponentPath = ((DiaphragmData)geomData).MasterComponentPath;
            }
            else if (geomData is Member1DData)
            {
              masterComponentPath = ((Member1DData)geomData).MasterMemberPath;
            }
          }
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0)
        {
          masterComponentPath = ((OpeningData)geomData).MasterComponentPath;
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0)
        {
          masterComponentPath = ((RectBearingPlateData)geomData).MasterComponentPath;
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0)
        {
          // A point support links to the checked item here only through the bearing plate it
          // creates itself; one that reuses an existing plate is matched in
          // GetDependentGeomObjectBearingPlate.
          if (((PointSupportData)geomData).CreateNewBearingPlate)
          {
            if (((PointSupportData)geomData).BearingPlateData != null)
              masterComponentPath = ((PointSupportData)geomData).BearingPlateData.MasterComponentPath;
          }
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0)
        {
          PointSupportDistributedData data = geomData as PointSupportDistributedData;

          if (data != null)
          {
            masterComponentPath = data.MasterComponentPath;
          }
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0)
        {
          LineSupportData data = geomData as LineSupportData;

          // Line supports count only when they lie on a wall edge.
          if (data != null && data.OnWallEdge)
          {
            masterComponentPath = data.MasterComponentPath;
          }
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateDappedEndCommandGuid) == 0)
        {
          masterComponentPath = ((DappedEndData)geomData).MasterComponentPath;
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0)
        {
          masterComponentPath = ((HangingData)geomData).MasterComponentPath;
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0)
        {
          masterComponentPath = ((FixingDeviceData)geomData).MasterComponentPath;
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0)
        {
          continue; // Frame join is only instance of Packed element, which is allowed to connect with other elements 
        }
        else if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0)
        {
          PartiallyLoadedAreaData data = geomData as PartiallyLoadedAreaData;

          if (data != null)
          {
            masterComponentPath = data.MasterComponentPath;
          }
        }

        // With exactly one wall-like object in the model, that object is the checked item and
        // every other object except frame joints is reported, whatever its path; for example, one
        // wall plus an opening and a line support not on an edge returns both of their ids.
        bool dependency = wallObjCount == 1;

        if (dependency == false && !string.IsNullOrEmpty(masterComponentPath))
        {
          int masterComponentId = 0;
          // The id stays 0 when the path does not name a wall operation, so such a path matches
          // only a checked item whose id is 0.
          if (DRDesignTemplatesTools.IsWallByOperationArg(masterComponentPath))
            masterComponentId = DRDesignTemplatesTools.ParseWallOperationId(masterComponentPath);

          dependency = masterComponentId == checkedItem.Id;
        }

        if (dependency)
          depObjs.Add(new IntParam() { Value = geomObj.Id });
      }

      return depObjs;
    }

    /// <summary>
    /// Returns ids of point supports that rest on the given rectangular bearing plate, or null when
    /// the checked item is not a bearing plate. Only point supports that reuse an existing plate
    /// get a path here. Partially loaded areas and distributed supports pass the filter but keep an
    /// empty path, so they are never added.
    /// </summary>
    List<IntParam> GetDependentGeomObjectBearingPlate(GeomData checkedItem)
    {
      if (checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) != 0)
        return null;

      List<IntParam> depObjs = new List<IntParam>();

      foreach (GeomData geomObj in myWsData.Geometry.Values.Where(
        (geomObj) => ((geomObj.Id != checkedItem.Id)
          && (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0
          || geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0
          || geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0
          ))))
      {
        DRDesignCmdData geomData = myOwner.LibDataFactory.CreateType(geomObj.CommandId).ToDRD(geomObj.Data);

        string masterComponentPath = string.Empty;

        if (geomObj.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0)
        {
          masterComponentPath = (((PointSupportData)geomData).CreateNewBearingPlate) ? string.Empty : ((PointSupportData)geomData).MasterComponentPath;
        }

        bool dependency = false;
        if (!string.IsNullOrEmpty(masterComponentPath))
        {
          int masterComponentId = 0;
          // Paths that do not name a bearing plate operation leave the id at 0.
          if (DRDesignTemplatesTools.IsBearingPlateByOperationArg(masterComponentPath))
            masterComponentId = DRDesignTemplatesTools.ParseBearingPlateOperationId(masterComponentPath);

          dependency = masterComponentId == checkedItem.Id;
        }

        if (dependency)
          depObjs.Add(new IntParam() { Value = geomObj.Id });
      }

      return depObjs;
    }

    #region Model operation methods

    /// <summary>Clear selected results (replace them by new instance of result class (without results)).</summary>
    /// <param name="nonLinear">Clear non-linear results.</param>
    /// <param name="linear">Clear linear results.</param>
    private void ClearResults(bool nonLinear = true, bool linear = true)
    {
      // Both flags together also clear geometry check data, drawing and the set, while a single
      // flag clears only that result kind. For example, nonLinear true with linear false gives
      // only the non-linear flag, and both false gives eClearNone.
      ClearAction clearAction 
        = nonLinear && linear 
        ? (ClearAction)(ClearAction.eClearNonLinearResultsdata | ClearAction.eClearLinearResultsdata | ClearAction.eClearGeometryCheckData | ClearAction.eClearDrawing | ClearAction.eClearSet) 
        : (nonLinear 
          ? ClearAction.eClearNonLinearResultsdata 
          : (linear 
            ? ClearAction.eClearLinearResultsdata : ClearAction.eClearNone));

      // The current model is handed back to the calculation controller with the chosen clear
      // action; the result scenes are emptied on every call, even with eClearNone.
      CalcController.ChangeModelProvider(DRDesignModel2D, clearAction, false);
      ResultSceneRepository.Clear();
    }

    /// <summary>
    /// Clear result scene.
    /// </summary>
    public void ClearResultSceneRepository()
    {
      ResultSceneRepository.Clear();
    }

    #endregion

    #region Export methods

    /// <summary>
    /// Get the existing Picture gallery controller, or create new 
    /// according DataWS from the model
    /// </summary>
    /// <returns></returns>
    public IPictureGalleryController GetPictureGalleryController()
    {
      // The controller is created once and cached, so the project root is read only on the first
      // call.
      if (galleryController != null)
        return galleryController;

      galleryController = new PictureGalleryController();
      galleryController.SetProjectRootDirectory(ProjectPathRoot);
      //The GallerySupportForDRD will be the just DRD and DRD nonlinear presenter for galleryController
      //DRD Snapshot can be presented by DRD model, because presenter draw the snapshot by raster
      galleryController.RegisterPresenter(new GallerySupportForDRD(this));

      // The DRD presenter is registered on its own and again inside the graph multi-presenter, so
      // it serves both registrations.
      IList<IGalleryItemPresenter> graphPresenters = new List<IGalleryItemPresenter>()
      {
        new GallerySupportForGraph(this),
        new GallerySupportForDRD(this)
      };
      //The Graph registrationID is a multipresenter of the presenters above
      galleryController.RegisterMultiPresenter(GallerySupportForGraph.registrationID, graphPresenters);
      return galleryController;
    }

    /// <summary>  Add actual picute viewport into a gallery </summary>
    public StringParam AddPictureIntoGallery(IViewport viewport, DRDDrawingSetup drawingSetup,
      GeometrySetupData geomSetup, LoadsSetupData loadsSetup, ReinforSetupData reinfSetup, CheckSetupData checkSetup,
      eGallerySceneType sceneType)
    {
      IGalleryItemPresenter presenter = null;
      // A new DRD presenter is made on each call, separate from the one registered with the
      // gallery controller.
      presenter = new GallerySupportForDRD(this);

      // Create and execute command arg
      AddSnapshotIntoGalleryCommandArg arg = new AddSnapshotIntoGalleryCommandArg(viewport, presenter,
        GetPictureGalleryController(), drawingSetup, geomSetup, loadsSetup, reinfSetup,
        checkSetup, sceneType, ProjectPathRoot, ItemID, Application.Current.MainWindow);
      AddSnapshotIntoGalleryCommand command = new AddSnapshotIntoGalleryCommand();
      command.Execute(arg);

      // The returned parameter always carries a null value.
      return new StringParam() { Value = null };
    }

    /// <summary>
    /// Export current DR design into Open Model format.
    /// </summary>
    /// <param name="model2D">Model2D which is supposed to be exported</param>
    public bool ExportModelIOM(IDRModel2D model2D)
    {
      // The user picks the target XML file first; ShowDialog returns a nullable bool, so both
      // cancel and a null result end the export with false.
      Microsoft.Win32.SaveFileDialog saveIOM = new Microsoft.Win32.SaveFileDialog();
      saveIOM.Filter = "XML Files (.xml)|*.xml";
      saveIOM.FilterIndex = 1;
      saveIOM.FileName = "RalviTix";
      var response = saveIOM.ShowDialog();
      if (response != true)
      {
        return false;
      }

      var assemblyName = "SyneLin.DRDLink";
      var className = $"{assemblyName}.OpenModelCreator";
      // The exporter type is looked up by full name, case-insensitively, in an assembly loaded at
      // run time, and is constructed with the model and this item. Create is bound dynamically, so
      // a missing method shows up only as a run-time binder exception.
      dynamic openModelExporter = Assembly.Load(assemblyName).CreateInstance(className, true, BindingFlags.Default, null, new object[] { model2D, this }, null, null);
      openModelExporter.Create(saveIOM.FileName);
      // False is returned after a completed export as well as after cancel.
      return false;
    }

    /// <summary>
    /// Export current DR design into BIMplus JSON format (used as input for conversion to IFC).
    /// </summary>
    public bool ExportModelBimPlus(IDRModel2D model2D)
    {
      // A 3D scene controller on a plain viewport builds the 3D model presenter that the exporter
      // receives, drawn without reinforcement and with full 3D members.
      Scene3DController controller = new Scene3DController(GALVENO.EyeshotStarter.ViewPortCreator.CreatePlainViewPort());
      DRDDrawingSetup drawSetup = new DRDDrawingSetup()
      {
        ActualMemberPartId = -1,
        DrawReinfocement = false,
        Full3DMember1DDrawing = true
      };

      DRDesignModelPresenter3D modelPresenter = controller.BimplusDRDModelPresenter(this, drawSetup);

      var assemblyName = "SyneLin.BimplusLink";
      var className = $"{assemblyName}.BimPlusLink";
      // As in ExportModelIOM, the exporter is loaded by name and its Create call is resolved at
      // run time; it receives the 3D presenter in addition to the model and this item.
      dynamic bimplusExporter = Assembly.Load(assemblyName).CreateInstance(className, true, BindingFlags.Default, null, new object[] { model2D, this, modelPresenter }, null, null);
      bimplusExporter.Create();
      return false; 
    }

    #endregion
  }

}
