/*
 * Keeps the tendon designer's 3D scene and its structure data model in step with the project, and
 * handles the view commands, mouse picking and palette colouring for that scene.
 * CreateStructureDataModel fills the data model on first use from design members, their point
 * supports and tendons, then from the remaining 1D members and the 2D elements; later calls only
 * refresh it when redrawStructureModelData has been set, for example by ViewStructure. The two
 * flags redrawStructureModelData and structureModelDataCreated decide whether elements are added
 * or updated. Colours come from the presenter setup's palette with fixed fallbacks and are pushed
 * to the 3D presenter per element. Nested types hold the load balancing display settings, stage
 * ordering by time and point equality within a tolerance.
 */
using CI.BasicTypes.Diagnostics;
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.Messages;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.StructModel.Loading;
using SyneLin.WsBaseCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GALVENO.Prestress.TendonDesignerProject.Services;
using GALVENO.UI.Common;
using CI.GraphicModel.GraphicEntities;
using GALVENO.Services.Concrete.SectionModel;
using System.Windows.Controls;
using GALVENO.UI.Common.Undo;
using GALVENO.Services.Setup;
using GALVENO.PresenterSetup.Settings;
using CI.StrUIServices;
using CI.GraphicModel;
using System.Windows.Forms;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.Graph2D;
using GALVENO.Results;
using Unity;
using SceneBrush = CI.SceneDrw2D.Scene2D.Brush;
using ScenePen = CI.SceneDrw2D.Scene2D.Pen;

using GALVENO.PresenterSetup;

