/*
 * Builds dimension-line view models for a connection's 3D scene. One method dimensions a fastener
 * grid's position on its first connected plate, and the other dimensions a plate opening's offsets
 * and size. Both start from a reference point and move it in a plate-aligned local coordinate
 * system: convert to the LCS, shift X, Y or Z, then convert back to global coordinates. The
 * resulting point chains are collected into DimLineVM objects, each with an orienting LCS, an
 * OppositeSide flag and plate outline points as CollisionPoints. Every DimLineVM is added to the
 * target data model and also appended to the caller's cache list.
 */
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry2D;
using SyneLin.Controls;
using GALVENO;
using SyneLin.Connections.Data;
using System.Linq;
using SyneLin.Connections.Commands;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Adds two dimension-line elements for a bolt grid, built by
        /// GetDimensionLinePointsForAnchoringAroundPoint with its flag false and then true. Nothing
        /// is added when the fastener type is component columns, when the fastening uses a fixed
        /// LCS, when there is no connected plate, or when no grid connecting that plate has the
        /// parameter's OperationId.
        /// </summary>
        private void DrawDimensionLinesBoltGrid(IConnectionDataRepository arg, IDataModel target, IConnectorGridParam param, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
        {
            if (param.FastenerType == Fastener.ComponentColumns)
            {
                return;
            }

            if (param.Fastening.CoordinateSystem == SyneLin.OpenModel.CoordinateSystemMethod.FixedLcs)
            {
                return;
            }

            IFastenerGrid fastenerGrid = null;
            IPlate firstPlate = param.ConnectedPlates.FirstOrDefault();
            if (firstPlate == null)
            {
                return;
            }
            // Only grids connecting the first connected plate are searched, and a null result is
            // treated like no match.
            var grids = model.GetConnectorGridsConnectingThePlate(firstPlate);
            if (grids != null)
            {
                // Several grids may connect the plate, so the one matching this parameter's
                // OperationId is chosen, and the first match wins.
                fastenerGrid = grids.FirstOrDefault(f => f.OperationId == param.OperationId);
            }

            if (fastenerGrid == null)
            {
                return;
            }

            var platePoints = new List<IPoint3D>();
            // The plate outline, flattened to points, serves as CollisionPoints for both view
            // models below.
            GeomOperation.ConvertPolylineToPointList(firstPlate.Geometry.Outline, platePoints);

            // Lets draw the dimension for center
            IList<IList<IPoint3D>> dimLines = new List<IList<IPoint3D>>();
            // The axes come from the plate, but the origin is moved to the grid's origin, so both
            // dimensions lie in the plate's plane around the grid.
            Matrix44 lcsStandard = new Matrix44(firstPlate.LCS.AxisX, firstPlate.LCS.AxisY);
            lcsStandard.Origin = fastenerGrid.LCS.Origin;

            IList<IPoint3D> dimLinePoints = GetDimensionLinePointsForAnchoringAroundPoint(false, lcsStandard, param.Fastening);
            // A list with fewer than two points cannot form a dimension and is dropped. The view
            // model below is still created and added, holding an empty list.
            if (dimLinePoints.Count > 1)
                dimLines.Add(dimLinePoints);

            IList<IList<IPoint3D>> dimLines2 = new List<IList<IPoint3D>>();
            IList<IPoint3D> dimLinePoints2 = GetDimensionLinePointsForAnchoringAroundPoint(true, lcsStandard, param.Fastening);
            if (dimLinePoints2.Count > 1)
                dimLines2.Add(dimLinePoints2);

            DimLineVM dimLineVM = new DimLineVM(dimLines);
            dimLineVM.LCS = lcsStandard;
            dimLineVM.OppositeSide = false;
            dimLineVM.CollisionPoints = platePoints;
            target.AddDataElement(dimLineVM);
            cache.Add(dimLineVM);

            Matrix44 lcs = new Matrix44(lcsStandard);
            // The second view model's LCS is turned a quarter turn (π/2) about its Z axis, so it
            // is oriented at right angles to the first.
            lcs.Rotate(Math.PI / 2.0, lcs.AxisZ);
            DimLineVM dimLineVM2 = new DimLineVM(dimLines2);
            // Only the second view model sets DimensionPosition; the first keeps the DimLineVM
            // default.
            dimLineVM2.DimensionPosition = 80.0/1000.0;
            dimLineVM2.LCS = lcs;
            dimLineVM2.OppositeSide = false;
            dimLineVM2.CollisionPoints = platePoints;
            target.AddDataElement(dimLineVM2);
            cache.Add(dimLineVM2);
        }

        /// <summary>
        /// Adds dimension lines placing a plate opening relative to a reference point on the
        /// member. There is an X group (offset plus size along plate X), a Y group (offset plus
        /// size along plate Y), separate lines for rotated legs, and, for stiffened leg or circle
        /// openings, a line across the stiffener width. ShapeCode decides which of Param1, Param2,
        /// Param11 or Param12 supplies the sizes.
        /// </summary>
        private void DrawDimensionLinesOpening(IConnectionDataRepository arg, IDataModel target, IPlateOpeningParam opening, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
        {
            IPlate firstPlate = opening.Plate;
            if (firstPlate == null)
            {
                return;
            }

            var platePoints = new List<IPoint3D>();
            GeomOperation.ConvertPolylineToPointList(firstPlate.Geometry.Outline, platePoints);

            System.Windows.Media.Media3D.Point3D point;
            Plane3D plane;
            // At position 0 or 1 (within IsEqual's tolerance), the reference point is the
            // connection point moved 10 units along the direction toward the connection, with the
            // member's plane closest to it. Otherwise the reference point is the midpoint of the
            // first reference-line segment, with a plane normal to that segment.
            if (opening.Member.PositionOnRefLine.IsEqual(0)
                || opening.Member.PositionOnRefLine.IsEqual(1))
            {
                var lineSeg= opening.Member.GetToConnectionDir();
                point = (opening.Member.ConnectionPoint.ToMediaPoint()) + lineSeg.Direction * 10;
                plane = opening.Member.GetPlaneAtClosestPoint(point);
            }
            else
            {
                IPoint3D result = null;
                // The item is cast with as; if it is not an ILineSegment3D, seg is null and the
                // next call throws NullReferenceException.
                var seg = opening.Member.ReferenceLine[0] as ILineSegment3D;
                seg.GetPointOnSegment(0.5, ref result);
                point = result.ToMediaPoint();
                plane = new Plane3D(point, seg.GetDirection());
            }

            // Intersects the line through the point along the plane normal with the plane,
            // projecting the point onto it; every dimension below starts from this pointOnPlane.
            var projectPoint = plane.GetIntersection(point, plane.NormalVector);
            IPoint3D pointOnPlane = new Point3D(projectPoint.X, projectPoint.Y, projectPoint.Z);
            // At position 1 the X offsets are mirrored by -1 so X dimensions run the other way
            // along plate X. Most Y offsets below do not use this sign.
            double multiplication = opening.Member.PositionOnRefLine.IsEqual(1) ? -1 : 1;

            // Line A measures OffsetX from the reference point along plate X. It joins the X group
            // later for every shape except ShapeDistExt.
            IList<IPoint3D> dimLinePointsA = new List<IPoint3D>();
            dimLinePointsA.Add(pointOnPlane);
            // Each point below is made the same way: convert to the plate LCS, shift one local
            // coordinate, convert back to global.
            var pointLcsX = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
            pointLcsX.X = pointLcsX.X + multiplication * opening.OffsetX;
            var pointGcsX = firstPlate.LCS.TransformToGCS(pointLcsX);
            dimLinePointsA.Add(pointGcsX);

            IList<IList<IPoint3D>> dimLines = new List<IList<IPoint3D>>();
            if (opening.ShapeCode == OpeningParamUtils.ShapeLeg
                || opening.ShapeCode == OpeningParamUtils.ShapeCircle
                || opening.ShapeCode == OpeningParamUtils.ShapePolygon)
            {
                // Circles and polygons are always dimensioned as unrotated; only a leg whose
                // rotation exceeds 0.0001 takes the rotated branch.
                if (opening.Rotation.IsZero(0.0001) || opening.ShapeCode == OpeningParamUtils.ShapeCircle || opening.ShapeCode == OpeningParamUtils.ShapePolygon)
                {
                    IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                    var pointLcs = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    // The width line is centred on OffsetX: with OffsetX 0.1, Param1 0.04 and sign
                    // 1, the ends sit at X 0.12 and 0.08.
                    pointLcs.X = pointLcs.X + multiplication * (opening.OffsetX + opening.Param1 * 0.5);
                    var point3DGcs = firstPlate.LCS.TransformToGCS(pointLcs);
                    dimLinePointsB.Add(point3DGcs);
                    var pointLcs2 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs2.X = pointLcs2.X + multiplication * (opening.OffsetX - opening.Param1 * 0.5);
                    var point3DGcs2 = firstPlate.LCS.TransformToGCS(pointLcs2);
                    dimLinePointsB.Add(point3DGcs2);
                    dimLines.Add(dimLinePointsB);
                }
                else
                {
                    // For a rotated leg, the width is measured along the opening's own axis, so it
                    // gets its own view model drawn on the opposite side instead of joining the
                    // plate-aligned X group.
                    IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                    var pointLcsZero = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcsZero.X = pointLcsZero.X + multiplication * opening.OffsetX;
                    pointLcsZero.Y = pointLcsZero.Y + multiplication * opening.OffsetY;
                    var pointGcsZero = firstPlate.LCS.TransformToGCS(pointLcsZero);
                    // lcsZero is the plate LCS moved to the opening centre and rotated by Rotation
                    // about plate Z. The centre maps to the local origin, so the ends are
                    // ±Param1/2 along the rotated X.
                    Matrix44 lcsZero = new Matrix44(firstPlate.LCS);
                    lcsZero.Origin = pointGcsZero;
                    lcsZero.Rotate(opening.Rotation, firstPlate.LCS.AxisZ);
                    var pointLcs = lcsZero.TransformToLCS(new Point3D(pointGcsZero));
                    pointLcs.X = pointLcs.X + multiplication * opening.Param1 * 0.5;
                    var point3DGcs = lcsZero.TransformToGCS(pointLcs);
                    dimLinePointsB.Add(point3DGcs);
                    var pointLcs2 = lcsZero.TransformToLCS(new Point3D(pointGcsZero));
                    pointLcs2.X = pointLcs2.X - multiplication * opening.Param1 * 0.5;
                    var point3DGcs2 = lcsZero.TransformToGCS(pointLcs2);
                    dimLinePointsB.Add(point3DGcs2);

                    List<IList<IPoint3D>> listpt = new List<IList<IPoint3D>>();
                    listpt.Add(dimLinePointsB);
                    DimLineVM dimLineVMteX = new DimLineVM(listpt);
                    dimLineVMteX.LCS = lcsZero;
                    dimLineVMteX.OppositeSide = true;
                    dimLineVMteX.CollisionPoints = platePoints;
                    target.AddDataElement(dimLineVMteX);
                    cache.Add(dimLineVMteX);
                }
            }
            else if (opening.ShapeCode == OpeningParamUtils.ShapeDistExt)
            {
                IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                // If Param11 yields no numbers, no size line is added. Because this shape also
                // skips line A, the X view model is then added with an empty list.
                IList<double> param11 = DataHelper.ParseToDoubles(opening.Param11);
                if (param11.Any())
                {
                    var pointLcs = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs.X = pointLcs.X + 0;
                    var point3DGcs = firstPlate.LCS.TransformToGCS(pointLcs);
                    dimLinePointsB.Add(point3DGcs);

                    var pointLcs2 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs2.X = pointLcs2.X + multiplication * param11[0];
                    var point3DGcs2 = firstPlate.LCS.TransformToGCS(pointLcs2);
                    dimLinePointsB.Add(point3DGcs2);

                    // When a second value p1 exists and has the same sign as p0, the chain is
                    // extended to p0+p1. Opposite signs (product below -1e-06) draw a separate
                    // segment from p0+p1 back to p0. With sign 1, 0.05 and 0.02 give one chain 0,
                    // 0.05, 0.07, while 0.05 and -0.02 give 0 to 0.05 plus 0.03 to 0.05.
                    if (param11.Count > 1)
                    {
                        if (param11[0] * param11[1] < -1e-06)
                        {
                            IList<IPoint3D> dimLinePointsLast = new List<IPoint3D>();
                            var pointLcs4 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                            pointLcs4.X = pointLcs4.X + multiplication * (param11[0] + param11[1]);
                            var point3DGcs4 = firstPlate.LCS.TransformToGCS(pointLcs4);
                            dimLinePointsLast.Add(point3DGcs4);
                            var pointLcs3 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                            pointLcs3.X = pointLcs3.X + multiplication * param11[0];
                            var point3DGcs3 = firstPlate.LCS.TransformToGCS(pointLcs3);
                            dimLinePointsLast.Add(point3DGcs3);
                            dimLines.Add(dimLinePointsLast);
                        }
                        else
                        {
                            var pointLcs3 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                            pointLcs3.X = pointLcs3.X + multiplication * (param11[0] + param11[1]);
                            var point3DGcs3 = firstPlate.LCS.TransformToGCS(pointLcs3);
                            dimLinePointsB.Add(point3DGcs3);
                        }
                    }
                    dimLines.Add(dimLinePointsB);
                }
            }
            else if (opening.ShapeCode == OpeningParamUtils.ShapeDistInt || opening.ShapeCode == OpeningParamUtils.ShapeOpening)
            {
                IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                // Param11's first value is the opening width, centred on OffsetX as in the Param1
                // case.
                IList<double> param11 = DataHelper.ParseToDoubles(opening.Param11);
                if (param11.Any())
                {
                    var pointLcs2 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs2.X = pointLcs2.X + multiplication * (opening.OffsetX - param11[0] * 0.5);
                    var point3DGcs2 = firstPlate.LCS.TransformToGCS(pointLcs2);
                    dimLinePointsB.Add(point3DGcs2);

                    var pointLcs = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs.X = pointLcs.X + multiplication * (opening.OffsetX + param11[0] * 0.5);
                    var point3DGcs = firstPlate.LCS.TransformToGCS(pointLcs);
                    dimLinePointsB.Add(point3DGcs);

                    // Only ShapeDistInt reads a second value, marking a point p1 back from the far
                    // edge at OffsetX + p0/2. Same signs (product above 1e-06) give a separate
                    // segment from that point to the edge; otherwise the point is appended to the
                    // width chain. With OffsetX 0.1, p0 0.04 and p1 0.01, the edge is at 0.12 and
                    // the separate segment runs from 0.11 to 0.12.
                    if (param11.Count > 1 && opening.ShapeCode == OpeningParamUtils.ShapeDistInt)
                    {
                        if (param11[0] * param11[1] > 1e-06)
                        {
                            IList<IPoint3D> dimLinePointsLast = new List<IPoint3D>();
                            var pointLcs3 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                            pointLcs3.X = pointLcs3.X + multiplication * (opening.OffsetX + param11[0] * 0.5 - param11[1]);
                            var point3DGcs3 = firstPlate.LCS.TransformToGCS(pointLcs3);
                            dimLinePointsLast.Add(point3DGcs3);
                            
                            var pointLcs4 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                            pointLcs4.X = pointLcs4.X + multiplication * (opening.OffsetX + param11[0] * 0.5);
                            var point3DGcs4 = firstPlate.LCS.TransformToGCS(pointLcs4);
                            dimLinePointsLast.Add(point3DGcs4);
                            dimLines.Add(dimLinePointsLast);
                        }
                        else
                        {
                            var pointLcs3 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                            pointLcs3.X = pointLcs3.X + multiplication * (opening.OffsetX + param11[0] * 0.5 - param11[1]);
                            var point3DGcs3 = firstPlate.LCS.TransformToGCS(pointLcs3);
                            dimLinePointsB.Add(point3DGcs3);
                        }
                    }
                    dimLines.Add(dimLinePointsB);
                }
            }
            if (opening.ShapeCode != OpeningParamUtils.ShapeDistExt)
            {
                dimLines.Add(dimLinePointsA);
            }

            // The X group is laid out in the plate's own LCS.
            DimLineVM dimLineVM = new DimLineVM(dimLines);

            dimLineVM.LCS = firstPlate.LCS;
            dimLineVM.OppositeSide = false;
            dimLineVM.CollisionPoints = platePoints;
            target.AddDataElement(dimLineVM);
            cache.Add(dimLineVM);

            // Line AY measures OffsetY along plate Y without the position-1 sign, and it is added
            // last to the Y group for every shape.
            IList<IPoint3D> dimLinePointsAY = new List<IPoint3D>();
            dimLinePointsAY.Add(pointOnPlane);
            var pointLcsY = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
            pointLcsY.Y = pointLcsY.Y + opening.OffsetY;
            var pointGcsY = firstPlate.LCS.TransformToGCS(pointLcsY);
            dimLinePointsAY.Add(pointGcsY);

            IList<IList<IPoint3D>> dimLines2 = new List<IList<IPoint3D>>();
            if (opening.ShapeCode == OpeningParamUtils.ShapeLeg
                || opening.ShapeCode == OpeningParamUtils.ShapeCircle
                || opening.ShapeCode == OpeningParamUtils.ShapePolygon)
            {
                // Only legs get a size line in Y; circles and polygons add nothing here beyond
                // line AY.
                if (opening.ShapeCode == OpeningParamUtils.ShapeLeg)
                {
                    if (opening.Rotation.IsZero(0.0001))
                    {
                        IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                        var pointLcs2 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                        // The height line is centred on OffsetY: OffsetY 0.05 and Param2 0.02 give
                        // ends at Y 0.06 and 0.04.
                        pointLcs2.Y = pointLcs2.Y + opening.OffsetY + opening.Param2 * 0.5;
                        var point3DGcs2 = firstPlate.LCS.TransformToGCS(pointLcs2);
                        dimLinePointsB.Add(point3DGcs2);
                        var pointLcs = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                        pointLcs.Y = pointLcs.Y + opening.OffsetY - opening.Param2 * 0.5;
                        var point3DGcs = firstPlate.LCS.TransformToGCS(pointLcs);
                        dimLinePointsB.Add(point3DGcs);

                        dimLines2.Add(dimLinePointsB);
                    }
                    else
                    {
                        IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                        var pointLcsZero = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                        // Unlike the rotated branch of the X group, the centre's Y offset here is
                        // not multiplied by the position sign.
                        pointLcsZero.X = pointLcsZero.X + multiplication * opening.OffsetX;
                        pointLcsZero.Y = pointLcsZero.Y + opening.OffsetY;
                        var pointGcsZero = firstPlate.LCS.TransformToGCS(pointLcsZero);
                        Matrix44 lcsZero = new Matrix44(firstPlate.LCS);
                        lcsZero.Origin = pointGcsZero;
                        lcsZero.Rotate(opening.Rotation, firstPlate.LCS.AxisZ);
                        var pointLcs2 = lcsZero.TransformToLCS(new Point3D(pointGcsZero));
                        pointLcs2.Y = pointLcs2.Y + opening.Param2 * 0.5;
                        var point3DGcs2 = lcsZero.TransformToGCS(pointLcs2);
                        dimLinePointsB.Add(point3DGcs2);
                        var pointLcs = lcsZero.TransformToLCS(new Point3D(pointGcsZero));
                        pointLcs.Y = pointLcs.Y - opening.Param2 * 0.5;
                        var point3DGcs = lcsZero.TransformToGCS(pointLcs);
                        dimLinePointsB.Add(point3DGcs);

                        // This view model's LCS uses lcsZero's Y and X axes in swapped order with
                        // no origin set, and the line is drawn on the opposite side.
                        Matrix44 lcs2 = new Matrix44(lcsZero.AxisY, lcsZero.AxisX);

                        List < IList<IPoint3D>> listpt = new List<IList<IPoint3D>>();
                        listpt.Add(dimLinePointsB);
                        DimLineVM dimLineVMteX = new DimLineVM(listpt);
                        dimLineVMteX.LCS = lcs2;
                        dimLineVMteX.OppositeSide = true;
                        dimLineVMteX.CollisionPoints = platePoints;
                        target.AddDataElement(dimLineVMteX);
                        cache.Add(dimLineVMteX);
                    }
                }
            }
            else if (opening.ShapeCode == OpeningParamUtils.ShapeDistExt)
            {
                // This is the height of the plate outline in the plate's 2D coordinates; the chain
                // starts half that height from the reference point along plate Y.
                var height = GeometryTools.ConvertTo2D(opening.Plate.Geometry, opening.Plate.LCS).Outline.Bounds.Height;
                double mult = 1;
                // For openings under the member, both the start offset and the step direction
                // flip, so the chain starts from the other side.
                if (opening.PositionCode == PositionCode.Under)
                {
                    height *= -1;
                    mult = -1;
                }

                IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                // This branch reads Param12, not Param11. An empty Param12 adds no Y line for
                // this shape.
                IList<double> param11 = DataHelper.ParseToDoubles(opening.Param12);

                if (param11.Any())
                {
                    // With height 0.3 and values 0.05 and 0.1, the Y offsets are 0.15, 0.10 and
                    // 0.00. With PositionCode Under they become -0.15, -0.10 and 0.00.
                    var pointLcs = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs.Y = pointLcs.Y + height / 2.0;
                    var point3DGcs = firstPlate.LCS.TransformToGCS(pointLcs);
                    dimLinePointsB.Add(point3DGcs);

                    var pointLcs2 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs2.Y = pointLcs2.Y + height / 2.0 - mult * param11[0];
                    var point3DGcs2 = firstPlate.LCS.TransformToGCS(pointLcs2);
                    dimLinePointsB.Add(point3DGcs2);

                    // A second value adds one more step in the same direction; values after the
                    // second are not read.
                    if (param11.Count > 1)
                    {
                        var pointLcs3 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                        pointLcs3.Y = pointLcs3.Y + height / 2.0 - mult * param11[0] - mult * param11[1];
                        var point3DGcs3 = firstPlate.LCS.TransformToGCS(pointLcs3);
                        dimLinePointsB.Add(point3DGcs3);
                    }

                    dimLines2.Add(dimLinePointsB);
                }
            }
            else if (opening.ShapeCode == OpeningParamUtils.ShapeDistInt || opening.ShapeCode == OpeningParamUtils.ShapeOpening)
            {
                var height = GeometryTools.ConvertTo2D(opening.Plate.Geometry, opening.Plate.LCS).Outline.Bounds.Height;
                double mult = 1;
                if (opening.PositionCode == PositionCode.Under)
                {
                    height *= -1;
                    mult = -1;
                }

                IList<IPoint3D> dimLinePointsB = new List<IPoint3D>();
                IList<double> param11 = DataHelper.ParseToDoubles(opening.Param12);
                // An empty Param12 adds no Y line for this shape either.
                if (param11.Any())
                {
                    // This works like the ShapeDistExt case, but only the first Param12 value is
                    // used, giving one segment from the half-height point.
                    var pointLcs = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs.Y = pointLcs.Y + height / 2.0;
                    var point3DGcs = firstPlate.LCS.TransformToGCS(pointLcs);
                    dimLinePointsB.Add(point3DGcs);

                    var pointLcs2 = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcs2.Y = pointLcs2.Y + height / 2.0 - mult * param11[0];
                    var point3DGcs2 = firstPlate.LCS.TransformToGCS(pointLcs2);
                    dimLinePointsB.Add(point3DGcs2);

                    dimLines2.Add(dimLinePointsB);
                }
            }

            dimLines2.Add(dimLinePointsAY);

            // The Y group's LCS takes the plate's Y axis first and X axis second.
            Matrix44 lcs = new Matrix44(firstPlate.LCS.AxisY, firstPlate.LCS.AxisX);
            DimLineVM dimLineVMteY = new DimLineVM(dimLines2);
            dimLineVMteY.LCS = lcs;
            dimLineVMteY.OppositeSide = false;
            dimLineVMteY.CollisionPoints = platePoints;
            target.AddDataElement(dimLineVMteY);
            cache.Add(dimLineVMteY);

            // Only leg and circle openings with OpeningStiffener set get a stiffener dimension.
            if (opening.OpeningStiffener)
            {
                if (opening.ShapeCode == OpeningParamUtils.ShapeLeg || opening.ShapeCode == OpeningParamUtils.ShapeCircle)
                {
                    var plateP = new List<IPoint3D>();
                    // Collision points here come from every part in plates, not just the opening's
                    // plate. Each part is cast to IPlate, so a part of another type throws
                    // InvalidCastException.
                    foreach (var pl in plates)
                    {
                        GeomOperation.ConvertPolylineToPointList(((IPlate)pl).Geometry.Outline, plateP, true);
                    }

                    // The opening centre in plate coordinates uses OffsetX and OffsetY without the
                    // position sign, with Z set to 0 to lie in the plate's local XY plane.
                    var pointLcsArea = firstPlate.LCS.TransformToLCS(new Point3D(pointOnPlane));
                    pointLcsArea.X = pointLcsArea.X + opening.OffsetX;
                    pointLcsArea.Y = pointLcsArea.Y + opening.OffsetY;
                    pointLcsArea.Z = 0;
                    var pointGcsArea = firstPlate.LCS.TransformToGCS(pointLcsArea);

                    IList<IPoint3D> dimLinePointsArea = new List<IPoint3D>();
                    // The line runs along plate Z, centred on the opening: an
                    // OpeningStiffenerWidth of 0.2 gives local Z -0.1 and 0.1.
                    var pointLcsAreaZ = firstPlate.LCS.TransformToLCS(new Point3D(pointGcsArea));
                    pointLcsAreaZ.Z = pointLcsAreaZ.Z - opening.OpeningStiffenerWidth * 0.5;
                    var pointLcsAreaZGcs = firstPlate.LCS.TransformToGCS(pointLcsAreaZ);
                    dimLinePointsArea.Add(pointLcsAreaZGcs);

                    var pointLcsAreaZ2 = firstPlate.LCS.TransformToLCS(new Point3D(pointGcsArea));
                    pointLcsAreaZ2.Z = pointLcsAreaZ2.Z + opening.OpeningStiffenerWidth * 0.5;
                    var pointLcsAreaZGcs2 = firstPlate.LCS.TransformToGCS(pointLcsAreaZ2);
                    dimLinePointsArea.Add(pointLcsAreaZGcs2);

                    // This LCS takes the plate's Z and Y axes, with its origin at the opening
                    // centre, and the line is drawn on the opposite side.
                    Matrix44 lcsArea = new Matrix44(firstPlate.LCS.AxisZ, firstPlate.LCS.AxisY);
                    lcsArea.Origin = pointGcsArea;
                    IList<IList<IPoint3D>> dimLinesArea = new List<IList<IPoint3D>>();
                    dimLinesArea.Add(dimLinePointsArea);
                    DimLineVM dimLineVMArea = new DimLineVM(dimLinesArea);
                    dimLineVMArea.LCS = lcsArea;
                    dimLineVMArea.OppositeSide = true;
                    dimLineVMArea.CollisionPoints = plateP;
                    target.AddDataElement(dimLineVMArea);
                    cache.Add(dimLineVMArea);
                }
            }
        }
    }
}
