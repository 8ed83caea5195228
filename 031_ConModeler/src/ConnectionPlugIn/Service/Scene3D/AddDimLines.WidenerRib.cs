/*
 * Builds dimension-line view models for column wideners and ribs, and computes the ordered point
 * lists used to dimension anchoring grid lines, as part of the AddDimLines scene-builder task.
 * Each Draw method picks one plate from the passed parts and derives corner or offset points from
 * its outline in the plate's local coordinate system. It wraps them in DimLineVM objects whose LCS
 * sets the measuring direction, then adds each one to the target data model and appends it to the
 * caller's cache list. The anchoring methods map a connected member's profile extent into the
 * plate LCS and walk sorted grid-line offsets to emit global points, optionally inserting profile
 * or origin reference points between them.
 */
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using CI.DataModel;
    using CI.Geometry3D;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.ConnectionPresenter;
    using SyneLin.Presentation.Scene3D;

    internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Produces two dimension lines for the widener web plate: one along its first outline
        /// segment and one from that segment's start to the last segment's start. Each dimension
        /// line is rotated in the plate plane to follow its measured direction.
        /// </summary>
        private void DrawDimensionLinesForWidener(IConnectionDataRepository arg, IDataModel target, IColumnWidenerParam widener, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
        {
            // Only the first plate whose part type is Web is dimensioned; any further web plates
            // are ignored.
            var plate = plates.FirstOrDefault(x => (x as IPlate).PartType == ConnectionPartType.Web) as IPlate;

            // With no web plate there is nothing to measure, so nothing is added to target or
            // cache.
            if (plate == null)
            {
                return;
            }

            BoundingBox3D boundingBox = new BoundingBox3D();
            foreach (var segment in plate.OriginalGeometry.Outline.Segments)
            {
                var startPointTransformed = plate.LCS.TransformToLCS(segment.StartPoint);
                var endPointTransformed = plate.LCS.TransformToLCS(segment.EndPoint);

                boundingBox.Inflate(startPointTransformed);
                boundingBox.Inflate(endPointTransformed);
            }

            // The outline's first segment is treated as the top edge and its last segment as the
            // bottom edge, so the method relies on the outline's segment order.
            var segmentTop = plate.OriginalGeometry.Outline.Segments.First();
            var segmentBottom = plate.OriginalGeometry.Outline.Segments.Last();
            var segmentTopStart = plate.LCS.TransformToLCS(segmentTop.StartPoint);
            var segmentTopEnd = plate.LCS.TransformToLCS(segmentTop.EndPoint);
            var segmentBottomStart = plate.LCS.TransformToLCS(segmentBottom.StartPoint);

            // Vector.AngleBetween returns signed degrees from the local X axis to the top edge,
            // measured in plate-local XY. Example: a top edge running from (0,0) to (0,50) gives
            // 90.
            var rotationTop = Vector.AngleBetween(new Vector(1, 0), new Vector(segmentTopEnd.X - segmentTopStart.X, segmentTopEnd.Y - segmentTopStart.Y));
            // This angle points from the top edge's start to the bottom edge's start, so the
            // second dimension line measures across the plate rather than along an edge.
            var rotationBottom = Vector.AngleBetween(new Vector(1, 0), new Vector(segmentBottomStart.X - segmentTopStart.X, segmentBottomStart.Y - segmentTopStart.Y));

            // The top edge is added end-first, reversing the segment's own direction for the
            // dimension.
            var line1Top = new List<IPoint3D>();
            line1Top.Add(segmentTop.EndPoint);
            line1Top.Add(segmentTop.StartPoint);

            var dimensionLines1 = new List<IList<IPoint3D>>();
            // A trapezoidal widener gets an extra chain from the outline segment at index 3,
            // placed before the top edge. ElementAtOrDefault yields null when the outline has
            // fewer than four segments, and the extra line is then skipped.
            if (widener.WidenerShapeCode == PlateShapeCode.Trapez)
            {
                var bottom = plate.OriginalGeometry.Outline.Segments.ElementAtOrDefault(3);
                if (bottom != null)
                {
                    IList<IPoint3D> line2Bottom = new List<IPoint3D>();
                    line2Bottom.Add(bottom.StartPoint);
                    line2Bottom.Add(bottom.EndPoint);
                    dimensionLines1.Add(line2Bottom);
                }
            }

            dimensionLines1.Add(line1Top);

            // Collision points come from the plate's current Geometry outline, not from
            // OriginalGeometry, flattened to a point list with the arguments passed here. The same
            // list is shared by both dimension lines.
            List<IPoint3D> points = new List<IPoint3D>();
            GeomOperation.ConvertPolylineToPointList(plate.Geometry.Outline, points, false, 15);

            var dimensionLine1 = new DimLineVM(dimensionLines1);
            // The dimension LCS starts from the plate's X and Y axes and is then turned about its
            // own Z axis. The turn converts degrees to radians, e.g. 90 / 180 * PI = PI/2.
            dimensionLine1.LCS = new Matrix44(plate.LCS.AxisX, plate.LCS.AxisY);
            dimensionLine1.LCS.Rotate((rotationTop / 180 * System.Math.PI), dimensionLine1.LCS.AxisZ);
            dimensionLine1.OppositeSide = false;
            dimensionLine1.CollisionPoints = points;
            target.AddDataElement(dimensionLine1);
            cache.Add(dimensionLine1);

            // Runs from the top edge's start to the bottom (last) edge's start, matching the
            // direction used for rotationBottom.
            var line2Top = new List<IPoint3D>();
            line2Top.Add(segmentTop.StartPoint);
            line2Top.Add(segmentBottom.StartPoint);

            var dimensionLines2 = new List<IList<IPoint3D>>();
            // For a trapezoid the outline segment at index 1 is dimensioned first, when it exists.
            if (widener.WidenerShapeCode == PlateShapeCode.Trapez)
            {
                var top = plate.OriginalGeometry.Outline.Segments.ElementAtOrDefault(1);
                if (top != null)
                {
                    IList<IPoint3D> line1Bottom = new List<IPoint3D>();
                    line1Bottom.Add(top.StartPoint);
                    line1Bottom.Add(top.EndPoint);
                    dimensionLines2.Add(line1Bottom);
                }
            }
            dimensionLines2.Add(line2Top);

            var dimensionLine2 = new DimLineVM(dimensionLines2);
            dimensionLine2.LCS = new Matrix44(plate.LCS.AxisX, plate.LCS.AxisY);
            dimensionLine2.LCS.Rotate((rotationBottom / 180 * System.Math.PI), dimensionLine2.LCS.AxisZ);
            dimensionLine2.OppositeSide = false;
            dimensionLine2.CollisionPoints = points;
            target.AddDataElement(dimensionLine2);
            cache.Add(dimensionLine2);
        }

        /// <summary>
        /// Produces three dimension lines for the first Rib plate: one along the rib's local X
        /// extent, one along its local Y extent, and one along its local Z axis that marks the
        /// offset and delta positions of the rib.
        /// </summary>
        private void DrawDimensionLinesForRib(IConnectionDataRepository arg, IDataModel target, IRibParam rib, IEnumerable<IConnectionPart> plates, List<IModelItem> cache)
        {
            // Returns without adding anything when no rib plate is present.
            var plate = plates.FirstOrDefault(x => (x as IPlate).PartType == ConnectionPartType.Rib);

            if (plate == null)
            {
                return;
            }

            IPlate rawplate = plate as IPlate;

            // The box is accumulated in rib-local coordinates, so its Minimum and Maximum values
            // are local corners. Points built from them must be transformed back to global
            // coordinates before use.
            BoundingBox3D boundingBox = new BoundingBox3D();
            foreach (var segment in rawplate.OriginalGeometry.Outline.Segments)
            {
                var startPointTransformed = rawplate.LCS.TransformToLCS(segment.StartPoint);
                var endPointTransformed = rawplate.LCS.TransformToLCS(segment.EndPoint);

                boundingBox.Inflate(startPointTransformed);
                boundingBox.Inflate(endPointTransformed);
            }

            // Diagonal from the local minimum corner to the local maximum corner, in global
            // coordinates. The DimLineVM LCS decides which component of it is dimensioned.
            var upperLine = new List<IPoint3D>();
            upperLine.Add(rawplate.LCS.TransformToGCS(boundingBox.MinimumValue));
            upperLine.Add(rawplate.LCS.TransformToGCS(boundingBox.MaximumValue));
            var secondUpperLine = new List<IPoint3D>();
            secondUpperLine.Add(rawplate.LCS.TransformToGCS(boundingBox.MinimumValue));
            // Marks the ShapeParam2 length from the minimum corner along local X. For a
            // trapezoidal rib it is chained ahead of the full extent.
            secondUpperLine.Add(rawplate.LCS.TransformToGCS(new Point3D(boundingBox.MinimumValue.X + rib.ShapeParam2, boundingBox.MinimumValue.Y, boundingBox.MinimumValue.Z)));
            List<IPoint3D> points = new List<IPoint3D>();
            GeomOperation.ConvertPolylineToPointList(rawplate.Geometry.Outline, points, false, 15);
            var dimensionLines1 = new List<IList<IPoint3D>>();
            if (rib.ShapeCode == PlateShapeCode.Trapez)
            {
                dimensionLines1.Add(secondUpperLine);
            }

            // The full extent is always added last, after the optional shape-parameter line.
            dimensionLines1.Add(upperLine);
            var dimensionLine1 = new DimLineVM(dimensionLines1);
            // Uses the rib's own LCS unchanged, so this line follows the rib's local X axis.
            dimensionLine1.LCS = rawplate.LCS;
            dimensionLine1.OppositeSide = false;
            dimensionLine1.CollisionPoints = points;
            target.AddDataElement(dimensionLine1);
            cache.Add(dimensionLine1);

            // Same points as upperLine. The two dimensions differ only in the LCS given to their
            // DimLineVM.
            var leftLine = new List<IPoint3D>();
            leftLine.Add(rawplate.LCS.TransformToGCS(boundingBox.MinimumValue));
            leftLine.Add(rawplate.LCS.TransformToGCS(boundingBox.MaximumValue));
            var secondLeftLine = new List<IPoint3D>();
            secondLeftLine.Add(rawplate.LCS.TransformToGCS(boundingBox.MinimumValue));
            // Marks ShapeParam1 along local Y from the minimum corner. It is added only for
            // trapezoidal ribs.
            secondLeftLine.Add(rawplate.LCS.TransformToGCS(new Point3D(boundingBox.MinimumValue.X, boundingBox.MinimumValue.Y + rib.ShapeParam1, boundingBox.MinimumValue.Z)));
            var dimensionLines2 = new List<IList<IPoint3D>>();
            if (rib.ShapeCode == PlateShapeCode.Trapez)
            {
                dimensionLines2.Add(secondLeftLine);
            }

            dimensionLines2.Add(leftLine);
            var dimensionLine2 = new DimLineVM(dimensionLines2);
            // Swapping the X and Y axes turns this dimension to run along the rib's local Y
            // direction.
            dimensionLine2.LCS = new Matrix44(rawplate.LCS.AxisY, rawplate.LCS.AxisX);
            dimensionLine2.OppositeSide = false;
            dimensionLine2.CollisionPoints = points;
            target.AddDataElement(dimensionLine2);
            cache.Add(dimensionLine2);

            // Axis points lie on the local Z line through the minimum corner, shifted by Offset or
            // Delta. Example with Offset 10 and Delta 20 from Z = 0: upper points at -10, 0, +20
            // and +10, lower point at -20.
            var axisPositiveOffsetUpper = rawplate.LCS.TransformToGCS(new Point3D(boundingBox.MinimumValue.X, boundingBox.MinimumValue.Y, boundingBox.MinimumValue.Z - rib.Offset));
            var axisMiddleOffsetUpper = rawplate.LCS.TransformToGCS(boundingBox.MinimumValue);
            var axisPositiveDeltaUpper = rawplate.LCS.TransformToGCS(new Point3D(boundingBox.MinimumValue.X, boundingBox.MinimumValue.Y, boundingBox.MinimumValue.Z + rib.Delta));
            var axisMinusOffsetUpper = rawplate.LCS.TransformToGCS(new Point3D(boundingBox.MinimumValue.X, boundingBox.MinimumValue.Y, boundingBox.MinimumValue.Z + rib.Offset));
            var extraAxisMiddleOffsetLower = rawplate.LCS.TransformToGCS(boundingBox.MinimumValue);
            var extraAxisMinusDeltaLower = rawplate.LCS.TransformToGCS(new Point3D(boundingBox.MinimumValue.X, boundingBox.MinimumValue.Y, boundingBox.MinimumValue.Z - rib.Delta));
            bool vertical = false;

            // These five side/placement pairs use the vertical chain, which starts at the minimum
            // corner and goes toward +Offset. Every other pair uses the chain that starts at
            // -Offset.
            if ((rib.SideCode == PlateSideCode.Bot_Tension && rib.Placement == PositionCode.AxisMinusOffset) ||
               (rib.SideCode == PlateSideCode.Top_Compression && rib.Placement == PositionCode.AxisPositiveOffset) ||
               (rib.SideCode == PlateSideCode.Top_Tension && rib.Placement == PositionCode.AxisMinusOffset) ||
               (rib.SideCode == PlateSideCode.Top_Compression && rib.Placement == PositionCode.PositionIntermediate) ||
               (rib.SideCode == PlateSideCode.Top_Compression && rib.Placement == PositionCode.PositionFringe))
            {
                vertical = true;
            }

            var lineOfAxes = new List<IPoint3D>();

            if (vertical)
            {
                // The Delta point is added only for intermediate placement with more than one rib.
                // It extends the chain on the side opposite the offset.
                if (rib.Placement == PositionCode.PositionIntermediate && rib.NumberOfRibs > 1)
                {
                    lineOfAxes.Add(extraAxisMinusDeltaLower);
                }

                lineOfAxes.Add(extraAxisMiddleOffsetLower);
                lineOfAxes.Add(axisMinusOffsetUpper);
            }
            else
            {
                // Non-vertical order with Offset 10 and Delta 20 (intermediate, several ribs)
                // gives Z = -10, 0, +20.
                lineOfAxes.Add(axisPositiveOffsetUpper);
                lineOfAxes.Add(axisMiddleOffsetUpper);

                if (rib.Placement == PositionCode.PositionIntermediate && rib.NumberOfRibs > 1)
                {
                    lineOfAxes.Add(axisPositiveDeltaUpper);
                }
            }

            var dimensionLines3 = new List<IList<IPoint3D>>();
            dimensionLines3.Add(lineOfAxes);
            var dimensionLine3 = new DimLineVM(dimensionLines3);
            // This dimension measures along the rib's local Z axis, with local Y as its second
            // axis.
            dimensionLine3.LCS = new Matrix44(rawplate.LCS.AxisZ, rawplate.LCS.AxisY);
            // Origin is set to the first chain point, which differs between the vertical and
            // non-vertical orders.
            dimensionLine3.LCS.Origin = lineOfAxes[0];
            // Unlike the other two dimensions, this one is drawn on the opposite side.
            dimensionLine3.OppositeSide = true;
            dimensionLine3.CollisionPoints = points;
            target.AddDataElement(dimensionLine3);
            cache.Add(dimensionLine3);
        }

        /// <summary>
        /// Maps the member's profile extent into the end plate's coordinates and delegates to the
        /// overload that takes that rectangle.
        /// </summary>
        private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate endPlate, PlateSizeMethodTypes plateSizeMethod, IAnchoring anchoring, IConnectedBeam member, bool addReferencePoints = true)
        {
            // The member's box is read in its own LCS. Points are taken at local x = 0, at the
            // box's minimum and maximum Y and Z, and then transformed through global coordinates
            // into the plate LCS.
            var boundingBoxLCS = member.BoundingBoxInLcs;
            IPoint3D beamMin = ((ICompoundConnectionPart)(member)).LCS.TransformToGCS(new Point3D(0, boundingBoxLCS.MinimumValue.Y, boundingBoxLCS.MinimumValue.Z));
            IPoint3D beamMax = ((ICompoundConnectionPart)(member)).LCS.TransformToGCS(new Point3D(0, boundingBoxLCS.MaximumValue.Y, boundingBoxLCS.MaximumValue.Z));
            IPoint3D beamMinLCS = endPlate.LCS.TransformToLCS(beamMin);
            IPoint3D beamMaxLCS = endPlate.LCS.TransformToLCS(beamMax);
            // Rect built from two points normalizes them, so Left <= Right and Top <= Bottom, with
            // Top being the smaller plate-local Y.
            Rect gridPoints = new Rect(new Point(beamMinLCS.X, beamMinLCS.Y), new Point(beamMaxLCS.X, beamMaxLCS.Y));
            return this.GetDimensionLinePointsForAnchoring(vertical, endPlate, plateSizeMethod, anchoring, member, gridPoints, addReferencePoints);
        }

        /// <summary>
        /// Same profile-rectangle mapping for an IFastening. It passes the rectangle and the
        /// fastening on to the Rect-taking overload chosen for that argument type.
        /// </summary>
        private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate plate, PlateSizeMethodTypes plateSizeMethod, IFastening fastening, IConnectedBeam member, bool addReferencePoints = true)
        {
            var boundingBoxLCS = member.BoundingBoxInLcs;
            IPoint3D beamMin = ((ICompoundConnectionPart)(member)).LCS.TransformToGCS(new Point3D(0, boundingBoxLCS.MinimumValue.Y, boundingBoxLCS.MinimumValue.Z));
            IPoint3D beamMax = ((ICompoundConnectionPart)(member)).LCS.TransformToGCS(new Point3D(0, boundingBoxLCS.MaximumValue.Y, boundingBoxLCS.MaximumValue.Z));
            IPoint3D beamMinLCS = plate.LCS.TransformToLCS(beamMin);
            IPoint3D beamMaxLCS = plate.LCS.TransformToLCS(beamMax);
            Rect gridPoints = new Rect(new Point(beamMinLCS.X, beamMinLCS.Y), new Point(beamMaxLCS.X, beamMaxLCS.Y));
            return this.GetDimensionLinePointsForAnchoring(vertical, plate, plateSizeMethod, fastening, member, gridPoints, addReferencePoints);
        }

        /// <summary>
        /// Returns global points in dimension order along one plate-local axis. Vertical selects Y,
        /// using the bottom and top grid lists; otherwise X is used with the left and right lists.
        /// An empty list is returned when the fastening is exploded or the size method is
        /// SizeByFakeProfiles.
        /// </summary>
        private List<IPoint3D> GetDimensionLinePointsForAnchoring(bool vertical, IPlate endPlate, PlateSizeMethodTypes plateSizeMethod, IAnchoring anchoring, IConnectedBeam member, Rect profileBoundary, bool addReferencePoints = true)
        {
            List<IPoint3D> points = new List<IPoint3D>();
            if (IsFasteningExploded(anchoring))
            {
                return points;
            }

            bool isFasteningOk = plateSizeMethod == PlateSizeMethodTypes.SizeByFakeProfiles || IsFasteningExploded(anchoring);
            if (isFasteningOk)
            {
                return points;
            }

            // With the SizeByMinFastening flag, grid offsets are measured from the profile edges
            // in profileBoundary. Without it, they are measured from the plate LCS origin.
            if ((plateSizeMethod & PlateSizeMethodTypes.SizeByMinFastening) != 0)
            {
                if (vertical == true)
                {
                    // Setting both flags true up front suppresses every reference point, leaving
                    // only grid-line points.
                    bool bottomOriginAdded = !addReferencePoints;
                    bool topOriginAdded = !addReferencePoints;
                    // Sorting ascending makes the emitted points follow a consistent direction
                    // along the axis.
                    var height = anchoring.HorizontalGridLinesBottom.OrderBy(x => x);
                    foreach (var heightX in height)
                    {
                        // Example with Top = -100, Bottom = 100 and bottom lines {30, -20}: -20
                        // adds the (Left, Top) corner, then (Left, -80). Next, 30 adds (Left,
                        // -130). After the loop, (Left, Bottom) is added.
                        if (-heightX > 0 && !bottomOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            bottomOriginAdded = true;
                        }

                        if (-heightX > profileBoundary.Bottom && !topOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                            topOriginAdded = true;
                        }

                        // Bottom-list offsets are subtracted from Top, so positive values lie past
                        // Top.
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top - heightX, 0)));
                    }

                    // Ensures each reference corner appears exactly once when reference points are
                    // requested, even if no grid line triggered it.
                    if (!bottomOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        bottomOriginAdded = true;
                    }

                    if (!topOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                        topOriginAdded = true;
                    }

                    foreach (var heightX in anchoring.HorizontalGridLinesTop.OrderBy(x => x))
                    {
                        if (heightX > 0 && !bottomOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom, 0)));
                            bottomOriginAdded = true;
                        }

                        if (heightX > profileBoundary.Top && !topOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            topOriginAdded = true;
                        }

                        // Top-list offsets are added to Bottom, so they go the other way from the
                        // bottom-list points.
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Bottom + heightX, 0)));
                    }
                }
                else
                {
                    // Horizontal case: left-list offsets are subtracted from Left and right-list
                    // offsets are added to Right, with Top as the fixed Y for every point.
                    bool leftOriginAdded = !addReferencePoints;
                    bool rightOriginAdded = !addReferencePoints;
                    var width = anchoring.VerticalGridLinesLeft.OrderBy(x => x);
                    foreach (var widthX in width)
                    {
                        if (-widthX > 0 && !leftOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            leftOriginAdded = true;
                        }

                        if (-widthX > profileBoundary.Right && !rightOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                            rightOriginAdded = true;
                        }

                        // Example: Left = -50 and a left offset of 20 gives x = -70.
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left - widthX, profileBoundary.Top, 0)));
                    }

                    if (!leftOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        leftOriginAdded = true;
                    }

                    if (!rightOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                        rightOriginAdded = true;
                    }

                    // The same two flags guard the right-side pass, so reference corners are
                    // inserted at most once per flag across both passes.
                    foreach (var widthX in anchoring.VerticalGridLinesRight.OrderBy(x => x))
                    {
                        if (widthX > 0 && !leftOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                            leftOriginAdded = true;
                        }

                        if (widthX > profileBoundary.Left && !rightOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                            rightOriginAdded = true;
                        }

                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Right + widthX, profileBoundary.Top, 0)));
                    }

                    // Adds whichever reference corners are still missing once both lists have been
                    // walked.
                    if (!leftOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Right, profileBoundary.Top, 0)));
                    }

                    if (!rightOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(profileBoundary.Left, profileBoundary.Top, 0)));
                        rightOriginAdded = true;
                    }
                }
            }
            else
            {
                // Origin-based branch: points lie on the plate-local Y axis. The bottom list is
                // used only when SizeByMaxFastening is set, while the top list is always used.
                if (vertical == true)
                {
                    bool anchorOriginAdded = !addReferencePoints;
                    var height = anchoring.HorizontalGridLinesBottom.OrderBy(x => x);
                    if ((plateSizeMethod & PlateSizeMethodTypes.SizeByMaxFastening) != 0)
                    {
                        // Example with bottom {10} and top {40}: 10 gives (0,-10), the origin
                        // follows after the loop, then 40 gives (0,40), for the order -10, 0, 40.
                        foreach (var heightX in height)
                        {
                            if (-heightX > 0 && !anchorOriginAdded)
                            {
                                points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                                anchorOriginAdded = true;
                            }

                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, -heightX, 0)));
                        }

                        if (!anchorOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                            anchorOriginAdded = true;
                        }
                    }

                    height = anchoring.HorizontalGridLinesTop.OrderBy(x => x);
                    foreach (var heightX in height)
                    {
                        // The origin goes in just before the first positive offset if it is not
                        // already placed, keeping the points in ascending order.
                        if (heightX > 0 && !anchorOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                            anchorOriginAdded = true;
                        }

                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, heightX, 0)));
                    }

                    // Adds the origin at the end if no offset triggered it and reference points
                    // were requested.
                    if (!anchorOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                    }
                }
                else
                {
                    // Horizontal counterpart on the plate-local X axis: left offsets are negated,
                    // and right offsets are used as given.
                    bool anchorOriginAdded = !addReferencePoints;
                    var width = anchoring.VerticalGridLinesLeft.OrderBy(x => x);
                    // Left grid lines contribute only when SizeByMaxFastening is set.
                    if ((plateSizeMethod & PlateSizeMethodTypes.SizeByMaxFastening) != 0)
                    {
                        foreach (var widthX in width)
                        {
                            if (-widthX > 0 && !anchorOriginAdded)
                            {
                                points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                                anchorOriginAdded = true;
                            }

                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(-widthX, 0, 0)));
                        }

                        if (!anchorOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                            anchorOriginAdded = true;
                        }
                    }

                    // The right list is always walked; its positive values fall after the origin.
                    width = anchoring.VerticalGridLinesRight.OrderBy(x => x);
                    foreach (var widthX in width)
                    {
                        if (widthX > 0 && !anchorOriginAdded)
                        {
                            points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                            anchorOriginAdded = true;
                        }

                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(widthX, 0, 0)));
                    }

                    if (!anchorOriginAdded)
                    {
                        points.Add(endPlate.LCS.TransformToGCS(new Point3D(0, 0, 0)));
                    }
                }
            }

            // Returns points in the order they were added, which the caller uses as the dimension
            // chain.
            return points;
        }
    }
}
