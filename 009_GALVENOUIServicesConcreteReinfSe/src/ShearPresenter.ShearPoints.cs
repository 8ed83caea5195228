/*
 * Works out, for a cross-section outline and a shear plane, two bar lines parallel to the
 * section's top-bottom axis and the end points used to anchor them. TryGetShearPoints gets that
 * axis from CalculateTopBottomPoints and cuts each outline polygon with a line through the
 * shear-plane point, normal to the axis. It then moves the axis out to each side, far enough to
 * reach the nearest edge crossing or vertex. From each bar line it runs a ray toward the bend
 * point, uses TryGetEdgeIntersection to find where the ray meets the outline, and shortens both
 * ends to the shorter reach. Any failed step returns false.
 */
using GALVENO.UI.Concrete;
using GALVENO.Services.Concrete.RslResults;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Services.Concrete.Common;
using GALVENO.UI.Services.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALVENO.Services.Concrete.ServicePoint.Results;
using CI.Geometry2D;
using CI.GiCL2D;
using GALVENO.Services.Concrete.ServicePoint.Reinforcement;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ShearPresenter
    {
        /// <summary>
        /// Outputs: shearBars1 and shearBars2 are the two offset bar lines, anchorageBars1 holds
        /// the shear-plane crossings on each side, and anchorageBars2 holds the trimmed ends toward
        /// the bend. Each polygon overwrites the outputs, so with several polygons the last one to
        /// pass every check gives the result. Outputs can be partly filled when false is returned.
        /// </summary>
        private static bool TryGetShearPoints(ICrossSection crossSection,
            double angle,
            Point ptBend, Point ptShearPlane,
            out Point[] shearBars1,
            out Point[] shearBars2,
            out Point[] anchorageBars1,
            out Point[] anchorageBars2)
        {
            // Starting from null means a null or empty outline list fails the final length check
            // and returns false.
            shearBars1 = null;
            shearBars2 = null;
            anchorageBars1 = null;
            anchorageBars2 = null;

            Point ptTop, ptBottom;

            if (!CalculateTopBottomPoints(crossSection, angle, out ptTop, out ptBottom))
                return false;

            // Matrix.Rotate takes degrees, so the radian angle is converted and negated. Comparing
            // transformed Y values then sorts points to one side or the other of ptIntLOA1. For
            // example, angle 0 gives the identity, so "greater" simply means larger Y. Angle π/2
            // rotates by -90°, which maps (1,0) to (0,-1).
            Matrix mtx = new Matrix();
            mtx.Rotate(-angle / Math.PI * 180.0);

            var outlinePolygons = BasicTypesHelper.GetCssPolygonsFromCrossSection(crossSection, -1);
            if (outlinePolygons != null)
            {
                Point ptInt1 = new Point();
                Point ptInt2 = new Point();

                // These are the bar-line offsets, measured as distances from the top-bottom axis,
                // on the positive and negative side. They are declared outside the loop, so their
                // values carry over from one polygon to the next.
                double? dIntersectY = null;
                double? dIntersectY_1 = null;
                foreach (var outlinePoly in outlinePolygons)
                {
                    // The unit normal to the axis gives the direction of the shear-plane line used
                    // in all the intersections below.
                    Vector offSecNormAxis = BasicTypesHelper.VectorUnitNormalCWVector((Vector)BasicTypesHelper.Direction(ptTop, ptBottom));

                    Point ptIntLOA1;

                    // ptIntLOA1 is where the shear-plane line meets the axis. It must lie inside
                    // the polygon, or no bars can be placed.
                    if (!BasicTypesHelper.LineThroughAnyPoint(ptTop, (Vector)BasicTypesHelper.Direction(ptTop, ptBottom), ptShearPlane, offSecNormAxis, TwoLine2D.CrossStatus.OnCurve, out ptIntLOA1))
                        return false;

                    if (!new Polygon2D(new List<Point>(outlinePoly as List<Point>)).Contains(ptIntLOA1))
                        return false;

                    List<Point> ptInters2 = GeometryUtils.GetLineIntersectionWithPolygon(new List<Point>(outlinePoly as List<Point>), outlinePoly.ExteriorClosed, ptShearPlane, offSecNormAxis);

                    if (ptInters2 == null)
                        return false;

                    anchorageBars1 = new Point[2];

                    // The crossing nearest ptIntLOA1 on the positive side sets the first offset.
                    // For example, with the axis on the x-axis and a crossing at (2,3), the
                    // projection is (2,0), the offset is 3, and shearBars1 is the axis moved by 3.
                    if (ptInters2.Any(p => mtx.Transform(p).Y > mtx.Transform(ptIntLOA1).Y))
                    {
                        Point ptInt2S = ptInters2.Where(p => mtx.Transform(p).Y > mtx.Transform(ptIntLOA1).Y).OrderBy(p => (p - ptIntLOA1).LengthSquared).FirstOrDefault();
                        Point ptInt2SProj = GeometryUtils.IntersectionOfLineAndParallelLine(ptTop, ptBottom, ptInt2S);

                        dIntersectY = (ptInt2S - ptInt2SProj).Length;

                        shearBars1 = BasicTypesHelper.GetParallelLine(ptTop, ptBottom, dIntersectY.Value);

                        anchorageBars1[0] = ptInt2S;
                    }

                    // This mirrors the positive side, and the offset is negated so that
                    // GetParallelLine moves the axis to the other side.
                    if (ptInters2.Count(p => mtx.Transform(p).Y < mtx.Transform(ptIntLOA1).Y) > 0)
                    {
                        Point ptInt2I = ptInters2.Where(p => mtx.Transform(p).Y < mtx.Transform(ptIntLOA1).Y).OrderBy(p => (p - ptIntLOA1).LengthSquared).FirstOrDefault();
                        Point ptInt2IProj = GeometryUtils.IntersectionOfLineAndParallelLine(ptTop, ptBottom, ptInt2I);

                        dIntersectY_1 = (ptInt2I - ptInt2IProj).Length;

                        shearBars2 = BasicTypesHelper.GetParallelLine(ptTop, ptBottom, -dIntersectY_1.Value);

                        anchorageBars1[1] = ptInt2I;
                    }

                    // Both sides need a crossing, because the later steps index into both bar
                    // lines.
                    if (!dIntersectY.HasValue || !dIntersectY_1.HasValue)
                        return false;

                    IPolygon2D cssPolygon = outlinePoly;

                    // The nearest polygon vertex on this side can push the bar line further out.
                    // It does so only when its distance from the axis is more than 1e-6 beyond the
                    // current offset, so the line never moves closer.
                    if (cssPolygon.Count(p => mtx.Transform(p).Y > mtx.Transform(ptIntLOA1).Y) > 0)
                    {
                        var ptsCssPolS = cssPolygon.Where(p => mtx.Transform(p).Y > mtx.Transform(ptIntLOA1).Y);

                        ptInt1 = ptsCssPolS.OrderBy(p => (p - ptIntLOA1).LengthSquared)
                                         .FirstOrDefault();

                        Point ptIntersTBS = GeometryUtils.IntersectionOfLineAndParallelLine(ptTop, ptBottom, ptInt1);

                        double dIntersY = (ptInt1 - ptIntersTBS).Length;

                        if (DoubleUtil.GreaterThan(dIntersY, dIntersectY.Value, 1e-6))
                        {
                            dIntersectY = dIntersY;

                            shearBars1 = BasicTypesHelper.GetParallelLine(ptTop, ptBottom, dIntersectY.Value);
                        }
                    }

                    if (cssPolygon.Count(p => mtx.Transform(p).Y < mtx.Transform(ptIntLOA1).Y) > 0)
                    {
                        var ptsCssPolI = cssPolygon.Where(p => mtx.Transform(p).Y < mtx.Transform(ptIntLOA1).Y);

                        ptInt2 = ptsCssPolI.OrderBy(p => (p - ptIntLOA1).LengthSquared)
                                         .FirstOrDefault();

                        Point ptIntersTBI = GeometryUtils.IntersectionOfLineAndParallelLine(ptTop, ptBottom, ptInt2);

                        double dIntersY_1 = (ptInt2 - ptIntersTBI).Length;

                        if (DoubleUtil.GreaterThan(dIntersY_1, dIntersectY_1.Value, 1e-6))
                        {
                            dIntersectY_1 = dIntersY_1;

                            shearBars2 = BasicTypesHelper.GetParallelLine(ptTop, ptBottom, -dIntersectY_1.Value);
                        }
                    }

                    // Each bar line needs two points, because the intersections and projections
                    // below use both of them.
                    if (shearBars1.Length < 2 || shearBars2.Length < 2)
                        return false;

                    Point ptIntLOA2;
                    // ptIntLOA2 and ptIntLOA3 are where the shear-plane line crosses each bar
                    // line, and they are the start points of the rays toward the bend.
                    if (!BasicTypesHelper.LineThroughAnyPoint(shearBars1[0], (Vector)BasicTypesHelper.Direction(ptTop, ptBottom), ptShearPlane, offSecNormAxis, TwoLine2D.CrossStatus.OnCurve, out ptIntLOA2))
                        return false;

                    Point ptIntLOA3;
                    if (!BasicTypesHelper.LineThroughAnyPoint(shearBars2[0], (Vector)BasicTypesHelper.Direction(ptTop, ptBottom), ptShearPlane, offSecNormAxis, TwoLine2D.CrossStatus.OnCurve, out ptIntLOA3))
                        return false;

                    // The foot of ptBend on the first bar line sets a single direction. Both rays
                    // use it, so they run parallel.
                    Point ptMiddle = GeometryUtils.IntersectionOfLineAndParallelLine(shearBars1[0], shearBars1[1], ptBend);

                    Direction dirMiddlePoint1 = BasicTypesHelper.Direction(ptIntLOA2, ptMiddle);

                    double? dIntersectBendTop;
                    Point ptIntersectBendTop;
                    if (!TryGetEdgeIntersection(outlinePoly, ptIntLOA2, dirMiddlePoint1, out dIntersectBendTop, out ptIntersectBendTop) || !dIntersectBendTop.HasValue)
                        return false;

                    double? dIntersectBendBottom;
                    Point ptIntersectBendBottom;
                    if (!TryGetEdgeIntersection(outlinePoly, ptIntLOA3, dirMiddlePoint1, out dIntersectBendBottom, out ptIntersectBendBottom) || !dIntersectBendBottom.HasValue)
                        return false;

                    // The end that reaches farther is replaced by the projection of the nearer end
                    // onto its own bar line, so both anchorage ends stop at the same depth. If the
                    // two reaches agree within 1e-10, neither end changes.
                    if (DoubleUtil.GreaterThan(dIntersectBendTop.Value, dIntersectBendBottom.Value, 1e-10))
                        ptIntersectBendTop = GeometryUtils.IntersectionOfLineAndParallelLine(shearBars1[0], shearBars1[1], ptIntersectBendBottom);
                    else if (DoubleUtil.GreaterThan(dIntersectBendBottom.Value, dIntersectBendTop.Value, 1e-10))
                        ptIntersectBendBottom = GeometryUtils.IntersectionOfLineAndParallelLine(shearBars2[0], shearBars2[1], ptIntersectBendTop);

                    anchorageBars2 = new Point[2];
                    anchorageBars2[0] = ptIntersectBendTop;
                    anchorageBars2[1] = ptIntersectBendBottom;
                }
            }
            // Returns true only when both bar lines have exactly two points.
            return shearBars1 != null && shearBars1.Length == 2 && shearBars2 != null && shearBars2.Length == 2;
        }

        /// <summary>
        /// Finds where a ray from ptInitial along dirPoint1 meets the polygon outline and returns
        /// that point and its distance from ptInitial. It returns false when no crossing qualifies.
        /// </summary>
        private static bool TryGetEdgeIntersection(IPolygon2D currPolygon, 
            Point ptInitial, Direction dirPoint1, 
            out double? dIntersectSide, out Point ptIntersSide)
        {
            dIntersectSide = null;
            ptIntersSide = new Point();

            List<Point> ptsIntersideS = GeometryUtils.GetLineIntersectionWithPolygon(new List<Point>(currPolygon as List<Point>), currPolygon.ExteriorClosed, ptInitial, (Vector)dirPoint1);

            if (ptsIntersideS == null || ptsIntersideS.Count < 1)
                return false;

            List<Point> ptsIntersidesS = new List<Point>();

            foreach (Point ptInt in ptsIntersideS)
            {
                // Skipping crossings within 1e-6 of the start point stops the start point itself
                // from being returned as a zero-length hit.
                if (DoubleUtil.AreClose(ptInt, ptInitial,1e-6))
                    continue;

                Direction dirInitPoint = BasicTypesHelper.Direction(ptInitial, ptInt);

                // Only crossings that IsOpositeDirection accepts against dirPoint1 are kept. Any
                // change it makes through ref to dirInitPoint is not used.
                if (BasicTypesHelper.IsOpositeDirection(ref dirInitPoint, dirPoint1))
                    ptsIntersidesS.Add(ptInt);
            }

            if (ptsIntersidesS.Count < 1)
                return false;

            Point ptIntS;

            // A single candidate is returned directly, even when it lies on a vertex.
            if (ptsIntersidesS.Count == 1)
            {
                ptIntS = ptsIntersidesS[0];
                dIntersectSide = (ptInitial - ptIntS).Length;
                ptIntersSide = ptIntS;
                return DoubleUtil.GreaterThanOrClose(dIntersectSide.Value, 0.0, 0.00001);
            }

            // With several candidates, the farthest one is the fallback. It is kept when every
            // candidate is either a polygon vertex or at zero length.
            var ptsSorted = ptsIntersidesS.OrderBy(p => (p - ptInitial).LengthSquared);
            ptIntersSide = ptsSorted.LastOrDefault();
            dIntersectSide = (ptInitial - ptIntersSide).Length;

            foreach (Point ptSorted in ptsSorted)
            {
                // The nearest crossing with a positive length that is not a vertex replaces the
                // farthest point found above.
                if (DoubleUtil.GreaterThan((ptInitial - ptSorted).Length, 0.0, 1e-10))
                {
                    if (!currPolygon.Any(p => DoubleUtil.AreClose(p, ptSorted, 1e-6)))
                    {
                        dIntersectSide = (ptInitial - ptSorted).Length;
                        ptIntersSide = ptSorted;

                        return DoubleUtil.GreaterThanOrClose(dIntersectSide.Value, 0.0, 0.00001);
                    }
                }
            }
            return DoubleUtil.GreaterThanOrClose(dIntersectSide.Value, 0.0, 0.00001);
        }
    }
}
