/*
 * Builds dimension-line scene items for the fabrication operations of a connection model.
 * ExecuteTask first removes the items recorded in the shared cache list from the target scene. It
 * then takes either the operation currently being edited or, with a clipping box, every operation
 * key in the model parameters, and sends each operation's parameter object to drawing routines
 * chosen by the interfaces it implements. The added-member and cleat routines build DimLineVM
 * items from point chains in global coordinates and give each one an LCS for orientation. They add
 * each item to the target and to the cache, so the next run can remove it.
 */
using ConModeler.Settings.Designer;
using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Materials;
using CI.StructModelTools.Utils;
using IdeaLocalization;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Geometry;
using SyneLin.Connections.Materials;
using SyneLin.Connections.Model;
using SyneLin.Connections.StructModel;
using SyneLin.OpenModel.Loads;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.Presentation.Scene3D;
using SyneLin.Presentation.Scene3D.Model;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SyneLin.ConnectionPresenter;
using ConModeler.ConnectionPlugIn.Reports.Manager;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
  internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
  {
    public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
    {
      // The cache holds the items added by earlier runs. They are removed from the target and the
      // list is cleared before drawing, so rebuilding the scene does not pile up old dimension
      // lines.
      if (cache.Any())
      {
        target.RemoveDataElements(cache);
        cache.Clear();
      }

      var model = source.ConnectionOperations.ConnectionModel;
      // Without a connection model nothing is drawn, but the old lines have already been removed.
      if (model == null)
      {
        return;
      }

      // By default only the operation currently being edited is dimensioned, and only while the
      // active task is the operations task.
      var taskId = setup.DrawSetup.ActualTaskID;
      IEnumerable<int> operationIds = new List<int> { setup.DrawSetup.ActualIdOfOPCommand };
      // With a clipping box, every operation key in the model parameters is dimensioned and the
      // task is forced to Operations, so the check in the loop always passes.
      if (setup.DrawSetup.IsClippingBox)
      {
        taskId = TaskIdent.Operations;
        operationIds = model.Parameters.Keys;
      }

      foreach (int operationId in operationIds)
      {
        // Outside the operations task and without a clipping box, the loop draws nothing.
        if (taskId != TaskIdent.Operations)
        {
          continue;
        }

        var parts = model.PartsByOperationId(operationId);
        var beam = model.BeamByOperationId(operationId);
        // Ids of zero or below are skipped even though their parts and beam were already looked
        // up.
        if (operationId <= 0)
        {
          continue;
        }

        // A missing parameter entry returns at once, so no later id in operationIds is processed
        // in this run.
        if (!model.Parameters.ContainsKey(operationId))
        {
          return;
        }

        var param = model.Parameters[operationId];

        // The type checks are independent ifs, not else-ifs. A parameter implementing several of
        // these interfaces is therefore dimensioned by each matching routine, in this order.
        if (param is ITimberGussetPlateParam timberGussetPlate)
        {
          DrawDimensionLinesTimberGussetPlate(source, target, timberGussetPlate, beam, parts, model, cache, setup);
        }

        if (param is ITimberConnectingPlateParam timberConnectingPlate)
        {
          DrawDimensionLinesTimberConnectingPlate(source, target, timberConnectingPlate, beam, parts, model, cache, setup);
        }

        if (param is IStiffenerParam stiffener)
        {
          DrawDimensionLinesForStiffener(source, target, stiffener, parts, cache);
        }

        if (param is ITonguePlateParam tongue)
        {
          DrawDimensionLinesForTongue(source, target, tongue, parts, model, cache);
        }

        if (param is IGeneralPlateParam generalPlate)
        {
          DrawDimensionLinesForGeneralPlate(source, target, generalPlate, parts, cache);
        }

        if (param is IColumnWidenerParam widener)
        {
          DrawDimensionLinesForWidener(source, target, widener, parts, cache);
        }

        if (param is IRibParam rib)
        {
          DrawDimensionLinesForRib(source, target, rib, parts, cache);
        }

        if (param is IEndPlateParam endPlate)
        {
          DrawDimensionLinesForEndPlate(source, target, endPlate, endPlate.OperationId, parts, model, cache);
        }

        // Plate-to-plate parameters are drawn by the end-plate routine, with their own operation
        // id.
        if (param is IPlate2PlateParam plate2Plate)
        {
          DrawDimensionLinesForEndPlate(source, target, plate2Plate, plate2Plate.OperationId, parts, model, cache);
        }

        if (param is IBeamSegmentStubParam stub)
        {
          DrawDimensionLinesForStub(source, target, stub, parts, model, cache);
        }

        if (param is IEndPlateOnFlangesParam endPlateOnFlanges)
        {
          DrawDimensionLinesForEndPlateOnFlanges(source, target, endPlateOnFlanges, parts, cache);
        }

        if (param is ISpliceParam splice)
        {
          DrawDimensionLinesForSplice(source, target, splice, parts, model, cache);
        }

        if (param is IBasePlateParam basePlate)
        {
          DrawDimensionLinesBasePlate(source, target, basePlate, parts, cache);
        }

        if (param is IGussetParam gusset)
        {
          DrawDimensionLinesGusset(source, target, gusset, parts, model, cache);
        }

        if (param is IFinPlateParam finPlate)
        {
          DrawDimensionLinesFinPlate(source, target, finPlate, parts, model, cache);
        }

        // The cleat and added-member routines get the beam and setup instead of the parts list,
        // and they find their own beams in the model by operation id.
        if (param is ICleatParam cleat)
        {
          DrawDimensionLinesCleat(source, target, cleat, beam, model, cache, setup);
        }

        if (param is IPlateOpeningParam opening)
        {
          DrawDimensionLinesOpening(source, target, opening, parts, cache);
        }

        if (param is IConnectorGridParam boltGrid)
        {
          DrawDimensionLinesBoltGrid(source, target, boltGrid, parts, model, cache);
        }

        if (param is IAddedMemberParam addedMember)
        {
          DrawDimensionLinesAddedMember(source, target, addedMember, beam, model, cache, setup);
        }

        if (param is ILineSupportParam lineSupport)
        {
          DrawDimensionOfLineSupport(target, lineSupport, model, cache, setup);
        }
      }
    }

    /// <summary>
    /// Draw dimension lines for added member
    /// </summary>
    /// <param name="arg"> Connection data</param>
    /// <param name="target"> Target scene</param>
    /// <param name="param">Parameter of the added member operation</param>
    /// <param name="beam">Main beam in connection</param>
    /// <param name="model">Connection model </param>
    /// <param name="cache">List of dimension line to lookup for reusing</param>
    private void DrawDimensionLinesAddedMember(IConnectionDataRepository arg, IDataModel target, IAddedMemberParam param, IConnectedBeam beam, IConnectionModel model, List<IModelItem> cache, ConSceneBuilderSetup setup)
    {
      // The added beam is looked up by the operation id of param, so each operation in the
      // clipping-box loop gets its own member; an added beam carries that id plus 0x40000000.
      var addedBeam = arg.ConnectionOperations.ConnectionModel.Beams.Values.FirstOrDefault(b => b.OperationId == param.OperationId + 0x40000000);
      if (addedBeam == null)
      {
        return;
      }

      // A NaN local bounding-box length stops the routine, which keeps NaN coordinates out of the
      // dimension points.
      if (double.IsNaN(addedBeam.BoundingBoxInLcs.Length))
      {
        return;
      }

      var beamLcs = ((ICompoundConnectionPart)addedBeam).LCS;
      Rect bounds = addedBeam.CrossSection.Bounds;
      // The chain is lifted along the beam's local Z by the larger of the section bounds' Top and
      // Bottom, so it sits clear of the section. For example, Top -80 and Bottom 120 give a shift
      // of 120 along AxisZ.
      double maxDistance = Math.Max(bounds.Top, bounds.Bottom);
      var shift = beamLcs.AxisZ * maxDistance;
      double length1 = param.AddedMemberLen1;
      double length2 = param.AddedMemberLen2;

      Point3D startPoint;
      // With no second length and a location related to the beam begin or end, measuring starts at
      // the reference line's end point. Otherwise it starts at the start point.
      if (length2.IsZero(1e-9) && (param.LocRelatedTo == MemberRelatedTo.Begin || param.LocRelatedTo == MemberRelatedTo.End))
      {
        startPoint = new Point3D(addedBeam.ReferenceLine[0].EndPoint);
      }
      else
      {
        startPoint = new Point3D(addedBeam.ReferenceLine[0].StartPoint);
      }

      // Each offset is added to local X of the beam LCS, so it runs along the beam axis. With
      // AddedMemberLen1 100 and AddedMemberLen2 50, firstPoint lies 100 from startPoint and
      // secondPoint 150 from it, giving segments of 100 and 50.
      IPoint3D firstInLcs = beamLcs.TransformToLCS(new Point3D(startPoint));
      firstInLcs.X += length1;
      var firstPoint = new Point3D(beamLcs.TransformToGCS(firstInLcs));

      IPoint3D secondInLcs = beamLcs.TransformToLCS(new Point3D(firstPoint));
      secondInLcs.X += length2;
      var secondPoint = new Point3D(beamLcs.TransformToGCS(secondInLcs));

      // The three points form one chain with two measured segments. All three are moved by the
      // same vector, so the shift does not change the measured lengths.
      var axis = new List<IPoint3D>
      {
        GeomOperation.Add(startPoint, shift),
        GeomOperation.Add(firstPoint, shift),
        GeomOperation.Add(secondPoint, shift)
      };

      // The dimension LCS is a copy of the beam LCS turned a quarter turn about its own X axis. X
      // stays along the beam while local Y and Z trade directions, which sets the plane the line
      // is laid out in.
      var dimLinesLCS = new Matrix44(beamLcs);
      dimLinesLCS.Rotate(Math.PI / 2, dimLinesLCS.AxisX);

      var dimLinevm = new DimLineVM(new List<IList<IPoint3D>> { axis });
      dimLinevm.DimensionPosition = 0.08;
      dimLinevm.LCS = dimLinesLCS;
      target.AddDataElement(dimLinevm);
      cache.Add(dimLinevm);
    }

    #region "Cleat"

    /// <summary>
    /// Draw dimension lines for cleat
    /// </summary>
    /// <param name="arg"> Connection data</param>
    /// <param name="target"> Target scene</param>
    /// <param name="cleat">Parameter of current fabrication operation</param>
    /// <param name="beam">Main beam in connection</param>
    /// <param name="model">Connection model </param>
    /// <param name="cache">List of dimension line to lookup for reusing</param>
    private void DrawDimensionLinesCleat(IConnectionDataRepository arg, IDataModel target, ICleatParam cleat, IConnectedBeam beam, IConnectionModel model, List<IModelItem> cache, ConSceneBuilderSetup setup)
    {
      // Only beams created by this cleat operation (their id is 0x60000000 plus the sub id shifted
      // 16 bits plus the operation id) are used, and rod members are excluded, so only members
      // that carry plates can receive cleat dimensions.
      var visibleCleatBeams = arg.ConnectionOperations.ConnectionModel.Beams.Values.Where(b => (b.OperationId - 0x60000000 - (b.OperationSubId << 16)) == cleat.OperationId && b.GetType() != typeof(ConnectedBeamForRod)).ToArray();
      // With no second member and cleats on both sides, exactly two found beams are cut down to
      // the first. With a second member on both sides, exactly four are cut down to the first and
      // third. Any other count passes through unchanged.
      if (cleat.ConnectedMember2 == null && cleat.Position == PositionCode.Both)
      {
        visibleCleatBeams = visibleCleatBeams.Length == 2 ? new[] { visibleCleatBeams[0] } : visibleCleatBeams;
      }
      else if (cleat.ConnectedMember2 != null && cleat.Position == PositionCode.Both)
      {
        visibleCleatBeams = visibleCleatBeams.Length == 4 ? new[] { visibleCleatBeams[0], visibleCleatBeams[2] } : visibleCleatBeams;
      }

      // More than two remaining beams, or none, produce no cleat dimensions at all.
      if (visibleCleatBeams.Length > 2)
      {
        return;
      }

      // relToPrimaryBeam picks which bolt-point helper both lines use. When true, it also
      // suppresses the shift line drawn from the connected plate centre.
      var relToPrimaryBeam = cleat.PositionRelatedTo == PositionRelatedTo.NearestBeam;
      if (visibleCleatBeams.Length == 0)
      {
        return;
      }
      for (int j = 0; j < visibleCleatBeams.Length; j++)
      {
        var cleatBeam = visibleCleatBeams[j];
        bool isTubeOrCircleBar = cleatBeam.CrossSection.CrossSectionType == CrossSectionType.Tubular_RHS || cleatBeam.CrossSection.CrossSectionType == CrossSectionType.Circle_Solid;
        var boundingBox = cleatBeam.BoundingBoxInLcs;
        IPlate connectedPlate = null;
        IList<IPlate> plates;

        // The first or only cleat beam is measured against the first member's part, falling back
        // to ConnectedPlate when that part is not a plate. The second beam uses the second
        // member's part. If connectedPlate ends up null, that beam's plates get no lines.
        if (visibleCleatBeams.Length == 1 ||
          (visibleCleatBeams.Length == 2 && j == 0))
        {
          connectedPlate = (cleat.ConnectedMemberPart as IPlate) ?? cleat.ConnectedPlate;
        }
        else if (visibleCleatBeams.Length == 2 && j == 1)
        {
          connectedPlate = cleat.ConnectedMember2Part as IPlate;
        }

        // For the hollow stub section only the first and last plates are dimensioned; other
        // sections use all their plates.
        if (cleatBeam.CrossSection.CrossSectionType == CrossSectionType.TubularHollowStub_SHS_I)
        {
          plates = new List<IPlate>
            {
                cleatBeam.Plates.Values.First(),
                cleatBeam.Plates.Values.Last()
            };
        }
        else
        {
          plates = ((ICompoundConnectionPart)cleatBeam).Plates.Values.ToList();
        }

        for (int i = 0; i < plates.Count; i++)
        {
          IList<IList<IPoint3D>> pointsToDraw = new List<IList<IPoint3D>>();
          IList<IList<IPoint3D>> pointsToDraw1 = new List<IList<IPoint3D>>();
          IList<IPoint3D> firstAxis = new List<IPoint3D>();
          IList<IPoint3D> axis1 = new List<IPoint3D>();
          IList<IPoint3D> secondAxis = new List<IPoint3D>();
          IList<IPoint3D> secondAxis1 = new List<IPoint3D>();
          IList<IPoint3D> secondAxis2 = new List<IPoint3D>();
          var plateKK = plates[i];
          IMatrix44 lcs;
          // The first plate of a hollow stub and the second plate of a tube or solid circle get a
          // copy of their LCS turned half a turn about local X, which reverses local Y and Z. The
          // plate's own LCS is not changed.
          if ((i == 0 && cleatBeam.CrossSection.CrossSectionType == CrossSectionType.TubularHollowStub_SHS_I) ||
              (i == 1 && isTubeOrCircleBar))
          {
            var lcs1 = new Matrix44(plateKK.LCS);
            lcs1.Rotate(Math.PI, lcs1.AxisX);
            lcs = lcs1;
          }
          else
          {
            lcs = plateKK.LCS;
          }
          if (connectedPlate != null)
          {
            // first dimension line
            List<IPoint3D> points = new List<IPoint3D>();
            // The plate outline is flattened into a point list that both dimension lines receive
            // as collision points.
            GeomOperation.ConvertPolylineToPointList(plateKK.Geometry.Outline, points, false, 15);

            // Builds a box of the connected plate's original outline vertices, expressed in the
            // cleat plate's lcs. Its X and Y extents feed the centre point of the shift line and
            // the corners used in the butt-welded case without a beam.
            var plateGeomInCleatLCS = new BoundingBox3D();
            foreach (var segment in connectedPlate.OriginalGeometry.Outline.Segments)
            {
              var start = lcs.TransformToLCS(segment.StartPoint);
              var end = lcs.TransformToLCS(segment.EndPoint);
              plateGeomInCleatLCS.Inflate(start);
              plateGeomInCleatLCS.Inflate(end);
            }
            var dimLinesLCS = new Matrix44(lcs);
            // Only when the position is not related to the nearest beam and the shift is nonzero,
            // a chain is added. It runs from the box centre at local Z 0 to the midpoint of the
            // cleat plate's last outline segment, dimensioning the shift.
            if (!relToPrimaryBeam && !(cleat.Shift.IsZero()))
            {
              double midWidth = (plateGeomInCleatLCS.MaximumValue.X + plateGeomInCleatLCS.MinimumValue.X) * 0.5;
              double midHeighth = (plateGeomInCleatLCS.MaximumValue.Y + plateGeomInCleatLCS.MinimumValue.Y) * 0.5;
              var seg = plateKK.OriginalGeometry.Outline[plateKK.OriginalGeometry.Outline.Count - 1];
              firstAxis.Add(lcs.TransformToGCS(new Point3D(midWidth, midHeighth, 0)));
              IPoint3D midPoint = new Point3D();
              GeomOperation.GetPointOnSegment(seg, 0.5, ref midPoint);
              firstAxis.Add(midPoint);
              pointsToDraw.Add(firstAxis);
            }

            // The base chain runs from the start of the last outline segment to the start of the
            // first one.
            axis1.Add(plateKK.OriginalGeometry.Outline[plateKK.OriginalGeometry.Outline.Count - 1].StartPoint);
            axis1.Add(plateKK.OriginalGeometry.Outline[0].StartPoint);

            // For butt-welded supports the base chain also gets corner points. They come from the
            // assembly beam's bounding box when the plate belongs to a beam, and otherwise from
            // the connected plate box.
            if (((ICleatParam)cleat).ConnectionType == CleatConnectionType.ButtWeldedSupports)
            {
              var pb = plateKK.Assembly as IConnectedBeam;
              IPoint3D bottomLeftPointTStubCleat = null;
              IPoint3D topRightPointTStubCleat = null;
              Rect standardTstubFlangesRect = Rect.Empty;
              if (pb != null)
              {
                var box3d = pb.BoundingBoxInLcs;
                // The beam box corners are taken at local X 0 and projected into the plate LCS.
                // The four corners of the resulting rectangle go back to global coordinates on the
                // plate plane, at Z 0.
                var topLeftCleat = ((ICompoundConnectionPart)pb).LCS.TransformToGCS(new Point3D(0, box3d.MinimumValue.Y, box3d.MinimumValue.Z));
                var bottomRightCleat = ((ICompoundConnectionPart)pb).LCS.TransformToGCS(new Point3D(0, box3d.MaximumValue.Y, box3d.MaximumValue.Z)); ;

                bottomLeftPointTStubCleat = plateKK.LCS.TransformToLCS(topLeftCleat);
                topRightPointTStubCleat = plateKK.LCS.TransformToLCS(bottomRightCleat);
                // A Rect built from two points orders them itself, so Left and Top are the minima
                // whichever corner is which.
                standardTstubFlangesRect = new Rect(new Point(bottomLeftPointTStubCleat.X, bottomLeftPointTStubCleat.Y), new Point(topRightPointTStubCleat.X, topRightPointTStubCleat.Y));

                axis1.Add(plateKK.LCS.TransformToGCS(new Point3D(standardTstubFlangesRect.Left, standardTstubFlangesRect.Top, 0)));
                axis1.Add(plateKK.LCS.TransformToGCS(new Point3D(standardTstubFlangesRect.Left, standardTstubFlangesRect.Bottom, 0)));
                axis1.Add(plateKK.LCS.TransformToGCS(new Point3D(standardTstubFlangesRect.Right, standardTstubFlangesRect.Top, 0)));
                axis1.Add(plateKK.LCS.TransformToGCS(new Point3D(standardTstubFlangesRect.Right, standardTstubFlangesRect.Bottom, 0)));
              }
              else
              {
                axis1.Add(lcs.TransformToGCS(new Point3D(plateGeomInCleatLCS.MaximumValue.X, plateGeomInCleatLCS.MaximumValue.Y, 0)));
                axis1.Add(lcs.TransformToGCS(new Point3D(plateGeomInCleatLCS.MinimumValue.X, plateGeomInCleatLCS.MinimumValue.Y, 0)));
              }
            }

            IFastenerGrid usedBoltGrid = null;

            IFastening usedFastenings = null;
            // Bolt dimensions are added for bolted, bottom-plate bolted-welded and butt-welded
            // supports. They use the first grid on this plate whose origin equals the origin of
            // either fastening.
            if (((ICleatParam)cleat).ConnectionType == CleatConnectionType.BoltedSupports ||
              ((ICleatParam)cleat).ConnectionType == CleatConnectionType.BottomPlateBoltedWeldedSupport ||
              (((ICleatParam)cleat).ConnectionType == CleatConnectionType.ButtWeldedSupports))
            {
              var conGrids = model.GetConnectorGridsConnectingThePlate(plateKK);

              usedBoltGrid = conGrids?.FirstOrDefault(a => a.LCS.Origin.IsEqual(cleat.Fastening.Origin) || (cleat.Fastening2 != null && a.LCS.Origin.IsEqual(cleat.Fastening2.Origin)));

              if (usedBoltGrid != null)
              {
                // With two fastenings, the grid's parameter object is compared with == against the
                // first fastening to decide whose bolt layout is measured.
                if (cleat.Fastening2 != null)
                {
                  usedFastenings = (usedBoltGrid.Parameters == cleat.Fastening) ? cleat.Fastening : cleat.Fastening2;
                }
                else
                {
                  usedFastenings = cleat.Fastening;
                }
                IList<IPoint3D> bolts;
                // The flag given to each helper here is the opposite of the one given to the same
                // helper for the second line below.
                if (relToPrimaryBeam)
                {
                  bolts = GetDimensionLinePointsFromBegin(true, usedBoltGrid.LCS, usedFastenings);
                }
                else
                {
                  bolts = GetDimensionLinePointsWithoutBegin(false, usedBoltGrid.LCS, usedFastenings);
                }
                secondAxis.AddRange(bolts);
                // The bolt chain ends on the same two outline points as the base chain, so both
                // chains are measured from one reference.
                secondAxis.Add(plateKK.OriginalGeometry.Outline[plateKK.OriginalGeometry.Outline.Count - 1].StartPoint);
                secondAxis.Add(plateKK.OriginalGeometry.Outline[0].StartPoint);
                pointsToDraw.Add(secondAxis);
              }
            }

            // The base chain is added last, after the optional shift and bolt chains.
            pointsToDraw.Add(axis1);
            var dimLinevm = new DimLineVM(pointsToDraw);
            dimLinevm.DimensionPosition = 0.08;
            dimLinevm.LCS = dimLinesLCS;
            dimLinevm.OppositeSide = false;
            dimLinevm.CollisionPoints = points;
                target.AddDataElement(dimLinevm);
                cache.Add(dimLinevm);

            // second dimension line
            Matrix44 LCS = new Matrix44(lcs);
            // The second line uses the plate lcs turned a quarter turn about local Z, so it
            // measures along the other in-plane direction.
            LCS.Rotate(System.Math.PI / 2, LCS.AxisZ);
            var axis3 = new List<IPoint3D>();
            IPoint3D plateOriginPoint = null;
            // The reference is the start of the first outline segment when lcs is the plate's own
            // LCS, and that segment's end when the flipped copy is used.
            if (plateKK.LCS == lcs)
            { 
              axis3.Add(plateKK.OriginalGeometry.Outline[0].StartPoint);
              plateOriginPoint = lcs.TransformToLCS(plateKK.OriginalGeometry.Outline[0].StartPoint);
            }
            else
            { 
              axis3.Add(plateKK.OriginalGeometry.Outline[0].EndPoint);
              plateOriginPoint = lcs.TransformToLCS(plateKK.OriginalGeometry.Outline[0].EndPoint);
            }
            // The point moves along local -Y by the beam box height when the plate lies on the
            // left or right surface. It moves by the box width on the bottom or top, and by the
            // height otherwise. For example, a height of 200 moves it 200 along -Y.
            if (boundingBox.LeftSurface.AssociatedPlates.Contains(plateKK) ||
                boundingBox.RightSurface.AssociatedPlates.Contains(plateKK))
            {
              plateOriginPoint.Y -= boundingBox.Height;
            }
            else if (boundingBox.BottomSurface.AssociatedPlates.Contains(plateKK) ||
                      boundingBox.TopSurface.AssociatedPlates.Contains(plateKK))
            {
              plateOriginPoint.Y -= boundingBox.Width;
            }
            else
            {
              plateOriginPoint.Y -= boundingBox.Height;
            }
            var origin2 = lcs.TransformToGCS(plateOriginPoint);
            axis3.Add(origin2); // plate LCS origin on center plane

            // when both plates are parallel
            if (Math.Abs(System.Windows.Media.Media3D.Vector3D.DotProduct(((Plane3D)plateKK.CenterPlane).NormalVector, ((Plane3D)connectedPlate.CenterPlane).NormalVector)).IsEqual(1, 1e-10))
            {
              IPoint3D point11 = new Point3D(plateOriginPoint);
              point11.Y += (cleat.Offset);
              var origin = lcs.TransformToGCS(point11);
              axis3.Add(origin);
            }

            // Without a matched bolt grid, the second line holds only axis3.
            if (usedBoltGrid != null)
            {
              IList<IPoint3D> bolts;

              if (relToPrimaryBeam)
              {
                bolts = GetDimensionLinePointsFromBegin(false, usedBoltGrid.LCS, usedFastenings);

              }
              else
              {
                bolts = GetDimensionLinePointsWithoutBegin(true, usedBoltGrid.LCS, usedFastenings);
              }
              secondAxis1.AddRange(bolts);
              // Hollow stubs, tubes and solid circles end the bolt chain at the first segment's
              // end point, and other sections at its start. The chain then closes at origin2.
              if (cleatBeam.CrossSection.CrossSectionType == CrossSectionType.TubularHollowStub_SHS_I ||
              (isTubeOrCircleBar))
              {
                secondAxis1.Add(plateKK.OriginalGeometry.Outline[0].EndPoint);
              }
              else
              {
                secondAxis1.Add(plateKK.OriginalGeometry.Outline[0].StartPoint);
              }
              secondAxis1.Add(origin2);
              pointsToDraw1.Add(secondAxis1);

            }

            pointsToDraw1.Add(axis3);

            var dimLinevm1 = new DimLineVM(pointsToDraw1);
            dimLinevm1.DimensionPosition = 0.08;
            dimLinevm1.LCS = LCS;
            dimLinevm1.OppositeSide = false;
            dimLinevm1.CollisionPoints = points;
              target.AddDataElement(dimLinevm1);
              cache.Add(dimLinevm1);
            }
         
        }
      }
    }

    #endregion
  }
}
