/*
 * Builds the dimension lines for steel cross-section shapes and adds them to a Scene2D. Each
 * PresentRegionDim overload reads fixed segment indices of the shape's outline, so each one
 * depends on that shape's outline having its segments in a known order and count. Each overload
 * collects reference points into arrays, computes maxDim as the longest overall span, and passes
 * the same maxDim to every DimensionPresenterHelpers call it makes. For several shapes, a
 * DimLineType other than OverallTotalDimension sends the work to the generic Region2D overload.
 * PresentBaseDimLine dimensions the combined extent of a two-part cross-section into separate
 * horizontal and vertical scenes.
 */
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Presentation2D
{
	/// <summary>
	/// Class for present dimensions of outlines
	/// </summary>
	public partial class DimensionPresenter
	{
		#region PresentRegionDim
		/// <summary>
		/// Reads Segments[4], [5], [9], [14], [18] and [19], so the outline needs at least 20
		/// segments. The vertical line has four points: the outer ends plus points offset inward by
		/// FlangeThickness from Segments[18] and Segments[9].
		/// </summary>
		private static void PresentRegionDim(CssSteelShapeIrec region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			Point[] dimLineH1 = { new Point(region.Outline.StartPoint.X, region.Outline.Bounds.Top), new Point(region.Outline.Segments[18].EndPoint.X, region.Outline.Bounds.Top) };
			Point[] dimLineV1 = { new Point(region.Outline.StartPoint.X, region.Outline.Segments[19].EndPoint.Y), new Point(region.Outline.StartPoint.X, region.Outline.Segments[18].EndPoint.Y - region.FlangeThickness), new Point(region.Outline.StartPoint.X, region.Outline.Segments[9].EndPoint.Y + region.FlangeThickness), new Point(region.Outline.StartPoint.X, region.Outline.Segments[9].EndPoint.Y) };
			// The "Diam" line sits at the mean Y of Segments[14] and Segments[5]. For example, Y
			// values of 0.1 and 0.3 place it at 0.2.
			double ymid1 = (region.Outline.Segments[14].EndPoint.Y + region.Outline.Segments[5].EndPoint.Y) / 2;
			Point[] dimLineDiam = { new Point(region.Outline.Segments[4].EndPoint.X, ymid1), new Point(region.Outline.Segments[14].EndPoint.X, ymid1) };

			// maxDim is the largest of the horizontal span, the full vertical span (first to last
			// point) and the Diam span. Every helper call receives this one value.
			double maxDim = Extension.Distance(dimLineH1[0], dimLineH1[1]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0], dimLineV1[3]));
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineDiam[0], dimLineDiam[1]));
			
			DimensionPresenterHelpers.AddDimH(dimLineH1, false, scene, dimensionPresenterSetup, comp, maxDim);
			DimensionPresenterHelpers.AddDimV(dimLineV1, false, scene, dimensionPresenterSetup, comp, maxDim);
			// This call uses the two-point AddDimH overload with LineAligned, unlike the array
			// overload used for the other lines.
			DimensionPresenterHelpers.AddDimH(dimLineDiam[0], dimLineDiam[1], false, scene, dimensionPresenterSetup, comp, maxDim, Scene2D.DimAlign.LineAligned);
		}

		/// <summary>
		/// Reads Segments[0], [5], [9] and [11], so the outline needs at least 12 segments. The
		/// vertical line steps inward by Tf from both Segments[0] and Segments[9].
		/// </summary>
		private static void PresentRegionDim(CssSteelChannel region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			Point[] dimLineH1 = { new Point(region.Outline.StartPoint.X, region.Outline.StartPoint.Y), new Point(region.Outline.Segments[0].EndPoint.X, region.Outline.Segments[0].EndPoint.Y) };

			double dimsx = region.Outline.StartPoint.X;
			Point[] dimLineV1 =
			{
				new Point(dimsx, region.Outline.Segments[0].EndPoint.Y),
				new Point(dimsx, region.Outline.Segments[0].EndPoint.Y + region.Tf),
				new Point(dimsx, region.Outline.Segments[9].EndPoint.Y - region.Tf),
				new Point(dimsx, region.Outline.Segments[9].EndPoint.Y)
			};

			double ymid1 = 0.5 * (region.Outline.Segments[9].EndPoint.Y + region.Outline.StartPoint.Y);
			Point[] dimLineDiam =
			{
				new Point(region.Outline.Segments[11].EndPoint.X,  ymid1),
				new Point(region.Outline.Segments[5].EndPoint.X,   ymid1)
			};

			// Unlike the I-shape overload, the Diam span is not included in maxDim here. Only the
			// horizontal and full vertical spans count.
			double maxDim = Extension.Distance(dimLineH1[0], dimLineH1[1]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0], dimLineV1[3]));

			DimensionPresenterHelpers.AddDimH(dimLineH1, false, scene, dimensionPresenterSetup, comp, maxDim);
			// Only the vertical line follows MirrorZ. The horizontal and Diam lines always pass
			// false.
			DimensionPresenterHelpers.AddDimV(dimLineV1, region.MirrorZ, scene, dimensionPresenterSetup, comp, maxDim);
			DimensionPresenterHelpers.AddDimH(dimLineDiam[0], dimLineDiam[1], false, scene, dimensionPresenterSetup, comp, maxDim, Scene2D.DimAlign.LineAligned);
		}

		/// <summary>
		/// Both lines have three points that share the outline start as their first point. The last
		/// point sets the overall length used for maxDim.
		/// </summary>
		private static void PresentRegionDim(CssSteelAngle region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			Point[] dimLineH1 =
			{
				new Point(region.Outline.StartPoint.X, region.Outline.StartPoint.Y),
				new Point(region.Outline.Segments[4].EndPoint.X, region.Outline.StartPoint.Y),
				new Point(region.Outline.Segments[0].EndPoint.X, region.Outline.Segments[0].EndPoint.Y)
			};

			Point[] dimLineV1 =
			{
				new Point(region.Outline.StartPoint.X, region.Outline.StartPoint.Y),
				new Point(region.Outline.StartPoint.X, region.Outline.Segments[3].EndPoint.Y),
				new Point(region.Outline.StartPoint.X, region.Outline.Segments[7].EndPoint.Y)
			};

			double maxDim = Extension.Distance(dimLineH1[0], dimLineH1[2]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0], dimLineV1[2]));

			// The horizontal line follows MirrorY and the vertical line follows MirrorZ, so a
			// mirrored angle moves each line independently.
			DimensionPresenterHelpers.AddDimH(dimLineH1, region.MirrorY, scene, dimensionPresenterSetup, comp, maxDim);
			DimensionPresenterHelpers.AddDimV(dimLineV1, region.MirrorZ, scene, dimensionPresenterSetup, comp, maxDim);
		}

		private static void PresentRegionDim(CssSteelCircularHollow region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			// All four points lie at StartPoint.Y - Radius. For example, with Left = -0.05, Radius
			// = 0.05 and Thickness = 0.005, the X values are -0.05, -0.045, 0.045 and 0.05,
			// marking the wall, the inner width and the wall.
			Point[] dimLineH1 =
			{
				new Point(region.Outline.Bounds.Left, region.Outline.StartPoint.Y - region.Radius),
				new Point(region.Outline.Bounds.Left + region.Thickness, region.Outline.StartPoint.Y - region.Radius),
				new Point(region.Outline.Bounds.Left + 2 * region.Radius - region.Thickness, region.Outline.StartPoint.Y - region.Radius),
				new Point(region.Outline.Bounds.Left + 2 * region.Radius, region.Outline.StartPoint.Y - region.Radius)
			};

			// maxDim is taken directly as the diameter 2 * Radius instead of being measured from
			// the points. No vertical line is added.
			double maxDim = region.Radius * 2;
			DimensionPresenterHelpers.AddDimH(dimLineH1, false, scene, dimensionPresenterSetup, comp, maxDim);
		}

		/// <summary>
		/// The horizontal points use the end X of Segments[4], [8] and [12], all at the start
		/// point's Y. The outline therefore needs at least 13 segments.
		/// </summary>
		private static void PresentRegionDim(CssSteelShapeTrec region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			double dpsY1 = region.Outline.StartPoint.Y;
			Point[] dimLineH1 =
			{
				new Point(region.Outline.StartPoint.X, dpsY1),
				new Point(region.Outline.Segments[4].EndPoint.X, dpsY1),
				new Point(region.Outline.Segments[8].EndPoint.X, dpsY1),
				new Point(region.Outline.Segments[12].EndPoint.X, dpsY1)
			};

			double dpsX = region.Outline.StartPoint.X;

			// The middle vertical point is the mean Y of the ends of Segments[1] and Segments[2].
			double dpsY2 = 0.5 * (region.Outline.Segments[1].EndPoint.Y + region.Outline.Segments[2].EndPoint.Y);
			Point[] dimLineV1 =
			{
				new Point(dpsX, region.Outline.Segments[5].EndPoint.Y),
				new Point(dpsX, dpsY2),
				new Point(dpsX, region.Outline.StartPoint.Y),
			};

			double maxDim = Extension.Distance(dimLineH1[0], dimLineH1[3]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0], dimLineV1[2]));

			// The horizontal flag is the negation of MirrorY, so an unmirrored shape passes true.
			DimensionPresenterHelpers.AddDimH(dimLineH1, !region.MirrorY, scene, dimensionPresenterSetup, comp, maxDim);
			DimensionPresenterHelpers.AddDimV(dimLineV1, false, scene, dimensionPresenterSetup, comp, maxDim);
		}

		/// <summary>
		/// Both lines step inward by Thickness at each end. Segments[6] and Segments[1] bound the
		/// width, and Segments[7] and Segments[4] bound the height.
		/// </summary>
		private static void PresentRegionDim(CssSteelRectangularHollow region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			double dimsy1 = region.Outline.Segments[0].EndPoint.Y;

			Point[] dimLineH1 =
			{
				new Point(region.Outline.Segments[6].EndPoint.X, dimsy1),
				new Point(region.Outline.Segments[6].EndPoint.X + region.Thickness, dimsy1),
				new Point(region.Outline.Segments[1].EndPoint.X - region.Thickness, dimsy1),
				new Point(region.Outline.Segments[1].EndPoint.X, dimsy1)
			};

			double dimsx = region.Outline.Segments[6].EndPoint.X;
			Point[] dimLineV1 =
			{
				new Point(dimsx, region.Outline.Segments[7].EndPoint.Y),
				new Point(dimsx, region.Outline.Segments[7].EndPoint.Y + region.Thickness),
				new Point(dimsx, region.Outline.Segments[4].EndPoint.Y - region.Thickness),
				new Point(dimsx, region.Outline.Segments[4].EndPoint.Y)
			};

			double maxDim = Extension.Distance(dimLineH1[0], dimLineH1[3]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0], dimLineV1[3]));

			DimensionPresenterHelpers.AddDimH(dimLineH1, false, scene, dimensionPresenterSetup, comp, maxDim);
			DimensionPresenterHelpers.AddDimV(dimLineV1, false, scene, dimensionPresenterSetup, comp, maxDim);
		}

		/// <summary>
		/// In any mode other than OverallTotalDimension, the cast to Region2D makes overload
		/// resolution pick the Region2D overload, so the call does not re-enter this method.
		/// </summary>
		private static void PresentRegionDim(ShapeU region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.OverallTotalDimension)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			// Bounds.Top is the shared Y for all horizontal points.
			double dimsy1 = region.Outline.Bounds.Top;
			Point[][] dimLineH1 = new Point[3][];
			// Level 0 of the horizontal dimensions puts its middle point at x = 0, splitting the
			// width at the coordinate origin. Level 1 adds the end X of Segments[4] and
			// Segments[3]. Level 2 is the overall span.
			dimLineH1[0] = new Point[] { new Point(region.Outline.StartPoint.X, dimsy1), new Point(0, dimsy1), new Point(region.Outline.Segments[0].EndPoint.X, dimsy1) };
			dimLineH1[1] = new Point[] { dimLineH1[0][0], new Point(region.Outline.Segments[4].EndPoint.X, dimsy1), new Point(region.Outline.Segments[3].EndPoint.X, dimsy1), dimLineH1[0][2] };
			dimLineH1[2] = new Point[] { dimLineH1[0][0], dimLineH1[0][2] };

			double dimsx = region.Outline.Bounds.Left;
			Point[][] dimLineV1 = new Point[3][];
			// The vertical levels are built the same way at Bounds.Left: level 0 splits at y = 0,
			// level 1 adds Segments[4], and level 2 runs from the start point to the end of
			// Segments[6].
			dimLineV1[0] = new Point[] { new Point(dimsx, region.Outline.StartPoint.Y), new Point(dimsx, 0), new Point(dimsx, region.Outline.Segments[6].EndPoint.Y) };
			dimLineV1[1] = new Point[] { dimLineV1[0][0], new Point(dimsx, region.Outline.Segments[4].EndPoint.Y), dimLineV1[0][2] };
			dimLineV1[2] = new Point[] { dimLineV1[0][0], dimLineV1[0][2] };

			// maxDim compares the horizontal overall span (level 2) with the vertical level 0
			// span. Both run between the same outer points as their level 2 lines.
			double maxDim = Extension.Distance(dimLineH1[2][0], dimLineH1[2][1]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0][0], dimLineV1[0][2]));

			// The horizontal levels are passed with angle 0 and the vertical levels with 270, each
			// anchored at its level's first point.
			DimensionPresenterHelpers.AddDimMultiLevel(dimLineH1, dimLineH1[0][0], 0, scene, dimensionPresenterSetup, comp, maxDim);
            DimensionPresenterHelpers.AddDimMultiLevel(dimLineV1, dimLineV1[0][0], 270, scene, dimensionPresenterSetup, comp, maxDim);
		}

		/// <summary>
		/// Same layout as the U overload, but with different segment indices for the outer
		/// horizontal end and the intermediate points.
		/// </summary>
		private static void PresentRegionDim(BeamShapeRevU region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.OverallTotalDimension)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double dimsy1 = region.Outline.Bounds.Top;
			Point[][] dimLineH1 = new Point[3][];
			dimLineH1[0] = new Point[] { new Point(region.Outline.StartPoint.X, dimsy1), new Point(0, dimsy1), new Point(region.Outline.Segments[4].EndPoint.X, dimsy1) };
			dimLineH1[1] = new Point[] { dimLineH1[0][0], new Point(region.Outline.Segments[0].EndPoint.X, dimsy1), new Point(region.Outline.Segments[3].EndPoint.X, dimsy1), dimLineH1[0][2] };
			dimLineH1[2] = new Point[] { dimLineH1[0][0], dimLineH1[0][2] };

			double dimsx = region.Outline.Bounds.Left;
			Point[][] dimLineV1 = new Point[3][];
			dimLineV1[0] = new Point[] { new Point(dimsx, region.Outline.StartPoint.Y), new Point(dimsx, 0), new Point(dimsx, region.Outline.Segments[6].EndPoint.Y) };
			dimLineV1[1] = new Point[] { dimLineV1[0][0], new Point(dimsx, region.Outline.Segments[1].EndPoint.Y), dimLineV1[0][2] };
			dimLineV1[2] = new Point[] { dimLineV1[0][0], dimLineV1[0][2] };

			double maxDim = Extension.Distance(dimLineH1[2][0], dimLineH1[2][1]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0][0], dimLineV1[0][2]));

			// Any LcsRotation not within 1e-3 of zero turns the horizontal dimensions by 180. For
			// example, 90 gives 180, and 0.0005 gives 0.
			int lcsRotation = Extension.IsZero(dimensionPresenterSetup.LcsRotation, 1E-3) ? 0 : 180;
            DimensionPresenterHelpers.AddDimMultiLevel(dimLineH1, dimLineH1[0][0], lcsRotation, scene, dimensionPresenterSetup, comp, maxDim);
            DimensionPresenterHelpers.AddDimMultiLevel(dimLineV1, dimLineV1[0][0], 270, scene, dimensionPresenterSetup, comp, maxDim);
		}

		/// <summary>
		/// Z outline: the horizontal levels start at the end of Segments[4]. The vertical level 1
		/// has four points, adding the ends of Segments[1] and Segments[5].
		/// </summary>
		private static void PresentRegionDim(ShapeZ region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.OverallTotalDimension)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double dimsy1 = region.Outline.Bounds.Top;
			Point[][] dimLineH1 = new Point[3][];
			dimLineH1[0] = new Point[] { new Point(region.Outline.Segments[4].EndPoint.X, dimsy1), new Point(0, dimsy1), new Point(region.Outline.Segments[0].EndPoint.X, dimsy1) };
			dimLineH1[1] = new Point[] { dimLineH1[0][0], new Point(region.Outline.StartPoint.X, dimsy1), new Point(region.Outline.Segments[2].EndPoint.X, dimsy1), dimLineH1[0][2] };
			dimLineH1[2] = new Point[] { dimLineH1[0][0], dimLineH1[0][2] };

			double dimsx = region.Outline.Bounds.Left;
			Point[][] dimLineV1 = new Point[3][];
			dimLineV1[0] = new Point[] { new Point(dimsx, region.Outline.StartPoint.Y), new Point(dimsx, 0), new Point(dimsx, region.Outline.Segments[4].EndPoint.Y) };
			dimLineV1[1] = new Point[] { dimLineV1[0][0], new Point(dimsx, region.Outline.Segments[1].EndPoint.Y), new Point(dimsx, region.Outline.Segments[5].EndPoint.Y), dimLineV1[0][2] };
			dimLineV1[2] = new Point[] { dimLineV1[0][0], dimLineV1[0][2] };

			double maxDim = Extension.Distance(dimLineH1[2][0], dimLineH1[2][1]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0][0], dimLineV1[0][2]));

			DimensionPresenterHelpers.AddDimMultiLevel(dimLineH1, dimLineH1[0][0], 0, scene, dimensionPresenterSetup, comp, maxDim);
            DimensionPresenterHelpers.AddDimMultiLevel(dimLineV1, dimLineV1[0][0], 270, scene, dimensionPresenterSetup, comp, maxDim);
		}

		/// <summary>
		/// S outline: each horizontal level 1 and vertical level 1 line carries two intermediate
		/// points between the outer ends.
		/// </summary>
		private static void PresentRegionDim(ShapeS region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.OverallTotalDimension)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double dimsy1 = region.Outline.Bounds.Top;

			Point[][] dimLineH1 = new Point[3][];
			dimLineH1[0] = new Point[] { new Point(region.Outline.StartPoint.X, dimsy1), new Point(0, dimsy1), new Point(region.Outline.Segments[2].EndPoint.X, dimsy1) };
			dimLineH1[1] = new Point[] { dimLineH1[0][0], new Point(region.Outline.Segments[5].EndPoint.X, dimsy1), new Point(region.Outline.Segments[0].EndPoint.X, dimsy1), dimLineH1[0][2] };
			dimLineH1[2] = new Point[] { dimLineH1[0][0], dimLineH1[0][2] };

			double dimsx = region.Outline.Bounds.Left;
			Point[][] dimLineV1 = new Point[3][];
			dimLineV1[0] = new Point[] { new Point(dimsx, region.Outline.StartPoint.Y), new Point(dimsx, 0), new Point(dimsx, region.Outline.Segments[4].EndPoint.Y) };
			dimLineV1[1] = new Point[] { dimLineV1[0][0], new Point(dimsx, region.Outline.Segments[6].EndPoint.Y), new Point(dimsx, region.Outline.Segments[1].EndPoint.Y), dimLineV1[0][2] };
			dimLineV1[2] = new Point[] { dimLineV1[0][0], dimLineV1[0][2] };

			double maxDim = Extension.Distance(dimLineH1[2][0], dimLineH1[2][1]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimLineV1[0][0], dimLineV1[0][2]));

			DimensionPresenterHelpers.AddDimMultiLevel(dimLineH1, dimLineH1[0][0], 0, scene, dimensionPresenterSetup, comp, maxDim);
			DimensionPresenterHelpers.AddDimMultiLevel(dimLineV1, dimLineV1[0][0], 270, scene, dimensionPresenterSetup, comp, maxDim);
        }

		private static void PresentRegionDim(RectOnTrapezoidSheet region, Object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.OverallTotalDimension)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			// An outline with exactly four segments gets only an overall width and height. These
			// are drawn around the origin in a child scene, which is then inserted at the region's
			// center of gravity.
			if (region.Outline.Segments.Count == 4)
			{
				Scene2D sceneChildKeep = new Scene2D();
				// For example, Width 0.2 and Height 0.1 give a horizontal line from (-0.1, -0.05)
				// to (0.1, -0.05) and a vertical line from (-0.1, -0.05) to (-0.1, 0.05). Both use
				// maxDim = 0.2.
				DimensionPresenterHelpers.AddDimH(new Point(-region.Width / 2, -region.Height / 2), new Point(region.Width / 2, -region.Height / 2), false, sceneChildKeep, dimensionPresenterSetup, comp, Math.Max(region.Height, region.Width), Scene2D.DimAlign.Horizontal);
				DimensionPresenterHelpers.AddDimV(new Point(-region.Width / 2, -region.Height / 2), new Point(-region.Width / 2, region.Height / 2), false, sceneChildKeep, dimensionPresenterSetup, comp, Math.Max(region.Height, region.Width), Scene2D.DimAlign.Horizontal);
				scene.AddBlockInsert(sceneChildKeep, 1, 0, GetCenterOfGravity(region));

				return;
			}

			// maxY is the highest segment end Y.
			double maxY = region.Outline.Segments.Max(s => s.EndPoint.Y);
            // The reference segment is the one whose end point has the smallest positive X among
            // the end points lying below maxY. When no end point qualifies, the generic Region2D
            // overload is used.
            ISegment2D seg = region.Outline.Segments.Where(s => s.EndPoint.X > 0 && s.EndPoint.Y.IsLesser(maxY)).MinByCustom(s => s.EndPoint.X);
			if (seg == null)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
            }

            // dimOffset is half the difference between SheetWidthBTot and SheetWidthB. When it is
            // within 1e-5 of zero, the three-point chain without offset points is used.
            double dimOffset = (region.SheetWidthBTot - region.SheetWidthB) / 2.0;
			double dimsy1 = region.Outline.Bounds.Top;
			Point[][] dimsH = new Point[2][];
			if (dimOffset.IsZero(0.01*0.001)) // 0.01 mm 
            {
				dimsH[0] = new Point[]
				{
					new Point(seg.EndPoint.X - region.SheetWidthA , dimsy1), new Point(seg.EndPoint.X, dimsy1), new Point(seg.EndPoint.X + region.SheetWidthBTot, dimsy1),
				};
            }
			else
            {
				// Example: reference X = 0.05, SheetWidthA = 0.1, SheetWidthBTot = 0.12 and
				// SheetWidthB = 0.1 give dimOffset = 0.01. The chain is -0.16, -0.06, -0.05, 0.05,
				// 0.17, which covers B, the offset, A and BTot.
				dimsH[0] = new Point[]
				{
					new Point(seg.EndPoint.X - region.SheetWidthA - dimOffset - region.SheetWidthB , dimsy1),
					new Point(seg.EndPoint.X - region.SheetWidthA - dimOffset, dimsy1),
					new Point(seg.EndPoint.X - region.SheetWidthA , dimsy1),
					new Point(seg.EndPoint.X, dimsy1),
					new Point(seg.EndPoint.X + region.SheetWidthBTot, dimsy1),
				};
            }
			// The second horizontal level is the full Width centered on x = 0.
			dimsH[1] = new Point[]
			{
				new Point(-region.Width / 2, dimsy1), new Point(region.Width / 2, dimsy1),
			};

			double dimsx = region.Outline.Bounds.Left;
			Point[][] dimsV = new Point[3][];
            // Vertical level 0 runs SheetHeight up from maxY - Height. Level 1 splits at y = 0 up
            // to maxY. Level 2 is the overall Height from maxY - Height to maxY.
            dimsV[0] = new Point[]{new Point( dimsx, maxY-region.Height), new Point(dimsx, maxY-region.Height+region.SheetHeight)};
            dimsV[1] = new Point[] { dimsV[0][0], new Point(dimsx, 0), new Point(dimsx, maxY) };
			dimsV[2] = new Point[] { dimsV[0][0], dimsV[1][2] };

            // maxDim is the larger of Width (horizontal level 1) and Height (vertical level 2).
            double maxDim = Extension.Distance(dimsH[1][0], dimsH[1][1]);
			maxDim = Math.Max(maxDim, Extension.Distance(dimsV[2][0], dimsV[2][1]));

			DimensionPresenterHelpers.AddDimMultiLevel(dimsH, dimsH[0][0], 0, scene, dimensionPresenterSetup, comp, maxDim);
			DimensionPresenterHelpers.AddDimMultiLevel(dimsV, dimsV[0][0], 270, scene, dimensionPresenterSetup, comp, maxDim);
        }

		#endregion

		#region PresentBaseDimLine
		/// <summary>
		/// Both parts are transformed by LcsRotation before their bounds are read, so the lines
		/// match the rotated drawing.
		/// </summary>
		private static void PresentBaseDimLine(Regions2D regions, Object comp, DimensionPresenterSetup dimensionPresenterSetup, Scene2D sceneH, Scene2D sceneV, double maxDim)
		{
			IRegion2D csPart1 = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			IRegion2D csPart2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
			Rect boundsPart1 = csPart1.Outline.Bounds;
			Rect boundsPart2 = csPart2.Outline.Bounds;
			// The vertical limits take the larger of the two Bottom values and the smaller of the
			// two Top values. The horizontal limits take the outer Left and Right, so the
			// horizontal line covers both parts' full width.
			double ymin = Math.Max(boundsPart1.Bottom, boundsPart2.Bottom);
			double ymax = Math.Min(boundsPart1.Top, boundsPart2.Top);
			double xmin = Math.Min(boundsPart1.Left, boundsPart2.Left);
			double xmax = Math.Max(boundsPart1.Right, boundsPart2.Right);

			Point[][] dimH = new Point[1][];
			dimH[0] = new Point[] { new Point(xmin, ymax), new Point(xmax, ymax) };

			// Each direction is passed as a single level. The horizontal line goes into sceneH and
			// the vertical line into sceneV, so callers can place them separately.
			DimensionPresenterHelpers.AddDimMultiLevel(dimH, dimH[0][0], 0, sceneH, dimensionPresenterSetup, comp, maxDim);

			Point[][] dimV = new Point[1][];
			// The vertical line is measured at xmin and starts at the same point as the horizontal
			// line.
			dimV[0] = new Point[] { new Point(xmin, ymax), new Point(xmin, ymin) };

            DimensionPresenterHelpers.AddDimMultiLevel(dimV, dimV[0][0], 270, sceneV, dimensionPresenterSetup, comp, maxDim);
        }
		#endregion
	}
}
