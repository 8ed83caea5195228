/*
 * Turns region and polyline geometry and command identifiers into default library item data for
 * the editor, and finds the geometry items that depend on a given one. Each builder asks the
 * owner's LibDataFactory for the item type, takes its default design data, fills it with workspace
 * defaults such as the first matching material, and converts it back with FromDRD. A region yields
 * a wall, or a diaphragm when no wall data is available, plus one opening per hole. A polyline
 * yields one reinforcement bar group or one prestressing tendon, with arc segments discretized
 * first. Dependency lookup dispatches on the item's command GUID and reads myWsData.Geometry, so
 * the workspace data must be loaded first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.GeometricItems;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;


namespace DRDModeler.DRDPlugIn
{
  public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable,
    IDRDEditorContext, IDRDesignDataRepository
  {
    /// <summary>
    /// Creates the item type for commandGuid, lets the type-specific SetDefault method fill its
    /// default design data, and converts the result back to library data. Returns null when the
    /// type offers no default design data. Only the first matching branch of the type-test chain
    /// runs, and data of a type not listed is converted unchanged. commandName reaches only the 1D
    /// member, hanging and frame joint setters.
    /// </summary>
    public LibItemData GetDefaultCommandLibData(Guid commandGuid, StringParam commandName)
    {
      ILibDataItem libDataItem = myOwner.LibDataFactory.CreateType(commandGuid);
      IDRDesignCmdData drDesignData = libDataItem.GetDefaultDRDesignData();
      if (drDesignData == null)
        return (LibItemData)null;
      if (drDesignData is WallData)
        this.SetDefaultWallData(drDesignData as WallData);
      else if (drDesignData is DiaphragmData)
        this.SetDefaultDiaphragmData(drDesignData as DiaphragmData);
      else if (drDesignData is OpeningData)
        this.SetDefaultOpeningData(drDesignData as OpeningData);
      else if (drDesignData is Member1DData)
        this.SetDefaultMember1DData(drDesignData as Member1DData, commandName);
      else if (drDesignData is RectBearingPlateData)
        this.SetDefaultRectBearingPlateData(drDesignData as RectBearingPlateData, true, -1);
      else if (drDesignData is PointSupportData)
        this.SetDefaultPointSupportData(drDesignData as PointSupportData);
      else if (drDesignData is PointSupportDistributedData)
        this.SetDefaultDistributedPointSupportData(drDesignData as PointSupportDistributedData);
      else if (drDesignData is LineSupportData)
        this.SetDefaultLineSupportData(drDesignData as LineSupportData);
      else if (drDesignData is SingleReinfBarData)
        this.SetDefaultSingleReinfBarData(drDesignData as SingleReinfBarData);
      else if (drDesignData is GroupReinfBarsData)
        this.SetDefaultGroupReinfBarsData(drDesignData as GroupReinfBarsData);
      else if (drDesignData is ReinforcementNetData)
        this.SetDefaultReinforcementNetData(drDesignData as ReinforcementNetData);
      else if (drDesignData is ReinfAroundOpeningData)
        this.SetDefaultReinfAroundOpeningData(drDesignData as ReinfAroundOpeningData);
      else if (drDesignData is GroupOfStirrupsData)
        this.SetDefaultGroupOfStirrupsData(drDesignData as GroupOfStirrupsData);
      else if (drDesignData is ReinfAroundDeviceData)
        this.SetDefaultReinfAroundDeviceData(drDesignData as ReinfAroundDeviceData);
      else if (drDesignData is InclinedReinfBarData)
        this.SetDefaultInclinedReinfBarDataData(drDesignData as InclinedReinfBarData);
      else if (drDesignData is LoadCaseData)
        this.SetDefaultLoadCaseData(drDesignData as LoadCaseData);
      else if (drDesignData is CombinationData)
        this.SetDefaultCombinationData(drDesignData as CombinationData);
      else if (drDesignData is PointLoadData)
        this.SetDefaultPointLoadData(drDesignData as PointLoadData);
      else if (drDesignData is LineLoadData)
        this.SetDefaultLineLoadData(drDesignData as LineLoadData);
      else if (drDesignData is SurfaceLoadData)
        this.SetDefaultSurfaceLoadData(drDesignData as SurfaceLoadData);
      else if (drDesignData is DappedEndData)
        this.SetDefaultDappedEndData(drDesignData as DappedEndData);
      else if (drDesignData is HangingData)
        this.SetDefaultHangingData(drDesignData as HangingData, commandName);
      else if (drDesignData is FixingDeviceData)
        this.SetDefaultFixingDeviceData(drDesignData as FixingDeviceData);
      else if (drDesignData is FrameJointData)
        this.SetDefaultFrameJointData(drDesignData as FrameJointData, commandName);
      else if (drDesignData is PartiallyLoadedAreaData)
        this.SetDefaultPartiallyLoadedAreaData(drDesignData as PartiallyLoadedAreaData, -1);
      else if (drDesignData is PrestressingTendonData)
        this.SetDefaultPrestressingTendonData(drDesignData as PrestressingTendonData);
      return libDataItem.FromDRD(drDesignData, (StringParam)null);
    }

    /// <summary>
    /// Builds the library data for a body from region: the outline becomes a wall, or a diaphragm
    /// when the wall type gives no WallData, followed by one opening per hole in region.Openings.
    /// Returns null for a null region, an outline of fewer than three segments, no workspace data,
    /// or when neither default data is available. Example: an outline with two openings yields up
    /// to three items, the body first.
    /// </summary>
    public List<LibItemData> GetDefaultCommandLibDataFromRegion(Region region)
    {
      if (region == null || region.Outline.Segments.Count < 3 || this.myWsData == null)
        return (List<LibItemData>)null;
      ILibDataItem fromType = this.myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateWallCommandGuid);
      if (fromType.GetDefaultDRDesignData() is WallData drDesignData)
      {
        List<LibItemData> source = new List<LibItemData>();
        int num;
        // The first concrete material in the workspace's enumeration order is referenced as "#"
        // plus its Id, so Id 7 gives "#7"; with no concrete material the default material name
        // stays.
        if (this.myWsData.Materials.Values.FirstOrDefault<MaterialData>((Func<MaterialData, bool>) (m => m.IdMprl.Type == MaterialType.Concrete)) is MaterialData materialData)
        {
            WallData wallData = drDesignData;
            num = materialData.Id;
            string str = "#" + num.ToString();
            wallData.MaterialName = str;
        }
        drDesignData.ShapeCode = 1;
        drDesignData.GeneralShape = region.Outline;
        // The body is added before any opening, so callers find it at index 0.
        source.Add(fromType.FromDRD((IDRDesignCmdData) drDesignData, (StringParam) null));
        if (region.Openings != null && region.Openings.Count > 0)
        {
          foreach (Polyline opening in region.Openings)
          {
            // A fresh item type is created for each opening, and an opening whose default data is
            // not OpeningData is left out of the list without notice.
            ILibDataItem fromType2 = this.myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateOpeningCommandGuid);
            if (fromType2.GetDefaultDRDesignData() is OpeningData drDesignData2)
            {
              drDesignData2.ShapeCode = 1;
              drDesignData2.GeneralShape = opening;
              source.Add(fromType2.FromDRD((IDRDesignCmdData) drDesignData2, (StringParam) null));
            }
          }
        }
        return source;
      }
      // Reached only when the wall type offers no WallData; the diaphragm path then repeats the
      // same material, shape and opening steps.
      fromType = this.myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateDiaphragmCommandGuid);
      if (!(fromType.GetDefaultDRDesignData() is DiaphragmData drDesignData1))
        return (List<LibItemData>) null;
      List <LibItemData> source1 = new List<LibItemData>();
        int materialId;
        if (this.myWsData.Materials.Values.FirstOrDefault<MaterialData>((Func<MaterialData, bool>) (m => m.IdMprl.Type == MaterialType.Concrete)) is MaterialData materialData1)
        {
            DiaphragmData diaphragmData = drDesignData1;
            materialId = materialData1.Id;
            string str = "#" + materialId.ToString();
            diaphragmData.MaterialName = str;
        }
        drDesignData1.ShapeCode = 1;
        drDesignData1.GeneralShape = region.Outline;
        source1.Add(fromType.FromDRD((IDRDesignCmdData) drDesignData1, (StringParam) null));
      if (region.Openings != null && region.Openings.Count > 0)
      {
        foreach (Polyline opening in region.Openings)
        {
          ILibDataItem fromType3 = this.myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateOpeningCommandGuid);
          if (fromType3.GetDefaultDRDesignData() is OpeningData drDesignData3)
          {
            drDesignData3.ShapeCode = 1;
            drDesignData3.GeneralShape = opening;
            source1.Add(fromType3.FromDRD((IDRDesignCmdData) drDesignData3, (StringParam) null));
          }
        }
      }
      return source1;
    }

        /// <summary>
        /// Builds one group of reinforcement bars along the polyline in Item1, with Item2 as the
        /// bar diameter. Returns null when the polyline is missing or has fewer than two segments,
        /// when no workspace data is loaded, or when the type offers no GroupReinfBarsData.
        /// </summary>
        public LibItemData GetDefaultReinfBarCommandDataFromPolylines(Tuple<Polyline, double> polylineWidth)
        {
            if (polylineWidth.Item1 == null || polylineWidth.Item1.Segments.Count < 2 || myWsData == null)
                return null;
            Polyline polyline = polylineWidth.Item1;
            // Only PolyArc segments trigger this: the polyline is converted, discretized into
            // points with the value 15 passed to the helper, and rebuilt as a polyline that is
            // open or closed as the contour was.
            if (polylineWidth.Item1.Segments.Any(s => s.Type == SegmentType.PolyArc))
            {
                var contour = Geometry2DConvertor.Convert(polylineWidth.Item1);
                var discretizedPoints = ReinforcementHelper.GetDiscretizePolyLine(contour, Convert.ToInt32(15));
                polyline = Geometry2DConvertor.Convert(Member2DHelper.GetPolyLine(discretizedPoints, contour.IsClosed));
            }
            ILibDataItem item = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid);
            GroupReinfBarsData groupReinfBarsData = item.GetDefaultDRDesignData() as GroupReinfBarsData;
            if (groupReinfBarsData == null)
                return null;
            // The first threaded rebar material in enumeration order is used; without one the
            // default material name stays.
            var matData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.CB_REBAR_THREADED_14399);
            if (matData != null)
                groupReinfBarsData.MaterialName = "#" + matData.Id.ToString();
            groupReinfBarsData.ReinforcementBar.TypeShapeInput = TypeShapeInput.Line;
            groupReinfBarsData.ReinforcementBar.LineReinfTypeInput = LineReinfTypeInput.InputDataGivenByLine;
            groupReinfBarsData.ReinforcementBar.GeneralLine = polyline;
            groupReinfBarsData.ReinforcementBar.UserDiameterOfMandrel = true;
            groupReinfBarsData.ReinforcementBar.DiameterOfMandrel = 0.0;
            groupReinfBarsData.NumberOfBars = 1;
            // A width within 1e-9 of zero keeps the type's default diameter; for example 0.016
            // becomes the diameter, while 0.0 leaves it unchanged.
            if (!polylineWidth.Item2.IsZero(1e-9))
                groupReinfBarsData.ReinforcementBar.Diameter = polylineWidth.Item2;
            return item.FromDRD(groupReinfBarsData, null);
        }

        /// <summary>
        /// Builds one prestressing tendon along Item1 with workspace defaults and fixed anchor
        /// defaults; Item2 is not read. Returns null under the same input checks as the bar
        /// builder, or when the type offers no PrestressingTendonData.
        /// </summary>
        public LibItemData GetDefaultTendonCommandDataFromPolylines(Tuple<Polyline, double> polylineWidth)
        {
            if (polylineWidth.Item1 == null || polylineWidth.Item1.Segments.Count < 2 || myWsData == null)
                return null;
            Polyline polyline = polylineWidth.Item1;
            // Both PolyArc and PolyPointArc segments trigger discretization here; a sigma is
            // collected per segment, paired with the contour, passed with the value 5 to the
            // tendon discretizer, and its two results are converted back into a polyline.
            if (polylineWidth.Item1.Segments.Any(s => s.Type == SegmentType.PolyArc || s.Type == SegmentType.PolyPointArc))
            {
                var contour = Geometry2DConvertor.Convert(polylineWidth.Item1);
                var sigmas = new List<double>();
                // Seeds sigma for the segment types the switch does not read. Each such segment
                // then gets 1e+9 rather than the sigma of an earlier arc segment.
                // The sigmas list always has one entry per segment, so it stays aligned with the
                // contour.
                double sigma = 1e+9;
                for (int i = 0; i < polylineWidth.Item1.Segments.Count; i++)
                {
                    var segment = polylineWidth.Item1.Segments[i];
                    sigma = 1e+9;
                    switch (segment.Type)
                    {
                        case SegmentType.PolyArcData:
                        case SegmentType.PolyArcSigma:
                            // The code relies on arc-data and arc-sigma segments carrying their
                            // sigma at parameter index 2 and point arcs at index 5, so those
                            // segments must have at least that many parameters.
                            sigma = segment.Parameters[2];
                            break;
                        case SegmentType.PolyPointArc:
                            sigma = segment.Parameters[5];
                            break;
                    }
                    sigmas.Add(sigma);
                }
                var polySigm = new Tuple<IPolyLine2D, IList<double>>(contour, sigmas);
                var discretizedPoints = TendonHelper.GetDiscretizePolyLine(polySigm, 5);
                polyline = Geometry2DConvertor.Convert(discretizedPoints.Item1, discretizedPoints.Item2);
            }
            ILibDataItem item = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreatePrestressingTendonCommandGuid);
            PrestressingTendonData prestressingTendonData = item.GetDefaultDRDesignData() as PrestressingTendonData;
            if (prestressingTendonData == null)
                return null;
            var matData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.PB_TENDON_16822);
            if (matData != null)
                prestressingTendonData.MaterialName = "#" + matData.Id.ToString();
            prestressingTendonData.TypeShapeInput = TypeShapeInput.Line;
            prestressingTendonData.LineReinfTypeInput = LineReinfTypeInput.InputDataGivenByLine;
            prestressingTendonData.GeneralLine = polyline;
            // Decodes the load commands one by one and stores the Id of the first load case whose
            // calculation type is ConstGroupI, stopping there; without a match LoadCaseId keeps
            // its default.
            foreach (
                var cmdData in
                    myWsData.Loads.Where(
                        w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0))
            {
                var loadCmdData =
                    myOwner.LibDataFactory.CreateType(cmdData.Value.CommandId).ToDRD(cmdData.Value.Data, null) as
                        LoadCaseData;
                if (loadCmdData != null && loadCmdData.CalcCaseType == CalcCaseType.ConstGroupI)
                {
                    prestressingTendonData.LoadCaseId = cmdData.Value.Id;
                    break;
                }
            }
            prestressingTendonData.Calculated = false;
            prestressingTendonData.Number = 1;
            prestressingTendonData.NumberOfStrandsInLayer = 1;
            prestressingTendonData.PrestressingTendonType = PrestressingTendonType.HI_STR_SEVEN_WIRE_RELAXATION_CLASS_2;
            // Both end sigmas get the same 1e+9 that segments without their own sigma receive
            // above.
            prestressingTendonData.BegPointSigma = 1e+9;
            prestressingTendonData.EndPointSigma = 1e+9;
            // Both anchors receive identical defaults: width and depth 0.2, bar diameter 0.02,
            // layer spacing 0.06, two bars per layer, and an angle of Math.Atan(2), about 1.107
            // radians or 63.4 degrees.
            prestressingTendonData.BegAnchor.AnchorWidth = 0.2;
            prestressingTendonData.BegAnchor.AnchorPLA = false;
            prestressingTendonData.BegAnchor.AnchorDepth = 0.2;
            prestressingTendonData.BegAnchor.AnchorAngle = Math.Atan(2e0);
            prestressingTendonData.BegAnchor.AnchorBarMaterialName = "B500 B";
            prestressingTendonData.BegAnchor.AnchorBarDiameter = 0.02;
            prestressingTendonData.BegAnchor.AnchorBarLayersDistance = 0.06;
            prestressingTendonData.BegAnchor.AnchorNumOfBarsInLayer = 2;
            prestressingTendonData.EndAnchor.AnchorWidth = 0.2;
            prestressingTendonData.EndAnchor.AnchorPLA = false;
            prestressingTendonData.EndAnchor.AnchorDepth = 0.2;
            prestressingTendonData.EndAnchor.AnchorAngle = Math.Atan(2e0);
            prestressingTendonData.EndAnchor.AnchorBarMaterialName = "B500 B";
            prestressingTendonData.EndAnchor.AnchorBarDiameter = 0.02;
            prestressingTendonData.EndAnchor.AnchorBarLayersDistance = 0.06;
            prestressingTendonData.EndAnchor.AnchorNumOfBarsInLayer = 2;
            return item.FromDRD(prestressingTendonData, null);
        }

    /// <summary>
    /// Public entry for dependency lookup. Returns null when the workspace or its geometry is
    /// missing, when no item has checkedItemId, or when its command is none of wall, diaphragm, 1D
    /// member, frame joint or rectangular bearing plate. checkWall is passed on as the same-type
    /// flag of the private overload.
    /// </summary>
    public List<IntParam> GetDependentGeomObject(int checkedItemId, bool checkWall)
    {
      if (this.myWsData == null || this.myWsData.Geometry == null)
        return (List<IntParam>) null;
      GeomData checkedItem = this.myWsData.Geometry.Values.FirstOrDefault<GeomData>((Func<GeomData, bool>) (m => m.Id == checkedItemId));
      if (checkedItem == null)
        return (List<IntParam>) null;
      if (checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 || checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 || checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
        return this.GetDependentGeomObject(checkedItem, checkWall);
      // For a frame joint the joint itself is not examined further: the dependents of every 1D
      // member in the workspace are concatenated, duplicates across members are kept, and an empty
      // list rather than null comes back when nothing is found.
      if (checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0)
      {
        List<IntParam> intParamList = new List<IntParam>();
        foreach (GeomData geomData in ((IEnumerable<GeomData>) this.myWsData.Geometry.Values).Where<GeomData>((Func<GeomData, bool>) (c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)))
        {
          List<IntParam> dependentGeomObject = this.GetDependentGeomObject(geomData, checkWall);
          if (dependentGeomObject != null && dependentGeomObject.Count > 0)
            intParamList.AddRange((IEnumerable<IntParam>) dependentGeomObject);
        }
        return intParamList;
      }
      return checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0 ? this.GetDependentGeomObjectBearingPlate(checkedItem) : (List<IntParam>) null;
    }

    /// <summary>
    /// Takes the wall-style dependents of checkedItem and, for each one that is a rectangular
    /// bearing plate, appends that plate's own dependents. Iterating a ToList copy lets AddRange
    /// grow the list during the loop without invalidating the enumeration, and appended items are
    /// not scanned again, so the expansion goes only one level deep.
    /// </summary>
    private List<IntParam> GetDependentGeomObject(GeomData checkedItem, bool checkSameType)
    {
      List<IntParam> dependentGeomObjectWall = this.GetDependentGeomObjectWall(checkedItem, checkSameType);
      if (dependentGeomObjectWall != null && dependentGeomObjectWall.Count > 0)
      {
        foreach (IntParam itemId in dependentGeomObjectWall.ToList<IntParam>())
        {
          // The parameter is reused as the loop variable, so checkedItem no longer refers to the
          // original item after this line.
          checkedItem = this.myWsData.Geometry.Values.FirstOrDefault<GeomData>((Func<GeomData, bool>) (m => m.Id == itemId.Value));
          if (checkedItem != null && checkedItem.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0)
          {
            List<IntParam> bearingPlate = this.GetDependentGeomObjectBearingPlate(checkedItem);
            if (bearingPlate != null && bearingPlate.Count > 0)
              dependentGeomObjectWall.AddRange((IEnumerable<IntParam>) bearingPlate);
          }
        }
      }
      return dependentGeomObjectWall;
    }

    /// <summary>
    /// Puts checkedId first, followed by any checkedItemIds, and passes the combined list to the
    /// list overload; a null checkedItemIds just yields a one-element list.
    /// </summary>
    private List<IntParam> GetDependentReinfOnGeomObject(
      int checkedId,
      List<IntParam> checkedItemIds)
    {
      List<IntParam> intParams = new List<IntParam>()
      {
        new IntParam() { Value = checkedId }
      };
      if (checkedItemIds != null)
        intParams.AddRange((IEnumerable<IntParam>) checkedItemIds);
      return this.GetDependentReinfOnGeomObject(intParams);
    }
  }
}