using GALVENO.PresenterSetup.Presenter3D;
namespace GALVENO.UI.Services.Prestress
{
  using StructModel = GALVENO.StructModel;
  public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
  {
    /// <summary>
    /// Property-changed handler for tendons: it reacts only to the Material, NumberOfStrand,
    /// NumberTendonInGroup and Geometry properties, and then re-sends the tendon to the data model
    /// as an updated element. Any other sender type, or a null property name, is ignored.
    /// </summary>
    internal void UpdateTendonInScene(object sender, PropertyChangedEventArgs arg)
    {
      if (sender == null || !(sender is StructModel.Structure.ITendon) || arg.PropertyName == null) { return; }
      string property = arg.PropertyName;

      if (property.Equals("Material") || property.Equals("NumberOfStrand") || property.Equals("NumberTendonInGroup")
          || property.Equals("Geometry"))
      {
        // The tendon must also be a CI.DataModel.ElementBase for this cast chain to yield a model
        // item.
        StructureDataModel.UpdateDataElement((CI.DataModel.IModelItem)(sender as CI.DataModel.ElementBase));
      }
    }

    /// <summary>
    /// Does nothing when no presentation manager exists. While 1D members are drawn as lines the
    /// alpha is forced to 255, so a translucent palette colour still gives fully opaque line
    /// entities.
    /// </summary>
    private void SetEntityColor(ViewMode viewMode, CI.DataModel.ElementBase element, Color color)
    {

        if (presentationManager != null)
        {
            var alpha = color.A;
            if (GetViewSetting().ViewMember1D == ViewMember1D.Line)
            {
                color.A = 255;
            }
            presentationManager.GetPresenter(viewMode).SetToSelection3DColorMode(element, color);
            color.A = alpha;
        }
    }

    /// <summary>
    /// Applies one colour to every member of the design member; a null beam is skipped.
    /// </summary>
    private void SetBeamColor(ViewMode viewMode, IDesignMember beam, Color color)
    {
      if (beam != null)
      {
        foreach (CI.DataModel.ElementBase member in beam.Members) SetEntityColor(viewMode, member, color);
      }
    }

    private void SetTendonColor(ViewMode viewMode, StructModel.Structure.ITendon tendon, Color color)
    {
      if (tendon != null)
      {
        SetEntityColor(viewMode, tendon as CI.DataModel.ElementBase, color);
      }
    }

    /// <summary>
    /// Finds the first palette item whose PaletteItem matches the requested kind, for example
    /// PrestressTendon. It falls back to defaultColor when the setup has no palette settings or no
    /// matching item. The setup is cast to Presenter3DSetup, so it must be of that type.
    /// </summary>
    private Color GetMemberColor(PaletteSettingItem item, Color defaultColor)
    {
      if (((Presenter3DSetup)structuralModelPresenterSetup).PaletteSettings != null)
      {
        var elem = ((Presenter3DSetup)structuralModelPresenterSetup).PaletteSettings.PaletteItems.Find(i => { return i.PaletteItem == item; });
        if (elem != null)
        {
          return elem.Color;
        }
      }
      return defaultColor;
    }
    #region DataModelFill
    /// <summary>
    /// The where code selects the operation: 0 adds the element, 1 marks it modified, and 2 removes
    /// it; any other value does nothing.
    /// </summary>
    private void AddElementIntoStructureDataModel(CI.DataModel.ElementBase element, int where)
    {
      switch (where)
      {
        case 0:
          StructureDataModel.AddDataElement(element);
          break;

        case 1:

          // Elements still in NewDataList are already pending as additions, so they are not also
          // queued as modifications.
          if (!StructureDataModel.NewDataList.Contains(element))
          {
            StructureDataModel.UpdateDataElement(element);
          }
          break;

        case 2:

          // If the element was only newly added, dropping it from NewDataList is enough. Otherwise
          // any pending modification is discarded and a removal is recorded.
          if (!StructureDataModel.NewDataList.Remove(element))
          {
            StructureDataModel.ModifiedDataList.Remove(element);
            StructureDataModel.RemoveDataElement(element);
          }
         break;
      }
    }

    #region CreateStructureDataModel

    /// <summary>
    /// Returns false without touching the model when it was already built and no redraw was
    /// requested. On the first build the redraw flag is forced off, so every element is added
    /// rather than updated. The data list is cleared before refilling in both cases.
    /// </summary>
    private bool CreateStructureDataModel()
    {
      if(structureModelDataCreated)
      {
        if (!redrawStructureModelData) { return false; }
      }
      else
      {
        redrawStructureModelData = false;
      }
      StructureDataModel.Notify();
      StructureDataModel.ClearDataList();
      bool isStaged;
      // When the structure is staged, only point supports belonging to the latest construction
      // stage are considered. Stages are ordered by time and the last one is taken.
      bool bt = StructuralModelTools.ConstructionStageTools.IsStructureStaged(Project.StructuralModel, out isStaged);

      IDesignMember activeItem = null;
      if (bt)
      {
        SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage activeStage = null;
        var stages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(Project.StructuralModel);
        if (stages != null) activeStage = stages.LastOrDefault();
        activeItem = StructuralModelTools.ConstructionStageTools.GetStageStructuralElements(Project.StructuralModel, activeStage);
      }

      var containerPoint = this.Project.ContainerStorage.GetContainer<StructModel.Structure.IPointSupportNode>();

      IEnumerable<StructModel.Structure.IPointSupportNode> points = null;
      if (activeItem != null)
      {
        // Supports are matched to the stage's members by Id, not by reference.
        points = containerPoint.GetElements().Values.Where(i => { return activeItem.Members.OfType<StructModel.Structure.IPointSupportNode>().Where(j => j.Id == i.Id).Any(); });
      }
      else
      {
        points = containerPoint.GetElements().Values;        
      }

      // This list is declared outside the design member loop, so each design member's pass tests
      // supports against the polyline points of all members processed so far.
      var memberPoints = new List<CI.Geometry3D.IPoint3D>();
      foreach (IDesignMember item in Project.ListDesignMember)
      {
        foreach (var member1d in item.Members)
        {
          if (redrawStructureModelData)
          {
            StructureDataModel.UpdateDataElement(member1d);
          }
          else
          {
            StructureDataModel.AddDataElement(member1d);
          }
        
          // Each 1D member's polyline is expanded into points. A support is added below only when
          // its Id equals the Id of one of these points.
          CI.Geometry3D.GeomOperation.ConvertPolylineToPointList((member1d as StructModel.Structure.IMember1D).Geometry, memberPoints, true, 15);
        }

        foreach (var member0digit in points.Where(point=> memberPoints.OfType<CI.Geometry3D.IPoint3D>().Any(pts=>pts.Id == point.Id)))
        {
          if (redrawStructureModelData)
          {
            StructureDataModel.UpdateDataElement(member0digit);
          }
          else
          {
            StructureDataModel.AddDataElement(member0digit);
          }
        }

        // The tendons of prestressed design members are added alongside the members; design
        // members without a prestressed attribute contribute none.
        var attribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, item);

        if (attribute != null) foreach (StructModel.Structure.ITendon tendon in attribute.Tendons)
        {
          if (redrawStructureModelData)
          {
            StructureDataModel.UpdateDataElement(tendon);
          }
          else
          {
            StructureDataModel.AddDataElement(tendon);
          }
        }
      }

      // Adds the 1D members that belong to no design member, then every 2D element, using the same
      // add-or-update rule.
      FillStructureDataModel1D(StructureDataModel);

      var container = this.Project.ContainerStorage.GetContainer<StructModel.Structure.IElement2D>();
      FillStructureDataModel(container, StructureDataModel);
      // Clearing the flag here means the next call returns false until a view change requests a
      // redraw again.
      redrawStructureModelData = false;
      structureModelDataCreated = true;
      return true;
    }

