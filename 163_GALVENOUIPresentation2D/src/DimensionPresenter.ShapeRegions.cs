/*
 * Adds dimension lines to a 2D scene for particular cross-section shape types, with one
 * PresentRegionDim overload per shape. Most overloads first check DimLineType. For anything other
 * than OnlyLevels they cast the shape to Region2D and pass it to the Region2D overload. Only for
 * OnlyLevels do they build their own chains: jagged Point arrays in which each inner array is one
 * level, projected onto a single horizontal line for widths and a single vertical line at the left
 * edge for heights, with the points read from the outline by fixed segment indices. Each chain
 * goes to DimensionPresenterHelpers with one extension length, usually the larger of the overall
 * width and height, while ShapeO and ShapeOval skip the DimLineType check and always add their
 * fixed dimensions.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Presentation2D
{
    public partial class DimensionPresenter
    {
        /// <summary>
        /// Chamfer-haunch overload: the outline must have at least nine segments, because
        /// Segments[8] is read directly and a shorter outline throws an index exception.
        /// </summary>
        private static void PresentRegionDim(
            BeamShapeTrevChamferHaunchD region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.OnlyLevels)
            {
                // The cast makes overload resolution pick the Region2D overload; without it the
                // call would bind to this same overload again and recurse without end.
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                // All width points are projected onto the top edge of the outline bounds, so they
                // share one Y whatever the height of the vertex they come from.
                double dimY = region.Outline.Bounds.Top;
                Point[][] pointsInY = new Point[2][];
                // Row 0 holds eight X positions in the fixed order written here, not sorted by X,
                // so the order of levels depends on the outline's segment order.
                pointsInY[0] = new Point[] {
                    new Point(region.Outline.Segments[8].EndPoint.X,dimY),
                    new Point(region.Outline.StartPoint.X,dimY),
                    new Point(region.Outline.Segments[7].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[6].EndPoint.X,dimY),
                    new Point(region.Outline.Segments[3].EndPoint.X , dimY),
                    new Point(region.Outline.Segments[2].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[0].EndPoint.X , dimY),
                    new Point(region.Outline.Segments[1].EndPoint.X , dimY)
                };
                // Row 1 is the overall width, reusing the first and last points of row 0 (the ends
                // of Segments[8] and Segments[1]).
                pointsInY[1] = new Point[] { pointsInY[0][0], pointsInY[0][7] };

                Point[][] pointsInX = new Point[3][];
                // x is the smallest X among the start point and all segment end points, i.e. the
                // leftmost vertex; with start X = -150 and smallest end X = -200 it gives -200. An
                // empty Segments list makes First throw.
                double x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments
                    .OrderBy(s => s.EndPoint.X).First().EndPoint.X);
                pointsInX[0] = new Point[3];
                pointsInX[0][0] = new Point(x, region.Outline.StartPoint.Y);
                // The point at Y = 0 splits the first height level into two parts, one on each
                // side of the horizontal axis through the origin.
                pointsInX[0][1] = new Point(x, 0);
                pointsInX[0][2] = new Point(x, region.Outline.Segments[4].EndPoint.Y);

                // Row 1 lists the heights of the start point and of the ends of Segments[1] to
                // Segments[4], giving the detailed height chain.
                pointsInX[1] = new Point[5];
                pointsInX[1][0] = new Point(x, region.Outline.StartPoint.Y);
                pointsInX[1][1] = new Point(x, region.Outline.Segments[1].EndPoint.Y);
                pointsInX[1][2] = new Point(x, region.Outline.Segments[2].EndPoint.Y);
                pointsInX[1][3] = new Point(x, region.Outline.Segments[3].EndPoint.Y);
                pointsInX[1][4] = new Point(x, region.Outline.Segments[4].EndPoint.Y);

                // Row 2 is the overall height, the same two end points as row 0.
                pointsInX[2] = new Point[2];
                pointsInX[2][0] = pointsInX[0][0];
                pointsInX[2][1] = pointsInX[0][2];

                // One extension serves both chains: the larger of the overall width and the
                // overall height, e.g. width 400 and height 600 give 600.
                double extension = (pointsInY[1][0].Distance(pointsInY[1][1]));
                extension = Math.Max(extension, pointsInX[2][0].Distance(pointsInX[2][1]));

                // The width chain is passed 0 when LcsRotation is zero and 180 otherwise; the
                // height chain below always gets 270 in the same argument position.
                int rotation = dimensionPresenterSetup.LcsRotation.IsZero() ? 0 : 180;
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInY, pointsInY[0][0], rotation,
                    scene, dimensionPresenterSetup, comp, extension);
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInX, pointsInX[0][0], 270.0,
                    scene, dimensionPresenterSetup, comp, extension);
            }
        }
        
        /// <summary>
        /// Trev overload: Segments[6] is read, so the outline needs at least seven segments. Width
        /// points share the start point's Y rather than the bounds top.
        /// </summary>
        private static void PresentRegionDim(
                ShapeTrevBase region,
                Object comp,
                Scene2D scene,
                DimensionPresenterSetup dimensionPresenterSetup
            )
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.OnlyLevels)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                Point p0 = region.Outline.StartPoint;
                Point[][] pointsInY = new Point[2][];
                pointsInY[0] = new Point[] {
                    p0,
                    new Point(region.Outline.Segments[5].EndPoint.X, p0.Y),
                    new Point(region.Outline.Segments[4].EndPoint.X, p0.Y),
                    new Point(region.Outline.Segments[3].EndPoint.X, p0.Y),
                    new Point(region.Outline.Segments[2].EndPoint.X, p0.Y),
                    new Point(region.Outline.Segments[0].EndPoint.X, p0.Y)
                };
                // Row 1 is the overall width from the start point to the end of Segments[0].
                pointsInY[1] = new Point[] { pointsInY[0][0], pointsInY[0][5] };

                Point[][] pointsInX = new Point[3][];
                double x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments
                    .OrderBy(s => s.EndPoint.X).First().EndPoint.X);
                pointsInX[0] = new Point[3];
                // This point is p0 itself, so it keeps p0's own X instead of the leftmost x used
                // by the other height points.
                pointsInX[0][0] = p0;
                pointsInX[0][1] = new Point(x, 0);
                pointsInX[0][2] = new Point(x, region.Outline.Segments[4].EndPoint.Y);

                // Row 1 runs from the start point through the end heights of Segments[6] and
                // Segments[5] to that of Segments[4].
                pointsInX[1] = new Point[4];
                pointsInX[1][0] = pointsInX[0][0];
                pointsInX[1][1] = new Point(x, region.Outline.Segments[6].EndPoint.Y);
                pointsInX[1][2] = new Point(x, region.Outline.Segments[5].EndPoint.Y);
                pointsInX[1][3] = pointsInX[0][2];

                pointsInX[2] = new Point[2];
                pointsInX[2][0] = pointsInX[0][0];
                pointsInX[2][1] = pointsInX[0][2];

                // As in the chamfer-haunch case, the width here is taken from the overall level,
                // so the extension follows the overall width of the section.
                double extension = (pointsInY[1][0].Distance(pointsInY[1][1]));
                extension = Math.Max(extension, pointsInX[0][0].Distance(pointsInX[0][2]));

                // Same rotation rule as the chamfer-haunch case: 0 when LcsRotation is zero,
                // otherwise 180.
                int rotation = dimensionPresenterSetup.LcsRotation.IsZero() ? 0 : 180;
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInY, pointsInY[0][0], rotation, scene, 
                    dimensionPresenterSetup, comp, extension);
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInX, pointsInX[0][0], 270.0, scene, 
                    dimensionPresenterSetup, comp, extension);
            }
        }
        
        /// <summary>
        /// TT overload: Segments[13] is read, so the outline needs at least fourteen segments.
        /// Widths lie on the bounds top, ten points in the order written.
        /// </summary>
        private static void PresentRegionDim(
            ShapeTTBase region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup
        )
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.OnlyLevels)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                double dimY = region.Outline.Bounds.Top;
                Point[][] pointsInY = new Point[2][];
                pointsInY[0] = new Point[] {
                    new Point(region.Outline.StartPoint.X, dimY),
                    new Point(region.Outline.Segments[1].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[2].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[5].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[6].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[7].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[8].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[11].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[12].EndPoint.X, dimY),
                    new Point(region.Outline.Segments[13].EndPoint.X, dimY) };
                // Row 1 is the overall width between the start point's X and the end of
                // Segments[13].
                pointsInY[1] = new Point[] { pointsInY[0][0], pointsInY[0][9] };

                Point[][] pointsInX = new Point[3][];
                // Here the height line uses Bounds.Left directly instead of searching the vertices
                // for the smallest X.
                double x = region.Outline.Bounds.Left;
                pointsInX[0] = new Point[3];
                // Row 0 runs from the end height of Segments[3] through Y = 0 to the start point's
                // height; row 2 repeats its ends as the overall height.
                pointsInX[0][0] = new Point(x, region.Outline.Segments[3].EndPoint.Y);
                pointsInX[0][1] = new Point(x, 0);
                pointsInX[0][2] = new Point(x, region.Outline.StartPoint.Y);

                pointsInX[1] = new Point[4];
                pointsInX[1][0] = pointsInX[0][0];
                pointsInX[1][1] = new Point(x, region.Outline.Segments[2].EndPoint.Y);
                pointsInX[1][2] = new Point(x, region.Outline.Segments[1].EndPoint.Y);
                pointsInX[1][3] = pointsInX[0][2];

                pointsInX[2] = new Point[2];
                pointsInX[2][0] = pointsInX[0][0];
                pointsInX[2][1] = pointsInX[0][2];

                double extension = pointsInY[1][0].Distance(pointsInY[1][1]);
                extension = Math.Max(extension, pointsInX[0][0].Distance(pointsInX[0][2]));

                // Unlike the chamfer-haunch and Trev cases, the width chain always gets 0 here,
                // whatever LcsRotation is.
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInY, pointsInY[0][0], 0, scene, 
                    dimensionPresenterSetup, comp, extension);
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInX, pointsInX[0][0], 270.0, scene, 
                    dimensionPresenterSetup, comp, extension);
            }
        }
        
        /// <summary>
        /// I-shape overload: the else branch reads Segments[9], so that path needs at least ten
        /// segments. Height chains are built first because both width branches share them.
        /// </summary>
        private static void PresentRegionDim(
            ShapeIBase region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.OnlyLevels)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                // Row 0 is split at Y = 0, row 1 has the six end heights of Segments[4] down to
                // Segments[0] plus the start point, and row 2 is the overall height.
                Point[][] pointsInX = new Point[3][];

                double x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments
                    .OrderBy(s => s.EndPoint.X).First().EndPoint.X);
                pointsInX[0] = new Point[3];
                pointsInX[0][0] = new Point(x, region.Outline.Segments[4].EndPoint.Y);
                pointsInX[0][1] = new Point(x, 0);
                pointsInX[0][2] = new Point(x, region.Outline.StartPoint.Y);

                pointsInX[1] = new Point[6];
                pointsInX[1][0] = pointsInX[0][0];
                pointsInX[1][1] = new Point(x, region.Outline.Segments[3].EndPoint.Y);
                pointsInX[1][2] = new Point(x, region.Outline.Segments[2].EndPoint.Y);
                pointsInX[1][3] = new Point(x, region.Outline.Segments[1].EndPoint.Y);
                pointsInX[1][4] = new Point(x, region.Outline.Segments[0].EndPoint.Y);
                pointsInX[1][5] = pointsInX[0][2];

                pointsInX[2] = new Point[2];
                pointsInX[2][0] = pointsInX[0][0];
                pointsInX[2][1] = pointsInX[0][2];
                
                // extension starts at 0 and each branch below assigns it; the height call after
                // the branches uses whatever value was set, so a branch that left it unset would
                // pass 0.
                double extension = 0;
                // When the ends of Segments[0] and Segments[4] have equal X, one row of four width
                // points is enough; otherwise two rows with different outer ends are needed.
                if (region.Outline.Segments[0].EndPoint.X.IsEqual(region.Outline.Segments[4].EndPoint.X))
                {
                    double y = Math.Min(region.Outline.StartPoint.Y, region.Outline.Segments
                        .OrderBy(s => s.EndPoint.Y).First().EndPoint.Y);
                    Point[] pointsInY = new Point[] {
                        new Point(region.Outline.StartPoint.X,y),
                        new Point(region.Outline.Segments[1].EndPoint.X,y),
                        new Point(region.Outline.Segments[8].EndPoint.X,y),
                        new Point(region.Outline.Segments[5].EndPoint.X,y) };
                    // Extension is the larger of the span from the start point to the end of
                    // Segments[5] and the overall height.
                    extension = Math.Max(pointsInY[0].Distance(pointsInY[3]), pointsInX[0][0].Distance(pointsInX[0][2]));                    
                    // In this branch the widths go through AddDimH as one flat point array rather
                    // than through the multi-level call.
                    DimensionPresenterHelpers.AddDimH(pointsInY, false, scene, dimensionPresenterSetup, comp, extension);
                }
                else
                {
                    // Three width rows: two partial rows with different outer ends and one overall
                    // row spanning both.
                    Point[][] pointsInY = new Point[3][];
                    double y = Math.Min(region.Outline.StartPoint.Y, region.Outline.Segments
                        .OrderBy(s => s.EndPoint.Y).First().EndPoint.Y);
                    pointsInY[0] = new Point[4];
                    pointsInY[0][0] = new Point(region.Outline.StartPoint.X, y);
                    pointsInY[0][1] = new Point(region.Outline.Segments[1].EndPoint.X, y);
                    pointsInY[0][2] = new Point(region.Outline.Segments[8].EndPoint.X, y);
                    pointsInY[0][3] = new Point(region.Outline.Segments[9].EndPoint.X, y);

                    pointsInY[1] = new Point[4];
                    // Row 1 shares the inner points (ends of Segments[1] and Segments[8]) with row
                    // 0 and differs only at its ends, Segments[3] and Segments[6].
                    pointsInY[1][0] = new Point(region.Outline.Segments[3].EndPoint.X, y);
                    pointsInY[1][1] = pointsInY[0][1];
                    pointsInY[1][2] = pointsInY[0][2];
                    pointsInY[1][3] = new Point(region.Outline.Segments[6].EndPoint.X, y);

                    pointsInY[2] = new Point[2];
                    // Row 2 spans from the smaller left end to the larger right end; rows from
                    // -100 to 100 and from -80 to 120 give -100 to 120.
                    pointsInY[2][0] = new Point(Math.Min(pointsInY[0][0].X, pointsInY[1][0].X), y);
                    pointsInY[2][1] = new Point(Math.Max(pointsInY[0][3].X, pointsInY[1][3].X), y);
                    
                    extension = Math.Max(pointsInY[0][0].Distance(pointsInY[0][3]), pointsInX[0][0].Distance(pointsInX[0][2]));
                    // With those rows and a height of 300, extension is max(200, 200, 300) = 300.
                    extension = Math.Max(pointsInY[1][0].Distance(pointsInY[1][3]), extension);
                    DimensionPresenterHelpers.AddDimMultiLevel(pointsInY, pointsInY[0][0], 0, scene,
                        dimensionPresenterSetup, comp, extension);
                }
                // This height chain is added in both branches and uses the extension chosen there.
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInX, pointsInX[0][0], 270.0, scene,
                    dimensionPresenterSetup, comp, extension);
            }
        }

        /// <summary>
        /// L overload: Segments[3] is read, so at least four segments are needed. Widths are drawn
        /// along the lowest vertex Y.
        /// </summary>
        private static void PresentRegionDim(
            ShapeL region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.OnlyLevels)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                Point[][] pointsInY = new Point[3][];
                double y = Math.Min(region.Outline.StartPoint.Y, region.Outline.Segments
                    .OrderBy(s => s.EndPoint.Y).First().EndPoint.Y);
                pointsInY[0] = new Point[3];
                pointsInY[0][0] = new Point(region.Outline.StartPoint.X, y);
                // The point at X = 0 splits the first width level into two parts, one on each side
                // of the vertical axis through the origin.
                pointsInY[0][1] = new Point(0, y);
                pointsInY[0][2] = new Point(region.Outline.Segments[1].EndPoint.X, y);

                // Row 1 inserts the end X of Segments[3] between the same two ends; row 2 repeats
                // them as the overall width.
                pointsInY[1] = new Point[3];
                pointsInY[1][0] = pointsInY[0][0];
                pointsInY[1][1] = new Point(region.Outline.Segments[3].EndPoint.X, y);
                pointsInY[1][2] = pointsInY[0][2];

                pointsInY[2] = new Point[2];
                pointsInY[2][0] = pointsInY[0][0];
                pointsInY[2][1] = pointsInY[0][2];

                Point[][] pointsInX = new Point[3][];
                double x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments
                    .OrderBy(s => s.EndPoint.X).First().EndPoint.X);
                pointsInX[0] = new Point[3];
                // Heights run from the end of Segments[0] through Y = 0 to the start point, with
                // row 1 inserting the end of Segments[2].
                pointsInX[0][0] = new Point(x, region.Outline.Segments[0].EndPoint.Y);
                pointsInX[0][1] = new Point(x, 0);
                pointsInX[0][2] = new Point(x, region.Outline.StartPoint.Y);

                pointsInX[1] = new Point[3];
                pointsInX[1][0] = pointsInX[0][0];
                pointsInX[1][1] = new Point(x, region.Outline.Segments[2].EndPoint.Y);
                pointsInX[1][2] = pointsInX[0][2];

                pointsInX[2] = new Point[2];
                pointsInX[2][0] = pointsInX[0][0];
                pointsInX[2][1] = pointsInX[0][2];

                // Extension compares the two row-0 spans; a width of 150 and a height of 200 give
                // 200.
                double extension = Math.Max(pointsInY[0][0].Distance(pointsInY[0][2]),
                    pointsInX[0][0].Distance(pointsInX[0][2]));
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInY, pointsInY[0][0], 0, scene,
                    dimensionPresenterSetup, comp, extension);
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInX, pointsInX[0][0], 270.0, scene,
                    dimensionPresenterSetup, comp, extension);
            }
        }

        /// <summary>
        /// Ll overload: same three-row layout as the L overload, but the width row ends at
        /// Segments[0] and the height row runs from the start point to Segments[2], with
        /// Segments[3] as the inner point of both second rows.
        /// </summary>
        private static void PresentRegionDim(
            ShapeLl region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup
        )
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.OnlyLevels)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                Point[][] pointsInY = new Point[3][];
                double y = Math.Min(region.Outline.StartPoint.Y, region.Outline.Segments
                    .OrderBy(s => s.EndPoint.Y).First().EndPoint.Y);
                pointsInY[0] = new Point[3];
                pointsInY[0][0] = new Point(region.Outline.StartPoint.X, y);
                pointsInY[0][1] = new Point(0, y);
                pointsInY[0][2] = new Point(region.Outline.Segments[0].EndPoint.X, y);

                pointsInY[1] = new Point[3];
                pointsInY[1][0] = pointsInY[0][0];
                pointsInY[1][1] = new Point(region.Outline.Segments[3].EndPoint.X, y);
                pointsInY[1][2] = pointsInY[0][2];

                pointsInY[2] = new Point[2];
                pointsInY[2][0] = pointsInY[0][0];
                pointsInY[2][1] = pointsInY[0][2];

                Point[][] pointsInX = new Point[3][];
                double x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments
                    .OrderBy(s => s.EndPoint.X).First().EndPoint.X);
                pointsInX[0] = new Point[3];
                pointsInX[0][0] = new Point(x, region.Outline.StartPoint.Y);
                pointsInX[0][1] = new Point(x, 0);
                pointsInX[0][2] = new Point(x, region.Outline.Segments[2].EndPoint.Y);

                pointsInX[1] = new Point[3];
                pointsInX[1][0] = pointsInX[0][0];
                pointsInX[1][1] = new Point(x, region.Outline.Segments[3].EndPoint.Y);
                pointsInX[1][2] = pointsInX[0][2];

                pointsInX[2] = new Point[2];
                pointsInX[2][0] = pointsInX[0][0];
                pointsInX[2][1] = pointsInX[0][2];

                double extension = Math.Max(pointsInY[0][0].Distance(pointsInY[0][2]),
                    pointsInX[0][0].Distance(pointsInX[0][2]));
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInY, pointsInY[0][0], 0, scene,
                    dimensionPresenterSetup, comp, extension);
                DimensionPresenterHelpers.AddDimMultiLevel(pointsInX, pointsInX[0][0], 270.0, scene,
                    dimensionPresenterSetup, comp, extension);
            }
        }

        /// <summary>
        /// Adds one horizontal dimension across the diameter at Y = -Radius, with points placed as
        /// for a circle centred on the origin; R = 100 gives (-100,-100) to (100,-100) with
        /// extension 200. DimLineType is not checked here.
        /// </summary>
        private static void PresentRegionDim(
            ShapeO region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            DimensionPresenterHelpers.AddDimH(
                new Point(-region.Radius, -region.Radius),
                new Point(region.Radius, -region.Radius),
                false, scene, dimensionPresenterSetup, comp, 2 * region.Radius);
        }

        /// <summary>
        /// Hollow circle: outer diameter along Y = -Radius as for ShapeO, plus the wall thickness,
        /// both with extension 2 * Radius.
        /// </summary>
        private static void PresentRegionDim(
            ShapeOHollow region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.OnlyLevels)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                DimensionPresenterHelpers.AddDimH(
                    new Point(-region.Radius, -region.Radius),
                    new Point(region.Radius, -region.Radius),
                    false, scene, dimensionPresenterSetup, comp, 2 * region.Radius);
                // Thickness is measured on the X axis from the left outer edge inward; R = 50 and
                // Thickness = 5 give -50 to -45.
                DimensionPresenterHelpers.AddDimH(new Point(-region.Radius, 0),
                    new Point(-region.Radius + region.Thickness, 0),
                    false, scene, dimensionPresenterSetup, comp, 2 * region.Radius);
            }
        }
        
        /// <summary>
        /// Oval overload, used for every DimLineType: a two-level horizontal chain, then a separate
        /// vertical dimension, both with extension max(Width, Height).
        /// </summary>
        private static void PresentRegionDim(
            ShapeOval region,
            Object comp,
            Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            // The second row starts as null and is filled just below, before the array is passed
            // on.
            Point[][] pointsInX = new Point[][] { new Point[2], null };
            // Row 0 spans the first segment, from the start point to its end; row 1 spans the full
            // bounds width at the start point's Y.
            pointsInX[0][0] = region.Outline.StartPoint;
            pointsInX[0][1] = region.Outline.Segments.ElementAt(0).EndPoint;
            pointsInX[1] = new Point[2];
            pointsInX[1][0] = new Point(region.Outline.Bounds.Left, region.Outline.StartPoint.Y);
            pointsInX[1][1] = new Point(region.Outline.Bounds.Right, region.Outline.StartPoint.Y);
            DimensionPresenterHelpers.AddDimMultiLevel(pointsInX, pointsInX[0][0], 0,
                scene, dimensionPresenterSetup, comp, Math.Max(region.Width, region.Height));

            // Height is measured at the left bound from the start point's Y to the end of the
            // third segment, so at least three segments are needed or ElementAt throws.
            double x = region.Outline.Bounds.Left;
            DimensionPresenterHelpers.AddDimV(new Point(x, region.Outline.StartPoint.Y),
                    new Point(x, region.Outline.Segments.ElementAt(2).EndPoint.Y),
                    false, scene, dimensionPresenterSetup, comp, Math.Max(region.Width, region.Height));            
        }
    }
}
