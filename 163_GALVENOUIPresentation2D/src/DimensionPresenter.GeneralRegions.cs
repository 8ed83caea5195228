/*
 * Adds dimension lines for 2D cross-section regions to a Scene2D. PresentRegionDim rotates a
 * region by the setup's LCS rotation and passes it to the overload for its runtime shape type; a
 * region matching none of the tested types gets dimensions of its bounding rectangle from
 * PresentRegionDimGeneral. PresentRegionDimGrid builds the same bounding-box dimensions into
 * separate horizontal and vertical scenes and arranges them with the cross-section scene in a 2x2
 * block grid. The paired-section methods (two channels, two angles, two I-sections) take dimension
 * points from fixed segment indices of the two component outlines. Two helpers return a centre of
 * gravity, either computed from the geometry or read from stored characteristics.
 */
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Geometry2D.Shapes.Steel;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Presentation2D;

public partial class DimensionPresenter
{
	/// <summary>
	/// Tests the rotated region against each shape type in turn and returns after the first match,
	/// so the order of the tests decides which overload handles a region that matches several
	/// types. Each call passes the typed variable, so the overload is chosen by that static type.
	/// Rectangle2D is tested last, just before the general fallback.
	/// </summary>
	private static void PresentRegionDim(CI.Geometry2D.IRegion2D region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
	{
		// The type tests run on the transformed region, so the branch is decided by the runtime
		// type TranformRegion returns, not by the type of the argument.
		CI.Geometry2D.IRegion2D iRegion2D = CrossSectionPresenter.TranformRegion(region, dimensionPresenterSetup.LcsRotation);
		Rectangle2DHollow rectangle2DHollow = iRegion2D as Rectangle2DHollow;
		if (rectangle2DHollow != null)
		{
			PresentRegionDim(rectangle2DHollow, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is Trapezoid1 trapezoid)
		{
			PresentRegionDim(trapezoid, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeTBase shapeT)
		{
			PresentRegionDim(shapeT, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeTChamferBase shapeTCham)
		{
			PresentRegionDim(shapeTCham, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is BeamShapeIHaunchChamfer bsI)
		{
			PresentRegionDim(bsI, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is BeamShapeIHaunchChamferAssym bsIasym)
		{
			PresentRegionDim(bsIasym, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is BeamShapeBox bsBox)
		{
			PresentRegionDim(bsBox, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is BeamShapeBox1 bsBox2)
		{
			PresentRegionDim(bsBox2, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is BeamShapeTrevChamferHaunchS bsTSasym)
		{
			PresentRegionDim(bsTSasym, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is BeamShapeTrevChamferHaunchD bsTSD)
		{
			PresentRegionDim(bsTSD, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeTrevBase shapeTrev)
		{
			PresentRegionDim(shapeTrev, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeTTBase shapeTT)
		{
			PresentRegionDim(shapeTT, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeIBase shapeI)
		{
			PresentRegionDim(shapeI, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeL shapeL)
		{
			PresentRegionDim(shapeL, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeLl shapeLl)
		{
			PresentRegionDim(shapeLl, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeO shapeO)
		{
			PresentRegionDim(shapeO, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeOHollow shapeOHollow)
		{
			PresentRegionDim(shapeOHollow, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeOval shapeOval)
		{
			PresentRegionDim(shapeOval, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CssSteelShapeIrec irec)
		{
			PresentRegionDim(irec, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CssSteelChannel channel)
		{
			PresentRegionDim(channel, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CssSteelAngle angle)
		{
			PresentRegionDim(angle, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CssSteelCircularHollow shape)
		{
			PresentRegionDim(shape, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CssSteelShapeTrec trec)
		{
			PresentRegionDim(trec, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CssSteelRectangularHollow rectangularHollow)
		{
			PresentRegionDim(rectangularHollow, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeU shapeU)
		{
			PresentRegionDim(shapeU, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is BeamShapeRevU revU)
		{
			PresentRegionDim(revU, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeZ shapeZ)
		{
			PresentRegionDim(shapeZ, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is ShapeS shapeS)
		{
			PresentRegionDim(shapeS, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is RectOnTrapezoidSheet rectOnTrapezoidSheet)
		{
			PresentRegionDim(rectOnTrapezoidSheet, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CellOne cellOne)
		{
			PresentRegionDim(cellOne, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is CellTwo cellTwo)
		{
			PresentRegionDim(cellTwo, comp, scene, dimensionPresenterSetup);
			return;
		}
		if (iRegion2D is Rectangle2D rectangle)
		{
			PresentRegionDim(rectangle, comp, scene, dimensionPresenterSetup);
			return;
		}
		// No tested type matched, so only the outline's bounding rectangle is dimensioned.
		PresentRegionDimGeneral(iRegion2D, comp, scene, dimensionPresenterSetup);
	}

	/// <summary>
	/// Dimensions the bounding rectangle of the region's outline, transformed with rotation 0.0: a
	/// width chain along the top edge, then a height chain along the left edge. The multi-level and
	/// three-point forms both split the extent at the coordinate origin. Each helper call receives
	/// the larger of height and width as its last argument.
	/// </summary>
	private static void PresentRegionDimGeneral(CI.Geometry2D.IRegion2D region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
	{
		Rect outline = CrossSectionPresenter.TranformRegion(region, 0.0).Outline.Bounds;
		// A single overall width is used when the left or right edge lies on x = 0, because
		// splitting there would give a zero-length part. It is also used when the setup asks for
		// one level.
		if (outline.Left.IsZero() || outline.Right.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.OneLevel)
		{
			DimensionPresenterHelpers.AddDimH(outline.TopLeft, outline.TopRight, false, scene, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
		}
		else if (dimensionPresenterSetup.DimLineType == CssDimLineType.MultiLevel)
		{
			// The first level runs from the left edge to x = 0, and the second level gives the
			// full width. Top-left and top-right share Y, so their average is the top edge.
			// Example: with Left = -50, Right = 50 and Top = -100, the levels are
			// (-50,-100)-(0,-100) and (-50,-100)-(50,-100).
			Point[][] pts = new Point[2][];
			pts[0] = new Point[2]
			{
				outline.TopLeft,
				new Point(0.0, (outline.TopLeft.Y + outline.TopRight.Y) / 2.0)
			};
			pts[1] = new Point[2] { outline.TopLeft, outline.TopRight };
			// Angle 0.0 marks this as the horizontal multi-level chain; the vertical one below
			// passes 270.0.
			DimensionPresenterHelpers.AddDimMultiLevel(pts, pts[0][0], 0.0, scene, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
		}
		else
		{
			// For any other line type there is one three-point chain, left edge, origin x and
			// right edge, so both part widths appear on the same line.
			DimensionPresenterHelpers.AddDimH(new Point[3]
			{
				outline.TopLeft,
				new Point(0.0, (outline.TopLeft.Y + outline.TopRight.Y) / 2.0),
				outline.TopRight
			}, false, scene, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
		}
		// Regions of type ShapeO or ShapeOHollow get only the width dimension and no height chain.
		if (!(region is ShapeO) && !(region is ShapeOHollow))
		{
			if (outline.Top.IsZero() || outline.Bottom.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.OneLevel)
			{
				DimensionPresenterHelpers.AddDimV(outline.TopLeft, outline.BottomLeft, false, scene, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
			}
			else if (dimensionPresenterSetup.DimLineType == CssDimLineType.MultiLevel)
			{
				// This mirrors the horizontal case. The first level runs from the top edge to y =
				// 0 at the left edge's X, and the second gives the full height.
				Point[][] pts = new Point[2][];
				pts[0] = new Point[2]
				{
					outline.TopLeft,
					new Point((outline.TopLeft.X + outline.BottomLeft.X) / 2.0, 0.0)
				};
				pts[1] = new Point[2] { outline.TopLeft, outline.BottomLeft };
				DimensionPresenterHelpers.AddDimMultiLevel(pts, pts[0][0], 270.0, scene, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
			}
			else
			{
				DimensionPresenterHelpers.AddDimV(new Point[3]
				{
					outline.TopLeft,
					new Point((outline.TopLeft.X + outline.BottomLeft.X) / 2.0, 0.0),
					outline.BottomLeft
				}, false, scene, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
			}
		}
	}

	/// <summary>
	/// Builds the same bounding-box dimensions as PresentRegionDimGeneral, but it uses the region's
	/// own outline bounds without transforming them. It puts the width and height chains into two
	/// new scenes and returns a new scene on the "Dimension lines" layer that holds them in a grid
	/// with sceneCss.
	/// </summary>
	private static Scene2D PresentRegionDimGrid(Region2D region, object comp, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
	{
		Rect outline = region.Outline.Bounds;
		Scene2D horizontalDims = new Scene2D();
		if (outline.Left.IsZero() || outline.Right.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.OneLevel)
		{
			DimensionPresenterHelpers.AddDimH(outline.TopLeft, outline.TopRight, false, horizontalDims, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
		}
		else if (dimensionPresenterSetup.DimLineType == CssDimLineType.MultiLevel)
		{
			Point[][] pts = new Point[2][];
			pts[0] = new Point[2]
			{
				outline.TopLeft,
				new Point(0.0, (outline.TopLeft.Y + outline.TopRight.Y) / 2.0)
			};
			pts[1] = new Point[2] { outline.TopLeft, outline.TopRight };
			DimensionPresenterHelpers.AddDimMultiLevel(pts, pts[0][0], 0.0, horizontalDims, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
		}
		else
		{
			DimensionPresenterHelpers.AddDimH(new Point[3]
			{
				outline.TopLeft,
				new Point(0.0, (outline.TopLeft.Y + outline.TopRight.Y) / 2.0),
				outline.TopRight
			}, false, horizontalDims, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
		}
		Scene2D verticalDims = new Scene2D();
		if (!(region is ShapeO) && !(region is ShapeOHollow))
		{
			if (outline.Top.IsZero() || outline.Bottom.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.OneLevel)
			{
				// Unlike the general method, the one-level vertical dimension here passes true for
				// the boolean argument, while every other call in this file passes false.
				DimensionPresenterHelpers.AddDimV(outline.TopLeft, outline.BottomLeft, true, verticalDims, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
			}
			else if (dimensionPresenterSetup.DimLineType == CssDimLineType.MultiLevel)
			{
				Point[][] pts = new Point[2][];
				pts[0] = new Point[2]
				{
					outline.TopLeft,
					new Point((outline.TopLeft.X + outline.BottomLeft.X) / 2.0, 0.0)
				};
				pts[1] = new Point[2] { outline.TopLeft, outline.BottomLeft };
				DimensionPresenterHelpers.AddDimMultiLevel(pts, pts[0][0], 270.0, verticalDims, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
			}
			else
			{
				DimensionPresenterHelpers.AddDimV(new Point[3]
				{
					outline.TopLeft,
					new Point((outline.TopLeft.X + outline.BottomLeft.X) / 2.0, 0.0),
					outline.BottomLeft
				}, false, verticalDims, dimensionPresenterSetup, comp, Math.Max(outline.Height, outline.Width));
			}
		}
		// Grid layout: the top row holds the width dimensions and then the cross-section, and the
		// bottom row has an empty cell and then the height dimensions. The horizontal chain
		// therefore sits in the column of the section, and the vertical chain sits in the row
		// below it.
		Scene2D[,] rows = new Scene2D[2, 2]
		{
			{ horizontalDims, sceneCss },
			{ null, verticalDims }
		};
		Scene2D gridScene = new Scene2D
		{
			LayerName = "Dimension lines"
		};
		gridScene.AddBlockInsertGrid(rows, 0.0, default(Point), -0.001, null);
		return gridScene;
	}

	private static Point GetCenterOfGravity(CI.Geometry2D.IRegion2D region)
	{
		// Computes the section characteristics of the region geometry and takes the centroid
		// coordinates Cgx and Cgy from the result.
		CI.Geometry2D.Characteristics.Characteristics characteristics = new Region2DCharacteristics().Calculate(region);
		return new Point(characteristics.Cgx, characteristics.Cgy);
	}

	private static Point GetCentreOfGravity(GALVENO.StructModel.Libraries.CrossSection.ICrossSection css)
	{
		// Returns the stored centroid only when the section and its characteristics exist and
		// neither coordinate is NaN. In every other case it returns default(Point), which is
		// (0,0).
		if (css != null && css.CssCharact != null && !double.IsNaN(css.CssCharact.Cgx) && !double.IsNaN(css.CssCharact.Cgy))
		{
			return new Point(css.CssCharact.Cgx, css.CssCharact.Cgy);
		}
		return default(Point);
	}

	private static void PresentCrossSection2UDim(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
	{
		// Precondition: components 0 and 1 must both have CssSteelChannel geometry, and each
		// outline must have at least 12 segments. Otherwise a cast yields null or a segment index
		// is out of range, and the member access throws.
		CssSteelChannel channel = crossSection.Components.Items[0].Geometry as CssSteelChannel;
		CssSteelChannel steelChannel = crossSection.Components.Items[1].Geometry as CssSteelChannel;
		// All four top points use the top of the second channel's bounds, so the chain is one
		// straight horizontal line across both channels. Its points are the second channel's start
		// and segment 0 end, then the first channel's segment 9 end and start.
		double top = steelChannel.Outline.Bounds.Top;
		Point[] topPoints = new Point[4];
		topPoints.SetValue(new Point(steelChannel.Outline.StartPoint.X, top), 0);
		topPoints.SetValue(new Point(steelChannel.Outline.Segments[0].EndPoint.X, top), 1);
		topPoints.SetValue(new Point(channel.Outline.Segments[9].EndPoint.X, top), 2);
		topPoints.SetValue(new Point(channel.Outline.StartPoint.X, top), 3);
		Point[] bottomPoints = new Point[4];
		// The height chain is drawn at one X, with its two inner points one flange thickness Tf
		// from the ends. The offset signs are swapped between CrossSection2Uc and other pairs.
		// Example for CrossSection2Uc: segment 0 end Y = 0, segment 9 end Y = 200 and Tf = 10 give
		// Y values 0, 10, 190 and 200.
		if (crossSection is CrossSection2Uc)
		{
			double x = steelChannel.Outline.StartPoint.X;
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[0].EndPoint.Y), 0);
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[0].EndPoint.Y + steelChannel.Tf), 1);
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[9].EndPoint.Y - steelChannel.Tf), 2);
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[9].EndPoint.Y), 3);
		}
		else
		{
			double x = steelChannel.Outline.Segments[0].EndPoint.X;
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[0].EndPoint.Y), 0);
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[0].EndPoint.Y - steelChannel.Tf), 1);
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[9].EndPoint.Y + steelChannel.Tf), 2);
			bottomPoints.SetValue(new Point(x, steelChannel.Outline.Segments[9].EndPoint.Y), 3);
		}
		// The web dimension is drawn halfway between the start Y and segment 9's end Y, from
		// segment 11's end X to segment 5's end X.
		double midY = (steelChannel.Outline.Segments[9].EndPoint.Y + steelChannel.Outline.StartPoint.Y) / 2.0;
		Point[] webPoints = new Point[2];
		webPoints.SetValue(new Point(steelChannel.Outline.Segments[11].EndPoint.X, midY), 0);
		webPoints.SetValue(new Point(steelChannel.Outline.Segments[5].EndPoint.X, midY), 1);
		// The overall top span and bottom span are compared, and the larger is passed to all three
		// helper calls, so they share one length value.
		double maxLength = Extension.Distance(topPoints[0], topPoints[3]);
		maxLength = Math.Max(maxLength, Extension.Distance(bottomPoints[0], bottomPoints[3]));
		DimensionPresenterHelpers.AddDimH(topPoints, false, scene, dimensionPresenterSetup, null, maxLength);
		DimensionPresenterHelpers.AddDimV(bottomPoints, false, scene, dimensionPresenterSetup, null, maxLength);
		// The web dimension is aligned with Scene2D.DimAlign.Midle, while the outer chains use the
		// default alignment.
		DimensionPresenterHelpers.AddDimH(webPoints[0], webPoints[1], false, scene, dimensionPresenterSetup, null, maxLength, Scene2D.DimAlign.Midle);
	}

	private static void PresentCrossSection2LDim(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
	{
		PairCrossSection pairCrossSection = crossSection as PairCrossSection;
		// Precondition: the section must be a PairCrossSection whose first two components are
		// CssSteelAngle, or a null reference is dereferenced. The larger of the first angle's
		// depth and width is used as the size for both chains.
		double maxSize = Math.Max((pairCrossSection.Components.Items[0].Geometry as CssSteelAngle).Depth, (pairCrossSection.Components.Items[0].Geometry as CssSteelAngle).Width);
		CssSteelAngle angle = crossSection.Components.Items[0].Geometry as CssSteelAngle;
		CssSteelAngle steelAngle = crossSection.Components.Items[1].Geometry as CssSteelAngle;
		// The vertical chain is placed at the first angle's segment 0 end X for CrossSection2Lt,
		// and at the second angle's start X for other pairs.
		double dimX = (crossSection is CrossSection2Lt) ? angle.Outline.Segments[0].EndPoint.X : steelAngle.Outline.StartPoint.X;
		Point[] pointsL = new Point[3];
		// The three chain points take their Y values from the first angle's start, segment 3 end
		// and segment 7 end, which splits its height into two parts.
		pointsL.SetValue(new Point(dimX, angle.Outline.StartPoint.Y), 0);
		pointsL.SetValue(new Point(dimX, angle.Outline.Segments[3].EndPoint.Y), 1);
		pointsL.SetValue(new Point(dimX, angle.Outline.Segments[7].EndPoint.Y), 2);
		DimensionPresenterHelpers.AddDimV(pointsL, false, scene, dimensionPresenterSetup, null, maxSize);
		Rect bounds = angle.Outline.Bounds;
		Rect2D rotCrossSectionBoundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection);
		// Twice half the spacing equals DistDimLines, so both limits are the boundary edge plus
		// one dimension-line spacing. The chain Y is the smaller of the angle's top and minus half
		// the smaller limit. Example: Top = -50, Right = 100, boundary Top = 40 and DistDimLines =
		// 20 give limits 120 and 60, a candidate of -30, and dimY = -50.
		double halfDist = dimensionPresenterSetup.DistDimLines / 2.0;
		double right = rotCrossSectionBoundary.Right + 2.0 * halfDist;
		double topLimit = rotCrossSectionBoundary.Top + 2.0 * halfDist;
		double dimY = Math.Min(bounds.Top, 0.0 - Math.Min(right, topLimit) / 2.0);
		Point[] topPoints = new Point[4];
		// Each angle contributes its leg span from start to segment 0 end, ordered by Min and Max
		// within that angle. The chain order across the two angles follows the component order.
		topPoints.SetValue(new Point(Math.Min(angle.Outline.StartPoint.X, angle.Outline.Segments[0].EndPoint.X), dimY), 0);
		topPoints.SetValue(new Point(Math.Max(angle.Outline.StartPoint.X, angle.Outline.Segments[0].EndPoint.X), dimY), 1);
		topPoints.SetValue(new Point(Math.Min(steelAngle.Outline.StartPoint.X, steelAngle.Outline.Segments[0].EndPoint.X), dimY), 2);
		topPoints.SetValue(new Point(Math.Max(steelAngle.Outline.StartPoint.X, steelAngle.Outline.Segments[0].EndPoint.X), dimY), 3);
		DimensionPresenterHelpers.AddDimH(topPoints, false, scene, dimensionPresenterSetup, null, maxSize);
	}

	private static void PresentCrossSection2IDim(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
	{
		// Precondition: components 0 and 1 must both be CssSteelShapeIrec, and the outlines must
		// have at least 19 segments, because segment index 18 is read.
		CssSteelShapeIrec irec = crossSection.Components.Items[0].Geometry as CssSteelShapeIrec;
		CssSteelShapeIrec irec2 = crossSection.Components.Items[1].Geometry as CssSteelShapeIrec;
		double top = irec2.Outline.Bounds.Top;
		// The top chain lies at the second section's top. It starts with the second section's
		// start and segment 18 end, and then takes the first section's segment 8 and segment 9 end
		// X values.
		Point[] topPoints = new Point[4]
		{
			new Point(irec2.Outline.StartPoint.X, top),
			new Point(irec2.Outline.Segments[18].EndPoint.X, top),
			default(Point),
			default(Point)
		};
		topPoints.SetValue(new Point(irec.Outline.Segments[8].EndPoint.X, irec2.Outline.Bounds.Top), 2);
		topPoints.SetValue(new Point(irec.Outline.Segments[9].EndPoint.X, irec2.Outline.Bounds.Top), 3);
		Point[] bottomPoints = new Point[4];
		double x = irec2.Outline.StartPoint.X;
		// The height chain is drawn at the second section's start X, from segment 18's end to
		// segment 8's end, with inner points one flange thickness inside each end. Example: Y
		// values 300 and 0 with a flange thickness of 12 give 300, 288, 12 and 0.
		bottomPoints.SetValue(new Point(x, irec2.Outline.Segments[18].EndPoint.Y), 0);
		bottomPoints.SetValue(new Point(x, irec2.Outline.Segments[18].EndPoint.Y - irec2.FlangeThickness), 1);
		bottomPoints.SetValue(new Point(x, irec2.Outline.Segments[8].EndPoint.Y + irec2.FlangeThickness), 2);
		bottomPoints.SetValue(new Point(x, irec2.Outline.Segments[8].EndPoint.Y), 3);
		// The web dimension sits midway between the Y values of segments 14 and 5, and spans from
		// segment 4's end X to segment 14's end X.
		double midY = (irec2.Outline.Segments[14].EndPoint.Y + irec2.Outline.Segments[5].EndPoint.Y) / 2.0;
		Point[] webPoints = new Point[2];
		webPoints.SetValue(new Point(irec2.Outline.Segments[4].EndPoint.X, midY), 0);
		webPoints.SetValue(new Point(irec2.Outline.Segments[14].EndPoint.X, midY), 1);
		double maxLength = Extension.Distance(topPoints[0], topPoints[3]);
		maxLength = Math.Max(maxLength, Extension.Distance(bottomPoints[0], bottomPoints[3]));
		// Unlike the channel pair, the web length also counts toward the shared maximum passed to
		// all three dimensions.
		maxLength = Math.Max(maxLength, Extension.Distance(webPoints[0], webPoints[1]));
		DimensionPresenterHelpers.AddDimH(topPoints, false, scene, dimensionPresenterSetup, null, maxLength);
		DimensionPresenterHelpers.AddDimV(bottomPoints, false, scene, dimensionPresenterSetup, null, maxLength);
		DimensionPresenterHelpers.AddDimH(webPoints[0], webPoints[1], false, scene, dimensionPresenterSetup, null, maxLength, Scene2D.DimAlign.Midle);
	}
}