    /// <summary>
    /// Collects the members of all design members without duplicates, then passes on only the 1D
    /// members from the container that are not among them. Design member members are therefore not
    /// handled twice by this method.
    /// </summary>
    private void FillStructureDataModel1D(CI.DataModel.IDataModel dataModel)
    {
      IList<StructModel.Structure.IMember1D> ordinaryStructElms = new List<StructModel.Structure.IMember1D>();
      foreach (IDesignMember item in Project.ListDesignMember)
      {
        foreach (StructModel.Structure.IMember1D item2 in item.Members)
        {
          if (!ordinaryStructElms.Contains(item2))
          {
            ordinaryStructElms.Add(item2);
          }
        }
      }

      IList<StructModel.Structure.IMember1D> structElms = new List<StructModel.Structure.IMember1D>();


      foreach (StructModel.Structure.IMember1D item in Project.ContainerStorage.GetContainer<StructModel.Structure.IMember1D>())
      {
        if (!ordinaryStructElms.Contains(item))
          structElms.Add(item);
      }
      FillStructureDataModel(structElms, dataModel);

    }

    /// <summary>
    /// Items that are not ElementBase are skipped silently. Each remaining item is updated while a
    /// redraw is pending and added otherwise.
    /// </summary>
    private void FillStructureDataModel(IEnumerable elems, CI.DataModel.IDataModel dataModel)
    {
      foreach (var e in elems)
      {
        var elem = e as CI.DataModel.ElementBase;
        if (elem != null)
        {
          if (redrawStructureModelData)
          {
            dataModel.UpdateDataElement(elem);
          }
          else
          {
            dataModel.AddDataElement(elem);
          }
        }
      }
    }

    #endregion CreateStructureDataModel
    #endregion DataModelFill

