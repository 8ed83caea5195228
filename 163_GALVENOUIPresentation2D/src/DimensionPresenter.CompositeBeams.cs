/*
 * Draws dimension lines for four composite beam cross-section types, one overload of
 * PresentCompositeRegionsDim per type. Each overload rotates both parts by LcsRotation, takes the
 * union of their outline bounds and fills two fresh sub-scenes on the dimension-lines layer:
 * scene_0 for horizontal chains and scene_90 for vertical chains. A zero-size part or the Base
 * line type goes to PresentBaseDimLine, and the Bound type goes to
 * PresentBoundDimLinesInclLeftBottomCG. Any other type builds detailed chains from the beam
 * parameters, sorts and deduplicates them, and passes them to DimensionPresenterHelpers. Both
 * sub-scenes are then inserted into sceneCss as block inserts.
 */
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using static CI.SceneDrw2D.Scene2D;
using IRegion2D = CI.Geometry2D.IRegion2D;

namespace GALVENO.UI.Presentation2D
{
    public partial class DimensionPresenter
    {

		#region Set Dimension for CompositeBeamBox1

		/// <summary>
		/// Present dimension lines for <see cref="CompositeBeamBox1"/>
		/// </summary>
		/// <param name="regions">Regions to draw</param>
		/// <param name="comp">The component the <see cref="Scene2D"/> is Atached to</param>
		/// <param name="sceneCss">The scene in which the dimensions are to be added</param>
		/// <param name="dimensionPresenterSetup">Set up to use</param>
		private static void PresentCompositeRegionsDim(CompositeBeamBox1 regions, object comp, Scene2D sceneCss,
			DimensionPresenterSetup dimensionPresenterSetup)
		{
			// Both parts are rotated by the setup's LcsRotation first, so every bound and extent
			// below is measured in the rotated frame.
			IRegion2D reg1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			IRegion2D reg2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

			// Bounds are System.Windows.Rect, where Top is the smaller Y and Bottom is the larger
			// Y.
			Rect polBounds1 = reg1.Outline.Bounds;
			Rect polBounds2 = reg2.Outline.Bounds;



			// The four extremes form the union box of both parts: bot is the largest Bottom, top
			// the smallest Top, left the smallest Left and right the largest Right.
			double bot = System.Math.Max(polBounds1.Bottom, polBounds2.Bottom);
			double top = System.Math.Min(polBounds1.Top, polBounds2.Top);
			double left = System.Math.Min(polBounds1.Left, polBounds2.Left);
			double right = System.Math.Max(polBounds1.Right, polBounds2.Right);

			// The leader fit length is the larger of the two heights added together and the second
			// part's width. For example, heights of 200 and 100 with a second-part width of 800
			// give 800.
			double lenFitLeader = System.Math.Max(polBounds1.Height + polBounds2.Height, polBounds2.Width);

			// Each call creates two separate sub-scenes, one for horizontal and one for vertical
			// dimensions, and every branch below writes only into these two scenes.
			Scene2D scene_0 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };
			Scene2D scene_90 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };

