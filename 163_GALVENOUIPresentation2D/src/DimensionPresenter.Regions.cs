/*
 * Adds dimension lines for several cross-section shapes to 2D scenes, with one
 * PresentCompositeRegionsDim overload per composite beam type and one PresentRegionDim overload
 * per single-region shape. Each composite overload rotates both parts by LcsRotation and takes
 * their joint bounding box. It then either hands over to the overall or extreme-dimension helpers,
 * or builds sorted offset lists with near-duplicates dropped and turns them into dimension chains.
 * Horizontal and vertical chains are collected in two separate layer scenes, which are finally
 * inserted into the section scene. The single-region overloads other than Rectangle2D fall back to
 * the Region2D overload unless DimLineType is Detailed. In the Detailed case they read vertex
 * coordinates by segment index, so they depend on each shape's fixed vertex order.
 */
namespace GALVENO.UI.Presentation2D
{
	using CI.Geometry2D;
	using CI.SceneDrw2D;
	using GALVENO.UI.Presentation2D.CrossSection;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	public partial class DimensionPresenter
	{
		private static void PresentCompositeRegionsDim(CompositeBeamShapeITAssym regions, object comp, Scene2D sceneCss, GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
		{
			// Both parts are rotated by LcsRotation before their bounds are read, so every bound
			// and position below is taken after that rotation.
			IRegion2D part1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			IRegion2D part2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
			Rect boundsPart1 = part1.Outline.Bounds;
			Rect boundsPart2 = part2.Outline.Bounds;
			// Rect.Top is the smaller Y and Rect.Bottom the larger, so top, bottom, left and right
			// together span the union of both parts' boxes.
			double bottom = Math.Max(boundsPart1.Bottom, boundsPart2.Bottom);
			double top = Math.Min(boundsPart1.Top, boundsPart2.Top);

			double left = Math.Min(boundsPart1.Left, boundsPart2.Left);
			double right = Math.Max(boundsPart1.Right, boundsPart2.Right);
			// Example: part heights 300 and 100 with a second-part width of 500 give max(400, 500)
			// = 500. Only the second part's width enters this value.
			double overallHeightOrWidth = Math.Max(boundsPart1.Height + boundsPart2.Height, boundsPart2.Width);   // min distance for dimension lines
			Scene2D sceneDimH = new Scene2D { LayerName = "Dimension lines" };   // horizontal dimension lines
			Scene2D sceneDimV = new Scene2D { LayerName = "Dimension lines" };   // vertical dimension lines

			// A part with zero height or width (within 1e-9) is handled exactly like the
			// OverallDimensions type. Any DimLineType other than OverallDimensions and Extremes
			// gets the detailed chains.
			if (boundsPart1.Height.IsZero(1e-09) || boundsPart1.Width.IsZero(1e-09) || boundsPart2.Width.IsZero(1e-09) || boundsPart2.Height.IsZero(1e-09) || dimensionPresenterSetup.DimLineType == CssDimLineType.OverallDimensions)
			{
				PresentBaseDimLine(regions, comp, dimensionPresenterSetup, sceneDimH, sceneDimV, overallHeightOrWidth);
			}
			else if (dimensionPresenterSetup.DimLineType == CssDimLineType.Extremes)
			{
				PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, sceneDimH, sceneDimV, overallHeightOrWidth);
			}
			else
			{
				// detailed dimensions

				const double xBeg = 0;
				# region H dims list

				// Offsets along the top chain are measured from the left edge. Each candidate is
				// added only if no entry lies within 1e-6 of it, so a zero-width piece such as L =
				// 0 adds no zero-length span. Example: L = 10, Btf = 200, R = 10 gives 0, 10, 210,
				// 220.
				List<double> Hdims = new List<double>() { xBeg };

				if (!Hdims.Any(x => x.IsEqual(regions.L, 1e-06)))
				{
					Hdims.Add(regions.L);
				}

				if (!Hdims.Any(x => x.IsEqual(regions.L + regions.Btf, 1e-06)))
				{
					Hdims.Add(regions.L + regions.Btf);
				}

				if (!Hdims.Any(x => x.IsEqual(regions.L + regions.Btf + regions.R, 1e-06)))
				{
					Hdims.Add(regions.L + regions.Btf + regions.R);
				}

				// These are the bottom flange edges, placed Bbf/2 either side of the web centre
				// line at L + Btfl + Bwh + Bw/2. They can fall between or outside the earlier
				// offsets, which is why the list is sorted before the points are built.
				if (!Hdims.Any(x => x.IsEqual(regions.L + regions.Btfl + regions.Bwh + (regions.Bw / 2) - (regions.Bbf / 2), 1e-06)))
				{
					Hdims.Add(regions.L + regions.Btfl + regions.Bwh + (regions.Bw / 2) - (regions.Bbf / 2));
				}

				if (!Hdims.Any(x => x.IsEqual(regions.L + regions.Btfl + regions.Bwh + (regions.Bw / 2) + (regions.Bbf / 2), 1e-06)))
				{
					Hdims.Add(regions.L + regions.Btfl + regions.Bwh + (regions.Bw / 2) + (regions.Bbf / 2));
				}

				#endregion

				# region V dims list

				const double yBeg = 0;

				// Vertical offsets are measured from the top edge (y = top + offset). The values 0
				// and H are always present, and each further level is skipped when it lies within
				// 1e-6 of an existing entry.
				List<double> Vdims = new List<double>() { yBeg, regions.H };

				if (!Vdims.Any(y => y.IsEqual(regions.H2, 1e-06)))
				{
					Vdims.Add(regions.H2);
				}

				if (!Vdims.Any(y => y.IsEqual(regions.Hbf, 1e-06)))
				{
					Vdims.Add(regions.Hbf);
				}

				if (!Vdims.Any(y => y.IsEqual(regions.Hbf + regions.Hbfh, 1e-06)))
				{
					Vdims.Add(regions.Hbf + regions.Hbfh);
				}

				if (!Vdims.Any(y => y.IsEqual(regions.H2 - regions.Htf, 1e-06)))
				{
					Vdims.Add(regions.H2 - regions.Htf);
				}

				if (!Vdims.Any(y => y.IsEqual(regions.H2 - regions.Htf - regions.Htfh, 1e-06)))
				{
					Vdims.Add(regions.H2 - regions.Htf - regions.Htfh);
				}


				if (!Vdims.Any(y => y.IsEqual(regions.H2 + regions.Hn, 1e-06))) // when regions.Hn = 0
				{
					Vdims.Add(regions.H2 + regions.Hn);
				}


				#endregion

				#region H dim

				// The first horizontal chain lies on the top edge of the joint box, and each
				// relative offset is shifted by left to become an x position.
				double y = top;

				Point[][] linesSeries = new Point[2][];
				linesSeries[0] = new Point[Hdims.Count];
				int i = 0;
				// Sorting ascending makes linesSeries[0][0] the leftmost point, and that point is
				// passed as the reference. The array length matches Hdims.Count because
				// near-duplicates were already rejected.
				foreach (double dim in Hdims.OrderBy(x => x))
				{
					linesSeries[0][i++] = new Point(dim + left, y);
				}

				// The second level is the overall span of the joint box.
				linesSeries[1] = new Point[] { new Point(left, y), new Point(right, y) };

				DimensionPresenterHelpers.AddDimMultiLevel(linesSeries,
				linesSeries[0][0],
				0,
				sceneDimH,
				dimensionPresenterSetup,
				comp,
				height: overallHeightOrWidth,
				pen: null,
				labelVisible: true);

                #endregion

                // The web chain runs at offset H2 - Htf - Htfh from top, the same level that was
                // added to Vdims.
                double y_2 = regions.H2 - regions.Htf - regions.Htfh + top;

                // Unlike the first chain, these values already include left, so the points below
                // use dim without a further shift.
                double xBeg_2 = regions.L + left;

                #region H dim - down //

				// Hdims is reused for the web chain: Btfl, Bwh, Bw, Bwh and Btfr accumulate from
				// L. Example: left = 0, L = 10, Btfl = 50, Bwh = 5, Bw = 10, Btfr = 50 gives 10,
				// 60, 65, 75, 80, 130.
				Hdims = new List<double> { xBeg_2 };

				if (!Hdims.Any(x => x.IsEqual(xBeg_2 + regions.Btfl, 1e-06)))
				{
                    Hdims.Add(xBeg_2 + regions.Btfl);
				}

                if (!Hdims.Any(x => x.IsEqual(xBeg_2 + regions.Btfl + regions.Bwh, 1e-06)))
                {
                    Hdims.Add(xBeg_2 + regions.Btfl + regions.Bwh);
                }

                if (!Hdims.Any(x => x.IsEqual(xBeg_2 + regions.Btfl + regions.Bwh + regions.Bw, 1e-06)))
                {
                    Hdims.Add(xBeg_2 + regions.Btfl + regions.Bwh + regions.Bw);
                }

                if (!Hdims.Any(x => x.IsEqual(xBeg_2 + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh, 1e-06)))
                {
                    Hdims.Add(xBeg_2 + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh);
                }

                if (!Hdims.Any(x => x.IsEqual(xBeg_2 + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh + regions.Btfr, 1e-06)))
                {
                    Hdims.Add(xBeg_2 + regions.Btfl + regions.Bwh + regions.Bw + regions.Bwh + regions.Btfr);
                }

                Point[][] linesSeries_2 = new Point[2][];
                linesSeries_2[0] = new Point[Hdims.Count];
                int i_2 = 0;
                foreach (double dim in Hdims.OrderBy(x => x))
                {
					linesSeries_2[0][i_2++] = new Point(dim, y_2);
                }

                // The overall level is split at x = 0, giving a span from left to the origin and
                // another from the origin to right.
                linesSeries_2[1] = new Point[] 
				{   new Point(left, y_2), 
					new Point(0, y_2), 
					new Point(right, y_2) 
				};

				// This AddDimMultiLevel overload takes the scene first and is given no comp, pen
				// or label arguments.
				DimensionPresenterHelpers.AddDimMultiLevel(
					sceneDimH,
					linesSeries_2,
					linesSeries_2[0][0],
					0,
					dimensionPresenterSetup,
					overallHeightOrWidth);


				#endregion

				#region H dim - up

				// The extra width dimension is skipped when Hn is zero or negative, or when Bn
				// matches Bw within 1e-6.
				if (regions.Hn.IsGreater(0, 1e-06) && !regions.Bn.IsEqual(regions.Bw, 1e-06))
				{
					// The Bn span is centred on the web's centre line at L + Btfl + Bwh + Bw/2 from
					// left, at the level H2 below top.
					double yUp = regions.H2 + top;
					double xUp = left + regions.L + regions.Btfl + regions.Bwh + (regions.Bw / 2);

					DimensionPresenterHelpers.AddDimH(
						new Point[] {
						new Point(-regions.Bn / 2 + xUp, yUp), // left & right
						new Point(regions.Bn / 2 + xUp, yUp) }, // left & right
						false,
						sceneDimH,
						dimensionPresenterSetup,
						Scene2D.DimCollectionType.Total,
						comp,
						overallHeightOrWidth);
				}

				#endregion

				#region V dim

				Point[][] linesSeriesV = new Point[2][];
				linesSeriesV[0] = new Point[Vdims.Count];
				i = 0;
				// Sorted descending, so linesSeriesV[0][0] has the largest y and serves as the
				// reference. The chain runs along x = left at angle 270.
				foreach (double dim in Vdims.OrderByDescending(y => y))
				{
					linesSeriesV[0][i++] = new Point(left, dim + top);
				}

				// The second level covers the full joint height, from bottom to top.
				linesSeriesV[1] = new Point[] { new Point(left, bottom), new Point(left, top) };

				DimensionPresenterHelpers.AddDimMultiLevel(linesSeriesV,
				linesSeriesV[0][0],
				270,
				sceneDimV,
				dimensionPresenterSetup,
				comp,
				height: overallHeightOrWidth,
				pen: null,
				labelVisible: true);

                #endregion

                #region V dim outer

                // The outer vertical dimension at x = 0 is split at y = 0, giving spans from top
                // to the origin and from the origin to bottom.
                DimensionPresenterHelpers.AddDimVert(
					new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bottom) },
					false,
					sceneDimV,
					dimensionPresenterSetup,
					Scene2D.DimCollectionType.Total,
					comp,
					overallHeightOrWidth);

                #endregion

            }

