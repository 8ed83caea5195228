/*
 * Builds dimension-line view models for tongue plates and general plates, and registers each one
 * with the target scene model and the cache list in the same step, so the cache always matches
 * what was added to the scene. The tongue path takes the beam-type plate and measures the tongue's
 * position, length and overlap along the connected member from one outline corner. It also adds
 * anchoring dimensions when a fastener grid with the tongue's operation id exists, and dimensions
 * top and bottom flange plates by their local bounding boxes. The general-plate path dimensions
 * the plate's location offsets against the locating plate, then its shape extents for rectangular
 * and double-triangle shapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using Point3D = CI.Geometry3D.Point3D;
using BoundingBox3D = CI.Geometry3D.BoundingBox3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Draws two member-direction dimension lines, an along-member chain and a crossing line,
        /// then box dimensions for each flange plate present. It returns without adding anything
        /// when no plate in the list has the Beam part type.
        /// </summary>
        private void DrawDimensionLinesForTongue(IConnectionDataRepository arg, IDataModel target, ITonguePlateParam tong, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
        {
            IDataModel target3D = target;
            List<IPoint3D> polyline = new List<IPoint3D>();
            // Every plate's current outline is appended to one shared point list, which serves as
            // the collision points for the two member dimensions.
            foreach (IConnectionPart part1 in plates)
            {
                GeomOperation.ConvertPolylineToPointList((part1 as IPlate).Geometry.Outline, polyline, false, 15);
            }
            // The overlap takes part in the offsets only for tongue types other than TongueDown
            // and TongueUp; for those two types the chain is measured straight from the reference
            // corner.
            double num = tong.ConnectionOverlap;
            if (tong.ConnectionTongueType == TongueType.TongueDown || tong.ConnectionTongueType == TongueType.TongueUp)
            {
                num = 0;
            }
            IList<IPoint3D> list = new List<IPoint3D>();
            IList<IPoint3D> positionPoints = new List<IPoint3D>();

            IConnectionPart part = plates.FirstOrDefault(x => (x as IPlate).PartType == ConnectionPartType.Beam);
            if (part == null) return;
            IPlate plate4 = part as IPlate;
            IFastenerGrid fastenerGrid = null;
            // The first grid whose OperationId equals the tongue's is used. If there is none, or
            // the call returns null, fastenerGrid stays null and both anchoring dimensions are
            // skipped.
            IEnumerable<IFastenerGrid> gridsCon = model.GetConnectorGridsConnectingThePlate(plate4);
            if(gridsCon != null)
            foreach (var grid in gridsCon)
            {
                if(grid.OperationId == tong.OperationId)
                {
                    fastenerGrid = grid;
                    break;
                }
            }
            {
                // A member attached at position exactly 1.0 on its reference line flips the offset
                // direction to -1, so the offsets point back into the member. Any other position,
                // including 0, uses +1.
                double axisSign = 0;
                double positionOnRefLine = tong.ConnectedMember.PositionOnRefLine;
                if (positionOnRefLine.Equals(1.0))
                {
                    axisSign = -1;
                }
                else
                {
                    axisSign = 1;
                }
                // O, the start point of the last segment of the original outline, is the reference
                // corner that every member-direction dimension below is measured from.
                IPoint3D O = plate4.OriginalGeometry.Outline[plate4.OriginalGeometry.Outline.Count - 1].StartPoint;
                // Each of the three points below starts from its own transform of O into the
                // member's local frame, so every offset is taken from O rather than from the
                // previous point.
                IPoint3D tmpPo = (tong.ConnectedMember as ICompoundConnectionPart).LCS.TransformToLCS(O);
                // Example: with sign +1, ConnectionXposition 50 and overlap 10, local X drops by
                // 60. The item2 point drops by 10 only, so the positionPoints pair item to item2
                // spans exactly the 50 of ConnectionXposition.
                tmpPo.X -= (axisSign * tong.ConnectionXposition) + (axisSign * num);
                IPoint3D item = (tong.ConnectedMember as ICompoundConnectionPart).LCS.TransformToGCS(tmpPo);
                IPoint3D tmpPon1 = (tong.ConnectedMember as ICompoundConnectionPart).LCS.TransformToLCS(O);
                tmpPon1.X -= (axisSign * num);
                IPoint3D item2 = (tong.ConnectedMember as ICompoundConnectionPart).LCS.TransformToGCS(tmpPon1);
                positionPoints.Add(item);
                positionPoints.Add(item2);
                IPoint3D tmpPon2 = (tong.ConnectedMember as ICompoundConnectionPart).LCS.TransformToLCS(O);
                // With tongue length 200 and overlap 10, item3 sits 210 back from O. The chain
                // item3, item2, O then reads 200 for the tongue and 10 for the overlap. When the
                // overlap is 0, item2 coincides with O and the last segment has zero length.
                tmpPon2.X -= ((axisSign * num) + (axisSign * tong.ConnectionTongueLength));
                IPoint3D item3 = (tong.ConnectedMember as ICompoundConnectionPart).LCS.TransformToGCS(tmpPon2);
                list.Add(item3);
                list.Add(item2);
                list.Add(O);
                IList<IList<IPoint3D>> lineLists = new List<IList<IPoint3D>>();
                // Anchoring points are added first and only when they form at least one segment,
                // that is two or more points.
                if (tong.ConnectionType == ConnectionType.Anchored && fastenerGrid != null)
                {
                    IList<IPoint3D> anc = GetDimensionLinePointsForAnchoringAroundPoint(false, fastenerGrid.LCS, tong.Fastening);
                    if (anc.Count > 1)
                        lineLists.Add(anc);
                }
                lineLists.Add(list);
                lineLists.Add(positionPoints);
                DimLineVM dimLineVM = new DimLineVM(lineLists);
                // The along-member line uses a frame built from the connected member's X and Z
                // axes and collides with all plate outlines.
                dimLineVM.LCS = new Matrix44((tong.ConnectedMember as ICompoundConnectionPart).LCS.AxisX, (tong.ConnectedMember as ICompoundConnectionPart).LCS.AxisZ);
                dimLineVM.OppositeSide = false;
                dimLineVM.CollisionPoints = polyline;
                target3D.AddDataElement(dimLineVM);
                cache.Add(dimLineVM);
                // The crossing dimension uses the first line's frame turned a quarter turn about
                // that frame's Y axis, so it measures across the member rather than along it.
                IMatrix44 matrix = new Matrix44(dimLineVM.LCS);
                matrix.Rotate(Math.PI / 2, matrix.AxisY);
                IList<IPoint3D> crossPoints = new List<IPoint3D>();
                crossPoints.Add(O);
                // The crossing line runs from O to the start of the first outline segment,
                // spanning the plate between its first and last outline corners.
                crossPoints.Add(plate4.OriginalGeometry.Outline[0].StartPoint);
                IList<IList<IPoint3D>> lineLists2 = new List<IList<IPoint3D>>();
                if (tong.ConnectionType == ConnectionType.Anchored && fastenerGrid != null)
                {
                    // The anchoring variant passes true here, against false for the along-member
                    // line, and is again kept only with at least two points.
                    IList<IPoint3D> anc = GetDimensionLinePointsForAnchoringAroundPoint(true, fastenerGrid.LCS, tong.Fastening);
                    if (anc.Count > 1)
                        lineLists2.Add(anc);
                }
                lineLists2.Add(crossPoints);
                DimLineVM dimLineVM2 = new DimLineVM(lineLists2);
                dimLineVM2.DimensionPosition = 0.08;
                dimLineVM2.LCS = matrix;
                dimLineVM2.OppositeSide = false;
                dimLineVM2.CollisionPoints = polyline;
                target3D.AddDataElement(dimLineVM2);
                cache.Add(dimLineVM2);
                // The top flange is dimensioned by the bounding box of its original outline, taken
                // in the flange's own local frame so the box follows the plate's axes.
                IConnectionPart part2 = plates.FirstOrDefault(x => (x as IPlate).PartType == ConnectionPartType.FlangeTop);
                if (part2 != null)
                {

                    IPlate plate = part2 as IPlate;
                    List<IPoint3D> polyline2 = new List<IPoint3D>();
                    // Collision points for the flange dimensions come only from this flange's
                    // current outline, not from the shared list of all plates.
                    GeomOperation.ConvertPolylineToPointList(plate.Geometry.Outline, polyline2, false, 15);
                    BoundingBox3D bb = new BoundingBox3D();
                    foreach (ISegment3D segment in plate.OriginalGeometry.Outline.Segments)
                    {
                        IPoint3D item4 = plate.LCS.TransformToLCS(segment.StartPoint);
                        IPoint3D item5 = plate.LCS.TransformToLCS(segment.EndPoint);
                        bb.Inflate(item4);
                        bb.Inflate(item5);
                    }
                    IList<IPoint3D> points = new List<IPoint3D>();
                    // Only the minimum and maximum box corners are mapped back to global
                    // coordinates. Both flange dimension lines measure this same pair, and each
                    // frame picks out one extent.
                    points.Add(plate.LCS.TransformToGCS(bb.MinimumValue));
                    points.Add(plate.LCS.TransformToGCS(bb.MaximumValue));
                    IMatrix44 mtx = new Matrix44(plate.LCS);
                    DimLineVM dliny = new DimLineVM(new List<IList<IPoint3D>>() { points });
                    dliny.DimensionPosition = 0.08;
                    dliny.LCS = mtx;
                    // For the top flange, both box dimensions are drawn on the opposite side.
                    dliny.OppositeSide = true;
                    dliny.CollisionPoints = polyline2;
                    target3D.AddDataElement(dliny);
                    cache.Add(dliny);

                    // This frame swaps the plate's X and Y axes, so the same corner pair yields
                    // the extent in the other in-plane direction.
                    IMatrix44 matrix2 = new Matrix44(plate.LCS.AxisY, plate.LCS.AxisX);
                    DimLineVM dlinx = new DimLineVM(new List<IList<IPoint3D>>() { points });
                    dlinx.DimensionPosition = 0.08;
                    dlinx.LCS = matrix2;
                    dlinx.OppositeSide = true;
                    dlinx.CollisionPoints = polyline2;
                    target3D.AddDataElement(dlinx);
                    cache.Add(dlinx);
                }
                // The bottom flange follows the same bounding-box steps as the top flange.
                IConnectionPart part3 = plates.FirstOrDefault(x => (x as IPlate).PartType == ConnectionPartType.FlangeBottom);
                if (part3 != null)
                {

                    IPlate plate = part3 as IPlate;
                    List<IPoint3D> polyline2 = new List<IPoint3D>();
                    GeomOperation.ConvertPolylineToPointList(plate.Geometry.Outline, polyline2, false, 15);
                    BoundingBox3D bb = new BoundingBox3D();
                    foreach (ISegment3D segment in plate.OriginalGeometry.Outline.Segments)
                    {
                        IPoint3D item4 = plate.LCS.TransformToLCS(segment.StartPoint);
                        IPoint3D item5 = plate.LCS.TransformToLCS(segment.EndPoint);
                        bb.Inflate(item4);
                        bb.Inflate(item5);
                    }
                    IList<IPoint3D> points = new List<IPoint3D>();
                    points.Add(plate.LCS.TransformToGCS(bb.MinimumValue));
                    points.Add(plate.LCS.TransformToGCS(bb.MaximumValue));
                    IMatrix44 mtx = new Matrix44(plate.LCS);
                    DimLineVM dliny = new DimLineVM(new List<IList<IPoint3D>>() { points });
                    dliny.DimensionPosition = 0.08;
                    dliny.LCS = mtx;
                    // Unlike the top flange, the first bottom-flange dimension stays on the near
                    // side, while the swapped-axis one still goes to the opposite side.
                    dliny.OppositeSide = false;
                    dliny.CollisionPoints = polyline2;
                    target3D.AddDataElement(dliny);
                    cache.Add(dliny);

                    IMatrix44 matrix2 = new Matrix44(plate.LCS.AxisY, plate.LCS.AxisX);
                    DimLineVM dlinx = new DimLineVM(new List<IList<IPoint3D>>() { points });
                    dlinx.DimensionPosition = 0.08;
                    dlinx.LCS = matrix2;
                    dlinx.OppositeSide = true;
                    dlinx.CollisionPoints = polyline2;
                    target3D.AddDataElement(dlinx);
                    cache.Add(dlinx);
                }
            }
        }

        /// <summary>
        /// Dimensions a general plate taken from the first part in the list, measured from p, the
        /// origin of that plate's local frame in global coordinates. It returns without drawing
        /// when the list is empty.
        /// </summary>
        private void DrawDimensionLinesForGeneralPlate(IConnectionDataRepository arg, IDataModel target, IGeneralPlateParam genPlate, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
        {
            IDataModel target3D = target;
            List<IPoint3D> polyline = new List<IPoint3D>();
            foreach (IConnectionPart part2 in plates)
            {
                GeomOperation.ConvertPolylineToPointList((part2 as IPlate).Geometry.Outline, polyline, false, 15);
            }
            IConnectionPart part = plates.FirstOrDefault();
            if (part == null) return;
            IPlate plate4 = part as IPlate;

            IPoint3D p = plate4.LCS.TransformToGCS(new Point3D(0, 0, 0));

            // The X location offset is drawn for both Xmax_Member and XandZmax_Member. Its far end
            // lies LocXposition back along the locating plate's X axis from p.
            if (genPlate.LocRelatedTo == PlateRelatedTo.Xmax_Member || genPlate.LocRelatedTo == PlateRelatedTo.XandZmax_Member)
            {
                IList<IPoint3D> list = new List<IPoint3D>();
                IPoint3D tmpPp = (genPlate.LocPlate as IPlate).LCS.TransformToLCS(p);
                tmpPp.X -= genPlate.LocXposition;
                IPoint3D item = (genPlate.LocPlate as IPlate).LCS.TransformToGCS(tmpPp);
                // For Xmax_Member with a locating member set, the far end is replaced by the point
                // on the member's reference line at its position, capped at 1.0.
                if (genPlate.LocMember != null)
                    if (genPlate.LocRelatedTo == PlateRelatedTo.Xmax_Member)
                    {
                        item = GeomOperation.GetPointOnPolyLine(genPlate.LocMember.ReferenceLine, Math.Min(genPlate.LocMember.PositionOnRefLine, 1.0));
                    }
                list.Add(item);
                list.Add(p);
                IMatrix44 mtx = new Matrix44((genPlate.LocPlate as IPlate).LCS);
                DimLineVM dimLineVM = new DimLineVM(new List<IList<IPoint3D>>() { list });
                dimLineVM.LCS = mtx;
                dimLineVM.OppositeSide = false;
                target3D.AddDataElement(dimLineVM);
                cache.Add(dimLineVM);
            }
            // Only XandZmax_Member adds a second offset, LocYposition back along the locating
            // plate's Y axis. It uses that plate's frame turned a quarter turn about Z and sits on
            // the opposite side. Neither offset line sets collision points.
            if (genPlate.LocRelatedTo == PlateRelatedTo.XandZmax_Member)
            {
                IList<IPoint3D> offsetPoints = new List<IPoint3D>();
                IPoint3D tmpO = (genPlate.LocPlate as IPlate).LCS.TransformToLCS(p);
                tmpO.Y -= genPlate.LocYposition;
                IPoint3D itemO = (genPlate.LocPlate as IPlate).LCS.TransformToGCS(tmpO);
                offsetPoints.Add(itemO);
                offsetPoints.Add(p);
                IMatrix44 mtxO = new Matrix44((genPlate.LocPlate as IPlate).LCS);
                mtxO.Rotate(Math.PI / 2, mtxO.AxisZ);
                DimLineVM dimLineVMO = new DimLineVM(new List<IList<IPoint3D>>() { offsetPoints });
                dimLineVMO.LCS = mtxO;
                dimLineVMO.OppositeSide = true;
                target3D.AddDataElement(dimLineVMO);
                cache.Add(dimLineVMO);
            }
            IList<IPoint3D> extentPointsX = new List<IPoint3D>();
            // For a rectangular base, the X chain runs from ShapeParam1 on the negative side
            // through p to ShapeParam2 on the positive side, giving two segments that meet at the
            // origin.
            if (genPlate.Shape == PlateShapeCode.BaseRectangular)
            {
                IPoint3D tmpP = plate4.LCS.TransformToLCS(p);
                tmpP.X -= genPlate.ShapeParam1;
                IPoint3D item2 = plate4.LCS.TransformToGCS(tmpP);
                IPoint3D tmpP2 = plate4.LCS.TransformToLCS(p);
                tmpP2.X += genPlate.ShapeParam2;
                IPoint3D item3 = plate4.LCS.TransformToGCS(tmpP2);
                extentPointsX.Add(item2);
                extentPointsX.Add(p);
                extentPointsX.Add(item3);
                IList<IList<IPoint3D>> lineLists = new List<IList<IPoint3D>>();
                lineLists.Add(extentPointsX);
                DimLineVM dimLineVM2 = new DimLineVM(lineLists);
                dimLineVM2.LCS = plate4.LCS;
                dimLineVM2.OppositeSide = false;
                dimLineVM2.CollisionPoints = polyline;
                target3D.AddDataElement(dimLineVM2);
                cache.Add(dimLineVM2);
                // The Y extents use the plate frame turned a quarter turn about its Z axis, so the
                // chain below reads along the plate's local Y.
                IMatrix44 mtx = new Matrix44(plate4.LCS);
                mtx.Rotate(Math.PI / 2, mtx.AxisZ);
                IPoint3D tmpP3 = plate4.LCS.TransformToLCS(p);
                // A plate placed outside a bottom flange flips the Y direction. Example: with
                // ShapeParam3 100 and ShapeParam4 40, the usual case puts item4 at Y+100 and item5
                // at Y-40, and the flipped case puts them at Y-100 and Y+40.
                tmpP3.Y = ((genPlate.LocType == ConnectionPartType.FlangeBottom) && (genPlate.LocLocation == PositionCode.Outside)) ? (tmpP3.Y - genPlate.ShapeParam3) : (tmpP3.Y + genPlate.ShapeParam3);
                IPoint3D item4 = plate4.LCS.TransformToGCS(tmpP3);
                IPoint3D tmpP4 = plate4.LCS.TransformToLCS(p);
                tmpP4.Y = ((genPlate.LocType == ConnectionPartType.FlangeBottom) && (genPlate.LocLocation == PositionCode.Outside)) ? (tmpP4.Y + genPlate.ShapeParam4) : (tmpP4.Y - genPlate.ShapeParam4);
                IPoint3D item5 = plate4.LCS.TransformToGCS(tmpP4);
                IList<IPoint3D> extentPointsY = new List<IPoint3D>();
                extentPointsY.Add(item4);
                extentPointsY.Add(p);
                extentPointsY.Add(item5);
                IList<IList<IPoint3D>> lineLists2 = new List<IList<IPoint3D>>();
                lineLists2.Add(extentPointsY);
                DimLineVM dimLineVM3 = new DimLineVM(lineLists2);
                dimLineVM3.DimensionPosition = 0.08;
                dimLineVM3.LCS = mtx;
                dimLineVM3.OppositeSide = false;
                dimLineVM3.CollisionPoints = polyline;
                target3D.AddDataElement(dimLineVM3);
                cache.Add(dimLineVM3);
                // Returning here keeps the rectangular and double-triangle branches exclusive.
                return;
            }
            // A double triangle is symmetric, so ShapeParam1 is applied to both sides and only the
            // two ends are kept, giving one total width of twice ShapeParam1. Any other shape gets
            // no extent dimensions.
            if (genPlate.Shape == PlateShapeCode.DoubleTriangle)
            {
                IPoint3D tmpP = plate4.LCS.TransformToLCS(p);
                tmpP.X -= genPlate.ShapeParam1;
                IPoint3D item2 = plate4.LCS.TransformToGCS(tmpP);
                IPoint3D tmpP2 = plate4.LCS.TransformToLCS(p);
                tmpP2.X += genPlate.ShapeParam1;
                IPoint3D item3 = plate4.LCS.TransformToGCS(tmpP2);
                extentPointsX.Add(item2);
                extentPointsX.Add(item3);
                IList<IList<IPoint3D>> lineLists = new List<IList<IPoint3D>>();
                lineLists.Add(extentPointsX);
                DimLineVM dimLineVM2 = new DimLineVM(lineLists);
                dimLineVM2.LCS = plate4.LCS;
                dimLineVM2.OppositeSide = false;
                dimLineVM2.CollisionPoints = polyline;
                target3D.AddDataElement(dimLineVM2);
                cache.Add(dimLineVM2);
            }
        }
    }
}