    #region Events
    /// <summary>
    /// Hit-tests a 10 by 10 pixel area around the click and selects the first tendon entity that
    /// CanSelectTendon accepts. Clicks on other entities, or from senders that are not an
    /// IViewport, are ignored.
    /// </summary>
    private void OnViewPortMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (sender is IViewport)
      {
        IViewport viewPort = sender as IViewport;
        Point point = new Point(e.Location.X, e.Location.Y);
        var entites = viewPort.GetAllCrossingEntities(point, 10, 10);
        var drawEntities = viewPort.GetAllDrawEntity(entites);
        foreach (IDrawEntity entity in drawEntities)
        {
          if ((entity.DataElement is StructModel.Structure.ITendon) && CanSelectTendon(entity.DataElement as StructModel.Structure.ITendon))
          {
            Tendons.SelectTendon(entity.DataElement as StructModel.Structure.ITendon);
            return;
          }
        }
      }
    }

    /// <summary>
    /// Returns true only for tendons of the active design member. If the tendon belongs to another
    /// design member, that member is made active and false is returned, so the click switches
    /// members without selecting the tendon.
    /// </summary>
    private bool CanSelectTendon(StructModel.Structure.ITendon tendon)
    {
      if (ActualDesignMember == null)
        return false;
      var attribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, ActualDesignMember);
      if (attribute !=null && attribute.Tendons.Contains(tendon))
        return true;
      foreach (var item in DesignMembers)
      {
        if (item.PrestressedAttribute.Tendons.Contains(tendon))
        {
          DesignMembers.ActualDesignMember = item;
          break;
        }
      }
      return false;
    }
    #endregion Events

    #region RelayCommands
    /// <summary>
    /// Works only in the Plane3D view mode. The command parameter ViewX, ViewY, ViewZ or ViewAxo
    /// picks the camera direction; any other value leaves the direction unchanged but still zooms
    /// to fit and redraws.
    /// </summary>
    private void View(object obj)
    {
      if(GetViewSetting().ViewMode == ViewMode.Plane3D)
      {
        string viewType = obj.ToString();
        object view = regionManager.Regions["MainRegion"].GetView("View3D");

        if (view != null)
        {
          SceneControl3D scene = view as SceneControl3D;
          if (viewType.Equals("ViewX"))
          {
            scene.ViewPort.TypeOfView = ViewType.ViewPlaneX;
          }
          else if (viewType.Equals("ViewY"))
          {
            scene.ViewPort.TypeOfView = ViewType.ViewPlaneY;
          }
          else if (viewType.Equals("ViewZ"))
          {
            scene.ViewPort.TypeOfView = ViewType.ViewPlaneZ;
          }
          else if (viewType.Equals("ViewAxo"))
          {
            scene.ViewPort.TypeOfView = ViewType.ViewIsometric;
          }
          scene.ViewPort.ZoomFit();
          scene.ViewPort.Invalidate();
        }
      }
    }


    /// <summary>
    /// The parameter must be a boxed bool: true switches to perspective projection and false to
    /// orthogonal projection. A null parameter is ignored.
    /// </summary>
    private void ProjectCamera(object obj)
    {
      if(obj == null) { return; }
      object view = regionManager.Regions["MainRegion"].GetView("View3D");

      if (view != null)
      {
        SceneControl3D scene = view as SceneControl3D;
        bool v = (bool)obj;
        if (v)
          scene.ViewPort.CameraProjectionType = CameraProjection.CameraPerspective;
        else
          scene.ViewPort.CameraProjectionType = CameraProjection.CameraOrthogonalProjection;
        scene.ViewPort.Invalidate();
      }
    }

    /// <summary>
    /// The getter reads the current projection from the 3D viewport and reports false when the view
    /// is absent or is not a SceneControl3D. The setter routes through ProjectCamera.
    /// </summary>
    public bool View3DPerspective
    {
      get
      {
        object view = regionManager.Regions["MainRegion"].GetView("View3D");

        if (view != null)
        {
          SceneControl3D scene = view as SceneControl3D;
          if (scene != null)
            return (scene.ViewPort.CameraProjectionType == CameraProjection.CameraPerspective);
        }
        return false;
      }
      set
      {
        ProjectCamera(value);
      }
    }

    /// <summary>
    /// The button is shown only when the project has a 2D member container that holds at least one
    /// member.
    /// </summary>
    public Visibility VisibleLCS2DButton
    {
      get
      {
        CI.DataModel.IContainer<StructModel.Structure.IMember2D> container;
        if(Project.ContainerStorage.TryGetContainer<StructModel.Structure.IMember2D>(out container) && container.Any())
        {
          return Visibility.Visible;
        }
        else
        {
          return Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// Zoom do ostrehu 
    /// </summary>
    /// <param name="obj"></param>
    private void ZoomWindow(object obj)
    {
      // Gathers the graphic entities of each member of the active design member, plus the entities
      // associated with those members, and zooms the viewport to fit just them. Nothing happens
      // when there is no active design member or no entity was found.
      object view = regionManager.Regions["MainRegion"].GetView("View3D");
      if (view != null)
      {
        SceneControl3D scene = view as SceneControl3D;
        IModelPresenter presenter = presentationManager.GetStructuralModelPresenter();
        IList<CI.GraphicModel.GraphicEntities.IEntity> entities = new List<CI.GraphicModel.GraphicEntities.IEntity>();
        if (DesignMembers==null|| DesignMembers.ActualDesignMember == null || DesignMembers.ActualDesignMember.DesignMember == null)
          return;

        foreach (var item in DesignMembers.ActualDesignMember.DesignMember.Members)
        {
          var entity = presenter.GetDrawEntity(item);
          if (entity != null)
          {
            foreach (var entitys in entity.Entities)
            {
              entities.Add(entitys);
            }
            var associatedBolts = presenter.GetAssociatedDrawEntity(item);
            if (associatedBolts != null)
            {
              foreach (var extAssociatedEntity in associatedBolts)
              {
                foreach (var entitys in extAssociatedEntity.Entities)
                {
                  entities.Add(entitys);
                }
              }
            }
          }
        }
        if (entities != null && entities.Any())
        {
          scene.ViewPort.ZoomFit(entities);
          scene.ViewPort.Invalidate();
        }
      }
    }
    private bool CanZoomWindow(object obj)
    {
      return true;
    }

    private bool CanProjectCamera(object obj)
    {
      return true;
    }

    private bool CanView(object obj)
    {
      return true;
    }

    /// <summary>
    /// The three member display modes set the redraw flag so the next CreateStructureDataModel
    /// updates existing elements. They also change ViewMember1D with notifications switched off,
    /// and then restore the previous notification state. The other values change the view mode or
    /// the cross-section dimension lines. Every call ends by refreshing the main view and raising
    /// ViewSetting, even for an unrecognised value.
    /// </summary>
    private void ViewStructure(object obj)
    {
      string value = obj.ToString();
      if (value.Equals("Solid"))
      {
        redrawStructureModelData = true;
        bool notify = GetViewSetting().EnableNotification;
        GetViewSetting().EnableNotification = false;
        GetViewSetting().ViewMember1D = ViewMember1D.Solid;
        GetViewSetting().EnableNotification = notify;
      }
      else if (value.Equals("Line"))
      {
        redrawStructureModelData = true;
        bool notify = GetViewSetting().EnableNotification;
        GetViewSetting().EnableNotification = false;
        GetViewSetting().ViewMember1D = ViewMember1D.Line;
        GetViewSetting().EnableNotification = notify;
      }
      else if (value.Equals("SolidCurrent"))
      {
        redrawStructureModelData = true;
        bool notify = GetViewSetting().EnableNotification;
        GetViewSetting().EnableNotification = false;
        GetViewSetting().ViewMember1D = ViewMember1D.UsedSolid;
        GetViewSetting().EnableNotification = notify;
      }
      else if (value.Equals("3D"))
      {
        GetViewSetting().ViewMode = ViewMode.Plane3D;
      }
      else if (value.Equals("Uncoiled"))
      {
        GetViewSetting().ViewMode = ViewMode.Plane2D;
      }
      else if (value.Equals("Css"))
      {
        GetViewSetting().ViewMode = ViewMode.CentralCrossSection;
      }
      else if (value.Equals("NoDrawDimLines"))
      {
        GetViewSetting().ViewCssDimLines = ViewCssDimLines.Hide;
      }
      else if (value.Equals("CssDimLines"))
      {
        GetViewSetting().ViewCssDimLines = ViewCssDimLines.CssLevel;
      }
      else if (value.Equals("TendonDimLines"))
      {
        GetViewSetting().ViewCssDimLines = ViewCssDimLines.TendonLevel;
      }
      else if (value.Equals("TendonStationing"))
      {
        GetViewSetting().ViewCssDimLines = ViewCssDimLines.TendonStationing;
      }

      DoActionMainView(true);
      OnPropertyChanged("ViewSetting");
    }

    private bool CanViewStructure(object obj)
    {
      return true;
    }

    #endregion RelayCommands

    #region Tools
    #region RcsCalculations
    /// <summary>
    /// Holds the model cache, model factory, selected design members and project used for a
    /// cross-section calculation run.
    /// </summary>
    internal class RcsCalculationCreate
    {
      public RcsCalculationCreate()
      {
      }

      /// <summary>
      /// Gets or sets the model cache.
      /// </summary>
      /// <value>
      /// The model cache.
      /// </value>
      internal ReinforcedSectModelCache ModelCache { get; set; }

      /// <summary>
      /// Gets or sets the selected designMembers.
      /// </summary>
      /// <value>
      /// The selected designMembers.
      /// </value>
      internal IList<IDesignMember> DesignMembers { get; set; }


      /// <summary>
      /// Gets or sets the Rcs project.
      /// </summary>
      /// <value>
      /// The Rcs project.
      /// </value>
      internal Concrete.SingleCheckProject.SingleCheckProject RcsProject { get; set; }

      /// <summary>
      /// Gets or sets the model factory.
      /// </summary>
      /// <value>
      /// The model factory.
      /// </value>
      internal IReinforcedSectModelFactory ModelFactory { get; set; }

      /// <summary>
      /// Empties the cache before dropping the reference to it. DesignMembers and RcsProject are
      /// left as they are.
      /// </summary>
      internal void Clear()
      {
        ModelFactory = null;        
        if (ModelCache != null)
        {
          ModelCache.Clear();
        }
        ModelCache = null;        
      }
    }

    #endregion
    #region Set CheckMemberColor by Palette

    /// <summary>
    /// Any property change on the presenter setup, such as a palette edit, recolours every design
    /// member and tendon.
    /// </summary>
    private void OnStructuralModelPresenterSetupPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        SetAllEntityColor();
    }

    /// <summary>
    /// The active design member is coloured with the TendonActiveComponent palette entry and all
    /// others with BeamMemberOrSingleElement. The active tendon gets PrestressTendon and all other
    /// tendons get OrdinaryReinforcement. Each entry falls back to the fixed ARGB value when the
    /// palette lacks it.
    /// </summary>
    private void SetAllEntityColor()
    {
      var colorTendon = GetMemberColor(PaletteSettingItem.PrestressTendon, Color.FromArgb(255, 255, 0, 255));
      var colorActTendon = GetMemberColor(PaletteSettingItem.TendonActiveComponent, Color.FromArgb(255, 255, 255, 0));
      var colorOrdinar = GetMemberColor(PaletteSettingItem.OrdinaryReinforcement, Color.FromArgb(255, 0, 0, 255));
      var colorMem = GetMemberColor(PaletteSettingItem.BeamMemberOrSingleElement, Color.FromArgb(255, 0, 255, 0));

      foreach (var item in DesignMembers)
      {
        SetBeamColor(ViewMode.Plane3D, item.DesignMember, item.DesignMember.Equals(ActualDesignMember) ? colorActTendon : colorMem);
        foreach (var tendon in item.PrestressedAttribute.Tendons)
        {
          SetTendonColor(ViewMode.Plane3D, tendon, (tendon.Equals(ActualTendon)) ? colorTendon : colorOrdinar);
        }
      }
    }
    #endregion Set CheckMemberColor by Palette

    #region PresentEquivalentLoad

    /// <summary>
    /// Marked obsolete. It draws the equivalent line loads of a tendon as three force graphs, one
    /// per global direction, along the length of the members the tendon is allocated to.
    /// </summary>
    [Obsolete]
    private void PresentequivalentLoad(StructModel.Structure.ITendon tnd, Scene2D scene, double height, double width)
    {
      GraphPresenter drawer = new GraphPresenter(height, width);
      GraphPresenter.MultipleDataGraph2D graph = new GraphPresenter.MultipleDataGraph2D();

      IDictionary<CI.Geometry3D.IPolyLine3D, double> geoDist = new Dictionary<CI.Geometry3D.IPolyLine3D, double>();
      double d = 0.0;
      double dim = d;
      string labels = string.Empty;
      // Each allocated 1D member's geometry is mapped to its start distance along the chain. For
      // example, member lengths 4 and 6 give starts 0 and 4 and a total dlim of 10. Dictionary.Add
      // throws if two members share the same geometry object.
      foreach (var item in (tnd as StructModel.Structure.ITendonSolverData).Allocation)
      {
        if (item is StructModel.Structure.IMember1D)
        {
          if (string.IsNullOrEmpty(labels))
          {
            labels = $"{item.Id}";
          }
          else
          {
            labels += $", {item.Id}";
          }
          geoDist.Add((item as StructModel.Structure.IMember1D).Geometry, d);
          d += CI.Geometry3D.GeomOperation.GetLength((item as StructModel.Structure.IMember1D).Geometry);
        }
      }
      double dlim = d;
      
      graph.Settings.Name = string.Empty;
      graph.Settings.Extrem = ResultsExtreme.None;
      graph.Settings.Hatch = false;
      graph.Settings.TypeHatch = TypeHatch.Line;
      graph.Settings.TypeStationing = TypeStationing.Line;
      graph.Settings.ExLeftAxe = true;
      
      var oneGraph = new SingleDataGraph2D();
      oneGraph.Graph2DAxeSettings.ZeroLevelX = ZeroLevel.Middle;
      oneGraph.Graph2DAxeSettings.ZeroLevelXValue = 0.0;
      oneGraph.Graph2DAxeSettings.Name = "Direction - x";
      oneGraph.Graph2DAxeSettings.Unit = new CI.Common.UnitConverters.ForceConverter();
      graph.Axe.Add(oneGraph);

      var oneGraph1 = new SingleDataGraph2D();
      oneGraph1.Graph2DAxeSettings.ZeroLevelX = ZeroLevel.Middle;
      oneGraph1.Graph2DAxeSettings.ZeroLevelXValue = 0.0;
      oneGraph1.Graph2DAxeSettings.Name = "Direction - y";
      oneGraph1.Graph2DAxeSettings.Unit = new CI.Common.UnitConverters.ForceConverter();
      graph.Axe.Add(oneGraph1);

      var oneGraph2 = new SingleDataGraph2D();
      oneGraph2.Graph2DAxeSettings.ZeroLevelX = ZeroLevel.Middle;
      oneGraph2.Graph2DAxeSettings.ZeroLevelXValue = 0.0;
      oneGraph2.Graph2DAxeSettings.Name = "Direction - z";
      oneGraph2.Graph2DAxeSettings.Unit = new CI.Common.UnitConverters.ForceConverter();
      graph.Axe.Add(oneGraph2);
      
      // This transparent baseline from 0 to dlim is shared by all three axes, so each graph spans
      // the full allocated length even when it carries no load.
      FunctionGraph2D funkce = new FunctionGraph2D();
      funkce.Name = string.Empty;
      funkce.Pen = new ScenePen(Colors.Transparent, -4e-4);
      funkce.Fill = false;
      funkce.FillBrush = new SceneBrush(Colors.LightGray);
      GALVENO.Graph2D.IPointGraph2D p1 = new GALVENO.Graph2D.PointGraph2D();
      p1.Set(dim, 0.0, 1.0, true);
      funkce.Points.Add(p1);
      p1 = new GALVENO.Graph2D.PointGraph2D();
      p1.Set(dlim, 0.0, 1.0, true);
      funkce.Points.Add(p1);
      
      oneGraph.Function.Add(funkce);
      
      oneGraph1.Function.Add(funkce);
      oneGraph2.Function.Add(funkce);

      // Only force loads in global coordinates are drawn, and only if their polyline is one of the
      // allocated members' geometries. Otherwise the load is skipped.
      foreach (var item in tnd.LoadCase.LoadsOnLine)
      {
        if (item.Direction == LoadDirection.GCS
          && item.Type == LoadType.Force
          && geoDist.TryGetValue(item.GeometryPolyLine, out d))
        {
          // actPos starts at the member's start distance and grows by each segment length, and
          // actL ends as the last segment's length. For example, a start of 4 with segments 2 and
          // 3 gives actPos 9 and actL 3. A relative begin of 0.5 then gives p1p = 10.5.
          double actPos = d;
          double actL = 0.0;
          foreach (CI.Geometry3D.ISegment3D seg in item.GeometryPolyLine.Segments)
          {
            actL = CI.Geometry3D.GeomOperation.GetLength(seg);
            actPos = actPos + actL;
          }
          //assume uniformity:
          double p1p = actPos + item.RelativeBeginPosition * actL;
          double p2p = actPos + item.RelativeEndPosition * actL;
          // A separate filled function is added for each direction whose begin or end intensity is
          // non-zero, so components that are zero at both ends draw nothing.
          if (!Extension.IsZero(item.Bimp.X) || !Extension.IsZero(item.Eimp.X))
          {
            var f = new FunctionGraph2D();
            f.Name = string.Empty;
            f.Pen = new ScenePen(Colors.Red, -4e-4);
            f.Fill = true;
            f.FillBrush = new SceneBrush(Colors.LightGray);
            GALVENO.Graph2D.IPointGraph2D p = new GALVENO.Graph2D.PointGraph2D();
            p.Set(p1p, item.Bimp.X, 1.0, true);
            f.Points.Add(p);
            p = new GALVENO.Graph2D.PointGraph2D();
            p.Set(p2p, item.Eimp.X, 1.0, true);
            f.Points.Add(p);
            oneGraph.Function.Add(f);
          }
          if (!Extension.IsZero(item.Bimp.Y) || !Extension.IsZero(item.Eimp.Y))
          {
            var f = new FunctionGraph2D(); f.Name = string.Empty;
            f.Pen = new ScenePen(Colors.Red, -4e-4);
            f.Fill = true;
            f.FillBrush = new SceneBrush(Colors.LightGray);
            GALVENO.Graph2D.IPointGraph2D p = new GALVENO.Graph2D.PointGraph2D();
            p.Set(p1p, item.Bimp.Y, 1.0, true);
            f.Points.Add(p);
            p = new GALVENO.Graph2D.PointGraph2D();
            p.Set(p2p, item.Eimp.Y, 1.0, true);
            f.Points.Add(p);
            oneGraph1.Function.Add(f);
          }
          if (!Extension.IsZero(item.Bimp.Z) || !Extension.IsZero(item.Eimp.Z))
          {
            var f = new FunctionGraph2D();
            f.Name = string.Empty;
            f.Pen = new ScenePen(Colors.Red, -4e-4);
            f.Fill = true;
            f.FillBrush = new SceneBrush(Colors.LightGray);
            GALVENO.Graph2D.IPointGraph2D p = new GALVENO.Graph2D.PointGraph2D();
            p.Set(p1p, item.Bimp.Z, 1.0, true);
            f.Points.Add(p);
            p = new GALVENO.Graph2D.PointGraph2D();
            p.Set(p2p, item.Eimp.Z, 1.0, true);
            f.Points.Add(p);
            oneGraph2.Function.Add(f);
          }
        }
      }

      drawer.Prezent(graph, scene);
    }

    #endregion PresentEqvLoad

    #region View3D

    /// <summary>
    /// Chooses the 1D member display from the model size. A structure with more than 2000 members,
    /// more than 1000 areas, or more than 1000 members together with more than 500 areas is shown
    /// as lines; anything smaller is shown as solids. For example, 1500 members and 600 areas gives
    /// lines, while 1500 members and 400 areas gives solids.
    /// </summary>
    private void SetTypeOf3DViewBySizeOfStructure()
    {
      IViewSetting vs = this.GetViewSetting();
      int countMembers = this.Project.StructuralModel.ContainerStorage.GetContainer<StructModel.Structure.IMember1D>().Count();
      int countArea = this.Project.StructuralModel.ContainerStorage.GetContainer<StructModel.Structure.IMember2D>().Count();

      if (countMembers > 2000)
      {
        vs.ViewMember1D = ViewMember1D.Line;
      }
      else if (countMembers > 1000 && countArea > 500)
      {
        vs.ViewMember1D = ViewMember1D.Line;
      }
      else if (countArea > 1000)
      {
        vs.ViewMember1D = ViewMember1D.Line;
      }
      else if (countArea > 500 && countMembers > 1000)
      {
        vs.ViewMember1D = ViewMember1D.Line;
      }
      else
      {
        vs.ViewMember1D = ViewMember1D.Solid;
      }

    }
    #endregion View3D
    #endregion Tools

    #region Settings
    /// <summary>
    /// The load balancing settings
    /// </summary>
    public class LoadBalancingSettings : NotifyPropertyChangedImpl
    {      
      /// <summary>
      /// Defaults: the equivalent load shows the Fy and Fz components, load balancing shows Fz, and
      /// text is shown at local extremes.
      /// </summary>
      private TendonResultType resultType;
      private ForceType eqvLoadForceType = ForceType.Fy | ForceType.Fz;
      private ForceType loadBalancForceType = ForceType.Fz;
      private TextDepiction textDepiction = TextDepiction.LocalExtreme;
      private GALVENO.StructModel.Loading.LoadDirection coordSystem;

      /// <summary>
      /// Gets or sets the type of the loadings.
      /// </summary>
      /// <value>
      /// The type of the loadings.
      /// </value>
      public ForceType EqvLoadForceType
      {
        // Each setter in this class raises a change notification only when the value actually
        // changes.
        get
        {
          return eqvLoadForceType;
        }
        set
        {
          if (eqvLoadForceType != value)
          {
            eqvLoadForceType = value;
            OnPropertyChanged("ForceType");
          }
        }
      }

      public ForceType LoadBalancForceType
      {
        get
        {
          return loadBalancForceType;
        }
        set
        {
          if (loadBalancForceType != value)
          {
            loadBalancForceType = value;
            OnPropertyChanged("LoadBalancForceType");
          }
        }
      }

      /// <summary>
      /// Gets or sets the type of the resultType of tendon.
      /// </summary>
      /// <value>
      /// The type of the resulttype of tendon.
      /// </value>
      public TendonResultType ResultType
      {
        get
        {
          return resultType;
        }
        set
        {
          if (resultType != value)
          {
            resultType = value;
            OnPropertyChanged("ResultType");
          }
        }
      }

      public TextDepiction TextDepiction
      {
        get
        {
          return textDepiction;
        }
        set
        {
          if (textDepiction != value)
          {
            textDepiction = value;
            OnPropertyChanged("TextDepiction");
          }
        }
      }

      public StructModel.Loading.LoadDirection CoordSystem
      {
        get
        {
          return coordSystem;
        }
        set
        {
          if (coordSystem != value)
          {
            coordSystem = value;
            OnPropertyChanged("CoordSystem");
          }
        }
      }
    }
    #endregion

    #region Tools
    class ConstructionStageComparer : IComparer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>
    {
      /// <summary>
      /// Orders stages by ascending Time using the time type's own lesser and greater tests. Stages
      /// with equal times compare as 0.
      /// </summary>
      public int Compare(SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage s1, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage s2)
      {
        if (s1.Time.IsLesser(s2.Time))
        {
          return -1;
        }
        else if (s1.Time.IsGreater(s2.Time))
        {
          return 1;
        }
        return 0;
      }
    }
    #endregion

    private partial class PointComparer : IEqualityComparer<Point>
    {
      /// <summary>
      /// The tolerance given to IsEqualWithTolerance when two points are compared.
      /// </summary>
      private double tolerance;

      public PointComparer(double tolerance)
      {
        this.tolerance = tolerance;
      }

      public bool Equals(Point x, Point y)
      {
        return x.IsEqualWithTolerance(y, tolerance);
      }
    }
  }


}
