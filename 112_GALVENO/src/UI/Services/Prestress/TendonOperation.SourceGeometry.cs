/*
 * Builds the editable source geometry of a new tendon and copies an existing tendon with an
 * offset. CreateTendonSourceGeometry decomposes the member chain into XZ elevation spans and XY
 * plan spans. It adds one plan segment covering the whole chain, then one elevation segment per
 * span, chained so that each segment's end point object is also the next segment's start point.
 * Last, it shifts the tendon sideways by an amount based on how many bonded tendons the member
 * already has. CopyTendon creates a bonded or pretensioned tendon from a source and registers it
 * on the design member's prestress attribute. It then copies the allocation, reference geometry
 * and source geometry, moves the copied source geometry and marks the changed items modified.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Tools;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using StructuralModelTools;

namespace GALVENO.UI.Services.Prestress
{
    using StructModel = GALVENO.StructModel;
    internal partial class TendonOperation
    {

        #region New tendon


        /// <summary>
        /// Fills the span-based source geometry of newTendon from members. typ picks the layout:
        /// Spans2 and Spans3 first fuse all spans into one, Spans3 builds plain Span segments with
        /// end points only, and Parabola runs CorrectSpans first. Every type except Spans3 picks
        /// each segment's shape from its BeamSpanType. The only return statement returns true,
        /// after the geometry is stored and the tendon is moved.
        /// </summary>
        private static bool CreateTendonSourceGeometry(TendonDesignerProject project, IDesignMember designMember, ITendon newTendon, IList<IMember1D> members, TendonCreationType typ, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage)
        {

            // With no explicit stage, a staged model is decomposed at its last stage by time. For
            // an unstaged model, stage stays null and is passed on as it is.
            if (stage == null)
            {
                //if structural model is staged get max stage

                bool cs;
                if (ConstructionStageTools.IsStructureStaged(project.StructuralModel, out cs))
                {
                    // A null result leaves stage unset.
                    var stages = ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);

                    if (stages != null)
                    {
                        // LastOrDefault gives the latest stage, or null for an empty list, which
                        // again leaves stage null.
                        stage = stages.LastOrDefault();
                    }
                }
            }

            // These XZ elevation spans drive the vertical tendon profile built in the loop below,
            // one segment per span.
            IList<GALVENO.StructModel.Structure.Prestress.Tools.BeamSpan> spans = GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.GetSpans(members, CI.Geometry2D.Projection2D.XZ, project.StructuralModel, stage, false, false, false);

            // The two- and three-span types fuse several spans into one that runs from the first
            // span's start to the last span's end, so the loop builds a single segment. With only
            // one span, nothing changes.
            if (typ == TendonCreationType.Spans2 || typ == TendonCreationType.Spans3)
            {
                if (spans.Count > 1)
                {
                    // Only the end-side values (bottom, top, position and support) are taken from
                    // the last span, and the first span keeps its begin values. For example, spans
                    // 0–6, 6–14 and 14–20 become one span 0–20.
                    GALVENO.StructModel.Structure.Prestress.Tools.BeamSpan span = spans[0];
                    GALVENO.StructModel.Structure.Prestress.Tools.BeamSpan span2 = spans[spans.Count - 1];

                    span.EndBottom = span2.EndBottom;
                    span.EndTop = span2.EndTop;
                    span.EndDx = span2.EndDx;
                    span.EndSupport = span2.EndSupport;

                    // The list is replaced rather than cleared, so the list returned by GetSpans
                    // itself is not shortened, although its first element was changed above.
                    spans = new List<StructModel.Structure.Prestress.Tools.BeamSpan>();

                    spans.Add(span);
                }
            }
            else if (typ == TendonCreationType.Parabola)
            {
                // Whatever CorrectSpans changes in the list or its items is what the loop below
                // reads.
                CorrectSpans(spans);
            }

            // This factory creates every segment and point in this method.
            ITendonGeometryItemFactory gei = project.StructuralModel.StructureItemFactory.CreateTendonGeometryItemFactory();

            // The as-cast relies on newTendon already holding span-based source geometry. The XY
            // segment goes to its SpansXY collection and the XZ segments go to its SpansXZ
            // collection.
            ITendonSourceGeometry2DSpans srcGeom = newTendon.Geometry.SourceGeometry as ITendonSourceGeometry2DSpans;

            // distanceY is both the sideways spacing between tendons and the vertical distance
            // used for profile points. minRadius is the upper limit of the MinRadius values
            // assigned below.
            double distanceY = 0.07;
            double minRadius = 2;

            // offsetZ stays 0, so the new tendon is only shifted sideways.
            double offsetY = 0;
            double offsetZ = 0;

            // These are the other bonded tendons already on this design member, with newTendon
            // excluded. Their count decides the sideways shift.
            var sameBondedTendons = PrestressedDesignMemberTools.GetPrestressedAttribute(project.StructuralModel, designMember, true).Tendons.OfType<GALVENO.StructModel.Structure.IBondedTendon>().Where(p => p != newTendon);

            int tendonsCount = sameBondedTendons.Count();
            // Integer division pairs the tendons up, and even counts shift positive while odd
            // counts shift negative. With 0.07: a count of 0 gives 0, 1 gives 0, 2 gives +0.07, 3
            // gives −0.07, 4 gives +0.14 and 5 gives −0.14.
            if (tendonsCount % 2 == 0)
            {
                offsetY = (tendonsCount / 2) * distanceY;
            }
            else
            {
                offsetY = -(tendonsCount / 2) * distanceY;
            }

            // Plan spans use the XY projection, with the first flag true, unlike the XZ call. Only
            // the first and last are read, to span the whole chain in plan.
            IList<GALVENO.StructModel.Structure.Prestress.Tools.BeamSpan> spansXY = GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.GetSpans(members, CI.Geometry2D.Projection2D.XY, project.StructuralModel, stage, true, false, false);


            // Indexing requires at least one XY span. The plan segment runs from firstSpan's begin
            // to lastSpan's end.
            GALVENO.StructModel.Structure.Prestress.Tools.BeamSpan firstSpan = spansXY[0];
            GALVENO.StructModel.Structure.Prestress.Tools.BeamSpan lastSpan = spansXY[spansXY.Count - 1];

            ITendonSourceGeometrySpan tendonSource = null;

            // The XY plan segment is a Span type with start and end points only for Spans3. All
            // its points have vertical distance 0 measured from StartBeam.
            if (typ == TendonCreationType.Spans3)
            {
                tendonSource = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.Span);

                tendonSource.StartPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                tendonSource.EndPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);

                tendonSource.StartPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                tendonSource.StartPoint.VerticalDistanceValue = 0;
                tendonSource.EndPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                tendonSource.EndPoint.VerticalDistanceValue = 0;
            }
            else
            {
                // Every type other than Spans3 gets a SpanPoint plan segment with a Center mid
                // point. That point is set relative, with horizontal distance 0 measured from
                // EndBeam.
                tendonSource = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.SpanPoint);
                tendonSource.StartPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                tendonSource.EndPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);

                tendonSource.StartPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                tendonSource.StartPoint.VerticalDistanceValue = 0;
                tendonSource.EndPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                tendonSource.EndPoint.VerticalDistanceValue = 0;

                (tendonSource as ITendonSourceGeometrySpanType2).MidPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Center);
                (tendonSource as ITendonSourceGeometrySpanType2).MidPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                (tendonSource as ITendonSourceGeometrySpanType2).MidPoint.VerticalDistanceValue = 0;
                ((tendonSource as ITendonSourceGeometrySpanType2).MidPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetRelative(true, 0);
                ((tendonSource as ITendonSourceGeometrySpanType2).MidPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistance(GALVENO.StructModel.Structure.HorizontalDistanceFrom.EndBeam, 0);
                ((tendonSource as ITendonSourceGeometrySpanType2).MidPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistanceValue(0, 0);
            }

            // The plan boundary lines are single line segments from the chain's begin to its end.
            // They take the Top and Bottom values of the first and last XY spans.
            IPolyLine2D newPoly = new PolyLine2D();
            newPoly.StartPoint = new CI.Geometry2D.IdaComPoint2D(firstSpan.BeginDx, firstSpan.BeginTop);
            newPoly.Segments.Add(new CI.Geometry2D.LineSegment2D(new CI.Geometry2D.IdaComPoint2D(lastSpan.EndDx, lastSpan.EndTop)));
            tendonSource.TopLine = newPoly;
            IPolyLine2D newPolyb = new PolyLine2D();
            newPolyb.StartPoint = new CI.Geometry2D.IdaComPoint2D(firstSpan.BeginDx, firstSpan.BeginBottom);
            newPolyb.Segments.Add(new CI.Geometry2D.LineSegment2D(new CI.Geometry2D.IdaComPoint2D(lastSpan.EndDx, lastSpan.EndBottom)));
            tendonSource.BottomLine = newPolyb;
            // XY marks this as the plan segment, as distinct from the XZ elevation segments built
            // below.
            tendonSource.Projection = Projection2D.XY;
            tendonSource.ReferenceGeometry = newTendon.Geometry.ReferenceGeometry;
            // Only one plan segment is added, however many elevation spans follow.
            srcGeom.SpansXY.Add(tendonSource);

            // This holds the previous span's end point for the next iteration, so consecutive XZ
            // segments share one point object where they meet.
            ITendonSourceGeometrySpanPointBase prevStartPoint = null;

            // invY is true when the first member's local z axis, taken at its start, has a
            // negative global Z component (tolerance 1e-10). In that case, invYmlt flips the sign
            // of every vertical distance value and the Top and Bottom references are swapped.
            bool invY = GeomOperation.GetTransformation(members[0].Geometry[0], 0).AxisZ.DirectionZ.IsLesser(0, 1e-10);
            double invYmlt = invY ? -1 : 1;

            IList<ITendonSourceGeometrySpan> tendonSpans = new List<ITendonSourceGeometrySpan>();

            foreach (GALVENO.StructModel.Structure.Prestress.Tools.BeamSpan s in spans)
            {
                // A span is flat when its top and bottom values coincide at its start. Flat spans
                // measure their points from Centroid, and other spans measure them from Top or
                // Bottom.
                bool flatSpan = (s.BeginTop - s.BeginBottom).IsZero();

                // The shared point also belongs to this span, so its MinRadius drops to the
                // smaller of its current value and this span's length / 5. For example, a previous
                // value of 1.6 and a span 5 long give 1.0.
                if (prevStartPoint != null && prevStartPoint is ITendonSourceGeometrySpanPointRadius)
                {
                    (prevStartPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = Math.Min((prevStartPoint as ITendonSourceGeometrySpanPointRadius).MinRadius, s.GetLength() / 5);
                }
                // This is the radius for new curved points: the span length / 5, capped at
                // minRadius. A length of 8 gives 1.6, and a length of 20 gives 4, capped to 2.
                double maxRadius = Math.Min(minRadius, (s.GetLength() / 5));



                ITendonSourceGeometrySpan tendonSourceSpan = null;

                // After the first span, the start is the previous end point and is not rebuilt. A
                // new start point is only created while prevStartPoint is null.
                ITendonSourceGeometrySpanPointBase startPoint = prevStartPoint;
                ITendonSourceGeometrySpanPointBase endPoint = null;
                ITendonSourceGeometrySpanPointBase midPoint = null;

                // For Spans3, each segment is a plain Span with manual start and end points and no
                // mid point.
                if (typ == TendonCreationType.Spans3)
                {
                    tendonSourceSpan = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.Span);
                    if (prevStartPoint == null)
                    {
                        startPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                        // A flat span measures −distanceY·invYmlt from Centroid. Otherwise the
                        // point is placed distanceY·invYmlt from Bottom, or from Top when invY.
                        if (flatSpan)
                        {
                            startPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                            startPoint.VerticalDistanceValue = -distanceY * invYmlt;
                        }
                        else
                        {
                            startPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Top : GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom;
                            startPoint.VerticalDistanceValue = distanceY * invYmlt;
                        }
                    }
                    // A new end point is always created, and it becomes the next segment's start.
                    endPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                    if (flatSpan)
                    {
                        endPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                        endPoint.VerticalDistanceValue = -distanceY * invYmlt;
                    }
                    else
                    {
                        endPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Top : GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom;
                        endPoint.VerticalDistanceValue = distanceY * invYmlt;
                    }
                }
                else
                {
                    // Otherwise, the shape follows the span type: Span, Left, Right, Inner,
                    // LeftZero and RightZero map to SpanPoint, SpanZero, ZeroSpan, ZeroZero,
                    // LineZero and ZeroLine. Ends built as StartBeam-type points reference the
                    // face opposite the mid point and get MinRadius. The other ends are manual
                    // points at 0 from StartBeam.
                    switch (s.GetSpanType())
                    {
                        // A lone span has both ends manual at 0 from StartBeam. Its Center mid
                        // point is referenced to Bottom (Top when invY), with relative values 0.3
                        // from StartBeam and length 0.4.
                        case BeamSpanType.Span:
                            tendonSourceSpan = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.SpanPoint);
                            if (prevStartPoint == null)
                            {
                                startPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                                startPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                                startPoint.VerticalDistanceValue = 0;
                            }
                            // The mid point gets the same vertical rule as the Spans3 points:
                            // Centroid with −distanceY·invYmlt when flat, otherwise Bottom (Top
                            // when invY) with +distanceY·invYmlt.
                            midPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Center);
                            if (flatSpan)
                            {
                                midPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                midPoint.VerticalDistanceValue = -distanceY * invYmlt;
                            }
                            else
                            {
                                midPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Top : GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom;
                                midPoint.VerticalDistanceValue = distanceY * invYmlt;
                            }
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetRelative(true, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistance(GALVENO.StructModel.Structure.HorizontalDistanceFrom.StartBeam, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistanceValue(0.3, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetLength(0.4, 0);
                            // Manual at 0 from StartBeam, matching the start point.
                            endPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                            endPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                            endPoint.VerticalDistanceValue = 0;
                            (tendonSourceSpan as ITendonSourceGeometrySpanType2).MidPoint = midPoint;
                            break;
                        // A Left span has a manual start at 0 and a mid point at 0.3 with length
                        // 0.3. Its end is a StartBeam-type point on the opposite face with a
                        // radius.
                        case BeamSpanType.Left:
                            // The mid point is stored through the ITendonSourceGeometrySpanType3
                            // view of this segment.
                            tendonSourceSpan = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.SpanZero);
                            if (prevStartPoint == null)
                            {
                                startPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                                startPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                                startPoint.VerticalDistanceValue = 0;
                            }
                            midPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Center);
                            if (flatSpan)
                            {
                                midPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                midPoint.VerticalDistanceValue = -distanceY * invYmlt;
                            }
                            else
                            {
                                midPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Top : GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom;
                                midPoint.VerticalDistanceValue = distanceY * invYmlt;
                            }
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetRelative(true, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistance(GALVENO.StructModel.Structure.HorizontalDistanceFrom.StartBeam, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistanceValue(0.3, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetLength(0.3, 0);
                            // The end point references Top (Bottom when invY) with
                            // −distanceY·invYmlt, or Centroid with +distanceY·invYmlt when flat.
                            // The signs are the opposite of the mid point's.
                            endPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.StartBeam);
                            if (flatSpan)
                            {
                                endPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                endPoint.VerticalDistanceValue = distanceY * invYmlt;
                            }
                            else
                            {
                                endPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom : GALVENO.StructModel.Structure.VerticalDistanceFrom.Top;
                                endPoint.VerticalDistanceValue = -distanceY * invYmlt;
                            }
                            (endPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = maxRadius;
                            (tendonSourceSpan as ITendonSourceGeometrySpanType3).MidPoint = midPoint;
                            break;
                        // A Right span mirrors Left: a StartBeam-type start on Top (Bottom when
                        // invY) with a radius, a mid point at 0.4 with length 0.3, and a manual
                        // end at 0.
                        case BeamSpanType.Right:
                            tendonSourceSpan = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.ZeroSpan);
                            if (prevStartPoint == null)
                            {
                                // This point is only built for the first span. Otherwise the
                                // previous end, with any radius already set, is reused.
                                startPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.StartBeam);
                                if (flatSpan)
                                {
                                    startPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                    startPoint.VerticalDistanceValue = distanceY * invYmlt;
                                }
                                else
                                {
                                    startPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom : GALVENO.StructModel.Structure.VerticalDistanceFrom.Top;
                                    startPoint.VerticalDistanceValue = -distanceY * invYmlt;
                                }
                                (startPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = maxRadius;
                            }
                            // The mid point follows the same vertical rule as in the other span
                            // types.
                            midPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Center);
                            if (flatSpan)
                            {
                                midPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                midPoint.VerticalDistanceValue = -distanceY * invYmlt;
                            }
                            else
                            {
                                midPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Top : GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom;
                                midPoint.VerticalDistanceValue = distanceY * invYmlt;
                            }
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetRelative(true, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistance(GALVENO.StructModel.Structure.HorizontalDistanceFrom.StartBeam, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistanceValue(0.4, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetLength(0.3, 0);
                            // The free end is manual at 0 from StartBeam.
                            endPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                            endPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                            endPoint.VerticalDistanceValue = 0;
                            (tendonSourceSpan as ITendonSourceGeometrySpanType4).MidPoint = midPoint;
                            break;
                        // An Inner span has StartBeam-type ends with a radius at both sides, and a
                        // mid point at 0.4 with length 0.2.
                        case BeamSpanType.Inner:
                            tendonSourceSpan = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.ZeroZero);
                            if (prevStartPoint == null)
                            {
                                startPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.StartBeam);
                                if (flatSpan)
                                {
                                    startPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                    startPoint.VerticalDistanceValue = distanceY * invYmlt;
                                }
                                else
                                {
                                    startPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom : GALVENO.StructModel.Structure.VerticalDistanceFrom.Top;
                                    startPoint.VerticalDistanceValue = -distanceY * invYmlt;
                                }
                                (startPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = maxRadius;
                            }
                            // The mid point follows the same vertical rule as in the other span
                            // types.
                            midPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Center);
                            if (flatSpan)
                            {
                                midPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                midPoint.VerticalDistanceValue = -distanceY * invYmlt;
                            }
                            else
                            {
                                midPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Top : GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom;
                                midPoint.VerticalDistanceValue = distanceY * invYmlt;
                            }
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetRelative(true, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistance(GALVENO.StructModel.Structure.HorizontalDistanceFrom.StartBeam, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistanceValue(0.4, 0);
                            (midPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetLength(0.2, 0);
                            // The end is shared as the next span's start, and the next span may
                            // reduce its radius.
                            endPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.StartBeam);
                            if (flatSpan)
                            {
                                endPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                endPoint.VerticalDistanceValue = distanceY * invYmlt;
                            }
                            else
                            {
                                endPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom : GALVENO.StructModel.Structure.VerticalDistanceFrom.Top;
                                endPoint.VerticalDistanceValue = -distanceY * invYmlt;
                            }
                            (endPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = maxRadius;
                            (tendonSourceSpan as ITendonSourceGeometrySpanType5).MidPoint = midPoint;
                            break;
                        // LeftZero has no mid point: a LineZero segment from a manual start at 0
                        // to a radius end on Top (Bottom when invY).
                        case BeamSpanType.LeftZero:
                            tendonSourceSpan = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.LineZero);
                            if (prevStartPoint == null)
                            {
                                startPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                                startPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                                startPoint.VerticalDistanceValue = 0;
                            }
                            // This end point uses the same placement and radius rule as the Left
                            // and Inner ends.
                            endPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.StartBeam);
                            if (flatSpan)
                            {
                                endPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                endPoint.VerticalDistanceValue = distanceY * invYmlt;
                            }
                            else
                            {
                                endPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom : GALVENO.StructModel.Structure.VerticalDistanceFrom.Top;
                                endPoint.VerticalDistanceValue = -distanceY * invYmlt;
                            }
                            (endPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = maxRadius;
                            break;
                        // RightZero is the reverse of LeftZero: a ZeroLine segment from a radius
                        // start on Top (Bottom when invY) to a manual end at 0.
                        case BeamSpanType.RightZero:
                            tendonSourceSpan = gei.CreateSourceGeometrySpan(SourceGeometrySpanType.ZeroLine);
                            if (prevStartPoint == null)
                            {
                                startPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.StartBeam);
                                if (flatSpan)
                                {
                                    startPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.Centroid;
                                    startPoint.VerticalDistanceValue = distanceY * invYmlt;
                                }
                                else
                                {
                                    startPoint.VerticalDistance = invY ? GALVENO.StructModel.Structure.VerticalDistanceFrom.Bottom : GALVENO.StructModel.Structure.VerticalDistanceFrom.Top;
                                    startPoint.VerticalDistanceValue = -distanceY * invYmlt;
                                }
                                (startPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = maxRadius;
                            }
                            // The free end is manual at 0 from StartBeam.
                            endPoint = gei.CreateSourceGeometrySpanPoint(SourceGeometrySpanPointType.Manual);
                            endPoint.VerticalDistance = GALVENO.StructModel.Structure.VerticalDistanceFrom.StartBeam;
                            endPoint.VerticalDistanceValue = 0;
                            break;
                    }
                }

                // Each XZ segment gets its own top and bottom lines from its span's begin and end
                // values, unlike the plan segment, which covers the whole chain.
                IPolyLine2D newPolyS = new PolyLine2D();
                newPolyS.StartPoint = new CI.Geometry2D.IdaComPoint2D(s.BeginDx, s.BeginTop);
                newPolyS.Segments.Add(new CI.Geometry2D.LineSegment2D(new CI.Geometry2D.IdaComPoint2D(s.EndDx, s.EndTop)));
                tendonSourceSpan.TopLine = newPolyS;
                IPolyLine2D newPolysb = new PolyLine2D();
                newPolysb.StartPoint = new CI.Geometry2D.IdaComPoint2D(s.BeginDx, s.BeginBottom);
                newPolysb.Segments.Add(new CI.Geometry2D.LineSegment2D(new CI.Geometry2D.IdaComPoint2D(s.EndDx, s.EndBottom)));
                tendonSourceSpan.BottomLine = newPolysb;
                // startPoint may be the same object as the previous segment's EndPoint.
                tendonSourceSpan.StartPoint = startPoint;
                tendonSourceSpan.EndPoint = endPoint;
                // XZ marks these as elevation segments.
                tendonSourceSpan.Projection = Projection2D.XZ;

                tendonSpans.Add(tendonSourceSpan);

                // Only the last span's end is left unshared.
                prevStartPoint = endPoint;
            }

            // The segments are appended in span order, each linked to the tendon's reference
            // geometry.
            foreach (ITendonSourceGeometrySpan drYZ in tendonSpans)
            {
                drYZ.ReferenceGeometry = newTendon.Geometry.ReferenceGeometry;
                srcGeom.SpansXZ.Add(drYZ);
            }

            ((IModelItem)srcGeom).Modify();

            // The count-based sideways offset is applied after the source geometry is complete and
            // marked modified.
            MoveTendon(newTendon, offsetY, offsetZ);

            return true;
        }

        #endregion

        #region Copy tendon

        /// <summary>
        /// Creates a tendon of the same kind as fromTendon on designMember and copies its load
        /// case, allocation, reference geometry and source geometry. The copied source geometry is
        /// then shifted by offsetY and offsetZ. Returns null when the member list is empty, when
        /// fromTendon is neither bonded nor pretensioned, or when the factory returns null.
        /// </summary>
        internal static ITendon CopyTendon(TendonDesignerProject project, IDesignMember designMember, ITendon fromTendon, double offsetY, double offsetZ)
        {
            // Nothing is created for a design member without members.
            if (!designMember.Members.Any())
            {
                return null;
            }

            // The copy is added to this prestress attribute's Tendons list.
            var prestress = PrestressedDesignMemberTools.GetPrestressedAttribute(project.StructuralModel, designMember, true);

            IStructureItemFactory sf = project.StructuralModel.StructureItemFactory;
            IPrestressFactory pref = project.StructuralModel.PrestressFactory;
            var gf = project.StructuralModel.GeomItemFactory;

            // This factory creates the reference geometry and source geometry for the copy.
            ITendonGeometryItemFactory gei = sf.CreateTendonGeometryItemFactory();

            // The copy gets the same load case object as the source tendon.
            ILoadCase lc = fromTendon.LoadCase;

            ITendon newT = null;

            if (fromTendon is IBondedTendon)
            {
                var newId = prestress.Tendons.OfType<IBondedTendon>().Count();
                var containerBonded = project.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IBondedTendon>();
                IBondedTendon fromBonded = fromTendon as IBondedTendon;

                // The bonded copy is named "T" plus its new Id, so Id 7 gives "T7". Its Geometry
                // property is set to null, and the load case is reassigned.
                newT = sf.CreateBondedTendon(pref, fromBonded);
                newT.Name = String.Format("T{0}", newT.Id);
                newT.Geometry = null;
                newT.LoadCase = lc;
            }
            else if (fromTendon is IPretensionedTendon)
            {
                var newId = prestress.Tendons.OfType<IPretensionedTendon>().Count();
                var container = project.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IPretensionedTendon>();
                IPretensionedTendonGroup fromGr = fromTendon as IPretensionedTendonGroup;

                // The source is passed as an IPretensionedTendonGroup, so the copy is a group
                // named "G" plus its Id.
                newT = sf.CreatePretensionedTendonGroup(pref, fromGr);
                newT.Name = string.Format("G{0}", newT.Id);
                newT.Geometry = null;
                newT.LoadCase = lc;
            }
            else
            {
                return null;
            }

            // A factory that returns null stops the copy before anything is registered.
            if (newT == null)
            {
                return null;
            }

            // The tendon is registered before its geometry is filled in.
            prestress.Tendons.Add(newT);

            // A new reference geometry receives the source's values through CopyTo and is later
            // passed to the source geometry copy. The allocation is copied with ToList, so the two
            // tendons hold separate lists.
            ITendonReferenceGeometry refGeom = gei.CreateReferenceGeometry();

            (newT as ITendonSolverData).Allocation = (fromTendon as ITendonSolverData).Allocation.ToList();

            fromTendon.Geometry.ReferenceGeometry.CopyTo(refGeom);

            // An empty source geometry of the matching kind is created first, and CopyTo fills it
            // afterwards.
            ITendonSourceGeometry srcGeom = null;

            if (fromTendon.Geometry.SourceGeometry is ITendonSourceGeometry2DSpans)
            {
                srcGeom = gei.CreateSourceGeometry2DSpans();
            }
            else if (fromTendon.Geometry.SourceGeometry is ITendonSourceGeometry2DPolygons)
            {
                srcGeom = gei.CreateSourceGeometry2DPolygons();
            }
            else if (fromTendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupInLine)
            {
                // For an in-line pretensioned group, each drape is cloned and added to the new
                // group before CopyTo runs.
                srcGeom = gei.CreateSourceGeometryPretensionedGroupInLine();

                ITendonSourceGeometryPretensionedGroupInLine fsrcGeom = fromTendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupInLine;
                ITendonSourceGeometryPretensionedGroupInLine tsrcGeom = srcGeom as ITendonSourceGeometryPretensionedGroupInLine;
                foreach (var fdr in ((ITendonSourceGeometryPretensionedGroupBase)fsrcGeom).Drapes.Drapes)
                {
                    ITendonSourceGeometryPretensionedDrape tGeomDr = (fdr as ICloneable).Clone() as ITendonSourceGeometryPretensionedDrape;
                    ((ITendonSourceGeometryPretensionedGroupBase)tsrcGeom).Drapes.Add(tGeomDr);
                }
            }

            // The copy is made against refGeom, the new reference geometry, not the source
            // tendon's.
            fromTendon.Geometry.SourceGeometry.CopyTo(srcGeom, refGeom);

            // The offset moves only the new source geometry.
            MoveSrcGeom(srcGeom, offsetY, offsetZ);

            // The new source and reference geometry are assigned after the move.
            newT.Geometry.SourceGeometry = srcGeom;
            newT.Geometry.ReferenceGeometry = refGeom;

            (newT.Geometry.ReferenceGeometry as IModelItem).Modify();

            (designMember as IModelItem).Modify();
            (newT as IModelItem).Modify();

            // The Modify calls just above mark the reference geometry, the design member and the
            // new tendon as changed before the copy is returned.
            return newT;
        }

        #endregion

    }
}
