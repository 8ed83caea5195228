/*
 * Places dimension chains around five particular beam cross-section shapes in a 2D scene. Each
 * overload first checks the setup's DimLineType and, unless it is Default, hands the region to the
 * Region2D overload. Otherwise it reads coordinates from fixed segment indices of the outline
 * (and, for the box shapes, of the first opening). It projects those coordinates onto one shared
 * horizontal or vertical line and groups them into jagged arrays of levels. A single offset, the
 * largest overall span, is computed, then each group goes to
 * DimensionPresenterHelpers.AddDimMultiLevel with its own angle, so the segment order of each
 * shape class is what these methods depend on.
 */
using GALVENO.External.STL;
using CI.Geometry2D;
using GALVENO.Presentation;
using CI.SceneDrw2D;
using PrideZa.CrossSectionPresenterServices;
using PrideZa.SceneBuilder;
using PrideZa.SceneBuilder.CrossSectionBrushes;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Point = System.Windows.Point;
using GALVENO.UI.Presentation2D.CrossSection;

namespace GALVENO.UI.Presentation2D
{
	public partial class DimensionPresenter
	{
		/// <summary>
		/// Builds three chains: x positions along Bounds.Bottom, x positions along Bounds.Top and
		/// heights on the leftmost x. Segment indices up to 10 and Count() - 2 are read, so the
		/// outline needs at least 11 segments or indexing throws.
		/// </summary>
		private static void PresentRegionDim(BeamShapeIHaunchChamfer region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			// The explicit cast makes overload resolution pick the Region2D overload instead of
			// this one, so the call does not recurse.
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			// Every point in the first chain uses this one y, so the points lie on a single
			// horizontal line and only the x values of the chosen vertices matter.
			double yTop = region.Outline.Bounds.Bottom;
			Point[][] p1 = new Point[2][];
			// Level 0 holds six x positions: the start point, the ends of segments 1, 2, 9 and 10,
			// and the second-to-last segment end. Level 1 reuses its first and last entries as one
			// overall span.
			p1[0] = new Point[] {
				new Point(region.Outline.StartPoint.X, yTop),
				new Point(region.Outline.Segments[1].EndPoint.X, yTop),
				new Point(region.Outline.Segments[2].EndPoint.X, yTop),
				new Point(region.Outline.Segments[9].EndPoint.X, yTop),
				new Point(region.Outline.Segments[10].EndPoint.X, yTop),
				new Point(region.Outline.Segments[region.Outline.Segments.Count() - 2].EndPoint.X, yTop),
			};
			p1[1] = new Point[] {
				p1[0][0],
				p1[0][5]
			};
			// The second chain sits on Bounds.Top, opposite the first. Its four x values come from
			// the ends of segments 4, 3, 8 and 7, and level 1 spans entries 0 and 3.
			double yBottom = region.Outline.Bounds.Top;
			Point[][] p2 = new Point[2][];
			p2[0] = new Point[] {
				new Point(region.Outline.Segments[4].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[3].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[8].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[7].EndPoint.X, yBottom),
			};
			p2[1] = new Point[] {
				p2[0][0],
				p2[0][3]
			};

			Point[][] p3 = new Point[3][];
			// xLeft is the smallest x among the start point and all segment end points, so the
			// vertical chain lies on the leftmost vertex line.
			double xLeft = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
			p3[0] = new Point[3];
			p3[0][0] = new Point(xLeft, region.Outline.Segments[5].EndPoint.Y);
			// The point at y = 0 splits the overall height at the origin. Level 0 therefore gives
			// the part below zero and the part above zero, between segment 5's end and the start
			// point.
			p3[0][1] = new Point(xLeft, 0);
			p3[0][2] = new Point(xLeft,  region.Outline.StartPoint.Y);
			// Level 1 lists the vertex heights from segment 5's end back to the start point, in
			// descending segment order.
			p3[1] = new Point[6];
			p3[1][0] = new Point(xLeft, region.Outline.Segments[5].EndPoint.Y);
			p3[1][1] = new Point(xLeft, region.Outline.Segments[4].EndPoint.Y);
			p3[1][2] = new Point(xLeft, region.Outline.Segments[3].EndPoint.Y);
			p3[1][3] = new Point(xLeft, region.Outline.Segments[2].EndPoint.Y);
			p3[1][4] = new Point(xLeft, region.Outline.Segments[1].EndPoint.Y);
			p3[1][5] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[2] = new Point[2];
			p3[2][0] = p3[0][0];
			p3[2][1] = p3[0][2];

			// The offset is the largest of the three overall spans, and the same value goes to all
			// three calls. For example, widths 300 and 200 and a height of 600 give an offset of
			// 600.
			double offset = p1[1][0].Distance(p1[1][1]);
			offset = Math.Max(offset, p2[1][0].Distance(p2[1][1]));
			offset = Math.Max(offset, p3[2][0].Distance(p3[2][1]));

			// Angles 180, 0 and 270 are passed for the Bounds.Bottom chain, the Bounds.Top chain
			// and the left chain. The first point of level 0 is passed as each chain's reference
			// point.
			DimensionPresenterHelpers.AddDimMultiLevel(p1, p1[0][0], 180, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p2, p2[0][0], 0, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p3, p3[0][0], 270, scene, dimensionPresenterSetup, comp, offset, null);
		}

