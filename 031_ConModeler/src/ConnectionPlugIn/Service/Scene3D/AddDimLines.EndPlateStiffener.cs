/*
 * Builds dimension-line view models for the 3D connection scene: one method handles end plates and
 * plate-to-plate connections, the other handles stiffeners. Both methods collect chains of 3D
 * points (one list per dimension chain), wrap them in a DimLineVM with a coordinate system and
 * collision points, add each view model to the target data model, and also append it to the
 * caller's cache list. The end-plate method reads offsets and a plate size method from either
 * parameter type and picks the main plate. It then builds chains for that size method, adding bolt
 * or anchor chains when the connection is anchored, and emits two view models whose axes are a
 * quarter turn apart. The stiffener method chains a reference-line point through the start points
 * of the parts, then adds size and offset dimensions for the first plate.
 */
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    using GALVENO;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using CI.Material;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.ConnectionPresenter;
    using SyneLin.Presentation.Scene3D;
    using PrideZa.ConnectionBasicTypes.Geometry;
    using System.Windows;
    using System.Collections.Generic;
    using System;
    using System.Linq;

    using CI.DataModel;

    /// <summary>
    /// Defines the <see cref="AddDimLines" />
    /// </summary>
    internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Produces two DimLineVMs: chains in lines are measured in the plate LCS, and chains in
        /// lines2 in that LCS turned 90° about its Z axis; nothing is drawn unless obj is a
        /// supported parameter type and a main plate exists.
        /// </summary>
        private void DrawDimensionLinesForEndPlate(IConnectionDataRepository arg, IDataModel target, object obj, int operationId, IEnumerable<IConnectionPart> plates, IConnectionModel model, List<IModelItem> cache)
        {
            IConnectedBeam profile = null;
            double offsetTop = 0;
            double offsetLeft = 0;
            double offsetRight = 0;
            double offsetBottom = 0;
            double horizontalShift = 0;
            // Left unassigned here; the compiler accepts it because the only path that skips
            // assignment returns.
            PlateSizeMethodTypes sizeMethod;
            ConnectionType connectionType = ConnectionType.Anchored;
            IFastening fastening = null;

            // Both parameter types expose the same members and are read identically; any other
            // object ends the method with nothing added to target or cache.
            if (obj is IEndPlateParam endPlateParam)
            {
                profile = endPlateParam.Member1;
                offsetTop = endPlateParam.OffsetTop;
                offsetLeft = endPlateParam.OffsetLeft;
                offsetRight = endPlateParam.OffsetRight;
                offsetBottom = endPlateParam.OffsetBottom;
                horizontalShift = endPlateParam.HorizontalShift;
                sizeMethod = endPlateParam.PlateSizeMethod;
                connectionType = endPlateParam.ConnectionType;
                fastening = endPlateParam.Fastening;
            }
            else if (obj is IPlate2PlateParam plateParam)
            {
                profile = plateParam.Member1;
                offsetTop = plateParam.OffsetTop;
                offsetLeft = plateParam.OffsetLeft;
                offsetRight = plateParam.OffsetRight;
                offsetBottom = plateParam.OffsetBottom;
                horizontalShift = plateParam.HorizontalShift;
                sizeMethod = plateParam.PlateSizeMethod;
                connectionType = plateParam.ConnectionType;
                fastening = plateParam.Fastening;
            }
            else
            {
                return;
            }

            // Only the first part that is an IPlate of type MainPlate is dimensioned; the others
            // in plates are ignored.
            IPlate plate = plates.FirstOrDefault(x => x is IPlate q && q.PartType == ConnectionPartType.MainPlate) as IPlate;

            if (plate == null)
            {
                return;
            }

            IDataModel items = target;
            // A new matrix built from the plate LCS and rotated a quarter turn about its own Z
            // axis; only dim2 uses it, so lines2 chains measure along the perpendicular in-plane
            // direction.
            IMatrix44 lcs = new Matrix44(plate.LCS);
            lcs.Rotate(Math.PI / 2, lcs.AxisZ);
            List<IPoint3D> collisionPoints = new List<IPoint3D>();
            // The collision points are sampled from the current outline, not the original one, and
            // the same list is given to both view models.
            GeomOperation.ConvertPolylineToPointList(plate.Geometry.Outline, collisionPoints, false, 15);
            BoundingBox3D bb = new BoundingBox3D();

            // The box holds the original outline's corners in plate-local coordinates; only the
            // fallback size-method branch reads it.
            foreach (ISegment3D segment3 in plate.OriginalGeometry.Outline.Segments)
            {
                IPoint3D min = plate.LCS.TransformToLCS(segment3.StartPoint);
                IPoint3D max = plate.LCS.TransformToLCS(segment3.EndPoint);
                bb.Inflate(min);
                bb.Inflate(max);
            }

            // The boundary is consumed only by the anchoring helper calls below.
            Rect boundary = GetProfileBoundary(plate, offsetLeft, offsetRight, offsetTop, offsetBottom);

            var lines = new List<IList<IPoint3D>>();
            var lines2 = new List<IList<IPoint3D>>();

            var topPoints = new List<IPoint3D>();

            var bottomPoints = new List<IPoint3D>();

            // top
            IPoint3D startPoint1 = plate.OriginalGeometry.Outline[0].StartPoint;
            // The top edge is taken as the first segment of the original outline.
            IPoint3D endPoint1 = plate.OriginalGeometry.Outline[0].EndPoint;

            // bottom
            IPoint3D startPoint2 = plate.OriginalGeometry.Outline[plate.OriginalGeometry.Outline.Count - 1].StartPoint;
            // This is the same point as startPoint1, so the bottom chain runs from the last
            // segment's start to the first segment's start.
            IPoint3D endPointBottom = plate.OriginalGeometry.Outline[0].StartPoint;

            List<IPoint3D> dims;

            #region calculate dimension positions
            // In side-by-side sizing, the plate edges are dimensioned as they are; shifts and
            // offsets get chains of their own only when they are non-zero.
            if (sizeMethod == PlateSizeMethodTypes.SideBySide)
            {
                topPoints.Add(startPoint1);
                topPoints.Add(endPoint1);

                // bottom
                bottomPoints.Add(startPoint2);
                bottomPoints.Add(endPointBottom);
                // Values within 1e-9 of zero count as no shift, so no extra chain is made.
                if (!Extension.IsZero(horizontalShift, 1e-9))
                {
                    // The origin is taken into its own local frame, moved by -horizontalShift
                    // along local X, and taken back to global; the chain then spans the top edge
                    // plus the gap between the origin and the shifted point.
                    IPoint3D lcsO = plate.LCS.Origin;
                    IPoint3D point = plate.LCS.TransformToLCS(lcsO);
                    point.X -= horizontalShift;
                    IPoint3D plateGCS1 = plate.LCS.TransformToGCS(point);
                    var points = new List<IPoint3D>();
                    points.Add(startPoint1);
                    points.Add(endPoint1);
                    points.Add(lcsO);
                    points.Add(plateGCS1);
                    lines.Add(points);
                }
                // The offset is marked by moving the bottom start point down local Y by offsetTop.
                if (!Extension.IsZero(offsetTop, 1e-9))
                {
                    IPoint3D startPointLcs = plate.LCS.TransformToLCS(startPoint2);
                    startPointLcs.Y -= offsetTop;
                    IPoint3D plateGCS1 = plate.LCS.TransformToGCS(startPointLcs);
                    var points2 = new List<IPoint3D>();
                    points2.Add(startPoint2);
                    points2.Add(plateGCS1);
                    lines2.Add(points2);
                }

                if (connectionType == ConnectionType.Anchored)
                {
                    // The ?. guards against a null result, and only the first bolt grid found is
                    // used for the spacing chains.
                    var fasteners = model.GetConnectorGridsConnectingThePlate(plate);
                    var gr = fasteners?.FirstOrDefault(g => g.ConnectorType.IsBolt);
                    if (gr != null)
                    {
                        // first line
                        dims = GetDimensionLinePointsFromBegin(true, gr.LCS, fastening).ToList();
                        // A chain needs at least two points, so a shorter result is dropped
                        // without adding the edge ends.
                        if (dims.Count > 1)
                        {
                            lines.Add(dims);
                            dims.Add(startPoint1);
                            dims.Add(endPoint1);
                        }

                        // topPoints (ai) - first line
                        lines.Add(topPoints);

                        // second dimension "dim2"
                        dims = GetDimensionLinePointsFromBegin(false, gr.LCS, fastening).ToList();
                        if (dims.Count > 1)
                        {
                            lines2.Add(dims);
                            dims.Add(startPoint2);
                            dims.Add(endPointBottom);
                        }

                        //bottomPoints (next line)
                        lines2.Add(bottomPoints);
                    }
                    else
                    {
                        // topPoints (ai) - first line
                        lines.Add(topPoints);
                        //bottomPoints (next line)
                        lines2.Add(bottomPoints);
                    }
                }
                else
                {
                    // topPoints (ai) - first line
                    lines.Add(topPoints);
                    //bottomPoints (next line)
                    lines2.Add(bottomPoints);
                }

            }
            else if (sizeMethod == PlateSizeMethodTypes.AutoAway || sizeMethod == PlateSizeMethodTypes.AutoAboveInFlange)
            {
                // top
                IPoint3D lcsP1 = plate.LCS.TransformToLCS(startPoint1);
                // Insets are applied in plate-local X. For example, a top edge from local X 0 to
                // 300 with offsetLeft 20 and offsetRight 30 gives points at 0, 20, 270 and 300,
                // which is segments of 20, 250 and 30.
                lcsP1.X += offsetLeft;
                IPoint3D plateGCS = plate.LCS.TransformToGCS(lcsP1);

                IPoint3D lcsP2 = plate.LCS.TransformToLCS(endPoint1);
                lcsP2.X -= offsetRight;
                IPoint3D plateGCS1 = plate.LCS.TransformToGCS(lcsP2);

                topPoints.Add(startPoint1);
                topPoints.Add(plateGCS);
                topPoints.Add(plateGCS1);
                topPoints.Add(endPoint1);

                if (connectionType == ConnectionType.Anchored)
                {
                    // With false, the anchoring helper gives the chain for the plate-LCS view
                    // model; true, further down, gives the one for the rotated view model.
                    dims = GetDimensionLinePointsForAnchoring(false, plate, sizeMethod, fastening, profile, boundary, true).ToList();
                    if (dims.Count > 1)
                    {
                        lines.Add(dims);
                    }
                }

                lines.Add(topPoints);

                // The overall edge chain is added only if some offset is non-zero and at least one
                // is positive. For example, offsetLeft -5 with offsetRight 0 adds nothing, while
                // -5 with 10 adds it.
                if ((!Extension.IsZero(offsetLeft, 1e-9)
                     || !Extension.IsZero(offsetRight, 1e-9)) &&
                    (offsetLeft > 0 || offsetRight > 0))
                {
                    var points1 = new List<IPoint3D>();
                    points1.Add(startPoint1);
                    points1.Add(endPoint1);
                    lines.Add(points1);
                }

                // bottom
                IPoint3D lcsP3 = plate.LCS.TransformToLCS(startPoint2);
                // Bottom offsets move along local Y: offsetTop moves the last segment's start down
                // and offsetBottom moves the first segment's start up, giving a four-point chain
                // like the top one.
                lcsP3.Y -= offsetTop;
                IPoint3D plateGCS4 = plate.LCS.TransformToGCS(lcsP3);


                IPoint3D lcsP12 = plate.LCS.TransformToLCS(endPointBottom);
                lcsP12.Y += offsetBottom;
                IPoint3D plateGCS2 = plate.LCS.TransformToGCS(lcsP12);

                bottomPoints.Add(startPoint2);
                bottomPoints.Add(plateGCS4);
                bottomPoints.Add(plateGCS2);
                bottomPoints.Add(endPointBottom);

                if (connectionType == ConnectionType.Anchored)
                {
                    dims = GetDimensionLinePointsForAnchoring(true, plate, sizeMethod, fastening, profile, boundary, true).ToList();
                    if (dims.Count > 1)
                    {
                        lines2.Add(dims);
                    }
                }

                lines2.Add(bottomPoints);

                // This is the same rule as for the top: at least one offset non-zero and at least
                // one positive.
                if (!Extension.IsZero(offsetTop, 1e-9) || !Extension.IsZero(offsetBottom, 1e-9))
                {
                    if (offsetTop > 0 || offsetBottom > 0)
                    {
                        var points1 = new List<IPoint3D>();
                        points1.Add(startPoint2);
                        points1.Add(endPointBottom);
                        lines2.Add(points1);
                    }
                }

            }
            else
            {
                // The opposite corners of the local bounding box give a chain measuring the
                // plate's overall extent between its minimum and maximum corners.
                topPoints.Add(plate.LCS.TransformToGCS(bb.MinimumValue));
                topPoints.Add(plate.LCS.TransformToGCS(bb.MaximumValue));

                // Only the first opening is measured, by the min and max corners of its local
                // bounding box; without openings, bottomPoints stays empty.
                if (plate.OriginalGeometry.Openings.Any())
                {
                    BoundingBox3D opening = new BoundingBox3D();
                    foreach (var segment in plate.OriginalGeometry.Openings.First().Segments)
                    {
                        IPoint3D min = plate.LCS.TransformToLCS(segment.StartPoint);
                        IPoint3D max = plate.LCS.TransformToLCS(segment.EndPoint);
                        opening.Inflate(min);
                        opening.Inflate(max);
                    }
                    bottomPoints.Add(plate.LCS.TransformToGCS(opening.MinimumValue));
                    bottomPoints.Add(plate.LCS.TransformToGCS(opening.MaximumValue));
                }

                if (connectionType == ConnectionType.Anchored)
                {
                    dims = GetDimensionLinePointsForAnchoring(false, plate, sizeMethod, fastening, profile, boundary, true).ToList();
                    if (dims.Count > 1)
                    {
                        lines.Add(dims);
                    }
                }

                // An empty bottomPoints is skipped because a chain with no points has nothing to
                // measure.
                if (bottomPoints.Count > 0)
                {
                    lines.Add(bottomPoints);
                }

                // Underflange sizing never gets the inset top chain; the other fallback methods
                // get it when offsetLeft is non-zero, with insets computed along local X.
                if (sizeMethod != PlateSizeMethodTypes.Underflange && !Extension.IsZero(offsetLeft, 1e-9))
                {
                    var lcsP1 = plate.LCS.TransformToLCS(startPoint1);
                    lcsP1.X += offsetLeft;
                    var plateGCS = plate.LCS.TransformToGCS(lcsP1);

                    var lcsP2 = plate.LCS.TransformToLCS(endPoint1);
                    lcsP2.X -= offsetLeft;
                    var plateGCS1 = plate.LCS.TransformToGCS(lcsP2);
                    var points1 = new List<IPoint3D>
                    {
                        startPoint1,
                        plateGCS,
                        plateGCS1,
                        endPoint1
                    };
                    lines.Add(points1);
                }

                // topPoints goes into both lines and lines2 in this branch (see the end of the
                // branch), so the overall extent appears in both orientations.
                lines.Add(topPoints);

                if (connectionType == ConnectionType.Anchored)
                {
                    dims = GetDimensionLinePointsForAnchoring(true, plate, sizeMethod, fastening, profile, boundary, true).ToList();
                    if (dims.Count > 1)
                    {
                        lines2.Add(dims);
                    }
                }

                // The same bottomPoints list object is placed in both collections, so changing it
                // later would affect both view models.
                if (bottomPoints.Count > 0)
                {
                    lines2.Add(bottomPoints);
                }

                // The bottom inset chain follows the same rule as the top one: it is skipped for
                // Underflange and when offsetTop is zero, with insets along local Y.
                if (sizeMethod != PlateSizeMethodTypes.Underflange && !Extension.IsZero(offsetTop, 1e-9))
                {
                    var lcsP3 = plate.LCS.TransformToLCS(startPoint2);
                    lcsP3.Y -= offsetTop;
                    var plateGCS = plate.LCS.TransformToGCS(lcsP3);

                    var lcsP4 = plate.LCS.TransformToLCS(endPointBottom);
                    lcsP4.Y += offsetTop;
                    var plateGCS1 = plate.LCS.TransformToGCS(lcsP4);
                    var points1 = new List<IPoint3D>
                    {
                        startPoint2,
                        plateGCS,
                        plateGCS1,
                        endPointBottom
                    };
                    lines2.Add(points1);
                }

                lines2.Add(topPoints);

            }
            #endregion

            // The first view model uses the plate's own LCS and keeps the default dimension
            // position.
            DimLineVM dim = new DimLineVM(lines);
            dim.LCS = plate.LCS;
            dim.OppositeSide = false;
            dim.CollisionPoints = collisionPoints;
            // Each view model is added to the target data model and recorded in cache, so the
            // caller holds every element this method created.
            items.AddDataElement(dim);
            cache.Add(dim);

            DimLineVM dim2 = new DimLineVM(lines2);
            // Only the rotated view model sets an explicit dimension position.
            dim2.DimensionPosition = 0.080;
            dim2.LCS = lcs;
            dim2.OppositeSide = false;
            dim2.CollisionPoints = collisionPoints;
            items.AddDataElement(dim2);
            cache.Add(dim2);
        }


        /// <summary>
        /// The DrawDimensionLinesForStiffener
        /// </summary>
        /// <param name="arg">The <see cref="IConnectionDataRepository"/></param>
        /// <param name="target">The <see cref="IDataModel"/></param>
        /// <param name="stiff">The <see cref="IStiffenerParam"/></param>
        /// <param name="plates">The <see cref="IEnumerable{IConnectionPart}"/></param>
        /// <param name="cache">The <see cref="List{IModelItem}"/></param>
        private void DrawDimensionLinesForStiffener(IConnectionDataRepository arg, IDataModel target, IStiffenerParam stiff, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
        {
            // Parts are thinned with a countdown: the first part always counts, then each step-th
            // later part. With step 1, countdown goes 2→1 for the first part and then 1→0 for
            // every later part, so every part is added. With step 2, only the third, fifth, and so
            // on would be.
            int step = 0 + 1;
            IList<IPoint3D> dimPoints = new List<IPoint3D>();
            int index = 0;
            int countdown = step + 1;
            IPoint3D startPoint = null;
            List<IPoint3D> collisonPoints = new List<IPoint3D>();
            IPlate plate = null;

            // bounding box
            foreach (IConnectionPart connectionPart in plates)
            {
                // The decrement comes before the checks, so the first part consumes one tick as
                // well.
                --countdown;
                if (index == 0)
                {
                    plate = connectionPart as IPlate;
                    startPoint = (connectionPart as IPlate).Geometry.Outline[0].StartPoint;
                    // A position of exactly 1.0 is replaced by 0.0, so the chain then starts at
                    // the reference line's beginning; any other value is used as given.
                    IPoint3D refPoint = !stiff.Member.PositionOnRefLine.Equals(1.0) ? GeomOperation.GetPointOnPolyLine(stiff.Member.ReferenceLine, stiff.Member.PositionOnRefLine) : GeomOperation.GetPointOnPolyLine(stiff.Member.ReferenceLine, 0.0);
                    dimPoints.Add(refPoint);
                    dimPoints.Add(startPoint);
                    // Only the first part's outline supplies collision points, and all three view
                    // models share that list.
                    GeomOperation.ConvertPolylineToPointList((connectionPart as IPlate).Geometry.Outline, collisonPoints, false, 15);
                }
                else
                {
                    // A part is skipped while the countdown is still positive; reaching zero adds
                    // its start point and restarts the countdown at step.
                    if (countdown > 0)
                        continue;
                    countdown = step;
                    startPoint = (connectionPart as IPlate).Geometry.Outline[0].StartPoint;
                    dimPoints.Add(startPoint);
                }
                ++index;
            }

            // All collected points form a single chain: the reference point, the first plate's
            // start point, and one start point per counted later part.
            var collection = new List<IList<IPoint3D>>();
            collection.Add(dimPoints);

            IDataModel items = target;
            DimLineVM stiffDim = new DimLineVM(collection);
            // The chain is measured in a frame built from the member's X and Z axes and placed on
            // the opposite side.
            stiffDim.LCS = new Matrix44(stiff.Member.LCS.AxisX, stiff.Member.LCS.AxisZ);
            stiffDim.OppositeSide = true;
            stiffDim.CollisionPoints = collisonPoints;
            items.AddDataElement(stiffDim);
            cache.Add(stiffDim);

            // plate stays null when plates is empty; in that case only the reference-line chain
            // view model, with its empty chain, is added.
            if (plate != null)
            {
                // The size dimensions use the first plate's original outline, while the chain
                // above used the current geometry.
                BoundingBox3D bb = new BoundingBox3D();
                foreach (ISegment3D segment3 in plate.OriginalGeometry.Outline.Segments)
                {
                    IPoint3D min = plate.LCS.TransformToLCS(segment3.StartPoint);
                    IPoint3D max = plate.LCS.TransformToLCS(segment3.EndPoint);
                    bb.Inflate(min);
                    bb.Inflate(max);
                }
                IList<IPoint3D> sizeLine = new List<IPoint3D>();
                sizeLine.Add(plate.LCS.TransformToGCS(bb.MinimumValue));
                sizeLine.Add(plate.LCS.TransformToGCS(bb.MaximumValue));

                var sizeChains = new List<IList<IPoint3D>>();
                sizeChains.Add(sizeLine);

                var sizeDim = new DimLineVM(sizeChains);
                // The size line spans the bounding box's minimum and maximum corners, measured in
                // the plate's X/Y frame.
                sizeDim.LCS = new Matrix44(plate.LCS.AxisX, plate.LCS.AxisY);
                sizeDim.OppositeSide = false;
                sizeDim.CollisionPoints = collisonPoints;
                items.AddDataElement(sizeDim);
                cache.Add(sizeDim);


                IList<IPoint3D> offsetLine = new List<IPoint3D>();
                // The ends are extended along local Y by the offsets plus the gap. For example, a
                // box from Y 0 to 200 with OffsetBottom 10, OffsetTop 15 and Gap 5 gives points at
                // -15, 0, 200 and 220, which is segments of 15, 200 and 20.
                offsetLine.Add(plate.LCS.TransformToGCS(new Point3D(bb.MinimumValue.X, bb.MinimumValue.Y - stiff.OffsetBottom - stiff.Gap, bb.MinimumValue.Z)));
                offsetLine.Add(plate.LCS.TransformToGCS(bb.MinimumValue));
                offsetLine.Add(plate.LCS.TransformToGCS(bb.MaximumValue));
                offsetLine.Add(plate.LCS.TransformToGCS(new Point3D(bb.MaximumValue.X, bb.MaximumValue.Y + stiff.OffsetTop + stiff.Gap, bb.MaximumValue.Z)));
                var offsetChains = new List<IList<IPoint3D>>();
                offsetChains.Add(offsetLine);
                var offsetDim = new DimLineVM(offsetChains);
                // The axes are given as Y then X, the reverse of the size dimension's frame, so
                // the offset chain is laid out in a different direction.
                offsetDim.LCS = new Matrix44(plate.LCS.AxisY, plate.LCS.AxisX);
                offsetDim.OppositeSide = false;
                offsetDim.CollisionPoints = collisonPoints;
                items.AddDataElement(offsetDim);
                cache.Add(offsetDim);
            }

        }
    }
}
