/*
 * Builds the reinforcement and tendon part of a 3D scene from the 2D design model. ExecuteTask
 * first removes what the previous run left in the cache. It then groups the member's reinforcement
 * by OperationId. The group picked in the reinforcement task is rebuilt from its input parameters,
 * with anchorage marks and arrows, and every other group is drawn from its stored attribute
 * polylines. A selected bar found only among nonconformities is drawn as selected, and tendons
 * follow with anchor plates, an optional partially loaded area and a tendon view model. Every item
 * added to the target is also appended to the cache, so the next run can remove exactly what this
 * one added.
 */
namespace DRDModeler.DRDPlugIn.Service.Scene3D
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Globalization;
  using System.Windows;

  using SyneLin.DRDesign;

  using DRDModeler.Properties;

  using GALVENO;
  using CI.DataModel;
  using CI.Geometry3D;
  using CI.Geometry2D;
  using GALVENO.Presenter;

  using SyneLin.DRDesignPresenter;
  using SyneLin.DRDesignCalculator.AnalysisModelCreator;

  /// <summary>  
  /// Task for adding reinforcement into the 3D Scene   
  /// </summary>
  public class AddReinforcement : ISceneBuilderTask<IDRDesignDataRepository, DRDSceneBuilderSetup>
  {

    /// <summary>
    /// Constructor   
    /// </summary>
    public AddReinforcement()
    {
    }
    /// <summary>   
    /// Call method of class responding for this operation  
    /// </summary>
    /// <param name="source">Z-Data source</param>  
    /// <param name="setup">Setup</param>    
    /// <param name="target">Output data model</param>
    /// <param name="cache">Operation cache</param>
    public void ExecuteTask(IDRDesignDataRepository source, DRDSceneBuilderSetup setup,
      IDataModel target, List<IModelItem> cache)
    {
      // Items from the previous run are removed from the target before rebuilding, otherwise each
      // redraw would leave stale copies in the scene; the cleared cache then collects this run's
      // items.
      if (cache.Count > 0)
      {
        target.RemoveDataElements(cache);
        cache.Clear();
      }

      var model = source.DRDesignOperations.DRDesignModel2D;
      var moveRenfToZeroAbsCoor = false;

      //group model reinforcement by OperationId
      var groupsOfBars = model.Member.Reinforcements.GroupBy(x => x.OperationId);
      // Set only when the selected group is drawn inside the loop; it decides whether the
      // nonconformity lookup after the loop runs.
      bool newShapeInGroup = false;
      //add only selected shape because user wants see actual reinforcement shape
      foreach (var group in groupsOfBars)
      {
        if (!group.Any())
          continue;

        // The group whose key equals the selected reinforcement id; it is null when no group
        // carries that id, and then every group takes the generated-shape branch.
        var firstBarOfGroup = groupsOfBars.FirstOrDefault(x => x.Key == setup.DrawSetup.ActualReinforcementId);

        //Get the first reinforcement element in the group and assesses if user would like to move it to zero
        //If it is group of stirrups then move absolute Y Coordinate should not move -> it produce bad 3D shape
        moveRenfToZeroAbsCoor = AssesMoveToZero(model, group, setup);
        // The selected path needs both the matching key and the reinforcement task; in any other
        // task even the selected group is drawn from its stored attributes.
        if (firstBarOfGroup != null && group.Key == firstBarOfGroup.Key && setup.DrawSetup.ActualTaskID == TaskIdent.mDRDReinfor)
        {
          // get whole group
          List<Reinforcement2D> selBars = firstBarOfGroup.ToList();
          // Drawn from the group's input parameters, so the shape follows the current settings
          // rather than the stored attribute geometry.
          AddSelectedReinforcementToModel(model, target, cache, selBars, moveRenfToZeroAbsCoor);
          newShapeInGroup = true;
        }
        else
        {
          AddReinforcementToModelGeneratedShape(model, target, cache, group, moveRenfToZeroAbsCoor);
        }
      }

      //if there is no new selected reinforcement try find something in nonconformities
      if (!newShapeInGroup
         && setup.DrawSetup.ActualTaskID == TaskIdent.mDRDReinfor
         && model.Nonconformities.Nonconformities.Any(x => x.DataObject.OperationId == setup.DrawSetup.ActualReinforcementId))
      {
        // Only the first nonconformity with the selected id is used, and only when its data object
        // is a Reinforcement2D; otherwise selBars is null and nothing is drawn.
        var nonConf = model.Nonconformities.Nonconformities.FirstOrDefault(k => k.DataObject.OperationId == setup.DrawSetup.ActualReinforcementId);
        var selBars = nonConf != null && nonConf.DataObject is Reinforcement2D
                        ? new List<Reinforcement2D> { nonConf.DataObject as Reinforcement2D }
                        : null;
        // This bar is drawn with moveToYZero set to true, so it lies at depth 0 whatever
        // AssesMoveToZero would return.
        if (selBars != null && selBars.Count > 0)
          AddSelectedReinforcementToModel(model, target, cache, selBars, true);
      }

      // Every tendon produces one TendonVM; PostTendon2D tendons additionally get anchor plates
      // first.
      foreach (var item in model.Member.Tendons)
      {
        var ptd = item as PostTendon2D;
        if (ptd != null)
        {
          AddTendonAnchoragePlate(ptd, target, cache); // anchor plates 

          // part loaded area, show when show anchor plate and only one model
          if (item.OperationId == setup.DrawSetup.ActualReinforcementId
            && setup.DrawSetup.ActualTaskID == TaskIdent.mDRDReinfor)
          {
            // The partially loaded area is added only when this tendon is the one selected in the
            // reinforcement task.
            AddPartLoadedArea(ptd, target, cache);
          }
        }

        // The flag passed is the inverse of Full3DMember1DDrawing, so tendon polylines are moved
        // to zero depth except in full 3D drawing, like non-stirrup groups in AssesMoveToZero.
        var polylineList =
          StaticHelperMethodsFor3DScene.GetPolylineListFromAttributes(new List<Model2DBase> { item },
            !setup.DrawSetup.Full3DMember1DDrawing);

        // One entry per polyline, all equal to the tendon's TotalDiameter; e.g. two polylines with
        // TotalDiameter 0.1 give [0.1, 0.1].
        IList<double> diameterList = new List<double>();
        foreach (var pl in polylineList)
        {
          diameterList.Add(item.TotalDiameter);
        }

        var reinforcementVm = new TendonVM((ITendon2D)item, polylineList, diameterList, item.Id);
        target.AddDataElement(reinforcementVm);
        cache.Add(reinforcementVm);
      }

    }

    private void AddPartLoadedArea(PostTendon2D ptd, IDataModel target, List<IModelItem> cache)
    {
      // One call per PartiallyLoadedArea3D attribute of the tendon, each labelled with the tendon
      // name.
      foreach (var area in ptd.GetAttributesOfType<PartiallyLoadedArea3D>())
        AddPartiallyLoadedArea.AddPartiallyLoadedAreaVM(target, cache, ptd.Name, area, true);
    }

    /// <summary>
    /// Add information about selected (modifying) reinforcement
    /// </summary>    
    private void AddSelectedReinforcementToModel(IDRModel2D model, IDataModel target, List<IModelItem> cache, IEnumerable<Reinforcement2D> selBars, bool moveToYZero)
    {

      // Null or empty input adds nothing; past this guard the first element drives every branch
      // below.
      if (selBars == null || !selBars.Any()) return;

      var firstBar = selBars.FirstOrDefault();

      // Depths at which each bar is drawn. With moveToYZero the only depth is 0; otherwise it
      // collects the distinct Y of every segment start in the first bar's Reinforcement3D shapes,
      // e.g. starts at 0.05, 0.05 and 0.15 give {0.05, 0.15}, so each bar is drawn twice. The
      // comparison is exact, so nearly equal values count as separate depths.
      IList<double> zdepth = new List<double>();

      // When moveToYZero is false and the first bar has no attributes, zdepth stays empty: the
      // parameter branches then create no bar polylines or marks but still add a view model.
      if (!moveToYZero && firstBar.MyAttributes != null)
      {
        foreach (object objItem in firstBar.MyAttributes)
        {
          var objType = objItem as Reinforcement3D;

          if (objType == null)
            continue;

          foreach (IPolyLine3D item in objType.Shapes)
          {
            foreach (var itemSegment in item.Segments)
            {
              var val = itemSegment.StartPoint.Y;
              if (!zdepth.Contains(val))
                zdepth.Add(val);
            }
          }
        }
      }
      else
        zdepth.Add(0);

      ////find group that contains reinforcement
      var group = model.Member.Groups.FirstOrDefault(g => g.Members.Any(m => m.Equals(firstBar)));

      // Parallel lists: each polyline added gets firstBar at the same index in reinforcements, so
      // the view model pairs every drawn copy with the first bar's data.
      IList<IPolyLine3D> polylineList = new List<IPolyLine3D>();
      IList<IReinforcement2D> reinforcements = new List<IReinforcement2D>();

      // group is null when firstBar belongs to no model group; such bars are drawn by the last branch.
      if (group != null && group.HasAttribute<IGroupReinfBarsParam>())
      {
        var groupParams = group.GetAttributesOfType<IGroupReinfBarsParam>();
        var groupParam = groupParams != null ? groupParams.FirstOrDefault() : null;
        if (groupParam != null)
        {
          // One pass per bar of the group; the presenter rebuilds bar i's polyline from the
          // selected bars with its ends included.
          for (int i = 0; i < groupParam.NumberOfBars; i++)
          {

            IPolyLine2D inputPolylineEnds = DRModel2DPresenter.GetInputPolylineOfDistinctBarFromGroupOfBars(model, selBars, i, true);
            // Arc segments are split into straight pieces before the polyline is converted to 3D.
            if (inputPolylineEnds.Segments.Any(segment => segment is CircularArcSegment2D))
              inputPolylineEnds = GeomTools2D.GetDiscretizedPolyline(inputPolylineEnds, 10, double.MaxValue);
            // The arrow showing where further bars are added is drawn once, for the first bar, and
            // only when the group has more than one bar; it is built from the polyline without
            // ends.
            if (i == 0 && groupParam.NumberOfBars > 1)
            {
              IPolyLine2D inputPolyline = DRModel2DPresenter.GetInputPolylineOfDistinctBarFromGroupOfBars(model, selBars, i, false);
              AddVectorArrow(groupParam, inputPolyline, model, target, cache);
            }

            foreach (var z in zdepth)
            {
              // The 2D polyline is placed at depth z, and each depth copy gets anchorage marks at
              // position 0 for the start and 1 for the end.
              IPolyLine3D polyline3d = GeomOperation.ConvertTo3D(inputPolylineEnds, z);
              AddAnchorageMark(groupParam.ReinforcementBar.EndsTypeBeg, 0,
                polyline3d,
                model, target, cache, firstBar.Diameter, true);

              AddAnchorageMark(groupParam.ReinforcementBar.EndsTypeEnd, 1,
                polyline3d,
                model, target, cache, firstBar.Diameter, true);

              polylineList.Add(polyline3d);
              reinforcements.Add(firstBar);
            }
          }

          // The whole group becomes one view model holding NumberOfBars × zdepth.Count polylines;
          // e.g. 3 bars at 2 depths give 6.
          var group3dVm = CreateReinforcementVMObject(model, reinforcements, firstBar.OperationId, polylineList);
          target.AddDataElement(group3dVm);
          cache.Add(group3dVm);

        }
      }
      else if (group != null && group.HasAttribute<ISingleReinfBarParam>())
      {
        var singleBarParams = group.GetAttributesOfType<ISingleReinfBarParam>();
        var singleBarParam = singleBarParams != null ? singleBarParams.FirstOrDefault() : null;
        if (singleBarParam != null)
        {
          // A single bar is rebuilt once from its parameters and then copied to every depth in
          // zdepth.
          IPolyLine2D inputPolylineEnds = DRModel2DPresenter.GetInputPolylineOfSingleBar(model, selBars, true);
          if (inputPolylineEnds.Segments.Any(segment => segment is CircularArcSegment2D))
            inputPolylineEnds = GeomTools2D.GetDiscretizedPolyline(inputPolylineEnds, 10, double.MaxValue);

          foreach (var z in zdepth)
          {
            IPolyLine3D polyline3d = GeomOperation.ConvertTo3D(inputPolylineEnds, z);
            AddAnchorageMark(singleBarParam.EndsTypeBeg, 0,
                polyline3d,
                model, target, cache, firstBar.Diameter, true);
            AddAnchorageMark(singleBarParam.EndsTypeEnd, 1,
                polyline3d,
                model, target, cache, firstBar.Diameter, true);

            polylineList.Add(polyline3d);
            reinforcements.Add(firstBar);
          }

          var reinforcementVm = CreateReinforcementVMObject(model, reinforcements, firstBar.OperationId, polylineList);
          target.AddDataElement(reinforcementVm);
          cache.Add(reinforcementVm);

        }
      }
      else if (group != null && group.HasAttribute<IInclinedReinfBarParam>())
      {
        var inclinedBarParams = group.GetAttributesOfType<IInclinedReinfBarParam>();
        var inclinedBarParam = inclinedBarParams != null ? inclinedBarParams.FirstOrDefault() : null;
        if (inclinedBarParam != null)
        {
          IPolyLine2D inputPolylineEnds = DRModel2DPresenter.GetInputPolylineOfInclinedBar(model, selBars, true);
          if (inputPolylineEnds.Segments.Any(segment => segment is CircularArcSegment2D))
            inputPolylineEnds = GeomTools2D.GetDiscretizedPolyline(inputPolylineEnds, 10, double.MaxValue);

          foreach (var z in zdepth)
          {
            IPolyLine3D polyline3d = GeomOperation.ConvertTo3D(inputPolylineEnds, z);
            // Only Worker1 and Worker2 bars get a direction arrow, built from the polyline without
            // ends; it is added once per depth value.
            if (inclinedBarParam.BarType == InclinedReinfBarType.Worker1 || inclinedBarParam.BarType == InclinedReinfBarType.Worker2)
            {
              AddDirectionArrow(DRModel2DPresenter.GetInputPolylineOfInclinedBar(model, selBars, false), model, target, cache);
            }

            AddAnchorageMark(inclinedBarParam.EndsTypeBeg, 0,
              polyline3d,
              model, target, cache, firstBar.Diameter, true);
            AddAnchorageMark(inclinedBarParam.EndsTypeEnd, 1,
              polyline3d,
              model, target, cache, firstBar.Diameter, true);

            polylineList.Add(polyline3d);
            reinforcements.Add(firstBar);
          }
          var reinforcementVm = CreateReinforcementVMObject(model, reinforcements, firstBar.OperationId, polylineList);
          target.AddDataElement(reinforcementVm);
          cache.Add(reinforcementVm);
        }
      }
      else // Opening, device  -> group have list of polyline -> zero element is enough for optimization
      {
        // Both plate and diagonal-arrow ends are allowed here, whereas the generated-shape path
        // allows plates only.
        List<LongReinfEndType> types = new List<LongReinfEndType> { LongReinfEndType.Plate, LongReinfEndType.DiagonalRightToLeft }; // opening api uses -> LongReinfEndType.DiagonalRightToLeft
        // The selected bars are split into subgroups and each becomes its own view model; the
        // index is passed to AddAnchorageMarks, where an opening group uses its main end type for
        // subgroup 0 and its diagonal end type for later ones.
        IList<IList<IReinforcement2D>> subgroupsOfAnalysedReinforcement = AreaOptimizationHelper.GetSubgroupsOfReinforcementItem(selBars.ToList<IReinforcement2D>());

        for (int i = 0; i < subgroupsOfAnalysedReinforcement.Count; i++)
        {
          var subgroup = subgroupsOfAnalysedReinforcement[i];

          // In this branch the polylines come from stored attributes and honour moveToYZero;
          // zdepth is not used.
          IList<IPolyLine3D> subPolylineList = StaticHelperMethodsFor3DScene.GetPolylineListFromAttributes(subgroup.Select(r => r as Model2DBase).ToList(), moveToYZero);

          List<IPolyLine3D> newListOfsubPolylines = new List<IPolyLine3D>();
          foreach (var item in subPolylineList)
          {
            // Polylines containing 3D arc segments are replaced by discretized copies and straight
            // ones are kept, in the original order.
            if (item.Segments.Any((segment) => segment is IArcSegment3D))
            {
              IPolyLine3D newPolyline = GeomOperation.GetDiscretizedPolyline(item);
              newListOfsubPolylines.Add(newPolyline);
            }
            else
            {
              newListOfsubPolylines.Add(item);
            }
          }
          subPolylineList = newListOfsubPolylines;

          AddAnchorageMarks(model, target, cache, subgroup, subPolylineList, types, true, i);
          var reinforcementVm = CreateReinforcementVMObject(model, subgroup, firstBar.OperationId, subPolylineList);
          target.AddDataElement(reinforcementVm);
          cache.Add(reinforcementVm);
        }
      }
    }

    /// <summary>
    /// Add anchorage mark to 
    /// </summary>
    /// <param name="endType">type ends</param>
    /// <param name="relPosition">relative position on the polyline (0 = start, 1 = end)</param>    
    /// <param name="inputPolyline3D">polyline 3d</param> 
    /// <param name="model">Data model</param>
    /// <param name="target">Output data model</param> 
    /// <param name="cache">Operation cache</param>
    ///<param name="diameter">diameter optimalization</param>
    ///<param name="selected">true if the reinforcement is selected</param>
    public static void AddAnchorageMark(LongReinfEndType endType, double relPosition, IPolyLine3D inputPolyline3D, IDRModel2D model, IDataModel target, List<IModelItem> cache, double diameter, bool selected)
    {
      // Only DiagonalRightToLeft (arrow) and Plate (plate) produce a mark; any other end type adds
      // nothing. Both helpers also add nothing unless relPosition equals 0 or 1.
      switch (endType)
      {
        case LongReinfEndType.DiagonalRightToLeft:
          AddAnchorageArrow(relPosition, inputPolyline3D, model, target, cache); 
          break;
        case LongReinfEndType.Plate:
          AddAnchoragePlate(relPosition, inputPolyline3D, model, target, cache, diameter, selected); 
          break;
      }
    }

    /// <summary>
    /// Add information about reinforcement to data model - obsolete version showing like rectangles
    /// </summary>
    private void AddReinforcementToModelAsRectangle(IDRModel2D model, DRDSceneBuilderSetup setup, IDataModel target,
      List<IModelItem> cache, IGrouping<int, IReinforcement2D> group)
    {
    }

    /// <summary>   
    /// Add reinforcement to the model, deformed shape, original coordinates is not changed  
    /// </summary> 
    /// <param name="model">Data model</param>
    /// <param name="target">Output data model</param> 
    /// <param name="cache">Operation cache</param>
    private void AddReinforcementToModelGeneratedShape(IDRModel2D model, IDataModel target, List<IModelItem> cache, IGrouping<int, Reinforcement2D> group, bool moveToYZero)
    {

      // Only plate ends are marked here, so this method draws no diagonal anchorage arrows for
      // unselected groups.
      var types = new List<LongReinfEndType> { LongReinfEndType.Plate };

      // Each subgroup becomes its own view model with group.Key as operation id, and all its marks
      // are added with selected set to false.
      IList<IList<IReinforcement2D>> subgroupsOfReinforcement = AreaOptimizationHelper.GetSubgroupsOfReinforcementItem(group.ToList<IReinforcement2D>());

      for (int i = 0; i < subgroupsOfReinforcement.Count; i++)
      {
        IList<IReinforcement2D> subgroup = subgroupsOfReinforcement[i];

        // moveToYZero comes from AssesMoveToZero, so stirrup groups and full 3D drawings keep
        // their stored depth.
        IList<IPolyLine3D> subPolylineList = StaticHelperMethodsFor3DScene.GetPolylineListFromAttributes(subgroup.Select(r => r as Model2DBase).ToList(), moveToYZero);

        List<IPolyLine3D> newListOfsubPolylines = new List<IPolyLine3D>();
        foreach (var item in subPolylineList)
        {
          if (item.Segments.Any((segment) => segment is IArcSegment3D))
          {
            IPolyLine3D newPolyline = GeomOperation.GetDiscretizedPolyline(item); //This group is drawn as mesh, mesh is axial symetric, it is dependent on polyline length -> discretization is required by default value 10°...
            newListOfsubPolylines.Add(newPolyline);
          }
          else
          {
            newListOfsubPolylines.Add(item);
          }
        }
        subPolylineList = newListOfsubPolylines;

        AddAnchorageMarks(model, target, cache, subgroup, subPolylineList, types, false, i);
        var reinforcementVm = CreateReinforcementVMObject(model, subgroup, group.Key, subPolylineList);
        target.AddDataElement(reinforcementVm);
        cache.Add(reinforcementVm);
      }
    }

    /// <summary>   
    /// Add anchorage marks on the ends of certain reinforcement   
    /// </summary> 
    /// <param name="model">Data model</param>
    /// <param name="target">Output data model</param> 
    /// <param name="cache">Operation cache</param>   
    /// <param name="reinforcement">List of reinforcement</param>
    /// <param name="polylineList">Polylines of the reinforcement</param>
    /// <param name="types">Anchorage type list</param>  
    /// <param name="selected">true if the reinforcement is selected</param>
    ///<param name="subgroupNo">number if subgroup in analysed  reinforcement </param>
    public void AddAnchorageMarks(IDRModel2D model, IDataModel target, List<IModelItem> cache, IList<IReinforcement2D> reinforcement,
      IList<IPolyLine3D> polylineList, IList<LongReinfEndType> types, bool selected, int subgroupNo = 0)
    {

      // The first bar decides which 2D group is consulted, and its diameter sizes every plate for
      // all polylines passed.
      var firstBar = reinforcement.FirstOrDefault();

      // If no group contains the first bar, no marks are added.
      var group = model.Member.Groups.FirstOrDefault(g => g.Members.Any(m => m.Equals(firstBar)));

      if (group != null)
      {
        // Both types start as enum value 0 and stay so when none of the listed parameters is
        // present; marks are then added only if types contains that value.
        LongReinfEndType begType = 0;
        LongReinfEndType endType = 0;
        // The first matching parameter kind in this order wins; e.g. a group with both single and
        // inclined parameters uses the single one.
        if (group.HasAttribute<IGroupReinfBarsParam>())
        {
          var par = group.GetAttribute<IGroupReinfBarsParam>();
          begType = par.ReinforcementBar.EndsTypeBeg;
          endType = par.ReinforcementBar.EndsTypeEnd;
        }
        else if (group.HasAttribute<ISingleReinfBarParam>())
        {
          var par = group.GetAttribute<ISingleReinfBarParam>();
          begType = par.EndsTypeBeg;
          endType = par.EndsTypeEnd;
        }
        else if (group.HasAttribute<IInclinedReinfBarParam>())
        {
          var par = group.GetAttribute<IInclinedReinfBarParam>();
          begType = par.EndsTypeBeg;
          endType = par.EndsTypeEnd;
        }
        else if (group.HasAttribute<IReinfAroundDeviceParam>())
        {
          var par = group.GetAttribute<IReinfAroundDeviceParam>();
          begType = par.EndsType;
          endType = par.EndsType;
        }
        else if (group.HasAttribute<IReinfAroundOpeningParam>())
        {
          var par = group.GetAttribute<IReinfAroundOpeningParam>();
          // For openings, subgroup 0 takes EndType and every later subgroup takes DiagonalEndType,
          // for both ends.
          begType = subgroupNo == 0 ? par.EndType : par.DiagonalEndType;
          endType = begType;
        }
        else if (group.HasAttribute<IPartiallyLoadedAreaParam>())
        {
          // Partially loaded areas, distributed point supports and prestressing tendons always use
          // plates at both ends.
          begType = LongReinfEndType.Plate;
          endType = begType;
        }
        else if (group.HasAttribute<IPointSupportDistributedParam>())
        {
          begType = LongReinfEndType.Plate;
          endType = begType;
        }
        else if (group.HasAttribute<IPrestressingTendonDataParam>())
        {
          begType = LongReinfEndType.Plate;
          endType = begType;
        }

        // Each end is marked only if its type is in the allowed list; e.g. with types {Plate} and
        // ends Plate/DiagonalRightToLeft, only the start gets a plate.
        bool addBegMark = types.Contains(begType);
        bool addEndMark = types.Contains(endType);

        // One mark per polyline for each allowed end.
        foreach (var polyline in polylineList)
        {
          if (addBegMark)
          {
            AddAnchorageMark(begType, 0, polyline, model, target, cache, firstBar.Diameter, selected);
          }
          if (addEndMark)
          {
            AddAnchorageMark(endType, 1, polyline, model, target, cache, firstBar.Diameter, selected); 
          }
        }
      }
    }

    /// <summary>
    /// Create object representing reinforcement's table group
    /// </summary>
    private ReinforcementVM CreateReinforcementVMObject(IDRModel2D model, IList<IReinforcement2D> group, int opId, IList<IPolyLine3D> polylineList)
    {
      string name = string.Empty;
      string type = string.Empty;
      // The first element is dereferenced here, so the group must be non-empty; a missing material
      // gives an empty material name.
      string materialName = group.FirstOrDefault().Material == null ? string.Empty : group.FirstOrDefault().Material.Name;

      string diameters = string.Empty;
      double diameter = 0;
      double diameter2 = 0;
      double length = 0;
      int numberOfBars = 0;
      bool isStirrup = false;

      var firstReinf = group.FirstOrDefault();
      // Name, type text and diameters come from the first parameter kind the containing group
      // carries, tested in the order below; with no group or no listed kind, name and type stay
      // empty and both diameters stay 0.
      var group2d = model.Member.Groups.FirstOrDefault(g => g.Members.Any(m => m.Equals(firstReinf)));

      IList<double> diameterList;

      if (group2d != null)
      {
        if (group2d.HasAttribute<IReinforcementNetParam>())
        {
          // Every branch expects a parameter whose OperationId matches opId, or the offset id used
          // further down, and reads it without a null check.
          var param = group2d.GetAttributesOfType<IReinforcementNetParam>().FirstOrDefault(a => a.OperationId == opId);
          name = param.Name;
          type = Resources.NetReinfInWall;
          diameters = param.Diameters;
          var num = param.Number;
          // Net diameters are a space-separated string. The first two tokens are parsed with
          // invariant culture, allowing only a decimal point; e.g. "8 10" gives 8 and 10. A token
          // that fails, such as "8,5", falls back to the first bar's diameter.
          var diameterInStrings = diameters.Split(' ');
          if (diameterInStrings.Length > 0)
          {
            if (!double.TryParse(diameterInStrings[0], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out diameter))
              diameter = group.FirstOrDefault().Diameter;
          }
          if (diameterInStrings.Length > 1)
          {
            if (!double.TryParse(diameterInStrings[1], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out diameter2))
              diameter2 = group.FirstOrDefault().Diameter;
          }
        }
        else if (group2d.HasAttribute<ISingleReinfBarParam>())
        {
          var param = group2d.GetAttributesOfType<ISingleReinfBarParam>().FirstOrDefault(a => a.OperationId == opId);
          name = param.Name;
          type = Resources.SingleReinfBar;
          diameter = param.Diameter;
          var num = param.Number;
          // Length is filled only for single bars, taken from the first polyline.
          if (polylineList != null && polylineList.Count > 0)
          {
            length = GeomOperation.GetLength(polylineList.FirstOrDefault());
          }
        }
        else if (group2d.HasAttribute<IReinfAroundOpeningParam>())
        {
          var param = group2d.GetAttributesOfType<IReinfAroundOpeningParam>().FirstOrDefault(a => a.OperationId == opId);
          name = param.Name;
          diameter = param.Diameter;
          var num = param.Number;
          if (param.MasterDevice is FixingDevicePoint2D)
          {
            type = Resources.ReinforcementAroundPatch;
          }
          else
          {
            type = Resources.ReinfAroundOpening;
          }
          // Diagonal bars set diameter2; when it differs from diameter, the diameter list below is
          // taken per bar instead of being uniform.
          if (param.AddDiagonalReinforcement)
          {
            type += string.Format(" ({0})", Resources.DiagonalReinforcement);
            diameter2 = param.DiagonalDiameter;
          }
        }
        else if (group2d.HasAttribute<IGroupReinfBarsParam>())
        {
          var param = group2d.GetAttributesOfType<IGroupReinfBarsParam>().FirstOrDefault(a => a.OperationId == opId);
          name = param.Name;
          type = Resources.GroupReinfBars;
          diameter = param.ReinforcementBar.Diameter;
          // Only the bar group sets numberOfBars; every other kind passes 0.
          numberOfBars = param.NumberOfBars;
          var num = param.NumberOfBars;
        }
        else if (group2d.HasAttribute<IGroupOfStirrupsParam>())
        {
          var param = group2d.GetAttributesOfType<IGroupOfStirrupsParam>().FirstOrDefault(a => a.OperationId == opId);
          name = param.Name;
          type = Resources.GroupOfStirrups;
          diameter = param.Diameter;
          // This flag makes the method return a StirrupVM instead of a plain ReinforcementVM.
          isStirrup = true;
        }
        else if (group2d.HasAttribute<IReinfAroundDeviceParam>())
        {
          var param = group2d.GetAttributesOfType<IReinfAroundDeviceParam>().FirstOrDefault(a => a.OperationId == opId);
          name = param.Name;
          type = Resources.HangingAroundPatch;
          diameter = param.Diameter;
          var num = param.Number;
        }
        else if (group2d.HasAttribute<IInclinedReinfBarParam>())
        {
          var param = group2d.GetAttributesOfType<IInclinedReinfBarParam>().FirstOrDefault(a => a.OperationId == opId);
          name = param.Name;
          type = Resources.ReinfBarInclined;
          diameter = param.Diameter;
          var num = param.Number;
        }
        else if (group2d.HasAttribute<IPointSupportDistributedParam>())
        {
          // Distributed point supports and partially loaded areas are matched against opId minus
          // 10000, prestressing tendon data below against opId minus 20000.
          var param = group2d.GetAttributesOfType<IPointSupportDistributedParam>().FirstOrDefault(a => a.OperationId == (opId - 10000));
          name = param.Name;
          type = Resources.DistributedPointSupport;
          diameter = param.BarDiameter;
          var num = param.NumOfBarsInLayer;
        }
        else if (group2d.HasAttribute<IPartiallyLoadedAreaParam>())
        {
          var param = group2d.GetAttributesOfType<IPartiallyLoadedAreaParam>().FirstOrDefault(a => a.OperationId == (opId - 10000));
          name = param.Name;
          type = Resources.PointLoad;
          diameter = param.BarDiameter;
          var num = param.NumOfBarsInLayer;
        }
        else if (group2d.HasAttribute<IPrestressingTendonDataParam>())
        {
          var param = group2d.GetAttributesOfType<IPrestressingTendonDataParam>().FirstOrDefault(a => a.OperationId == (opId - 20000));
          name = param.Name;
          type = Resources.PointLoad;
          var num = param.BegAnchor.AnchorNumOfBarsInLayer;
          // diameter stays 0 here while diameter2 is 1, so the equality test below fails and the
          // diameter list is taken per bar from the helper.
          diameter2 = 1;
        }
      }
      
      // Without given polylines, they are read from the stored attributes and not moved to zero
      // depth.
      if (polylineList == null)
        polylineList = StaticHelperMethodsFor3DScene.GetPolylineListFromAttributes(group.Select(r => r as Model2DBase).ToList(), false);

      diameterList = new List<double>();
      // A uniform list is used when there is no second diameter or both are equal; e.g. diameter
      // 12, diameter2 0 and three polylines give [12, 12, 12], while 8 and 10 go to the helper.
      if (diameter2.IsZero() || diameter.IsEqual(diameter2))
      {
        foreach (var pl in polylineList)
        {
          diameterList.Add(diameter);
        }
      }
      else
      {
        diameterList = StaticHelperMethodsFor3DScene.GetDiameterListFromReinforcementList(group, polylineList);
      }

      if (isStirrup)
        return new StirrupVM(group, polylineList, diameterList, opId, name, type, materialName, diameter, diameter2, length, numberOfBars);
      else
        return new ReinforcementVM(group, polylineList, diameterList, opId, name, type, materialName, diameter, diameter2, length, numberOfBars);

    }

    /// <summary>
    /// Returns TRUE if user whats to move to z-coordinates to zero
    /// </summary>    
    private bool AssesMoveToZero(IDRModel2D model, IGrouping<int, Reinforcement2D> group, DRDSceneBuilderSetup setup)
    {
      ////find group that contains reinforcement
      var firstReinf = group.FirstOrDefault();

      // The first bar's containing group is looked up; a stirrup group returns false before the
      // drawing flag is checked.
      var group2d = model.Member.Groups.FirstOrDefault(g => g.Members.Any(m => m.Equals(firstReinf)));

      if (group2d != null)
      {
        if (group2d.HasAttribute<IGroupOfStirrupsParam>())
          return false;
      }

      // For every non-stirrup group the result depends on this flag alone; e.g. a bar group in 1D
      // drawing returns true.
      if (setup.DrawSetup.Full3DMember1DDrawing)
        return false; //do not move it to zero you have to show proper location in the cross-section

      return true;
    }

    /// <summary>
    /// Add arrow showing the direction in which bars are added to the group
    /// </summary>
    private static void AddVectorArrow(IGroupReinfBarsParam groupParam, IPolyLine2D inputPolylineWithoutEnds, IDRModel2D model, IDataModel target, List<IModelItem> cache)
    {
      if (inputPolylineWithoutEnds == null || groupParam == null)
        return;

      // The direction in which bars are added comes from the parameters; multiplicator is -1 for
      // any distance type other than Distance0, flipping both the arrow offset and its direction.
      Vector vector = groupParam.GetVectorToAddBarsInGroup(inputPolylineWithoutEnds);
      double multiplicator = groupParam.TypeBarDistance == TypeBarDistanceVector.Distance0 ? 1 : -1;

      // The offset from the polyline start is 0.5 × ratio times the vector; e.g. a scale dimension
      // of 5 gives ratio 2 and an offset of one vector length.
      double ratio = model.Member.GetDimensionToCalcScale(true) / 2.5;
      Point point = multiplicator * 0.0005 * 1000 * ratio * vector + (Point)inputPolylineWithoutEnds.StartPoint;

      // 2D X and Y become 3D X and Z, with the arrow at depth Y = 0.
      IPoint3D positionPoint3DArrow = new Point3D(point.X, 0, point.Y);
      Vector pointVector = multiplicator * vector;
      Vector3D directionVector3DArrow = new Vector3D(pointVector.X, 0, pointVector.Y);

      AuxiliaryArrowReinfVectorVM reinforcementVectorVM = new AuxiliaryArrowReinfVectorVM(positionPoint3DArrow, directionVector3DArrow, ratio);
      target.AddDataElement(reinforcementVectorVM);
      cache.Add(reinforcementVectorVM);
    }

    /// <summary>
    /// Add arrow showing the direction of the bar
    /// </summary>
    private static void AddDirectionArrow(IPolyLine2D inputPolylineWithoutEnds, IDRModel2D model, IDataModel target, List<IModelItem> cache)
    {
      // Nothing is added for a null or empty polyline, which also keeps the LastOrDefault call
      // below from returning null.
      if (inputPolylineWithoutEnds == null || inputPolylineWithoutEnds.Segments.Count == 0)
        return;
      IdaComPoint2D start = inputPolylineWithoutEnds.StartPoint;
      IdaComPoint2D end = inputPolylineWithoutEnds.Segments.LastOrDefault().EndPoint;

      IdaComPoint2D middle = new IdaComPoint2D((start.X + end.X) / 2, (start.Y + end.Y) / 2);
      // The vector points from the end back to the start and is normalized; orthVector is that
      // vector rotated by -90 degrees.
      Vector vector = new Vector(start.X - end.X, start.Y - end.Y);
      vector.Normalize();
      Vector orthVector = vector.Rotate(-90);

      // E.g. a scale dimension of 5 gives ratio 1, an arrow length of 0.5 and a side offset of
      // 0.125, so the arrow sits at the midpoint moved 0.125 along orthVector and 0.25 along
      // vector.
      double ratio = model.Member.GetDimensionToCalcScale(true) / 5;

      double ratioToArrowLength = 1000 * ratio * 0.0005;
      double ratioToArrowJoinToReinf = ratioToArrowLength * 0.25;

      IdaComPoint2D point = middle + (ratioToArrowJoinToReinf) * orthVector + (ratioToArrowLength) * vector * 0.5;

      IPoint3D positionPoint3DArrow = new Point3D(point.X, 0, point.Y);
      Vector3D directionVector3DArrow = new Vector3D(vector.X, 0, vector.Y);

      AuxiliaryArrowReinfVectorVM reinforcementVectorVM = new AuxiliaryArrowReinfVectorVM(positionPoint3DArrow, directionVector3DArrow, ratio);
      target.AddDataElement(reinforcementVectorVM);
      cache.Add(reinforcementVectorVM);
    }

    private static void AddAnchorageArrow(double relPosition, IPolyLine3D inputPolyline, IDRModel2D model, IDataModel target, List<IModelItem> cache)
    {
      // Only the two ends are supported; any other relPosition, a null polyline or one without
      // segments adds nothing.
      if (inputPolyline == null || !inputPolyline.Segments.Any() || !(relPosition.IsEqual(0) || relPosition.IsEqual(1)))
        return;

      var localPolyline = new PolyLine3D(inputPolyline);
      var pointPosition3d = GeomOperation.GetPointOnPolyLine(inputPolyline, relPosition);

      // At the start the first segment is reversed, so at both ends the arrow points away from the
      // bar.
      System.Windows.Media.Media3D.Vector3D directionVector3DArrow = GeomOperation.GetDirection(relPosition.IsZero() ? GeomOperation.Reverse(localPolyline.Segments.FirstOrDefault()) : localPolyline.Segments.LastOrDefault());
      double ratio = model.Member.GetDimensionToCalcScale(true) / 4;

      // E.g. a scale dimension of 4 gives ratio 1 and moves the arrow 0.5 direction lengths beyond
      // the end point.
      var translation = 1000 * ratio * 0.0005 * directionVector3DArrow;
      IPoint3D positionPoint3DArrow = new Point3D(pointPosition3d.X + translation.X, pointPosition3d.Y + translation.Y, pointPosition3d.Z + translation.Z);

      AuxiliaryArrowAnchorageVM anchorageArrowVM = new AuxiliaryArrowAnchorageVM(positionPoint3DArrow, directionVector3DArrow.ToIndoVector3D(), ratio);
      target.AddDataElement(anchorageArrowVM);
      cache.Add(anchorageArrowVM);
    }

    private static void AddAnchoragePlate(double relPosition, IPolyLine3D inputPolyline, IDRModel2D model, IDataModel target, List<IModelItem> cache, double barDiameter, bool selected)
    {
      if (inputPolyline == null || !inputPolyline.Segments.Any() || !(relPosition.IsEqual(0) || relPosition.IsEqual(1)))
        return;

      // Plate size follows the bar diameter d: a square 1.5 d on each side and 0.35 d thick; e.g.
      // d = 0.02 gives 0.03 × 0.03 and 0.007.
      double thickness = barDiameter * 0.35;
      CreateAnchorPlateGeometry(relPosition,  inputPolyline, barDiameter * 1.5, barDiameter * 1.5, thickness, out Point3D midPt, out List<IPolyLine3D> plList);
      
      PlannarAnchoragePlateVM anchoragePlateVM = new PlannarAnchoragePlateVM(plList, selected, string.Empty, midPt, thickness);
      target.AddDataElement(anchoragePlateVM);
      cache.Add(anchoragePlateVM);
    }

    private static void AddTendonAnchoragePlate(PostTendon2D tendon, IDataModel target, List<IModelItem> cache)
    {
      double thickness = 0.01;//0.01m, it shoud be as a height of anchor from structural properties
      // Each anchor that is present adds a plate at the start (0) or end (1) of the tendon
      // geometry placed at depth 0, sized by that anchor's height and width.
      if (tendon.AnchorBegin != null)
      {
        CreateAnchorPlateGeometry(0, tendon.Geometry.ConvertTo3D(0), tendon.AnchorBegin.Height, tendon.AnchorBegin.Width, thickness, out Point3D midPt, out List<IPolyLine3D> plList);
        var anchor = new TendonAnchorPlateVM(plList, false, string.Empty, midPt, thickness);
        target.AddDataElement(anchor);
        cache.Add(anchor);
      }
      if (tendon.AnchorEnd != null)
      {
        CreateAnchorPlateGeometry(1, tendon.Geometry.ConvertTo3D(0), tendon.AnchorEnd.Height, tendon.AnchorEnd.Width, thickness, out Point3D midPt, out List<IPolyLine3D> plList);
        var anchor = new TendonAnchorPlateVM(plList, false, string.Empty, midPt, thickness);
        target.AddDataElement(anchor);
        cache.Add(anchor);
      }
    }

    private static void CreateAnchorPlateGeometry(double relPosition, IPolyLine3D inputPolyline, double height, double width, double thickness, out Point3D midPt, out List<IPolyLine3D> plList)
    {

      // relPosition is not checked here, so callers must pass 0 or 1; a polyline without segments
      // is also not guarded in this method.
      var localPolyline = new PolyLine3D(inputPolyline);
      var pointPosition3d = GeomOperation.GetPointOnPolyLine(inputPolyline, relPosition);
      // Unit direction along the bar at the chosen end, pointing outward because the first segment
      // is reversed at the start.
      Vector3D directionBar = GeomOperation.GetDirection(relPosition.IsZero() ? GeomOperation.Reverse(localPolyline.Segments.FirstOrDefault()) : localPolyline.Segments.LastOrDefault()).ToIndoVector3D().Normalize;
      // A quarter turn about the global Y axis gives the direction across the bar in the X–Z
      // plane, along which the plate height extends.
      Vector3D dirBarRot = directionBar.Rotate(new Vector3D(0, 1, 0), 0.5 * Math.PI);
      var h05 = 0.5*height;
      var w05 = 0.5*width;
      var t05 = 0.5*thickness;

      // The plate centre lies half the thickness beyond the bar end, so the plate sits outside the
      // bar rather than centred on its end.
      midPt = new Point3D(pointPosition3d.X + directionBar.DirectionX * t05,
                          pointPosition3d.Y + directionBar.DirectionY * t05,
                          pointPosition3d.Z + directionBar.DirectionZ * t05);

      var dirHeight = dirBarRot * h05;
      var dirHeightBack = dirBarRot * h05 * -1;

      // The top and bottom points lie h/2 either side of the centre; the corners then add ±w/2 in
      // global Y, giving a height × width rectangle perpendicular to the bar, e.g. h = w = 0.03
      // puts each corner 0.015 from the centre both ways.
      var topPt = new Point3D(midPt.X + dirHeight.DirectionX,
                          midPt.Y + dirHeight.DirectionY,
                          midPt.Z + dirHeight.DirectionZ);
      var downPt = new Point3D(midPt.X + dirHeightBack.DirectionX,
                          midPt.Y + dirHeightBack.DirectionY,
                          midPt.Z + dirHeightBack.DirectionZ);
      var pl = GeomOperation.GetPolylineFromPointList(
        new List<IPoint3D>() {
          new Point3D(topPt.X, topPt.Y + w05, topPt.Z), new Point3D(topPt.X, topPt.Y - w05, topPt.Z),
          new Point3D(downPt.X, downPt.Y - w05, downPt.Z),  new Point3D(downPt.X, downPt.Y + w05, downPt.Z) },
        true);

      // The rectangle outline is the only polyline returned; thickness only shifts the centre and
      // is passed on separately to the view model.
      plList = new List<IPolyLine3D>() { pl };
    }
  }
}