		/// <summary>
		/// Same layout as the BeamShapeIHaunchChamfer overload, except that both horizontal chains
		/// gain a first level that splits the overall width at x = 0. That gives them three levels
		/// and moves their overall span to index 2.
		/// </summary>
		private static void PresentRegionDim(BeamShapeIHaunchChamferAssym region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double yTop = region.Outline.Bounds.Bottom;
			Point[][] p1 = new Point[3][];
			// Level 0 is the start point, x = 0 and the second-to-last segment end. Its endpoints
			// match those of the six-point level 1, so both levels cover the same total width.
			p1[0] = new Point[] {
				new Point(region.Outline.StartPoint.X, yTop),
				new Point(0, yTop),
				new Point(region.Outline.Segments[region.Outline.Segments.Count() - 2].EndPoint.X, yTop)
			};
			p1[1] = new Point[] {
				new Point(region.Outline.StartPoint.X, yTop),
				new Point(region.Outline.Segments[1].EndPoint.X, yTop),
				new Point(region.Outline.Segments[2].EndPoint.X, yTop),
				new Point(region.Outline.Segments[9].EndPoint.X, yTop),
				new Point(region.Outline.Segments[10].EndPoint.X, yTop),
				new Point(region.Outline.Segments[region.Outline.Segments.Count() - 2].EndPoint.X, yTop),
			};
			p1[2] = new Point[] {
				p1[0][0],
				p1[0][2]
			};

			double yBottom = region.Outline.Bounds.Top;
			Point[][] p2 = new Point[3][];
			// On Bounds.Top the split level puts x = 0 between the ends of segments 4 and 7, which
			// are also the ends of the four-point detail level.
			p2[0] = new Point[] {
				new Point(region.Outline.Segments[4].EndPoint.X, yBottom),
				new Point(0, yBottom),
				new Point(region.Outline.Segments[7].EndPoint.X, yBottom)
			};
			p2[1] = new Point[] {
				new Point(region.Outline.Segments[4].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[3].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[8].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[7].EndPoint.X, yBottom),
			};
			p2[2] = new Point[] {
				p2[0][0],
				p2[0][2]
			};

			Point[][] p3 = new Point[3][];
			double xLeft = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
			p3[0] = new Point[3];
			p3[0][0] = new Point(xLeft, region.Outline.Segments[5].EndPoint.Y);
			p3[0][1] = new Point(xLeft, 0);
			p3[0][2] = new Point(xLeft,  region.Outline.StartPoint.Y);
			p3[1] = new Point[6];
			p3[1][0] = new Point(xLeft, region.Outline.Segments[5].EndPoint.Y);
			p3[1][1] = new Point(xLeft, region.Outline.Segments[4].EndPoint.Y);
			p3[1][2] = new Point(xLeft, region.Outline.Segments[3].EndPoint.Y);
			p3[1][3] = new Point(xLeft, region.Outline.Segments[2].EndPoint.Y);
			p3[1][4] = new Point(xLeft, region.Outline.Segments[1].EndPoint.Y);
			p3[1][5] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[2] = new Point[2];
			p3[2][0] = p3[0][0];
			p3[2][1] = p3[0][2];

			// The overall spans are at index 2 in all three arrays here, because each now has
			// three levels.
			double offset = p1[2][0].Distance(p1[2][1]);
			offset = Math.Max(offset, p2[2][0].Distance(p2[2][1]));
			offset = Math.Max(offset, p3[2][0].Distance(p3[2][1]));

			DimensionPresenterHelpers.AddDimMultiLevel(p1, p1[0][0], 180, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p2, p2[0][0], 0, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p3, p3[0][0], 270, scene, dimensionPresenterSetup, comp, offset, null);
		}

