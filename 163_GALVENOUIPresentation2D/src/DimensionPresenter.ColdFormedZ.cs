/*
 * Draws dimension lines into a Scene2D for cold-formed Z, zed, omega and regular-polygon sections,
 * and for trapezoid and box composite beams. The cold-formed methods read endpoints of the first
 * component's outline at fixed segment indices to place an overall width, a height, a partial
 * width and a radius dimension. When the outline has fewer segments than those indices need, they
 * fall back to PresentMoreComponentsDim. The composite methods rotate both parts by the LCS
 * rotation and take their joint bounds. They then either call a base or extended-bound helper or
 * build multi-level chains, collecting horizontal and vertical dimensions in two scenes that are
 * inserted into the target scene as blocks.
 */
using System.Windows.Media;
using System.Windows;
using CI.BasicTypes;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.GraphicModel;
using CI.Math;
using CI.ServicesPresentTypes;
using CI.SceneDrw2D;
using GALVENO.StructModel.Extensions;
using GALVENO.StructModel.Libraries.CrossSection.ThinWall;
using GALVENO.StructModel.Presentation;
using GALVENO.StructModel.Section.Presentation;
using GALVENO.StructModel.Utils.Presentation;
using GALVENO.UI.Presentation2D.Css;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Presentation2D
{
    using GALVENO.StructModel.Libraries.CrossSection;
    using static GALVENO.UI.Presentation2D.DimensionPresenterHelpers;

    public partial class DimensionPresenter
    {
        /// <summary>
        /// Present section with dimensions.
        /// </summary>
        /// <param name="crossSection">Instance of cross-section.</param>        
        /// <param name="scene">Presentation scene.</param>
        /// <param name="dimensionPresenterSetup">Dimension presenter setup.</param>
        private static void PresentCrossSectionCFZ(ICrossSection crossSection, Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            // The rotated boundary supplies the outer edges for the overall width and height
            // dimensions; the inner dimensions come from the outline's own segment endpoints.
            Rect2D rect = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection);
            // The as-cast result is used directly on the next line, so the caller must pass a
            // CrossSectionCFZ.
            CrossSectionCFZ cs = crossSection as CrossSectionCFZ;
            // maxD is the larger overall size, e.g. Height 200 and Width 70 give 200; the same
            // value is passed to every dimension call below.
            double maxD = System.Math.Max(cs.Height, cs.Width);
            IPolyLine2D pl = crossSection.Components.Items[0].Geometry.Outline;
            // The indices used below reach segment 8, and an outline with fewer than 11 segments
            // gets general per-component dimensions instead.
            if (pl.Segments.Count < 11)
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds,
                    scene, dimensionPresenterSetup);
                return;
            }

            // The overall width runs along the bottom edge of the rotated boundary.
            double y = rect.Bottom;
            AddDimH(new[] { new Point(rect.Left, y), new Point(rect.Right, y) }, false, scene, dimensionPresenterSetup,
                null, maxD);

            // The overall height runs along the left edge, from top to bottom of the boundary.
            double x = rect.Left;
            AddDimV(new[] { new Point(x, rect.Top), new Point(x, rect.Bottom) }, false, scene, dimensionPresenterSetup,
                null, maxD);

            // MirrorZ decides which side the segment indices fall on: mirrored uses segments 8 and
            // 1 and the arc at 1, otherwise segments 2 and 7 and the arc at 3.
            if (cs.MirrorZ)
            {
                // This partial width is measured between two outline vertices rather than the
                // boundary, and the true argument differs from the false passed for the overall
                // dimensions.
                AddDimH(new[]
                    {
                        new Point(pl.Segments[8].EndPoint.X, pl.Segments[8].EndPoint.Y),
                        new Point(pl.Segments[1].EndPoint.X, pl.Segments[1].EndPoint.Y)
                    }, true, scene, dimensionPresenterSetup,
                    null, maxD);

                // A segment stores only its end point, so the arc's start is taken from the end of
                // the segment before it, segment 0.
                var arc = pl.Segments[1] as CircularArcSegment2D;

                var p = (Point)pl.Segments[0].EndPoint;
                var centre = arc.GetCentre(ref p);
                var r = arc.GetRadius(ref p);

                // The two branches differ only in the segments read and in the angle argument, 315
                // here and 225 in the other branch.
                AddDimRadius(centre, r, 315, scene, dimensionPresenterSetup);
            }
            else
            {
                AddDimH(new[]
                    {
                        new Point(pl.Segments[2].EndPoint.X, pl.Segments[2].EndPoint.Y),
                        new Point(pl.Segments[7].EndPoint.X, pl.Segments[7].EndPoint.Y)
                    }, true, scene, dimensionPresenterSetup,
                    null, maxD);

                // In the unmirrored case the arc follows segment 2, whose end point gives the arc
                // start.
                var arc = pl.Segments[3] as CircularArcSegment2D;

                var p = (Point)pl.Segments[2].EndPoint;
                var centre = arc.GetCentre(ref p);
                var r = arc.GetRadius(ref p);

                AddDimRadius(centre, r, 225, scene, dimensionPresenterSetup);
            }
        }

        /// <summary>
        /// Present section with dimensions.
        /// </summary>
        /// <param name="crossSection">Instance of cross-section.</param>        
        /// <param name="scene">Presentation scene.</param>
        /// <param name="dimensionPresenterSetup">Dimension presenter setup.</param>
        private static void PresentCrossSectionCFZed(ICrossSection crossSection, Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            // Same flow as the Z method, but with the longer zed outline and a split vertical
            // dimension.
            Rect2D rect = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection);
            CrossSectionCFZed cs = crossSection as CrossSectionCFZed;
            double maxD = System.Math.Max(cs.Height, cs.Width);
            IPolyLine2D pl = crossSection.Components.Items[0].Geometry.Outline;
            // The segment indices below reach 14 and assume the longer zed
            // outline.
            if (pl.Segments.Count < 15)
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds,
                    scene, dimensionPresenterSetup);
                return;
            }

            double y = rect.Bottom;
            AddDimH(new[] { new Point(rect.Left, y), new Point(rect.Right, y) }, false, scene, dimensionPresenterSetup,
                null, maxD);

            double x = rect.Left;
            // The vertical dimension is a chain through four levels: boundary top, the outline
            // start, the end of segment 8, and boundary bottom, giving three stacked parts.
            AddDimV(new[]
                {
                    new Point(x, rect.Top), new Point(x, pl.StartPoint.Y), new Point(x, pl.Segments[8].EndPoint.Y),
                    new Point(x, rect.Bottom)
                }, false, scene, dimensionPresenterSetup,
                null, maxD);

            // Mirrored zeds read segments 14 and 3 and the arc at 3, whose start is segment 2's
            // end.
            if (cs.MirrorZ)
            {
                AddDimH(new[]
                    {
                        new Point(pl.Segments[14].EndPoint.X, pl.Segments[14].EndPoint.Y),
                        new Point(pl.Segments[3].EndPoint.X, pl.Segments[3].EndPoint.Y)
                    }, true, scene, dimensionPresenterSetup,
                    null, maxD);

                var arc = pl.Segments[3] as CircularArcSegment2D;

                var p = (Point)pl.Segments[2].EndPoint;
                var centre = arc.GetCentre(ref p);
                var r = arc.GetRadius(ref p);

                AddDimRadius(centre, r, 315, scene, dimensionPresenterSetup);
            }
            else
            {
                // Unmirrored zeds read segments 4 and 13 for the partial width and the arc at 5,
                // starting from segment 4's end.
                AddDimH(new[]
                    {
                        new Point(pl.Segments[4].EndPoint.X, pl.Segments[4].EndPoint.Y),
                        new Point(pl.Segments[13].EndPoint.X, pl.Segments[13].EndPoint.Y)
                    }, true, scene, dimensionPresenterSetup,
                    null, maxD);

                var arc = pl.Segments[5] as CircularArcSegment2D;

                var p = (Point)pl.Segments[4].EndPoint;
                var centre = arc.GetCentre(ref p);
                var r = arc.GetRadius(ref p);

                AddDimRadius(centre, r, 225, scene, dimensionPresenterSetup);
            }
        }

        /// <summary>
        /// Present section with dimensions.
        /// </summary>
        /// <param name="crossSection">Instance of cross-section.</param>        
        /// <param name="scene">Presentation scene.</param>
        /// <param name="dimensionPresenterSetup">Dimension presenter setup.</param>
        private static void PresentCrossSectionCFOmega(ICrossSection crossSection, Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D rect = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection);
            CrossSectionCFOmega cs = crossSection as CrossSectionCFOmega;
            double maxD = System.Math.Max(cs.Height, cs.Width);
            IPolyLine2D pl = crossSection.Components.Items[0].Geometry.Outline;
            // The thin-wall shape's own polyline supplies the X positions of the first four
            // vertices for the width chain, while pl keeps serving the vertical and radius
            // dimensions.
            var shape = crossSection.Components.Items[0].Geometry as CssSteelShapeThinWall;

            // The indices read from pl reach 13, and fewer than 19 segments sends the section to
            // the general per-component dimensions.
            if (pl.Segments.Count < 19)
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds,
                    scene, dimensionPresenterSetup);
                return;
            }

            double y = rect.Bottom;
            // Six points split the bottom width into five parts: boundary left, the ends of shape
            // segments 0 to 3, and boundary right, all projected onto the bottom edge.
            AddDimH(new[]
                {
                    new Point(rect.Left, y), new Point(shape.Polyline.Segments[0].EndPoint.X, y),
                    new Point(shape.Polyline.Segments[1].EndPoint.X, y),
                    new Point(shape.Polyline.Segments[2].EndPoint.X, y),
                    new Point(shape.Polyline.Segments[3].EndPoint.X, y), new Point(rect.Right, y)
                }, false, scene, dimensionPresenterSetup,
                null, maxD);

            double x = rect.Left;
            // Unlike the other shapes, the height is taken between the ends of outline segments 4
            // and 13, not between the boundary edges.
            AddDimV(new[] { new Point(x, pl.Segments[4].EndPoint.Y), new Point(x, pl.Segments[13].EndPoint.Y) }, false,
                scene, dimensionPresenterSetup,
                null, maxD);

            // Only one radius is drawn, from the arc at segment 1 starting at segment 0's end, at
            // angle 315.
            var arc = pl.Segments[1] as CircularArcSegment2D;

            var p = (Point)pl.Segments[0].EndPoint;
            var centre = arc.GetCentre(ref p);
            var r = arc.GetRadius(ref p);

            AddDimRadius(centre, r, 315, scene, dimensionPresenterSetup);
        }

        private static void PresentCrossSectionCFRegPolygon(ICrossSection crossSection, Scene2D scene,
            DimensionPresenterSetup dimensionPresenterSetup)
        {
            // Any other section type returns without drawing anything, unlike the other methods,
            // which use the cast result without checking.
            if (!(crossSection is CrossSectionCFRegPolygon cs))
            {
                return;
            }

            var pl = crossSection.Components.Items[0].Geometry.Outline;
            // The first opening is the inner outline of the hollow polygon, used for the wall
            // dimension and the inner radius.
            var pl1 = crossSection.Components.Items[0].Geometry.Openings[0];
            // Each vertex needs at least two outline segments; a six-vertex polygon needs 12, or
            // it falls back to general dimensions.
            if (pl.Segments.Count < cs.Vertices * 2)
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup);
                return;
            }

            // A gray dashed pen is used for the circumscribed circle, which is drawn as a helper
            // line and not as a dimension.
            var p = new Scene2D.Pen(Colors.Gray, -0.0002, Scene2D.Pen.PatternDash(-0.002));

            // The circle and its radius dimension are centred on the origin, so the polygon is
            // expected to be placed around (0, 0).
            scene.AddCircle(new Point(0, 0), cs.Radius, p);
            // The angle depends on the vertex count: 6 vertices give 90 - 60 * 1.5 = 0, and 4
            // vertices give 90 - 135 = -45.
            AddDimRadius(new Point(0, 0), cs.Radius, 90 - 360.0 / cs.Vertices * 1.5, scene, dimensionPresenterSetup);

            // The dimension pattern follows the setup's unit-symbol flag and structural length
            // unit, and is used only for the general dimension below.
            var dp = GetDimPattern(dimensionPresenterSetup.ShowDimensionLineUnitSymbol, null, dimensionPresenterSetup.StructLengthUnit);
            // outerP is the midpoint of the last two outer vertices, and intP on the next line is
            // the same midpoint on the opening; the dimension between them is drawn vertically
            // aligned.
            Point outerP = new Point(0.5 * (pl.Segments[pl.Segments.Count - 2].EndPoint.X + pl.Segments[pl.Segments.Count - 1].EndPoint.X), 0.5 * (pl.Segments[pl.Segments.Count - 2].EndPoint.Y + pl.Segments[pl.Segments.Count - 1].EndPoint.Y));
            Point intP = new Point(0.5 * (pl1.Segments[pl1.Segments.Count - 2].EndPoint.X + pl1.Segments[pl1.Segments.Count - 1].EndPoint.X), 0.5 * (pl1.Segments[pl1.Segments.Count - 2].EndPoint.Y + pl1.Segments[pl1.Segments.Count - 1].EndPoint.Y));
            AddDimGeneral(scene, intP, outerP, dimensionPresenterSetup, true, Scene2D.DimAlign.Vertical, dp);

            // The inner arc starts where the opening's last segment ends, because that point
            // closes the outline back to the start of segment 0.
            var arc = pl1.Segments[0] as CircularArcSegment2D;

            var p1 = (Point)pl1.Segments[pl1.Segments.Count - 1].EndPoint;
            var centre = arc.GetCentre(ref p1);
            var r = arc.GetRadius(ref p1);

            // With 6 vertices the inner radius is placed at 360 / 6 + 90 = 150.
            AddDimRadius(centre, r, 360 / cs.Vertices + 90, scene, dimensionPresenterSetup);
        }

        private static void PresentCompositeRegionsDim(CompositeBeamTrapezoid regions, object comp, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
        {
            // Both parts are rotated by the LCS rotation first, so the bounds and points match the
            // rotated drawing.
            IRegion2D regionUp = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionDown = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

            // The four extremes below form the joint bounding box of the upper and lower parts.
            Rect rUp = regionUp.Outline.Bounds;
            Rect rDown = regionDown.Outline.Bounds;
            double bottom = System.Math.Max(rUp.Bottom, rDown.Bottom);
            double top = System.Math.Min(rUp.Top, rDown.Top);
            double left = System.Math.Min(rUp.Left, rDown.Left);
            double right = System.Math.Max(rUp.Right, rDown.Right);
            // maxDim is the stacked height against the lower part's width, e.g. heights 0.1 and
            // 0.5 with width 0.3 give max(0.6, 0.3) = 0.6.
            double maxDim = System.Math.Max(rUp.Height + rDown.Height, rDown.Width);

            // Horizontal and vertical dimensions go to separate scenes on the same layer and are
            // inserted into sceneCss as two blocks at the end.
            Scene2D sceneH = new() { LayerName = "Dimension lines" };
            Scene2D sceneV = new() { LayerName = "Dimension lines" };

            // A part with zero width or height cannot yield a chain, so it is handled like the
            // Single line type with the base dimensions only.
            if (rUp.Width.IsZero() || rUp.Height.IsZero() || rDown.Width.IsZero() || rDown.Height.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.Single)
            {
                PresentBaseDimLine(regions, comp, dimensionPresenterSetup, sceneH, sceneV, maxDim);
            }
            else if (dimensionPresenterSetup.DimLineType == CssDimLineType.ExtBound)
            {
                PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, sceneH, sceneV, maxDim);
            }
            else
            {
                Point[] horPointsUp = null;
                // When Bb equals Bt within 1e-6, the upper chain needs only the outline start and
                // the end of segment 0 between the outer edges.
                if (Extension.IsEqual(regions.Bb, regions.Bt, 1e-6))
                {
                    horPointsUp = new[] { new Point(left, top), new Point(regionUp.Outline.StartPoint.X, top), new Point(regionUp.Outline.Segments[0].EndPoint.X, top), new Point(right, top) };
                }
                else if (Extension.IsGreater(regions.Bb, regions.Bt, 1e-10))
                {
                    horPointsUp = new[] { new Point(left, top), new Point(regionUp.Outline.StartPoint.X, top), new Point(regionUp.Outline.Segments[2].EndPoint.X, top), new Point(regionUp.Outline.Segments[1].EndPoint.X, top), new Point(regionUp.Outline.Segments[0].EndPoint.X, top), new Point(right, top) };
                }
                else
                {
                    horPointsUp = new[] { new Point(left, top), new Point(regionUp.Outline.Segments[2].EndPoint.X, top), new Point(regionUp.Outline.StartPoint.X, top), new Point(regionUp.Outline.Segments[0].EndPoint.X, top), new Point(regionUp.Outline.Segments[1].EndPoint.X, top), new Point(right, top) };
                }

                Point[][] horPoints = null;
                // With equal L and R only the upper chain and the overall width are drawn;
                // otherwise an extra first level splits the width at x = 0.
                if (Extension.IsEqual(regions.L, regions.R, 1e-6))
                {
                    horPoints = new Point[2][];
                    horPoints[0] = horPointsUp;
                    horPoints[1] = new Point[] { new Point(left, top), new Point(right, top) };
                }
                else
                {
                    horPoints = new Point[3][];
                    horPoints[0] = new Point[] { new Point(left, top), new Point(0.0, top), new Point(right, top) };
                    horPoints[1] = horPointsUp;
                    horPoints[2] = new Point[] { new Point(left, top), new Point(right, top) };
                }
                // The first point of the first level anchors the stack of levels, and angle 0
                // places them horizontally along the top.
                AddDimMultiLevel(horPoints, horPoints[0][0], 0, sceneH, dimensionPresenterSetup, comp, maxDim);

                var verPoints = new Point[2][];
                // The first vertical level splits the height at the end of segment 2 of the upper
                // part, and the second level gives the overall height.
                verPoints[0] = new Point[] { new Point(left, top), new Point(left, regionUp.Outline.Segments[2].EndPoint.Y), new Point(left, bottom) };
                verPoints[1] = new Point[] { new Point(left, top), new Point(left, bottom) };
                AddDimMultiLevel(verPoints, verPoints[0][0], 270, sceneV, dimensionPresenterSetup, comp, maxDim);

                // An extra vertical chain at x = 0 splits the height at y = 0, using the HalfWidth
                // collection type.
                AddDimVert(new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bottom) }, false,
                    sceneV, dimensionPresenterSetup, Scene2D.DimCollectionType.HalfWidth, comp, maxDim);
            }
            sceneCss.AddBlockInsert(sceneH);
            sceneCss.AddBlockInsert(sceneV);
        }

        private static void PresentCompositeRegionsDim(CompositeBeamBox regions, object comp, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
        {
            IRegion2D regionUp = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionDown = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

            Rect rUp = regionUp.Outline.Bounds;
           Rect rDown = regionDown.Outline.Bounds;
            double bottom = System.Math.Max(rUp.Bottom, rDown.Bottom);
            double top = System.Math.Min(rUp.Top, rDown.Top);
            double left = System.Math.Min(rUp.Left, rDown.Left);
            double right = System.Math.Max(rUp.Right, rDown.Right);
            double maxDim = System.Math.Max(rUp.Height + rDown.Height, rDown.Width);

            Scene2D sceneH = new Scene2D() { LayerName = "Dimension lines" };
            Scene2D sceneV = new Scene2D() { LayerName = "Dimension lines" };

            if (rUp.Width.IsZero() || rUp.Height.IsZero() || rDown.Width.IsZero() || rDown.Height.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.Single)
            {
                PresentBaseDimLine(regions, comp, dimensionPresenterSetup, sceneH, sceneV, maxDim);
            }
            else if (dimensionPresenterSetup.DimLineType == CssDimLineType.ExtBound)
            {
                PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, sceneH, sceneV, maxDim);
            }
            else
            {
                // Horizontal stations are half-widths placed symmetrically about x = 0; each
                // further width is added only when its half is not already in the list.
                List<double> horDimUniq = new List<double> { -regions.Bw / 2, regions.Bw / 2 };
                // Only the positive half is tested, which is enough because both signs are always
                // added together.
                if (!horDimUniq.Any(x => x.IsEqual(regions.Bc / 2d)))
                {
                    horDimUniq.Add(-regions.Bc / 2);
                    horDimUniq.Add(regions.Bc / 2);
                }
                if (!horDimUniq.Any(x => x.IsEqual(regions.Bw2 / 2d)))
                {
                    horDimUniq.Add(-regions.Bw2 / 2);
                    horDimUniq.Add(regions.Bw2 / 2);
                }
                if (!horDimUniq.Any(x => x.IsEqual(regions.Bw3 / 2d)))
                {
                    horDimUniq.Add(-regions.Bw3 / 2);
                    horDimUniq.Add(regions.Bw3 / 2);
                }

                // Vertical stations are cumulative heights from 0; a height already present within
                // tolerance is skipped, so no zero-length part appears.
                List<double> verDimUniq = new List<double> { 0d, regions.H };
                if (!verDimUniq.Any(y => y.IsEqual(regions.H2)))
                {
                    verDimUniq.Add(regions.H2);
                }
                if (!verDimUniq.Any(y => y.IsEqual(regions.Hf)))
                {
                    verDimUniq.Add(regions.Hf);
                }
                if (!verDimUniq.Any(y => y.IsEqual(regions.Hf + regions.O)))
                {
                    verDimUniq.Add(regions.Hf + regions.O);
                }
                if (!verDimUniq.Any(y => y.IsEqual(regions.H2 + regions.Htf)))
                {
                    verDimUniq.Add(regions.H2 + regions.Htf);
                }
                if (!verDimUniq.Any(y => y.IsEqual(regions.H2 + regions.Htf + regions.Hf2)))
                {
                    verDimUniq.Add(regions.H2 + regions.Htf + regions.Hf2);
                }
                if (!verDimUniq.Any(y => y.IsEqual(regions.H2 + regions.Htf + regions.Hf2 + regions.C2)))
                {
                    verDimUniq.Add(regions.H2 + regions.Htf + regions.Hf2 + regions.C2);
                }

                Point[][] horPoints = new Point[2][];
                horPoints[0] = new Point[horDimUniq.Count];
                var idx = 0;
                // Sorting puts the stations left to right, e.g. Bw 0.4, Bc 0.4 and Bw2 0.3 give
                // -0.2, -0.15, 0.15, 0.2 before Bw3 is considered.
                foreach (var s in horDimUniq.OrderBy(x => x))
                {
                    horPoints[0][idx++] = new Point(s, top);
                }
                horPoints[1] = new Point[] { new Point(left, top), new Point(right, top) };
                AddDimMultiLevel(horPoints, horPoints[0][0], 0, sceneH, dimensionPresenterSetup, comp, maxDim, null, true);

                var verPoints = new Point[2][];
                verPoints[0] = new Point[verDimUniq.Count];
                idx = 0;
                // Heights are sorted from largest down and shifted by top, so each point sits at
                // top plus its station height.
                foreach (var s in verDimUniq.OrderByDescending(y => y))
                {
                    verPoints[0][idx++] = new Point(left, s + top);
                }
                // The overall height is listed from bottom to top, the reverse of the order used
                // in the trapezoid method.
                verPoints[1] = new Point[] { new Point(left, bottom), new Point(left, top) };
                AddDimMultiLevel(verPoints, verPoints[0][0], 270, sceneV, dimensionPresenterSetup, comp, maxDim, null, true);

                // As in the trapezoid method, a chain at x = 0 splits the overall height at y = 0.
                AddDimVert(new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bottom) }, false,
                    sceneV, dimensionPresenterSetup, Scene2D.DimCollectionType.HalfWidth, comp, maxDim);
            }
            sceneCss.AddBlockInsert(sceneH);
            sceneCss.AddBlockInsert(sceneV);
        }
    }
}
