/*
 * Draws the dimension lines for three composite beam cross-section shapes. Each overload reads two
 * parts from CrossSection_1stPart and CrossSection_2ndPart, rotates both by the setup's
 * LcsRotation and takes the box that encloses both outlines. It then fills two new scenes on the
 * "Dimension lines" layer, one for horizontal and one for vertical dimensions. Degenerate parts
 * and the Base line type go to PresentBaseDimLine, and BoundsInclLeftBottomCG goes to
 * PresentBoundDimLinesInclLeftBottomCG. Any other type collects edge coordinates, drops
 * near-duplicates within GeomTolerance.gtMinDim, sorts them and passes them as chains to
 * DimensionPresenterHelpers. Both scenes are inserted into sceneCss as blocks after whichever
 * branch ran.
 */
using CI.Geometry2D;
using System.Windows;
using PointGeo = System.Windows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Presentation2D
{
	using SceneDrw2D = CI.SceneDrw2D;
	public partial class DimensionPresenter
	{
		#region toBeRemoved

        #region CompositeRegionsDim
        /// <summary>
        /// Dimensions a CompositeBeamShapeChamfAssym shape. Its horizontal outlines are cumulative
        /// sums that start at 0 on the shape's left end, so the chain is not built symmetrically
        /// about x = 0 as in the other two overloads.
        /// </summary>
        private static void PresentCompositeRegionsDim(CompositeBeamShapeChamfAssym regions, object comp, SceneDrw2D.Scene2D sceneCss, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            // Both parts are rotated before their bounds are read, so every bound-derived
            // coordinate below is in the rotated frame; the scalar offsets read from regions are
            // added on top of these bounds.
            IRegion2D regionTranslated1Part = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionTranslated2Part = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
            // Each part's bounds come from its outline only.
            Rect bounds1Part = regionTranslated1Part.Outline.Bounds;
            Rect bounds2Part = regionTranslated2Part.Outline.Bounds;

            // In a WPF Rect, Top is the smaller y and Bottom the larger, so the larger Bottom,
            // smaller Top, smaller Left and larger Right together give the box enclosing both
            // parts.
            double yCoordUnion_Bottom = Math.Max(bounds1Part.Bottom, bounds2Part.Bottom);
            double yCoordUnion_Top = Math.Min(bounds1Part.Top, bounds2Part.Top);
            double xCoordUnion_Left = Math.Min(bounds1Part.Left, bounds2Part.Left);
            double xCoordUnion_Right = Math.Max(bounds1Part.Right, bounds2Part.Right);
            // Passed as the last argument to every helper call. It is the larger of the two summed
            // heights and the second part's width; heights 300 and 150 with a second-part width of
            // 400 give 450.
            double length = Math.Max(bounds1Part.Height + bounds2Part.Height, bounds2Part.Width);
            // The two scenes are kept apart so horizontal and vertical dimensions end up in
            // separate block inserts. Exactly one branch below fills them.
            SceneDrw2D.Scene2D dims_Up = new SceneDrw2D.Scene2D() { LayerName = "Dimension lines" };
            SceneDrw2D.Scene2D dims_Vert = new SceneDrw2D.Scene2D() { LayerName = "Dimension lines" };

            // When IsZero reports any part's width or height as zero, the shape takes the base
            // dimension path, the same one an explicit Base line type takes. The detailed chains
            // are built only when both parts have extent in both directions.
            if (bounds1Part.Width.IsZero() ||
                bounds1Part.Height.IsZero() ||
                bounds2Part.Width.IsZero() ||
                bounds2Part.Height.IsZero() ||
                dimensionPresenterSetup.DimLineType == CrossSection.CssDimLineType.Base)
            {
                PresentBaseDimLine(regions, comp, dimensionPresenterSetup, dims_Up, dims_Vert, length);
            }
            else
            {
                // Only line types other than Base and BoundsInclLeftBottomCG reach the detailed
                // outline chains in the else branch.
                if (dimensionPresenterSetup.DimLineType == CrossSection.CssDimLineType.BoundsInclLeftBottomCG)
                {
                    PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, dims_Up, dims_Vert, length);
                }
                else
                {
                    // Horizontal edge positions are measured from 0 at the shape's left end. Each
                    // candidate below is added only if no entry already lies within gtMinDim of
                    // it, so L = 0 adds no second tick at 0.
                    List<double> xOutlines = new List<double> { 0.0 };

                    //Horizontal 
                    if (!xOutlines.Any(x => x.IsEqual(regions.L, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines.Add(regions.L);

                    // Sums run left to right: L, then L + Btf, then L + Btf + R.
                    if (!xOutlines.Any(x => x.IsEqual(regions.L + regions.Btf, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines.Add(regions.L + regions.Btf);

                    if (!xOutlines.Any(x => x.IsEqual(regions.L + regions.Btf + regions.R, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines.Add(regions.L + regions.Btf + regions.R);

                    // Bottom-flange edges sit Bbf/2 either side of L + Btfl + Bwh + Bw/2. With L =
                    // 20, Btfl = 80, Bwh = 10, Bw = 20 and Bbf = 100 the centre is 120 and the
                    // edges are 70 and 170. With Btf = 200 and R = 20 the sorted chain becomes 0,
                    // 20, 70, 170, 220, 240.
                    if (!xOutlines.Any(x => x.IsEqual(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2.0 - regions.Bbf / 2.0, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines.Add(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2.0 - regions.Bbf / 2.0);


                    if (!xOutlines.Any(x => x.IsEqual(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2.0 + regions.Bbf / 2.0, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines.Add(regions.L + regions.Btfl + regions.Bwh + regions.Bw / 2.0 + regions.Bbf / 2.0);

                    //Vertical 
                    List<double> yOutlines = new List<double> { 0.0, regions.H, };

                    // The vertical set starts from 0 and H, which are not compared with each
                    // other. Each later height is added only when no existing entry lies within
                    // gtMinDim of it.
                    if (!yOutlines.Any(y => y.IsEqual(regions.H2, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2);

                    if (!yOutlines.Any(y => y.IsEqual(regions.Hbf, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.Hbf);

                    if (!yOutlines.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.Hbf + regions.Hbfh);

                    // The two upper levels are measured from H2: first H2 - Htf, then H2 - Htf -
                    // Htfh.
                    if (!yOutlines.Any(y => y.IsEqual(regions.H2 - regions.Htf, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2 - regions.Htf);

                    if (!yOutlines.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2 - regions.Htf - regions.Htfh);


                    //up dim
                    double diffNull_xcoord = xCoordUnion_Left;
                    // The first level of the top chain shifts every outline by the union's left
                    // edge, so the outline at 0 lands on xCoordUnion_Left, and all points sit at
                    // the union's top y. OrderBy makes element 0 the leftmost point, which is
                    // passed as the reference point.
                    Point[][] horizontalPointsUp = new Point[2][];
                    horizontalPointsUp[0] = new Point[xOutlines.Count];
                    int xindex = 0;
                    foreach (double stPointX in xOutlines.OrderBy(x => x))
                        horizontalPointsUp[0][xindex++] = new Point(stPointX + diffNull_xcoord, yCoordUnion_Top);

                    // The second level is a single span over the whole union width.
                    horizontalPointsUp[1] = new Point[2]
                    {
                        new Point(xCoordUnion_Left, yCoordUnion_Top),
                        new Point(xCoordUnion_Right, yCoordUnion_Top)
                    };

                    // This overload takes the point levels, the reference point, angle 0.0, the
                    // target scene, the setup, comp and length, in that order.
                    DimensionPresenterHelpers.AddDimMultiLevel(
                        horizontalPointsUp,
                        horizontalPointsUp[0][0],
                        0.0,
                        dims_Up,
                        dimensionPresenterSetup,
                        comp,
                        length);

                    //right dim
                    double yOffsetUpperCssCoord = regions.H2 - regions.Htf - regions.Htfh + yCoordUnion_Top;

                    // The second horizontal chain starts L to the right of the union's left edge.
                    // Its y is H2 - Htf - Htfh offset by the union top.
                    double xUpperCssFlange = regions.L + xCoordUnion_Left;

                    //Horizontal                     
                    List<double> xOutlines1 = new List<double> { xUpperCssFlange };
                    // Cumulative widths Btfl, Bwh, Bw, Bwh and Btfr follow from that start. Each
                    // running sum is kept only if it is not within gtMinDim of an earlier one, so
                    // zero-width pieces vanish from the chain.
                    if (!xOutlines1.Any(x => x.IsEqual(xUpperCssFlange + regions.Btfl, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines1.Add(xUpperCssFlange + regions.Btfl);

                    if (!xOutlines1.Any(x => x.IsEqual(xUpperCssFlange + regions.Btfl + regions.Bwh, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines1.Add(xUpperCssFlange + regions.Btfl + regions.Bwh);

                    if (!xOutlines1.Any(x => x.IsEqual(xUpperCssFlange + regions.Btfl + regions.Bwh + regions.Bw, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines1.Add(xUpperCssFlange + regions.Btfl + regions.Bwh + regions.Bw);

                    if (!xOutlines1.Any(x => x.IsEqual(xUpperCssFlange + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines1.Add(xUpperCssFlange + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh);

                    if (!xOutlines1.Any(x => x.IsEqual(xUpperCssFlange + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh + regions.Btfr, geomTolerance: GeomTolerance.gtMinDim)))
                        xOutlines1.Add(xUpperCssFlange + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh + regions.Btfr);

                    // xindex is reset and reused. Sorting by x again makes element 0 the leftmost
                    // point and the reference.
                    Point[][] horizontalPoints1 = new Point[2][];
                    horizontalPoints1[0] = new Point[xOutlines1.Count];
                    xindex = 0;

                    foreach (double stPointX in xOutlines1.OrderBy(x => x))
                        horizontalPoints1[0][xindex++] = new Point(stPointX, yOffsetUpperCssCoord);


                    // This second level always splits the union width at x = 0: left edge, 0,
                    // right edge, all at the same y as the first level.
                    horizontalPoints1[1] = new Point[3]
                    {
                        new Point(xCoordUnion_Left, yOffsetUpperCssCoord),
                        new Point(0, yOffsetUpperCssCoord),
                        new Point(xCoordUnion_Right, yOffsetUpperCssCoord)
                    };


                    // This overload takes the scene first and has no comp argument, unlike the
                    // call for the top chain.
                    DimensionPresenterHelpers.AddDimMultiLevel(
                        dims_Up,
                        horizontalPoints1,
                        horizontalPoints1[0][0],
                        0.0,
                        dimensionPresenterSetup,
                        length);

                    //left dim
                    Point[][] verticalPointsBottom = new Point[2][];
                    // Heights are sorted in descending order and offset by the union top, all at
                    // the union's left edge. Element 0, the largest y, becomes the reference
                    // point.
                    verticalPointsBottom[0] = new Point[yOutlines.Count];
                    xindex = 0;
                    foreach (double stPointY in yOutlines.OrderByDescending(y => y))
                        verticalPointsBottom[0][xindex++] = new Point(xCoordUnion_Left, stPointY + yCoordUnion_Top);

                    // The second level is the full union height at the left edge.
                    verticalPointsBottom[1] = new Point[2]
                    {
                        new Point(xCoordUnion_Left, yCoordUnion_Bottom),
                        new Point(xCoordUnion_Left, yCoordUnion_Top)
                    };

                    // Angle 270 sends this chain into dims_Vert, where the horizontal chains use
                    // 0.0.
                    DimensionPresenterHelpers.AddDimMultiLevel(
                        verticalPointsBottom,
                        verticalPointsBottom[0][0],
                        270,
                        dims_Vert,
                        dimensionPresenterSetup,
                        comp,
                        length);

                    // A separate vertical dimension at x = 0 splits the union's height at y = 0,
                    // from top to bottom.
                    DimensionPresenterHelpers.AddDimVert(new Point[]
                    {
                        new Point(0, yCoordUnion_Top), new Point(0, 0.0), new Point(0, yCoordUnion_Bottom)
                    },
                        false,
                        dims_Vert,
                        dimensionPresenterSetup,
                        comp: comp,
                        p: length);
                }
            }

            // Both scenes are inserted whichever branch filled them, each at the default Point (0,
            // 0).
            sceneCss.AddBlockInsert(
                dims_Up, 1, 0.0,
                new PointGeo::Point(), "",
                null,
                "");

            sceneCss.AddBlockInsert(
                dims_Vert, 1, 0.0,
                new PointGeo::Point(), "",
                null,
                "");
        }

        /// <summary>
        /// Dimensions a CompositeBeamShapeIgen shape with the same flow as the overload above. Here
        /// the horizontal outlines are placed symmetrically about 0 and then shifted onto the
        /// union.
        /// </summary>
        private static void PresentCompositeRegionsDim(CompositeBeamShapeIgen regions, object comp, SceneDrw2D.Scene2D sceneCss, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            // Rotation, union bounds, length and the fallback tests match the first overload.
            IRegion2D regionTranslated1Part = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionTranslated2Part = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
            Rect bounds1Part = regionTranslated1Part.Outline.Bounds;
            Rect bounds2Part = regionTranslated2Part.Outline.Bounds;

            double yCoordUnion_Bottom = Math.Max(bounds1Part.Bottom, bounds2Part.Bottom);
            double yCoordUnion_Top = Math.Min(bounds1Part.Top, bounds2Part.Top);
            double xCoordUnion_Left = Math.Min(bounds1Part.Left, bounds2Part.Left);
            double xCoordUnion_Right = Math.Max(bounds1Part.Right, bounds2Part.Right);
            double length = Math.Max(bounds1Part.Height + bounds2Part.Height, bounds2Part.Width);
            SceneDrw2D.Scene2D dims_Up = new SceneDrw2D.Scene2D() { LayerName = "Dimension lines" };
            SceneDrw2D.Scene2D dims_Vert = new SceneDrw2D.Scene2D() { LayerName = "Dimension lines" };

            if (bounds1Part.Width.IsZero() ||
                bounds1Part.Height.IsZero() ||
                bounds2Part.Width.IsZero() ||
                bounds2Part.Height.IsZero() ||
                dimensionPresenterSetup.DimLineType == CrossSection.CssDimLineType.Base)
            {
                PresentBaseDimLine(regions, comp, dimensionPresenterSetup, dims_Up, dims_Vert, length);
            }
            else
            {
                if (dimensionPresenterSetup.DimLineType == CrossSection.CssDimLineType.BoundsInclLeftBottomCG)
                {
                    PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, dims_Up, dims_Vert, length);
                }
                else
                {
                    // The outer ends are -Btf/2 - L on the left and Btf/2 + R on the right.
                    List<double> xOutlines = new List<double> { -regions.Btf / 2.0 - regions.L, regions.Btf / 2.0 + regions.R };

                    // Each ± pair is added only when its positive half is not within gtMinDim of
                    // an entry; the negative half is not checked on its own. For example, Btf =
                    // 300, L = R = 50, Bbf = 200 and Bw = 10 give -200, 200, -150, 150, -100, 100,
                    // -5 and 5.
                    if (!xOutlines.Any(x => x.IsEqual(regions.Btf / 2.0, geomTolerance: GeomTolerance.gtMinDim)))
                    {
                        xOutlines.Add(-regions.Btf / 2.0);
                        xOutlines.Add(regions.Btf / 2.0);
                    }

                    if (!xOutlines.Any(x => x.IsEqual(regions.Bbf / 2.0, geomTolerance: GeomTolerance.gtMinDim)))
                    {
                        xOutlines.Add(-regions.Bbf / 2.0);
                        xOutlines.Add(regions.Bbf / 2.0);
                    }

                    if (!xOutlines.Any(x => x.IsEqual(regions.Bw / 2.0, geomTolerance: GeomTolerance.gtMinDim)))
                    {
                        xOutlines.Add(-regions.Bw / 2.0);
                        xOutlines.Add(regions.Bw / 2.0);
                    }

                    //Vertical 
                    List<double> yOutlines = new List<double> { 0.0, regions.H };

                    // This is the same vertical outline set as the first overload, deduplicated
                    // the same way.
                    if (!yOutlines.Any(y => y.IsEqual(regions.H2, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2);

                    if (!yOutlines.Any(y => y.IsEqual(regions.Hbf, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.Hbf);

                    if (!yOutlines.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.Hbf + regions.Hbfh);

                    if (!yOutlines.Any(y => y.IsEqual(regions.H2 - regions.Htf, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2 - regions.Htf);

                    if (!yOutlines.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2 - regions.Htf - regions.Htfh);


                    //up dim
                    double diffNull_xcoord = xCoordUnion_Left + regions.L + regions.Btf / 2.0;
                    // The shift xCoordUnion_Left + L + Btf/2 moves the leftmost outline, -Btf/2 -
                    // L, exactly onto the union's left edge. With Left = 0, L = 50 and Btf = 300
                    // the shift is 200, so -200 maps to 0 and 200 maps to 400.
                    Point[][] horizontalPointsUp = new Point[2][];
                    horizontalPointsUp[0] = new Point[xOutlines.Count];
                    int xindex = 0;
                    foreach (double stPointX in xOutlines.OrderBy(x => x))
                        horizontalPointsUp[0][xindex++] = new Point(stPointX + diffNull_xcoord, yCoordUnion_Top);

                    horizontalPointsUp[1] = new Point[2]
                    {
                        new Point(xCoordUnion_Left, yCoordUnion_Top),
                        new Point(xCoordUnion_Right, yCoordUnion_Top)
                    };

                    DimensionPresenterHelpers.AddDimMultiLevel(
                        horizontalPointsUp,
                        horizontalPointsUp[0][0],
                        0.0,
                        dims_Up,
                        dimensionPresenterSetup,
                        comp,
                        length);

                    // symmetric lines
                    if (!diffNull_xcoord.IsZero(GeomTolerance.gtMinDim))
                    {
                        // This is added only when the shift is not zero within gtMinDim. It
                        // measures at y = 0 from the union's left edge to x = 0 and on to the
                        // right edge. A zero shift means the outlines' centre already sits at x =
                        // 0.
                        DimensionPresenterHelpers.AddDimH(
                            new Point[]
                            {
                                new Point(xCoordUnion_Left, 0), new Point(0, 0.0), new Point(xCoordUnion_Right, 0)
                            },
                            false,
                            dims_Up,
                            dimensionPresenterSetup,
                            comp: comp,
                            p: length);
                    }

                    //left dim
                    Point[][] verticalPointsBottom = new Point[2][];
                    // The left chain is built as in the first overload: descending heights offset
                    // by the union top at the left edge, with the full union height as the second
                    // level.
                    verticalPointsBottom[0] = new Point[yOutlines.Count];
                    xindex = 0;
                    foreach (double stPointY in yOutlines.OrderByDescending(y => y))
                        verticalPointsBottom[0][xindex++] = new Point(xCoordUnion_Left, stPointY + yCoordUnion_Top);

                    verticalPointsBottom[1] = new Point[2]
                    {
                        new Point(xCoordUnion_Left, yCoordUnion_Bottom),
                        new Point(xCoordUnion_Left, yCoordUnion_Top)
                    };

                    DimensionPresenterHelpers.AddDimMultiLevel(
                        verticalPointsBottom,
                        verticalPointsBottom[0][0],
                        270,
                        dims_Vert,
                        dimensionPresenterSetup,
                        comp,
                        length);

                    // The same vertical dimension at x = 0 splits the union's height at y = 0.
                    DimensionPresenterHelpers.AddDimVert(new Point[]
                    {
                        new Point(0, yCoordUnion_Top), new Point(0, 0.0), new Point(0, yCoordUnion_Bottom)
                    },
                        false,
                        dims_Vert,
                        dimensionPresenterSetup,
                        comp: comp,
                        p: length);
                }
            }

            // The block inserts match the first overload.
            sceneCss.AddBlockInsert(
                dims_Up, 1, 0.0,
                new PointGeo::Point(), "",
                null,
                "");

            sceneCss.AddBlockInsert(
                dims_Vert, 1, 0.0,
                new PointGeo::Point(), "",
                null,
                "");
        }

        /// <summary>
        /// Dimensions a CompositeBeamShapeIT shape. The top chain matches the symmetric overload
        /// except that it has no Bw pair. A second chain covers Bw and its Bwh pieces, and an
        /// optional Bn width follows.
        /// </summary>
        private static void PresentCompositeRegionsDim(CompositeBeamShapeIT regions, object comp, SceneDrw2D.Scene2D sceneCss, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            IRegion2D regionTranslated1Part = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D regionTranslated2Part = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
            Rect bounds1Part = regionTranslated1Part.Outline.Bounds;
            Rect bounds2Part = regionTranslated2Part.Outline.Bounds;

            double yCoordUnion_Bottom = Math.Max(bounds1Part.Bottom, bounds2Part.Bottom);
            double yCoordUnion_Top = Math.Min(bounds1Part.Top, bounds2Part.Top);
            double xCoordUnion_Left = Math.Min(bounds1Part.Left, bounds2Part.Left);
            double xCoordUnion_Right = Math.Max(bounds1Part.Right, bounds2Part.Right);
            double length = Math.Max(bounds1Part.Height + bounds2Part.Height, bounds2Part.Width);
            SceneDrw2D.Scene2D dims_Up = new SceneDrw2D.Scene2D() { LayerName = "Dimension lines" };
            SceneDrw2D.Scene2D dims_Vert = new SceneDrw2D.Scene2D() { LayerName = "Dimension lines" };

            if (bounds1Part.Width.IsZero() ||
                bounds1Part.Height.IsZero() ||
                bounds2Part.Width.IsZero() ||
                bounds2Part.Height.IsZero() ||
                dimensionPresenterSetup.DimLineType == CrossSection.CssDimLineType.Base)
            {
                PresentBaseDimLine(regions, comp, dimensionPresenterSetup, dims_Up, dims_Vert, length);
            }
            else
            {
                if (dimensionPresenterSetup.DimLineType == CrossSection.CssDimLineType.BoundsInclLeftBottomCG)
                {
                    PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, dims_Up, dims_Vert, length);
                }
                else
                {
                    // Only the outer ends and the Btf and Bbf pairs go into the top chain here;
                    // the Bw edges are dimensioned by the separate chain below.
                    List<double> xOutlines = new List<double> { -regions.Btf / 2.0 - regions.L, regions.Btf / 2.0 + regions.R };

                    if (!xOutlines.Any(x => x.IsEqual(regions.Btf / 2.0, geomTolerance: GeomTolerance.gtMinDim)))
                    {
                        xOutlines.Add(-regions.Btf / 2.0);
                        xOutlines.Add(regions.Btf / 2.0);
                    }

                    if (!xOutlines.Any(x => x.IsEqual(regions.Bbf / 2.0, geomTolerance: GeomTolerance.gtMinDim)))
                    {
                        xOutlines.Add(-regions.Bbf / 2.0);
                        xOutlines.Add(regions.Bbf / 2.0);
                    }

                    //Vertical 
                    List<double> yOutlines = new List<double> { 0.0, regions.H };

                    if (!yOutlines.Any(y => y.IsEqual(regions.H2, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2);

                    if (!yOutlines.Any(y => y.IsEqual(regions.Hbf, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.Hbf);

                    if (!yOutlines.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.Hbf + regions.Hbfh);

                    if (!yOutlines.Any(y => y.IsEqual(regions.H2 - regions.Htf, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2 - regions.Htf);

                    if (!yOutlines.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2 - regions.Htf - regions.Htfh);

                    // An extra height, H2 + Hn, is deduplicated like the rest. When Hn is 0 it
                    // coincides with H2 and is skipped.
                    if (!yOutlines.Any(y => y.IsEqual(regions.H2 + regions.Hn, geomTolerance: GeomTolerance.gtMinDim)))
                        yOutlines.Add(regions.H2 + regions.Hn);


                    //up dim
                    double diffNull_xcoord = xCoordUnion_Left + regions.L + regions.Btf / 2.0;
                    // The same shift as the symmetric overload maps -Btf/2 - L onto the union's
                    // left edge, and it serves as the centre for the chains below.
                    Point[][] horizontalPointsUp = new Point[2][];
                    horizontalPointsUp[0] = new Point[xOutlines.Count];
                    int xindex = 0;
                    foreach (double stPointX in xOutlines.OrderBy(x => x))
                        horizontalPointsUp[0][xindex++] = new Point(stPointX + diffNull_xcoord, yCoordUnion_Top);

                    horizontalPointsUp[1] = new Point[2]
                    {
                        new Point(xCoordUnion_Left, yCoordUnion_Top),
                        new Point(xCoordUnion_Right, yCoordUnion_Top)
                    };

                    DimensionPresenterHelpers.AddDimMultiLevel(
                        horizontalPointsUp,
                        horizontalPointsUp[0][0],
                        0.0,
                        dims_Up,
                        dimensionPresenterSetup,
                        comp,
                        length);

                    //right dim
                    // 1. Dimensions of upper flange and web of member
                    double yOffsetUpperCssCoord = regions.H2 - regions.Htf - regions.Htfh + yCoordUnion_Top;
                    // The four points lie about the shifted centre at ±Bw/2 and ±(Bw/2 + Bwh),
                    // listed left to right when Bw and Bwh are not negative, so element 0 is the
                    // left end. Bw = 10, Bwh = 20 and shift 200 give 175, 195, 205 and 225. These
                    // points are not deduplicated.
                    Point[] horizontalPointsRight1Part = new Point[4]
                    {
                        new Point(-regions.Bw / 2.0 - regions.Bwh + diffNull_xcoord, yOffsetUpperCssCoord),
                        new Point(-regions.Bw / 2.0         + diffNull_xcoord       , yOffsetUpperCssCoord),
                        new Point( regions.Bw / 2.0         + diffNull_xcoord       , yOffsetUpperCssCoord),
                        new Point( regions.Bw / 2.0 + regions.Bwh + diffNull_xcoord , yOffsetUpperCssCoord),
                    };

                    // With a nonzero shift, this chain gets a second level split at x = 0, as in
                    // the first overload. Otherwise it is drawn as one horizontal dimension.
                    if (!diffNull_xcoord.IsZero(GeomTolerance.gtMinDim))
                    {
                        Point[] horizontalPointsRight2Part = new Point[3]
                        {
                            new Point(xCoordUnion_Left, yOffsetUpperCssCoord),
                            new Point(0               , yOffsetUpperCssCoord),
                            new Point(xCoordUnion_Right, yOffsetUpperCssCoord)
                        };

                        // The levels go to the scene-first overload, with the leftmost point of
                        // this chain as the reference.
                        Point[][] pointsLevel = new Point[2][];
                        pointsLevel[0] = horizontalPointsRight1Part;
                        pointsLevel[1] = horizontalPointsRight2Part;

                        DimensionPresenterHelpers.AddDimMultiLevel(
                            dims_Up,
                            pointsLevel,
                            pointsLevel[0][0],
                            0.0,
                            dimensionPresenterSetup,
                            length);
                    }
                    else
                    {
                        // A zero shift puts the centre of these points at x = 0, so no extra level
                        // is added.
                        DimensionPresenterHelpers.AddDimH(
                            horizontalPointsRight1Part,
                            false,
                            dims_Up,
                            dimensionPresenterSetup,
                            comp: comp,
                            p: length);
                    }

                    // 2. Dimensions of lower flange and web of member 
                    if (regions.Hn.IsGreater(0.0, geomTolerance: GeomTolerance.gtMinDim) && !regions.Bn.IsEqual(regions.Bw, geomTolerance: GeomTolerance.gtMinDim))
                    {
                        // This runs only when Hn is greater than 0 and Bn differs from Bw beyond
                        // gtMinDim. The Bn width is centred on the same shifted centre, at H2
                        // offset by the union top.
                        double yOffsetLowerCssCoord = regions.H2 + yCoordUnion_Top;
                        DimensionPresenterHelpers.AddDimH(new Point[2]
                        {
                            new Point( -regions.Bn / 2.0 + diffNull_xcoord, yOffsetLowerCssCoord),
                            new Point(  regions.Bn / 2.0 + diffNull_xcoord, yOffsetLowerCssCoord),
                        },
                        false,
                        dims_Up,
                        dimensionPresenterSetup,
                        comp: comp,
                        p: length);
                    }

                    //left dim
                    Point[][] verticalPointsBottom = new Point[2][];
                    // The left chain now also carries H2 + Hn when that height was added above.
                    verticalPointsBottom[0] = new Point[yOutlines.Count];
                    xindex = 0;
                    foreach (double stPointY in yOutlines.OrderByDescending(y => y))
                        verticalPointsBottom[0][xindex++] = new Point(xCoordUnion_Left, stPointY + yCoordUnion_Top);

                    verticalPointsBottom[1] = new Point[2]
                    {
                        new Point(xCoordUnion_Left, yCoordUnion_Bottom),
                        new Point(xCoordUnion_Left, yCoordUnion_Top)
                    };

                    DimensionPresenterHelpers.AddDimMultiLevel(
                        verticalPointsBottom,
                        verticalPointsBottom[0][0],
                        270,
                        dims_Vert,
                        dimensionPresenterSetup,
                        comp,
                        length);

                    // The same vertical dimension at x = 0 splits the union's height at y = 0.
                    DimensionPresenterHelpers.AddDimVert(new Point[]
                    {
                        new Point(0, yCoordUnion_Top), new Point(0, 0.0), new Point(0, yCoordUnion_Bottom)
                    },
                        false,
                        dims_Vert,
                        dimensionPresenterSetup,
                        comp: comp,
                        p: length);
                }
            }

            // The scenes are inserted as in the other overloads.
            sceneCss.AddBlockInsert(
                dims_Up, 1, 0.0,
                new PointGeo::Point(), "",
                null,
                "");

            sceneCss.AddBlockInsert(
                dims_Vert, 1, 0.0,
                new PointGeo::Point(), "",
                null,
                "");
        }

        #endregion

        #endregion
    }
}