            // Both layer scenes are inserted at the default Point, because their points are
            // already placed in section coordinates.
            sceneCss.AddBlockInsert(sceneDimH, 1, 0, new Point(), "", null, "");
            sceneCss.AddBlockInsert(sceneDimV, 1, 0, new Point(), "", null, "");
                        
        }


        private static void PresentCompositeRegionsDim(CompositeBeamTresT regions, object comp, Scene2D sceneCss, GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {

            IRegion2D part1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
            IRegion2D cross2dashes = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

            Rect boundsPart1 = part1.Outline.Bounds;
            Rect boundsPart2 = cross2dashes.Outline.Bounds;

            double bottom = Math.Max(boundsPart1.Bottom, boundsPart2.Bottom);
            double top = Math.Min(boundsPart1.Top, boundsPart2.Top);

            double left = Math.Min(boundsPart1.Left, boundsPart2.Left);
            double right = Math.Max(boundsPart1.Right, boundsPart2.Right);
            double overallHeightOrWidth = Math.Max(boundsPart1.Height + boundsPart2.Height, boundsPart2.Width);   // min distance for dimension lines
            Scene2D sceneDimH = new Scene2D { LayerName = "Dimension lines" };   // horizontal dimension lines
            Scene2D sceneDimV = new Scene2D { LayerName = "Dimension lines" };   // vertical dimension lines

            if (boundsPart1.Height.IsZero(1e-09) || boundsPart1.Width.IsZero(1e-09) || boundsPart2.Width.IsZero(1e-09) || boundsPart2.Height.IsZero(1e-09) || dimensionPresenterSetup.DimLineType == CssDimLineType.OverallDimensions)
            {
                PresentBaseDimLine(regions, comp, dimensionPresenterSetup, sceneDimH, sceneDimV, overallHeightOrWidth);
            }
            else if (dimensionPresenterSetup.DimLineType == CssDimLineType.Extremes)
            {
                PresentBoundDimLinesInclLeftBottomCG(regions, comp, dimensionPresenterSetup, sceneDimH, sceneDimV, overallHeightOrWidth);
            }
            else
            {
                //// detailed dimensions

                #region Horizontal dim-s

                List<double> xDims = new List<double>() { -regions.Bc / 2, regions.Bc / 2 };

                // The list stays symmetric, so checking one member of each ± pair also covers its
                // mirror. Example: Bc = 300, Bw = 10, Bwh = 5 gives ±150, ±10, ±5.
                if (!xDims.Any(x => x.IsEqual(-regions.Bw / 2 - regions.Bwh, 1e-06)))
                {
                    xDims.Add(- regions.Bw / 2 - regions.Bwh);
                    xDims.Add(+ regions.Bw / 2 + regions.Bwh);
                }

                if (!xDims.Any(x => x.IsEqual(regions.Bw / 2, 1e-06)))
                {
                    xDims.Add(- regions.Bw / 2);
                    xDims.Add(+ regions.Bw / 2);
                }

                #endregion

                # region Vertical dim-s

                const double yBeg = 0;

                // The vertical offsets from the top edge are 0, H, H2, H2 - Hf and H2 - Hf - Htf,
                // each skipped when within 1e-6 of an existing entry.
                List<double> yDims = new List<double>() { yBeg, regions.H };

                if (!yDims.Any(y => y.IsEqual(regions.H2, 1e-06)))
                {
                    yDims.Add(regions.H2);
                }

                if (!yDims.Any(y => y.IsEqual(regions.H2 - regions.Hf, 1e-06)))
                {
                    yDims.Add(regions.H2 - regions.Hf);
                }

                if (!yDims.Any(y => y.IsEqual(regions.H2 - regions.Hf - regions.Htf, 1e-06)))
                {
                    yDims.Add(regions.H2 - regions.Hf - regions.Htf);
                }

                #endregion

                #region H dim

                double y = top;


                Point[][] linesSeries = new Point[2][];
                linesSeries[0] = new Point[xDims.Count];
                int i = 0;
                foreach (double dim in xDims.OrderBy(x => x))
                {
                    // The x values here are already positions about the origin, so they are used
                    // without adding left. The overall level below still spans the joint box from
                    // left to right.
                    linesSeries[0][i++] = new Point(dim, y);
                }

                linesSeries[1] = new Point[] { new Point(left, y), new Point(right, y) };

                DimensionPresenterHelpers.AddDimMultiLevel(linesSeries,
                    linesSeries[0][0],
                    0,
                    sceneDimH,
                    dimensionPresenterSetup,
                    comp,
                    height: overallHeightOrWidth,
                    pen: null,
                    labelVisible: true);

                #endregion

                #region V dim

                Point[][] linesSeriesV = new Point[2][];
                linesSeriesV[0] = new Point[yDims.Count];
                i = 0;
                foreach (double dim in yDims.OrderByDescending(y => y))
                {
                    linesSeriesV[0][i++] = new Point(left, dim + top);
                }

                linesSeriesV[1] = new Point[] { new Point(left, bottom), new Point(left, top) };

                DimensionPresenterHelpers.AddDimMultiLevel(linesSeriesV, 
                    linesSeriesV[0][0], 
                    270, 
                    sceneDimV, 
                    dimensionPresenterSetup, 
                    comp, 
                    height: overallHeightOrWidth, 
                    pen: null, 
                    labelVisible: true);

                #endregion

                #region V dim outer

                DimensionPresenterHelpers.AddDimVert(
                    new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bottom) },
                    false,
                    sceneDimV,
                    dimensionPresenterSetup,
                    Scene2D.DimCollectionType.Total,
                    comp,
                    overallHeightOrWidth);

                #endregion

            }


            sceneCss.AddBlockInsert(sceneDimH, 1, 0, new Point(), "", null, "");
            sceneCss.AddBlockInsert(sceneDimV, 1, 0, new Point(), "", null, "");
        }

        /// <summary>
        /// Always dimensions the rectangle, whatever DimLineType is. Both lines are built around
        /// the origin in a fresh scene, which is then inserted at the region's centre of gravity so
        /// the dimensions are centred on that position.
        /// </summary>
        private static void PresentRegionDim(Rectangle2D region, object comp, Scene2D scene, GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            Scene2D sceneDim = new Scene2D();

            // The width is measured along the edge at y = -Height/2 and the height along the edge
            // at x = -Width/2, with max(Height, Width) as the distance value for both. Example: a
            // 200 × 100 rectangle gives a span from (-100, -50) to (100, -50).
            DimensionPresenterHelpers.AddDimH(
                new Point(-region.Width / 2, -region.Height / 2), // left & right
                new Point(region.Width / 2, -region.Height / 2), // left & right
                false,
                sceneDim,
                dimensionPresenterSetup,
                comp,
                Math.Max(region.Height, region.Width));

            DimensionPresenterHelpers.AddDimV(
                new Point(-region.Width / 2, -region.Height / 2),
                new Point(-region.Width / 2, region.Height / 2),
                false,
                sceneDim,
                dimensionPresenterSetup,
                comp,
                Math.Max(region.Height, region.Width));

            scene.AddBlockInsert(sceneDim, 1, 0, GetCenterOfGravity(region), "", null, "");
        }

        /// <summary>
        /// Non-detailed types go to the Region2D overload through the cast. The detailed branch
        /// draws straight into scene rather than through a block insert.
        /// </summary>
        private static void PresentRegionDim(Rectangle2DHollow region, object comp, Scene2D scene, GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.Detailed)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                double leftHor = region.Outline.Bounds.Left;
                double topHor = region.Outline.Bounds.Top;
                double overallWidth = Math.Max(region.Outline.Bounds.Width, region.Outline.Bounds.Height);

                // Four X positions on the top edge: the outer start point, the opening's start
                // point, and the ends of segment 0 of the opening and of the outline. Together
                // they give the wall, opening and wall widths. This needs Openings[0] and at least
                // three segments on each polyline.
                Point[] bottomLinesPoints = new Point[] { 
                    new Point(region.Outline.StartPoint.X, topHor), new Point(region.Openings[0].StartPoint.X, topHor),
                    new Point(region.Openings[0].Segments[0].EndPoint.X, topHor), new Point(region.Outline.Segments[0].EndPoint.X, topHor) };

                // The vertical chain uses the Y of both start points and of the ends of segment 2,
                // all read along x = left.
                Point[] vertLinesPoints = new Point[] { 
                    new Point(leftHor, region.Outline.StartPoint.Y), new Point(leftHor, region.Openings[0].StartPoint.Y),
                    new Point(leftHor, region.Openings[0].Segments[2].EndPoint.Y), new Point(leftHor, region.Outline.Segments[2].EndPoint.Y) };

                DimensionPresenterHelpers.AddDimH(
                    bottomLinesPoints,
                    false,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    overallWidth);

                DimensionPresenterHelpers.AddDimV(vertLinesPoints,
                    false,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    overallWidth);
            }
        }

        private static void PresentRegionDim(Trapezoid1 region, object comp, Scene2D scene, GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {

            // Non-detailed types are passed to the Region2D overload, the same way as for the
            // hollow rectangle.
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.Detailed)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                //present dims
                double leftHor = region.Outline.Bounds.Left;
                double topHor = region.Outline.Bounds.Top;
                double overallWidth = Math.Max(region.Outline.Bounds.Width, region.Outline.Bounds.Height);

                // Two horizontal levels on the top edge: one from the start point to the end of
                // segment 0, and one between the ends of segments 2 and 1. Labels are hidden for
                // both.
                Point[][] horizLinesSeries = new Point[2][];
                horizLinesSeries[0] = new Point[] { 
                    new Point(region.Outline.StartPoint.X, topHor), new Point(region.Outline.Segments[0].EndPoint.X, topHor)
                };
                horizLinesSeries[1] = new Point[] { 
                    new Point(region.Outline.Segments[2].EndPoint.X, topHor), new Point(region.Outline.Segments[1].EndPoint.X, topHor) 
                };

                // The height is read from the start point's Y to the Y at the end of segment 2,
                // along x = left.
                Point[] userDimVert = new Point[] {
                    new Point(leftHor, region.Outline.StartPoint.Y), new Point(leftHor, region.Outline.Segments[2].EndPoint.Y)};

                DimensionPresenterHelpers.AddDimMultiLevel(horizLinesSeries,
                    horizLinesSeries[0][0],
                    0,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    overallWidth,
                    pen: null,
                    labelVisible: false);

                DimensionPresenterHelpers.AddDimV(userDimVert,
                    false,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    overallWidth);
            }
        }

		private static void PresentRegionDim(ShapeTBase region, object comp, Scene2D scene, GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
		{

            // The outline vertices are read by index, so the Detailed branch needs at least five
            // segments in the vertex order these indices assume.
            if (dimensionPresenterSetup.DimLineType != CssDimLineType.Detailed)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                //present dims
                double topHor = region.Outline.Bounds.Top;

                Point[][] horizLinesSeries = new Point[2][];
                // Level 0 holds the start X, the end X of segments 1 to 4, and the end X of the
                // next-to-last segment. Level 1 repeats the first and sixth of these as the
                // overall width.
                horizLinesSeries[0] = new Point[] {
                    new Point(region.Outline.StartPoint.X, topHor),
                    new Point(region.Outline.Segments[1].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[2].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[3].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[4].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[region.Outline.Segments.Count() - 2].EndPoint.X, topHor)};
                horizLinesSeries[1] = new Point[] { horizLinesSeries[0][0], horizLinesSeries[0][5] };

                Point[][] vertLinesSeries = new Point[3][];
                // This is the leftmost X over the start point and all segment end points, so the
                // vertical chains sit at the shape's left extreme. OrderBy(...).First() throws on
                // an empty segment list.
                double x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
                // There are three vertical levels. Level 0 is split at y = 0 between the end of
                // segment 2 and the start point, level 1 passes through the ends of segments 0 and
                // 1, and level 2 is the overall span.
                vertLinesSeries[0] = new Point[3];
                vertLinesSeries[0][0] = new Point(x, region.Outline.Segments[2].EndPoint.Y);
                vertLinesSeries[0][1] = new Point(x, 0);
                vertLinesSeries[0][2] = new Point(x, region.Outline.StartPoint.Y);

                vertLinesSeries[1] = new Point[4];
                vertLinesSeries[1][0] = vertLinesSeries[0][0];
                vertLinesSeries[1][1] = new Point(x, region.Outline.Segments[0].EndPoint.Y);
                vertLinesSeries[1][2] = new Point(x, region.Outline.Segments[1].EndPoint.Y);
                vertLinesSeries[1][3] = vertLinesSeries[0][2];

                vertLinesSeries[2] = new Point[2] { vertLinesSeries[0][0], vertLinesSeries[0][2] };


                // width is the larger of the overall horizontal and vertical spans, for example
                // 400 for a shape 300 wide and 400 tall. It is used as the distance value for both
                // chains.
                double width = Extension.Distance(horizLinesSeries[1][0], horizLinesSeries[1][1]);

                width = Math.Max(width, Extension.Distance(vertLinesSeries[0][0], vertLinesSeries[0][2]));

                DimensionPresenterHelpers.AddDimMultiLevel(horizLinesSeries,
                    horizLinesSeries[0][0],
                    0,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    width,
                    pen: null,
                    labelVisible: false);

                DimensionPresenterHelpers.AddDimMultiLevel(vertLinesSeries,
                    vertLinesSeries[0][0],
                    270,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    width,
                    pen: null,
                    labelVisible: false);
            }
        }


        /// <summary>
        /// Same pattern as the ShapeTBase overload, with eight X positions on top: the start point,
        /// segments 1 to 6, and the next-to-last segment. The Detailed branch therefore needs at
        /// least seven segments.
        /// </summary>
        private static void PresentRegionDim(ShapeTChamferBase region, object comp, Scene2D scene, GALVENO.UI.Presentation2D.CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
        {

            if (dimensionPresenterSetup.DimLineType != CssDimLineType.Detailed)
            {
                PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
            }
            else
            {
                //present dims
                double topHor = region.Outline.Bounds.Top;

                Point[][] horizLinesSeries = new Point[2][];
                horizLinesSeries[0] = new Point[] {
                    new Point(region.Outline.StartPoint.X, topHor),
                    new Point(region.Outline.Segments[1].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[2].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[3].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[4].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[5].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[6].EndPoint.X, topHor),
                    new Point(region.Outline.Segments[region.Outline.Segments.Count() - 2].EndPoint.X, topHor)};
                horizLinesSeries[1] = new Point[] { horizLinesSeries[0][0], horizLinesSeries[0][7] };

                Point[][] vertLinesSeries = new Point[3][];
                // The leftmost vertex X is found as in the T overload, and it throws on an empty
                // segment list in the same way.
                double x = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
                vertLinesSeries[0] = new Point[3];
                // Here the end of segment 3 takes the role that segment 2 has in the unchamfered
                // T, and level 1 passes through the ends of segments 0 and 2.
                vertLinesSeries[0][0] = new Point(x, region.Outline.Segments[3].EndPoint.Y);
                vertLinesSeries[0][1] = new Point(x, 0);
                vertLinesSeries[0][2] = new Point(x, region.Outline.StartPoint.Y);

                vertLinesSeries[1] = new Point[4];
                vertLinesSeries[1][0] = vertLinesSeries[0][0];
                vertLinesSeries[1][1] = new Point(x, region.Outline.Segments[0].EndPoint.Y);
                vertLinesSeries[1][2] = new Point(x, region.Outline.Segments[2].EndPoint.Y);
                vertLinesSeries[1][3] = vertLinesSeries[0][2];

                vertLinesSeries[2] = new Point[2] { vertLinesSeries[0][0], vertLinesSeries[0][2] };


                // As in the T overload, the larger of the overall horizontal and vertical spans
                // becomes the distance value for both chains.
                double width = Extension.Distance(horizLinesSeries[1][0], horizLinesSeries[1][1]);

                width = Math.Max(width, Extension.Distance(vertLinesSeries[0][0], vertLinesSeries[0][2]));

                DimensionPresenterHelpers.AddDimMultiLevel(horizLinesSeries,
                    horizLinesSeries[0][0],
                    0,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    width,
                    pen: null,
                    labelVisible: false);

                DimensionPresenterHelpers.AddDimMultiLevel(vertLinesSeries,
                    vertLinesSeries[0][0],
                    270,
                    scene,
                    dimensionPresenterSetup,
                    comp,
                    width,
                    pen: null,
                    labelVisible: false);
            }
        }

    }

}
