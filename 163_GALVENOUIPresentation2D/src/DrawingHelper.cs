/*
 * Draws dimensions for an arbitrary 2D outline: diameter marks for full circles, radius marks for
 * arcs, and multi-level chains along all four sides. DrawOutlineDimension makes one pass over the
 * polylines of the path. During that pass it sorts corner points into four stop lists by which
 * half of the bounding box they fall in, and it adds circle centres to the first bottom and left
 * lists. It then turns every list holding more than its two boundary values into one level of a
 * chain, offset outside the box by 7 percent of its size. AddUniqueDoubleToList and
 * DoublesAreNearlyEquals keep each stop list free of near-duplicate values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using GALVENO.Services.PresentationInterfaceServices;
using CI.Geometry;
using CI.Common.UnitConverters;
using CI.Expression;
using CI.Geometry2D;
using CI.Math;
using CI.SceneDrw2D;
using CI.Variables;
using CI.GiCL2D;
using System.Diagnostics.CodeAnalysis;
using GALVENO.UI.Presentation2D.CrossSection.Helpers;
using PrideZa.BasicTypes;

namespace GALVENO.UI.Presentation2D
{
    /// <summary>
    /// The helper class for drawing
    /// </summary>
    public static class DrawingHelper
    {
        /// <summary>
        /// Defines the value for not visible circle (1e-6)
        /// </summary>
        public const double NotVisibleCircleRadius = 1e-6;

        /// <summary>
        /// Draws the outline dimension
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="shape">The shape.</param>
        public static void DrawOutlineDimension(Scene2D scene, Path2D shape)
        {
            // Radius marks and all side chains use this pattern with PLConverter; hole diameters
            // use the next one with ThicknessUnitConverter. Both show one digit on a white
            // background.
            var circleMarkDimPattern = new Scene2D.DimPattern(new Scene2D.Pen(), new Scene2D.FontPattern())
            { NumDigit = 1, Font = { BackgroundColor = Colors.White }, Symbol = Scene2D.DimLinearShape.Sq, ValueConverter = new PLConverter() };
            var thicknessDimPatern = new Scene2D.DimPattern(new Scene2D.Pen(), new Scene2D.FontPattern())
            { NumDigit = 1, Font = { BackgroundColor = Colors.White }, Symbol = Scene2D.DimLinearShape.Sq, ValueConverter = new ThicknessUnitConverter() };
            // Radii of circles already listed, so that holes of equal size are dimensioned only
            // once.
            List<Tuple<double, Circle2D>> diameters = new List<Tuple<double, Circle2D>>();
            // Each inner list becomes one level of a side chain: heightStops feeds the left side,
            // heightStops2 the right, widthStopsBottom the bottom and widthStopsTop the top.
            List<List<double>> heightStops = new List<List<double>>();
            List<List<double>> widthStopsBottom = new List<List<double>>();
            List<List<double>> widthStopsTop = new List<List<double>>();
            List<List<double>> heightStops2 = new List<List<double>>();

            Rect2D shapeBoundary = shape.MakeBoundary();
            // These first left and bottom levels start with the boundary edges and later collect
            // every circle centre, so hole positions are measured on those two sides only.
            List<double> tmpY = new List<double>();
            tmpY.Add(shapeBoundary.Top);
            tmpY.Add(shapeBoundary.Bottom);
            heightStops.Add(tmpY);
            List<double> tmpX = new List<double>();
            tmpX.Add(shapeBoundary.Left);
            tmpX.Add(shapeBoundary.Right);
            widthStopsBottom.Add(tmpX);

            // stops
            foreach (var polyline in shape)
            {
                Point startPoint = polyline.Begin;

                // A polyline is a circle candidate only if every one of its segments is an arc.
                bool isCircle = true;
                foreach (var seg in polyline.Segments)
                {
                    if (!(seg is CI.GiCL2D.Path2D.ArcSegment))
                    {
                        isCircle = false;
                        break;
                    }
                }

                if (isCircle)
                {
                    bool isAssemblyCircle = true;
                    bool isFirstArc = false;
                    Point firstCenter = new Point(0, 0);
                    double radius = 0;

                    Point seqStart = polyline.Begin;

                    foreach (var seg in polyline.Segments)
                    {
                        CI.GiCL2D.Path2D.ArcSegment arcSeg = seg as CI.GiCL2D.Path2D.ArcSegment;
                        // Each arc's circle is rebuilt from its start point, which is the end of
                        // the previous segment. The first arc sets the reference centre and
                        // radius, and any arc whose centre differs by more than 1e-5 turns the
                        // polyline back into an ordinary outline.
                        CI.GiCL2D.Circle2D center = arcSeg.Arc2D(seqStart);
                        if (!isFirstArc)
                        {
                            firstCenter = center.Center;
                            radius = center.Radius;
                            isFirstArc = true;
                        }

                        seqStart = seg.End;

                        if (!CI.GiCL2D.Extension.IsEqual(firstCenter, center.Center, 1e-5))
                        {
                            isAssemblyCircle = false;
                            break;
                        }
                    }

                    if (isAssemblyCircle)
                    {
                        var circle = new Circle2D(firstCenter, radius);

                        // The centre is recorded even when the diameter mark is skipped below, so
                        // every hole still gets a position stop.
                        AddUniqueDoubleToList(tmpY, firstCenter.Y, 0.0001);
                        AddUniqueDoubleToList(tmpX, firstCenter.X, 0.0001);

                        // A radius within 1e-5 of one already listed skips the mark; for example,
                        // holes of radius 5 and 5.000001 get a single diameter label.
                        if (diameters.FirstOrDefault(x => Extension.IsEqual(x.Item1, radius, 1e-5)) != null)
                            continue;

                        // Radii not above 1.1e-6, which includes NotVisibleCircleRadius, get no
                        // mark but are still listed, so later equal radii are skipped as well.
                        if (radius > 1.1e-6)
                        {
                            scene.AddDimDiameter(circle, 30, -0.003, Scene2D.DimAlign.Radial, thicknessDimPatern);
                        }

                        diameters.Add(new Tuple<double, Circle2D>(radius, circle));

                        continue;
                    }
                }

                // Per-polyline stop lists, each seeded with the two boundary values. A list that
                // gains no corner stays at two entries and is dropped when the chains are built.
                List<double> heightTop = new List<double>();
                List<double> widthRight = new List<double>();
                List<double> heightBottom = new List<double>();
                List<double> widthLeft = new List<double>();

                heightTop.Add(shapeBoundary.Bottom);
                heightTop.Add(shapeBoundary.Top);

                widthRight.Add(shapeBoundary.Left);
                widthRight.Add(shapeBoundary.Right);

                heightBottom.Add(shapeBoundary.Bottom);
                heightBottom.Add(shapeBoundary.Top);

                widthLeft.Add(shapeBoundary.Left);
                widthLeft.Add(shapeBoundary.Right);

                // Corners are split by the centre of the whole shape's box, not by the centre of
                // this polyline.
                Point shapeCenter = shapeBoundary.Center;

                // Skips only this polyline when it has fewer than three segments; later polylines
                // and the side dimensions are still handled.
                if (polyline.Segments.Count < 3)
                {
                    continue;
                }

                // Neighbour indexes wrap around the closed polyline. With 4 segments, i = 0 gives
                // previous 3, previous2 2 and next 1; i = 1 gives previous 0 and previous2 3.
                for (int i = 0; i < polyline.Segments.Count; i++)
                {
                    // get move 2 previous and 1 next
                    int previous = i == 0 ? polyline.Segments.Count - 1 : i - 1;
                    int previous2 = previous == 0 ? polyline.Segments.Count - 1 : previous - 1;
                    int next = i == polyline.Segments.Count - 1 ? 0 : i + 1;

                    var prevOfPrev = polyline.Segments[previous2];
                    var prev = polyline.Segments[previous];
                    var next_seg = polyline.Segments[next];
                    var curr = polyline.Segments[i];

                    bool curvePoint = false;

                    // Corner test at the start of a line. The previous segment's direction (from
                    // its arc middle, or from the end of the segment before it, to its own end) is
                    // compared with this line's direction; an angle above 0.3, as
                    // AngleBetweenVectors returns it, marks prev.End.
                    if (curr is CI.GiCL2D.Path2D.LineSegment)
                    {
                        Point prevPoint = prev is CI.GiCL2D.Path2D.ArcSegment ? (prev as CI.GiCL2D.Path2D.ArcSegment).Middle : prevOfPrev.End;
                        Vector vec1 = new Vector(prev.End.X - prevPoint.X, prev.End.Y - prevPoint.Y);
                        Vector vec2 = new Vector(curr.End.X - prev.End.X, curr.End.Y - prev.End.Y);

                        if (CI.Geometry2D.GeomTools2D.AngleBetweenVectors(vec1, vec2) > 0.3)
                        {
                            curvePoint = true;
                        }
                    }

                    bool inflectionPoint = false;
                    // Same test at the line's far end: this line's direction is compared with the
                    // direction to the next segment's arc middle or end, which marks curr.End.
                    if (curr is CI.GiCL2D.Path2D.LineSegment)
                    {
                        Point nextPoint = next_seg is CI.GiCL2D.Path2D.ArcSegment ? (next_seg as CI.GiCL2D.Path2D.ArcSegment).Middle : next_seg.End;
                        Vector vec2 = new Vector(curr.End.X - prev.End.X, curr.End.Y - prev.End.Y);
                        Vector vec3 = new Vector(nextPoint.X - curr.End.X, nextPoint.Y - curr.End.Y);
                        if (CI.Geometry2D.GeomTools2D.AngleBetweenVectors(vec2, vec3) > 0.3)
                        {
                            inflectionPoint = true;
                        }
                    }

                    if (curvePoint || inflectionPoint)
                    {
                        if (curvePoint)
                        {
                            // A corner's X goes to the bottom chain if the point lies in the lower
                            // half or on the centre line, and to the top chain otherwise; its Y
                            // goes to the left chain if the point lies in the left half or on the
                            // centre line, and to the right chain otherwise. For example, with
                            // centre (50, 50) a corner at (80, 20) adds 80 to the bottom and 20 to
                            // the right.
                            if (prev.End.Y <= shapeCenter.Y)
                            {
                                AddUniqueDoubleToList(widthLeft, prev.End.X, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(widthRight, prev.End.X, 0.0001);
                            }

                            if (prev.End.X <= shapeCenter.X)
                            {
                                AddUniqueDoubleToList(heightBottom, prev.End.Y, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(heightTop, prev.End.Y, 0.0001);
                            }
                        }

                        if (inflectionPoint)
                        {
                            if (curr.End.Y <= shapeCenter.Y)
                            {
                                AddUniqueDoubleToList(widthLeft, curr.End.X, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(widthRight, curr.End.X, 0.0001);
                            }

                            if (curr.End.X <= shapeCenter.X)
                            {
                                AddUniqueDoubleToList(heightBottom, curr.End.Y, 0.0001);
                            }
                            else
                            {
                                AddUniqueDoubleToList(heightTop, curr.End.Y, 0.0001);
                            }
                        }
                    }
                }

                // The lists are appended even when no corner was found; two-entry lists are
                // filtered out later.
                widthStopsBottom.Add(widthLeft);
                widthStopsTop.Add(widthRight);
                heightStops.Add(heightBottom);
                heightStops2.Add(heightTop);

                Point prevPoint2 = startPoint;
                // Starting far below any real radius means the first arc always gets a mark.
                double currRadius = -9e99;
                bool currClockwise = false;
                foreach (var seg in polyline.Segments)
                {
                    // show radius of arc
                    CI.GiCL2D.Path2D.ArcSegment arc = seg as CI.GiCL2D.Path2D.ArcSegment;
                    if (arc != null)
                    {
                        CI.GiCL2D.Circle2D c = arc.Arc2D(prevPoint2);
                        bool clockwise = arc.Arc2D(prevPoint2).Clockwise;

                        // A new mark is drawn only when the radius changes beyond
                        // NotVisibleCircleRadius or the turning direction flips. A run of
                        // consecutive arcs with one radius and sense, such as a fillet split into
                        // pieces, is therefore labelled once, at the first piece's middle.
                        if (!Extension.IsEqual(c.Radius, currRadius, NotVisibleCircleRadius) || currClockwise != clockwise)
                        {
                            scene.AddDimRadius(c.Center, arc.Middle, -0.003, Scene2D.DimAlign.Radial, circleMarkDimPattern);
                            currRadius = c.Radius;
                            currClockwise = clockwise;
                        }
                    }

                    // The next arc's circle is built from this segment's end, so non-arc segments
                    // must also advance the point.
                    prevPoint2 = seg.End;
                }
            }

            {
                // bottom
                List<List<Point>> gMultiDim = new List<List<Point>>();
                foreach (var hs in widthStopsBottom)
                {
                    List<Point> xPts = new List<Point>();
                    foreach (var h in hs)
                    { 
                        // Example: Bottom 0 and Height 100 place the bottom chain at y = -7.
                        xPts.Add(new Point(h, shapeBoundary.Bottom - shapeBoundary.Height * 0.07));
                    }
                    // Only levels with more than the two boundary values are kept.
                    if (xPts.Count > 2)
                        gMultiDim.Add(xPts);
                }
                // The overall width is always the last level, so the bottom chain is drawn even
                // when no other level survived.
                List<Point> bottomPts = new List<Point>();
                bottomPts.Add(new Point(shapeBoundary.Left, shapeBoundary.Bottom - shapeBoundary.Height * 0.07));
                bottomPts.Add(new Point(shapeBoundary.Right, shapeBoundary.Bottom - shapeBoundary.Height * 0.07));
                gMultiDim.Add(bottomPts);

                {
                    Point[][] bottomPtsArray = new Point[gMultiDim.Count][];
                    for (int i = 0; i < gMultiDim.Count; i++)
                    {
                        List<Point> ptList = gMultiDim[i];
                        bottomPtsArray[i] = ptList.ToArray();
                    }

                    // The bottom side passes angle 0; the top, left and right sides pass 180, 270
                    // and 90, with the same offsets and pattern.
                    scene.AddDimMultiLevel(bottomPtsArray, new Point(shapeBoundary.Left, shapeBoundary.Bottom - shapeBoundary.Height * 0.07), -0.01, 0, -0.003, circleMarkDimPattern);
                }

                // top
                {
                    List<List<Point>> gMultiDim2 = new List<List<Point>>();
                    foreach (var hs2 in widthStopsTop)
                    {
                        List<Point> xPts = new List<Point>();
                        foreach (var h2 in hs2)
                        { 
                            xPts.Add(new Point(h2, shapeBoundary.Top + shapeBoundary.Height * 0.07));
                        }
                        if (xPts.Count > 2)
                            gMultiDim2.Add(xPts);
                    }
                    List<Point> topPts = new List<Point>();
                    topPts.Add(new Point(shapeBoundary.Left, shapeBoundary.Top + shapeBoundary.Height * 0.07));
                    topPts.Add(new Point(shapeBoundary.Right, shapeBoundary.Top + shapeBoundary.Height * 0.07));
                    gMultiDim2.Add(topPts);

                    // The top chain is drawn only if at least one level besides the overall width
                    // survived; circle centres never reach this side.
                    if (gMultiDim2.Count > 1)
                    {
                        Point[][] topPtsArray = new Point[gMultiDim2.Count][];
                        for (int i = 0; i < gMultiDim2.Count; i++)
                        {
                            List<Point> ptList = gMultiDim2[i];
                            topPtsArray[i] = ptList.ToArray();
                        }
                        scene.AddDimMultiLevel(topPtsArray, new Point(shapeBoundary.Left, shapeBoundary.Top + shapeBoundary.Height * 0.07), -0.01, 180, -0.003, circleMarkDimPattern);
                    }
                }

                // left
                {
                    List<List<Point>> gMultiDim3 = new List<List<Point>>();
                    foreach (var hs3 in heightStops)
                    {
                        // Left levels come from heightStops, whose first list holds the boundary Y
                        // values and the circle centres.
                        if (hs3.Count > 2)
                        {
                            List<Point> xPts = new List<Point>();
                            foreach (var h3 in hs3)
                            {
                                xPts.Add(new Point(shapeBoundary.Left - shapeBoundary.Width * 0.07, h3));
                            }
                            if (xPts.Count > 2)
                                gMultiDim3.Add(xPts);
                        }
                    }
                    // The overall height is always appended, so the left chain is always drawn.
                    List<Point> leftPts = new List<Point>();
                    leftPts.Add(new Point(shapeBoundary.Left - shapeBoundary.Width * 0.07, shapeBoundary.Bottom));
                    leftPts.Add(new Point(shapeBoundary.Left - shapeBoundary.Width * 0.07, shapeBoundary.Top));
                    gMultiDim3.Add(leftPts);
                    {
                        Point[][] leftPtsArray = new Point[gMultiDim3.Count][];
                        for (int i = 0; i < gMultiDim3.Count; i++)
                        {
                            List<Point> ptList = gMultiDim3[i];
                            leftPtsArray[i] = ptList.ToArray();
                        }
                        scene.AddDimMultiLevel(leftPtsArray, new Point(shapeBoundary.Left - shapeBoundary.Width * 0.07, shapeBoundary.Bottom), -0.01, 270, -0.003, circleMarkDimPattern);
                    }
                }

                // right
                {
                    List<List<Point>> gMultiDim4 = new List<List<Point>>();
                    foreach (var hs4 in heightStops2)
                    {
                        if (hs4.Count > 2)
                        {
                            List<Point> xPts = new List<Point>();
                            foreach (var h4 in hs4)
                            {
                                xPts.Add(new Point(shapeBoundary.Right + shapeBoundary.Width * 0.07, h4));
                            }
                            if (xPts.Count > 2)
                                gMultiDim4.Add(xPts);
                        }
                    }
                    List<Point> rightPts = new List<Point>();
                    rightPts.Add(new Point(shapeBoundary.Right + shapeBoundary.Width * 0.07, shapeBoundary.Bottom));
                    rightPts.Add(new Point(shapeBoundary.Right + shapeBoundary.Width * 0.07, shapeBoundary.Top));
                    gMultiDim4.Add(rightPts);
                    // As on the top side, the right chain needs at least one surviving level
                    // besides the overall height.
                    if (gMultiDim4.Count > 1)
                    {
                        Point[][] rightPtsArray = new Point[gMultiDim4.Count][];
                        for (int i = 0; i < gMultiDim4.Count; i++)
                        {
                            List<Point> ptList = gMultiDim4[i];
                            rightPtsArray[i] = ptList.ToArray();
                        }
                        scene.AddDimMultiLevel(rightPtsArray, new Point(shapeBoundary.Right + shapeBoundary.Width * 0.07, shapeBoundary.Bottom), -0.01, 90, -0.003, circleMarkDimPattern);
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan: a value within tolerance of any present value is dropped, so the first
        /// value seen wins and insertion order is kept. For example, with tolerance 0.0001,
        /// 10.00005 is not added to a list holding 10.
        /// </summary>
        private static void AddUniqueDoubleToList(IList<double> lst, double uniqueValue, double tolerance)
        {
            if (!lst.Any(d => DoublesAreNearlyEquals(d, uniqueValue, tolerance)))
                lst.Add(uniqueValue);
        }

        /// <summary>
        /// Strict comparison: a difference exactly equal to the tolerance counts as different.
        /// Every caller here passes its own tolerance.
        /// </summary>
        private static bool DoublesAreNearlyEquals(double d1, double d2, double tolerance = 0.01) => System.Math.Abs(d1 - d2) < tolerance;
    }
}