		/// <summary>
		/// Reads both the outline and Openings[0]. The region needs at least one opening with three
		/// or more segments and an outline with at least 11 segments.
		/// </summary>
		private static void PresentRegionDim(BeamShapeBox region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double yTop = region.Outline.Bounds.Bottom;
			Point[][] p1 = new Point[3][];
			p1[0] = new Point[] {
				new Point(region.Outline.Segments[8].EndPoint.X, yTop),
				new Point(0, yTop),
				new Point(region.Outline.Segments[3].EndPoint.X, yTop)
			};
			// The detail level alternates outline and opening x positions: outline ends 8 and 7,
			// opening ends 2 and 1, then outline ends 4 and 3. The parts between the outer and
			// opening edges are measured as consecutive dimensions.
			p1[1] = new Point[] {
				new Point(region.Outline.Segments[8].EndPoint.X, yTop),
				new Point(region.Outline.Segments[7].EndPoint.X, yTop),
				new Point(region.Openings[0].Segments[2].EndPoint.X, yTop),
				new Point(region.Openings[0].Segments[1].EndPoint.X, yTop),
				new Point(region.Outline.Segments[4].EndPoint.X, yTop),
				new Point(region.Outline.Segments[3].EndPoint.X, yTop),
			};
			p1[2] = new Point[] {
				p1[0][0],
				p1[0][2]
			};

			double yBottom = region.Outline.Bounds.Top;
			Point[][] p2 = new Point[2][];
			// The Bounds.Top chain has no x = 0 split. It uses the outline start, the opening
			// start, the end of opening segment 0 and the end of outline segment 0, with level 1
			// as the overall span.
			p2[0] = new Point[] {
				new Point(region.Outline.StartPoint.X, yBottom),
				new Point(region.Openings[0].StartPoint.X, yBottom),
				new Point(region.Openings[0].Segments[0].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[0].EndPoint.X, yBottom),
			};
			p2[1] = new Point[] {
				p2[0][0],
				p2[0][3]
			};

			// The left chain has four levels: a split at y = 0 between the start point and segment
			// 6's end, the opening's heights, the outline's heights at segments 10, 9 and 8, and
			// the overall span.
			Point[][] p3 = new Point[4][];
			double xLeft = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
			p3[0] = new Point[3];
			p3[0][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[0][1] = new Point(xLeft, 0);
			p3[0][2] = new Point(xLeft,  region.Outline.Segments[6].EndPoint.Y);
			p3[1] = new Point[4];
			p3[1][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[1][1] = new Point(xLeft, region.Openings[0].StartPoint.Y);
			p3[1][2] = new Point(xLeft, region.Openings[0].Segments[2].EndPoint.Y);
			p3[1][3] = new Point(xLeft, region.Outline.Segments[6].EndPoint.Y);
			p3[2] = new Point[5];
			p3[2][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[2][1] = new Point(xLeft, region.Outline.Segments[10].EndPoint.Y);
			p3[2][2] = new Point(xLeft, region.Outline.Segments[9].EndPoint.Y);
			p3[2][3] = new Point(xLeft, region.Outline.Segments[8].EndPoint.Y);
			p3[2][4] = new Point(xLeft, region.Outline.Segments[6].EndPoint.Y);
			p3[3] = new Point[2];
			p3[3][0] = p3[0][0];
			p3[3][1] = p3[0][2];

			// p3[3] is used for the left span. It is the overall level, so it gives the
			// overall height.
			double offset = p1[2][0].Distance(p1[2][1]);
			offset = Math.Max(offset, p2[1][0].Distance(p2[1][1]));
			offset = Math.Max(offset, p3[3][0].Distance(p3[3][1]));

			DimensionPresenterHelpers.AddDimMultiLevel(p1, p1[0][0], 180, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p2, p2[0][0], 0, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p3, p3[0][0], 270, scene, dimensionPresenterSetup, comp, offset, null);
		}

		/// <summary>
		/// Same as the BeamShapeBox overload, but the opening is read one segment further on. The
		/// top chain uses opening ends 3 and 2, and the left opening level adds segment 1's end, so
		/// Openings[0] needs at least four segments.
		/// </summary>
		private static void PresentRegionDim(BeamShapeBox1 region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}

			double yTop = region.Outline.Bounds.Bottom;
			Point[][] p1 = new Point[3][];
			p1[0] = new Point[] {
				new Point(region.Outline.Segments[8].EndPoint.X, yTop),
				new Point(0, yTop),
				new Point(region.Outline.Segments[3].EndPoint.X, yTop)
			};
			p1[1] = new Point[] {
				new Point(region.Outline.Segments[8].EndPoint.X, yTop),
				new Point(region.Outline.Segments[7].EndPoint.X, yTop),
				new Point(region.Openings[0].Segments[3].EndPoint.X, yTop),
				new Point(region.Openings[0].Segments[2].EndPoint.X, yTop),
				new Point(region.Outline.Segments[4].EndPoint.X, yTop),
				new Point(region.Outline.Segments[3].EndPoint.X, yTop),
			};
			p1[2] = new Point[] {
				p1[0][0],
				p1[0][2]
			};

			double yBottom = region.Outline.Bounds.Top;
			Point[][] p2 = new Point[2][];
			p2[0] = new Point[] {
				new Point(region.Outline.StartPoint.X, yBottom),
				new Point(region.Openings[0].StartPoint.X, yBottom),
				new Point(region.Openings[0].Segments[0].EndPoint.X, yBottom),
				new Point(region.Outline.Segments[0].EndPoint.X, yBottom),
			};
			p2[1] = new Point[] {
				p2[0][0],
				p2[0][3]
			};

			Point[][] p3 = new Point[4][];
			double xLeft = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
			p3[0] = new Point[3];
			p3[0][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[0][1] = new Point(xLeft, 0);
			p3[0][2] = new Point(xLeft,  region.Outline.Segments[6].EndPoint.Y);
			// This level has five points, one more than in the BeamShapeBox overload, because the
			// opening contributes the ends of both segment 1 and segment 2.
			p3[1] = new Point[5];
			p3[1][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[1][1] = new Point(xLeft, region.Openings[0].StartPoint.Y);
			p3[1][2] = new Point(xLeft, region.Openings[0].Segments[1].EndPoint.Y);
			p3[1][3] = new Point(xLeft, region.Openings[0].Segments[2].EndPoint.Y);
			p3[1][4] = new Point(xLeft, region.Outline.Segments[6].EndPoint.Y);
			p3[2] = new Point[5];
			p3[2][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p3[2][1] = new Point(xLeft, region.Outline.Segments[10].EndPoint.Y);
			p3[2][2] = new Point(xLeft, region.Outline.Segments[9].EndPoint.Y);
			p3[2][3] = new Point(xLeft, region.Outline.Segments[8].EndPoint.Y);
			p3[2][4] = new Point(xLeft, region.Outline.Segments[6].EndPoint.Y);
			p3[3] = new Point[2];
			p3[3][0] = p3[0][0];
			p3[3][1] = p3[0][2];

			double offset = p1[2][0].Distance(p1[2][1]);
			offset = Math.Max(offset, p2[1][0].Distance(p2[1][1]));
			offset = Math.Max(offset, p3[3][0].Distance(p3[3][1]));

			DimensionPresenterHelpers.AddDimMultiLevel(p1, p1[0][0], 180, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p2, p2[0][0], 0, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p3, p3[0][0], 270, scene, dimensionPresenterSetup, comp, offset, null);
		}

		/// <summary>
		/// Builds only two chains, one horizontal and one on the left; there is no chain on the
		/// opposite horizontal edge.
		/// </summary>
		private static void PresentRegionDim(BeamShapeTrevChamferHaunchS region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup.DimLineType != CssDimLineType.Default)
			{
				PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
				return;
			}
			
			// Unlike the other overloads, the single horizontal chain is placed on Bounds.Top
			// rather than Bounds.Bottom.
			double yTop = region.Outline.Bounds.Top;
			Point[][] p1 = new Point[2][];
			// The six x positions are the start point and the ends of segments 7, 6, 3, 2 and 0.
			// Level 1 spans the first and last of them.
			p1[0] = new Point[] {
				new Point(region.Outline.StartPoint.X, yTop),
				new Point(region.Outline.Segments[7].EndPoint.X, yTop),
				new Point(region.Outline.Segments[6].EndPoint.X, yTop),
				new Point(region.Outline.Segments[3].EndPoint.X, yTop),
				new Point(region.Outline.Segments[2].EndPoint.X, yTop),
				new Point(region.Outline.Segments[0].EndPoint.X, yTop)
			};
			p1[1] = new Point[] {
				p1[0][0],
				p1[0][5]
			};

			Point[][] p2 = new Point[3][];
			double xLeft = Math.Min(region.Outline.StartPoint.X, region.Outline.Segments.OrderBy(s => s.EndPoint.X).First().EndPoint.X);
			p2[0] = new Point[3];
			p2[0][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p2[0][1] = new Point(xLeft, 0);
			p2[0][2] = new Point(xLeft,  region.Outline.Segments[4].EndPoint.Y);
			// Level 1 walks the ends of segments 1 to 4 after the start point, while level 0
			// splits the same height at y = 0.
			p2[1] = new Point[5];
			p2[1][0] = new Point(xLeft, region.Outline.StartPoint.Y);
			p2[1][1] = new Point(xLeft, region.Outline.Segments[1].EndPoint.Y);
			p2[1][2] = new Point(xLeft, region.Outline.Segments[2].EndPoint.Y);
			p2[1][3] = new Point(xLeft, region.Outline.Segments[3].EndPoint.Y);
			p2[1][4] = new Point(xLeft, region.Outline.Segments[4].EndPoint.Y);
			p2[2] = new Point[2];
			p2[2][0] = p2[0][0];
			p2[2][1] = p2[0][2];

			// With only two chains, the offset is the larger of the horizontal span and the
			// vertical span.
			double offset = p1[1][0].Distance(p1[1][1]);
			offset = Math.Max(offset, p2[2][0].Distance(p2[2][1]));

			// The horizontal chain's angle depends on LcsRotation: it is 0 when IsZero(0.001)
			// holds, otherwise 180. A rotation of 90 gives 180. The left chain keeps 270 in both
			// cases.
			double angle = dimensionPresenterSetup.LcsRotation.IsZero(0.001) ? 0 : 180;
			DimensionPresenterHelpers.AddDimMultiLevel(p1, p1[0][0], angle, scene, dimensionPresenterSetup, comp, offset, null);
			DimensionPresenterHelpers.AddDimMultiLevel(p2, p2[0][0], 270, scene, dimensionPresenterSetup, comp, offset, null);
		}
	}
}