			// If either part has a width or height within 1e-9 of zero, the base dimensions are
			// used whatever DimLineType is set, so a degenerate outline never reaches the detailed
			// chains.
			if (Extension.IsZero(polBounds1.Width, 1e-09) || Extension.IsZero(polBounds1.Height, 1e-09)
				|| Extension.IsZero(polBounds2.Width, 1e-09) || Extension.IsZero(polBounds2.Height, 1e-09)
				|| dimensionPresenterSetup.DimLineType == CssDimLineType.Base)
			{
				// Base dimensioning gets the same two sub-scenes and leader length as the other
				// branches, so the block inserts at the end work for every branch.
				PresentBaseDimLine(regions, comp,
					 dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);
			}
			else
			{
				// Bound draws bounding-box dimensions. Every other line type that is not Base
				// falls through to the detailed chains built from the beam parameters.
				if (dimensionPresenterSetup.DimLineType == CssDimLineType.Bound)
				{
					PresentBoundDimLinesInclLeftBottomCG(regions, comp,
						dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);
				}
				else
				{
					// horizontal
					List<double> xs1_0 = new List<double> { -regions.Bw / 2, regions.Bw / 2 };
					// Only the positive half-width is checked against the list. If Bc/2 matches an
					// existing value within 1e-6, neither -Bc/2 nor Bc/2 is added. For example, Bw
					// = 300 and Bc = 300 leave the list at {-150, 150}.
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Bc / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Bc / 2);
						xs1_0.Add(regions.Bc / 2);
					}
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Bw2 / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Bw2 / 2);
						xs1_0.Add(regions.Bw2 / 2);
					}
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Bw3 / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Bw3 / 2);
						xs1_0.Add(regions.Bw3 / 2);
					}

					// vertical
					List<double> ys1_90 = new List<double> { 0, regions.H };
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2, 1e-06))) { ys1_90.Add(regions.H2); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.Hf, 1e-06))) { ys1_90.Add(regions.Hf); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.Hf + regions.O, 1e-06))) { ys1_90.Add(regions.Hf + regions.O); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.Hf + regions.O - regions.Htf2, 1e-06))) { ys1_90.Add(regions.Hf + regions.O - regions.Htf2); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 + regions.Htf, 1e-06))) { ys1_90.Add(regions.H2 + regions.Htf); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 + regions.Htf + regions.Hf2, 1e-06))) { ys1_90.Add(regions.H2 + regions.Htf + regions.Hf2); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 + regions.Htf + regions.Hf2 + regions.C2, 1e-06))) { ys1_90.Add(regions.H2 + regions.Htf + regions.Hf2 + regions.C2); }

					// Two levels are built: a detailed chain through every collected x, and an
					// overall chain from left to right.
					Point[][] strings_0 = new Point[2][];
					strings_0[0] = new Point[xs1_0.Count];
					int index = 0;
					// Sorting ascending makes consecutive points bound adjacent segments. The x
					// values stay centred on 0 and are placed at the top edge without any shift.
					foreach (double x in xs1_0.OrderBy(x => x))
					{
						strings_0[0][index++] = new Point(x, top);
					}
					strings_0[1] = new Point[] { new Point(left, top), new Point(right, top) };

					// The first (leftmost) point of the detailed chain is the reference point, and
					// 0 is the angle of horizontal dimensions.
					DimensionPresenterHelpers.AddDimMultiLevel(strings_0, strings_0[0][0], 0, scene_0,
						dimensionPresenterSetup, comp, lenFitLeader);


					Point[][] strings_90 = new Point[2][];
					strings_90[0] = new Point[ys1_90.Count];
					index = 0;
					// Levels are sorted in descending order, and adding top converts each offset
					// into scene Y. The chain therefore runs from the deepest level up to the top
					// edge.
					foreach (double y in ys1_90.OrderByDescending(y => y))
					{
						strings_90[0][index++] = new Point(left, y + top);
					}
					// The second vertical level spans the whole union height at the left edge.
					strings_90[1] = new Point[] { new Point(left, bot), new Point(left, top) };

					// The vertical chains use angle 270 and the deepest point as the reference.
					DimensionPresenterHelpers.AddDimMultiLevel(strings_90, strings_90[0][0], 270, scene_90,
									dimensionPresenterSetup, comp, lenFitLeader);

					// resume 
					DimensionPresenterHelpers.AddDimVert(
						new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bot) },
						false, scene_90, dimensionPresenterSetup, DimCollectionType.Horizontal, comp, lenFitLeader);

				} // end else to "if (dimensionPresenterSetup.DimLineType == CssDimLineType.Bound)"
			}

			// add dimensions
			sceneCss.AddBlockInsert(scene_0, 1, 0, new Point(0, 0), String.Empty, null, "");
			// Both sub-scenes are inserted with the same arguments, only after every branch has
			// finished filling them.
			sceneCss.AddBlockInsert(scene_90, 1, 0, new Point(0, 0), String.Empty, null, "");
		}
		#endregion // Set Dimesion to CompositeBeamBox1


		#region Set Dimension for CompositeBeamIgenT

		/// <summary>
		/// Present dimension lines for <see cref="CompositeBeamIgenT"/>
		/// </summary>
		/// <param name="regions">Regions to draw</param>
		/// <param name="comp">The component the <see cref="Scene2D"/> is Atached to</param>
		/// <param name="sceneCss">The scene in which the dimensions are to be added</param>
		/// <param name="dimensionPresenterSetup">Set up to use</param>
		private static void PresentCompositeRegionsDim(CompositeBeamIgenT regions, object comp, Scene2D sceneCss,
			DimensionPresenterSetup dimensionPresenterSetup)
		{
			IRegion2D reg1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			IRegion2D reg2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);

			Rect polBounds1 = reg1.Outline.Bounds;
			Rect polBounds2 = reg2.Outline.Bounds;


			double bot = System.Math.Max(polBounds1.Bottom, polBounds2.Bottom);
			double top = System.Math.Min(polBounds1.Top, polBounds2.Top);
			double left = System.Math.Min(polBounds1.Left, polBounds2.Left);
			double right = System.Math.Max(polBounds1.Right, polBounds2.Right);
			double lenFitLeader = System.Math.Max(polBounds1.Height + polBounds2.Height, polBounds2.Width);

			Scene2D scene_0 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };
			Scene2D scene_90 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };

			if (Extension.IsZero(polBounds1.Width, 1e-09) || Extension.IsZero(polBounds1.Height, 1e-09)
				|| Extension.IsZero(polBounds2.Width, 1e-09) || Extension.IsZero(polBounds2.Height, 1e-09)
				|| dimensionPresenterSetup.DimLineType == CssDimLineType.Base)
			{
				// Uses the same fallback rule as the other overloads: a zero-size part or the Base
				// type selects the base dimensions.
				PresentBaseDimLine(regions, comp,
					 dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);
			}
			else
			{
				if (dimensionPresenterSetup.DimLineType == CssDimLineType.Bound)
				{
					PresentBoundDimLinesInclLeftBottomCG(regions, comp,
						dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);

				}
				else
				{
					// horizontal
					List<double> xs1_0 = new List<double> { -regions.Btf / 2 - regions.L, regions.Btf / 2 + regions.R };
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Btf / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Btf / 2);
						xs1_0.Add(regions.Btf / 2);
					}
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Bbf / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Bbf / 2);
						xs1_0.Add(regions.Bbf / 2);
					}
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Bw / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Bw / 2);
						xs1_0.Add(regions.Bw / 2);
					}

                    // vertical
                    List<double> ys1_90 = new List<double> { 0, regions.H };
					// H2 + Hn is the level that is also used for the Bn dimension further down.
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2, 1e-06))) { ys1_90.Add(regions.H2); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 + regions.Hn, 1e-06))) { ys1_90.Add(regions.H2 + regions.Hn); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.Hbf, 1e-06))) { ys1_90.Add(regions.Hbf); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.Hbf + regions.Hbfh, 1e-06))) { ys1_90.Add(regions.Hbf + regions.Hbfh); }

					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 - regions.Htf, 1e-06))) { ys1_90.Add(regions.H2 - regions.Htf); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 - regions.Htf - regions.Htfh, 1e-06))) { ys1_90.Add(regions.H2 - regions.Htf - regions.Htfh); }

					// The x values are centred on the Btf axis, so shift_left moves them into
					// scene coordinates and places the leftmost value exactly on left. For
					// example, left = -400, L = 50 and Btf = 300 give a shift_left of -200, and
					// the first x, -200, maps to -400.
					double shift_left = left + regions.L + regions.Btf / 2;
					Point[][] strings_0 = new Point[2][];
					strings_0[0] = new Point[xs1_0.Count];
					int index = 0;
					foreach (double x in xs1_0.OrderBy(x => x))
					{
						strings_0[0][index++] = new Point(x + shift_left, top);
					}
					strings_0[1] = new Point[] { new Point(left, top), new Point(right, top) };

					DimensionPresenterHelpers.AddDimMultiLevel(strings_0, strings_0[0][0], 0,
						scene_0, dimensionPresenterSetup, comp, lenFitLeader);


					// The Bn width is dimensioned as its own single chain, centred on the shifted
					// axis at depth H2 + Hn below the top.
					double y_bbf = (regions.H2 + regions.Hn) + top;
					Point[] P0 = new Point[]
						{
							new Point(-regions.Bn / 2 + shift_left, y_bbf),
							new Point(regions.Bn / 2 + shift_left, y_bbf)};

					// AddDimH receives a flat point array rather than levels, and it writes into
					// the same horizontal sub-scene.
					DimensionPresenterHelpers.AddDimH(
									P0, false,
									scene_0, dimensionPresenterSetup,
									DimCollectionType.Horizontal, comp, lenFitLeader);

					// A shift_left that is not zero means the Btf axis does not lie on x = 0. An
					// extra chain left, 0, right at y = 0 then shows the origin's position within
					// the width.
					if (!Extension.IsZero(shift_left, 1e-06))
					{
						Point[] P0_1 = new Point[]
						{
							new Point(left, 0.0),
							new Point(0.0, 0.0),
							new Point(right, 0.0)
						};

						DimensionPresenterHelpers.AddDimH(
										P0_1, false,
										scene_0, dimensionPresenterSetup,
										DimCollectionType.Horizontal, comp, lenFitLeader);
					}

					Point[][] strings_90 = new Point[2][];
					strings_90[0] = new Point[ys1_90.Count];
					index = 0;
					// Same descending conversion as the other overloads: each offset plus top
					// gives scene Y, starting from the deepest level.
					foreach (double y in ys1_90.OrderByDescending(y => y))
					{
						strings_90[0][index++] = new Point(left, y + top);
					}
					strings_90[1] = new Point[] { new Point(left, bot), new Point(left, top) };

					DimensionPresenterHelpers.AddDimMultiLevel(strings_90, strings_90[0][0], 270,
									scene_90, dimensionPresenterSetup, comp, lenFitLeader);

					// resume 
					DimensionPresenterHelpers.AddDimVert(
						new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bot) },
						false, scene_90, dimensionPresenterSetup, DimCollectionType.Horizontal, comp, lenFitLeader);


				} // end else to "if (dimensionPresenterSetup.DimLineType == CssDimLineType.Bound)"
			}

			// add dimensions
			sceneCss.AddBlockInsert(scene_0, 1, 0, new Point(0, 0), String.Empty, null, "");
			// Both sub-scenes are inserted only after all chains have been added to them.
			sceneCss.AddBlockInsert(scene_90, 1, 0, new Point(0, 0), String.Empty, null, "");
		}
		#endregion // Set Dimesion to CompositeBeamIgenT

		#region Set Dimension for CompositeBeamPlate

		/// <summary>
		/// Present dimension lines for <see cref="CompositeBeamPlate"/>
		/// </summary>
		/// <param name="regions">Regions to draw</param>
		/// <param name="comp">The component the <see cref="Scene2D"/> is Atached to</param>
		/// <param name="sceneCss">The scene in which the dimensions are to be added</param>
		/// <param name="dimensionPresenterSetup">Set up to use</param>
		private static void PresentCompositeRegionsDim(CompositeBeamPlate regions, object comp, Scene2D sceneCss,
			DimensionPresenterSetup dimensionPresenterSetup)
		{
			IRegion2D reg1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			IRegion2D reg2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
			Rect polBounds1 = reg1.Outline.Bounds;
			Rect polBounds2 = reg2.Outline.Bounds;


			double bot = System.Math.Max(polBounds1.Bottom, polBounds2.Bottom);
			double top = System.Math.Min(polBounds1.Top, polBounds2.Top);
			double left = System.Math.Min(polBounds1.Left, polBounds2.Left);
			double right = System.Math.Max(polBounds1.Right, polBounds2.Right);
			double lenFitLeader = System.Math.Max(polBounds1.Height + polBounds2.Height, polBounds2.Width);

			Scene2D scene_0 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };
			Scene2D scene_90 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };

			if (Extension.IsZero(polBounds1.Width, 1e-09) || Extension.IsZero(polBounds1.Height, 1e-09)
				|| Extension.IsZero(polBounds2.Width, 1e-09) || Extension.IsZero(polBounds2.Height, 1e-09)
				|| dimensionPresenterSetup.DimLineType == CssDimLineType.Base)
			{
				PresentBaseDimLine(regions, comp,
					 dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);
			}
			else
			{

				if (dimensionPresenterSetup.DimLineType == CssDimLineType.Bound)
				{
					PresentBoundDimLinesInclLeftBottomCG(regions, comp,
						dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);
				}
				else
				{

					// A plate has only the two outer x values, so the horizontal dimensions use a
					// single level with no separate overall chain.
					List<double> xs1_0 = new List<double> { -regions.B / 2, regions.B / 2 };
					List<double> ys1_90 = new List<double> { 0, regions.H };
					// Only one extra level, H + Hc, is considered. It lies beyond H and is skipped
					// when Hc is within 1e-6 of zero.
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H + regions.Hc, 1e-06))) { ys1_90.Add(regions.H + regions.Hc); }

					// The jagged array has length 1, so AddDimMultiLevel receives exactly one
					// chain here.
					Point[][] strings_0 = new Point[1][];

					strings_0[0] = new Point[xs1_0.Count];
					int index = 0;
					foreach (double x in xs1_0.OrderBy(x => x))
					{
						// The plate x values are centred on 0 and placed at the top edge without
						// any shift.
						strings_0[0][index++] = new Point(x, top);

					}
					DimensionPresenterHelpers.AddDimMultiLevel(strings_0, strings_0[0][0], 0,
						scene_0, dimensionPresenterSetup, comp, lenFitLeader);


					Point[][] strings_90 = new Point[2][];
					strings_90[0] = new Point[ys1_90.Count];
					index = 0;
					foreach (double y in ys1_90.OrderByDescending(y => y))
					{
						strings_90[0][index++] = new Point(left, y + top);
					}
					strings_90[1] = new Point[] { new Point(left, bot), new Point(left, top) };

					DimensionPresenterHelpers.AddDimMultiLevel(strings_90, strings_90[0][0], 270,
									scene_90, dimensionPresenterSetup, comp, lenFitLeader);
					// The summary split at y = 0 is skipped when bot equals Hc within 1e-6.
					if (!Extension.IsEqual(bot, regions.Hc, 1e-06))
					{
						DimensionPresenterHelpers.AddDimVert(
							new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bot) },
							false, scene_90, dimensionPresenterSetup,
							DimCollectionType.Horizontal,
							comp, lenFitLeader);
					}
				}
			}

			// add dimensions 
			sceneCss.AddBlockInsert(scene_0, 1, 0, new Point(0, 0), String.Empty, null, "");
			// Both sub-scenes are inserted into sceneCss with the same arguments, whichever branch
			// filled them.
			sceneCss.AddBlockInsert(scene_90, 1, 0, new Point(0, 0), String.Empty, null, "");
		}
		#endregion // Set Dimesion to CompositeBeamPlate

		#region Set Dimension for CompositeBeamShapeChamf

		/// <summary>
		/// Present dimension lines for <see cref="CompositeBeamShapeChamf"/>
		/// </summary>
		/// <param name="regions">Regions to draw</param>
		/// <param name="comp">The component the <see cref="Scene2D"/> is Atached to</param>
		/// <param name="sceneCss">The scene in which the dimensions are to be added</param>
		/// <param name="dimensionPresenterSetup">Set up to use</param>
		private static void PresentCompositeRegionsDim(CompositeBeamShapeChamf regions, object comp, Scene2D sceneCss,
			DimensionPresenterSetup dimensionPresenterSetup)
		{
			IRegion2D reg1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			IRegion2D reg2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
			Rect polBounds1 = reg1.Outline.Bounds;
			Rect polBounds2 = reg2.Outline.Bounds;


			double bot = System.Math.Max(polBounds1.Bottom, polBounds2.Bottom);
			double top = System.Math.Min(polBounds1.Top, polBounds2.Top);
			double left = System.Math.Min(polBounds1.Left, polBounds2.Left);
			double right = System.Math.Max(polBounds1.Right, polBounds2.Right);
			double lenFitLeader = System.Math.Max(polBounds1.Height + polBounds2.Height, polBounds2.Width);

			Scene2D scene_0 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };
			Scene2D scene_90 = new Scene2D() { LayerName = DimensionPresenterSetup.g_cDimLinesLayerName };

			if (Extension.IsZero(polBounds1.Width, 1e-09) || Extension.IsZero(polBounds1.Height, 1e-09)
				|| Extension.IsZero(polBounds2.Width, 1e-09) || Extension.IsZero(polBounds2.Height, 1e-09)
				|| dimensionPresenterSetup.DimLineType == CssDimLineType.Base)
			{
				PresentBaseDimLine(regions, comp,
					 dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);
			}
			else
			{
				if (dimensionPresenterSetup.DimLineType == CssDimLineType.Bound)
				{
					PresentBoundDimLinesInclLeftBottomCG(regions, comp,
						dimensionPresenterSetup, scene_0, scene_90, lenFitLeader);
				}
				else
				{
					// horizontal
					List<double> xs1_0 = new List<double> { -regions.Btf / 2 - regions.L, regions.Btf / 2 + regions.R };
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Btf / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Btf / 2);
						xs1_0.Add(regions.Btf / 2);
					}
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Bbf / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Bbf / 2);
						xs1_0.Add(regions.Bbf / 2);
					}
					if (!xs1_0.Any(x => Extension.IsEqual(x, regions.Bw / 2, 1e-06)))
					{
						xs1_0.Add(-regions.Bw / 2);
						xs1_0.Add(regions.Bw / 2);
					}


					List<double> ys1_90 = new List<double> { 0, regions.H };
					// Unlike IgenT, no H2 + Hn level is collected, because this section has no Bn
					// dimension.
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2, 1e-06))) { ys1_90.Add(regions.H2); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.Hbf, 1e-06))) { ys1_90.Add(regions.Hbf); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.Hbf + regions.Hbfh, 1e-06))) { ys1_90.Add(regions.Hbf + regions.Hbfh); }

					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 - regions.Htf, 1e-06))) { ys1_90.Add(regions.H2 - regions.Htf); }
					if (!ys1_90.Any(y => Extension.IsEqual(y, regions.H2 - regions.Htf - regions.Htfh, 1e-06))) { ys1_90.Add(regions.H2 - regions.Htf - regions.Htfh); }

					// The shift works as in the IgenT overload: the centred x values move so that
					// the leftmost one falls on left.
					double shift_left = left + regions.L + regions.Btf / 2;
					Point[][] strings_0 = new Point[2][]; 
					strings_0[0] = new Point[xs1_0.Count];
					int index = 0;
					foreach (double x in xs1_0.OrderBy(x => x))
					{
						strings_0[0][index++] = new Point(x + shift_left, top);

					}
					strings_0[1] = new Point[] { new Point (left,top), new Point(right,top)};
					DimensionPresenterHelpers.AddDimMultiLevel(strings_0, strings_0[0][0], 0,
						scene_0, dimensionPresenterSetup, comp, lenFitLeader);


					// The chamfer chain sits at depth H2 - Htf - Htfh below the top, which is also
					// one of the collected vertical levels.
					double y_bw_chamfs = (regions.H2 - regions.Htf - regions.Htfh) + top;
					// The four points mark a chamfer width Bwh on each side of the web width Bw,
					// all shifted by shift_left.
					Point[] P0 = new Point[]
						{
							new Point(-regions.Bw / 2 - regions.Bwh + shift_left, y_bw_chamfs),
							new Point(-regions.Bw / 2  + shift_left, y_bw_chamfs),
							new Point(regions.Bw / 2 + shift_left, y_bw_chamfs),
							new Point(regions.Bw / 2 + regions.Bwh + shift_left, y_bw_chamfs)
						};

					// With a non-zero shift, the chamfer chain and an origin chain left, 0, right
					// at the same depth are drawn together as two levels. Otherwise the chamfer
					// chain alone goes through AddDimH.
					if (!Extension.IsZero(shift_left, 1e-06))
					{
						Point[] P0_1 = new Point[]
						{
							new Point(left,y_bw_chamfs),
							new Point(0.0,y_bw_chamfs),
							new Point(right,y_bw_chamfs)
						};


						Point[][] P = new Point[2][];

						P[0] = P0;
						P[1] = P0_1;
						// This overload of AddDimMultiLevel takes the scene first and null as its
						// last argument, and it is not given comp.
						DimensionPresenterHelpers.AddDimMultiLevel(
							scene_0,
							P, P[0][0], 0,
							dimensionPresenterSetup, lenFitLeader, null);
					}
					else
					{
						DimensionPresenterHelpers.AddDimH(
										P0, false,
										scene_0, dimensionPresenterSetup,
										DimCollectionType.Horizontal,
										comp, lenFitLeader);
					}

					Point[][] strings_90 = new Point[2][];
					strings_90[0] = new Point[ys1_90.Count];
					index = 0;
					// Vertical levels are converted to scene Y and ordered from the deepest
					// upward, as in the other overloads.
					foreach (double y in ys1_90.OrderByDescending(y => y))
					{
						strings_90[0][index++] = new Point(left, y + top);
					}
					strings_90[1] = new Point[] { new Point(left, bot), new Point(left, top) };

					DimensionPresenterHelpers.AddDimMultiLevel(strings_90, strings_90[0][0], 270,
									scene_90, dimensionPresenterSetup, comp, lenFitLeader);

					// resume 
					DimensionPresenterHelpers.AddDimVert(
						new Point[] { new Point(0, top), new Point(0, 0), new Point(0, bot) },
						false, scene_90, dimensionPresenterSetup, DimCollectionType.Horizontal, comp, lenFitLeader);

				}
			}

			// Both sub-scenes are inserted into sceneCss with the same arguments as in the other
			// overloads, after all chains have been added.
			sceneCss.AddBlockInsert(scene_0, 1, 0, new Point(0, 0), String.Empty, null, "");
			sceneCss.AddBlockInsert(scene_90, 1, 0, new Point(0, 0), String.Empty, null, "");
		}
		#endregion // Set Dimesion to CompositeBeamShapeChamf
	}
}
