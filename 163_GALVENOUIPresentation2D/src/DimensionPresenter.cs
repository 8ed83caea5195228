/*
 * Adds dimension lines to a Scene2D for several built-up steel box cross sections and for two
 * kinds of cell regions. Most box methods cast the cross section to its concrete type and read
 * corner points from component outlines at fixed segment indices. They then project those points
 * onto a shared baseline, usually an edge of the unrotated boundary, and pass the resulting chains
 * to DimensionPresenterHelpers with a largest characteristic length. The cell methods either hand
 * off to the Region2D overload or draw outer heights, stacked inset widths, inner vertical
 * dimensions and labels, in that order. No state is kept between calls.
 */
using CI.Common.CrossSection;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using CI.GiCL2D;
using CI.Math;
using CI.Presentation2D.Extensions;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Presentation2D
{
  public partial class DimensionPresenter
  {

    /// <summary>
    /// Draws a six-point horizontal chain along the bottom edge, a two-point chain along the top
    /// edge and a four-point vertical chain on the left edge. It assumes the components are ordered
    /// top, left, bottom, right plate, and that each outline has at least three segments.
    /// </summary>
    private static void PresentCrossSectionBoxFl(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {

      // The boundary is taken at rotation 0, so the dimension baselines sit on the section's own
      // bottom, top and left edges.
      Rect2D bounds = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);
      
      // The cross section must really be a CrossSectionBoxFl: otherwise the as-cast yields null
      // and the next line throws.
      CrossSectionBoxFl crossSectionBoxFl = crossSection as CrossSectionBoxFl;
      // The largest length is the greater of the overall height (web plus both flange thicknesses)
      // and the wider flange. Example: web 400, flanges 20 and 20, widths 300 and 250 gives
      // max(440, 300) = 440.
      double lengthMax = System.Math.Max(crossSectionBoxFl.WebHeight + crossSectionBoxFl.UpperFlangeThickness + crossSectionBoxFl.BottomFlangeThickness, System.Math.Max(crossSectionBoxFl.BottomFlangeWidth, crossSectionBoxFl.UpperFlangeWidth));

      // The component outlines are taken by position only, so any change in the order of
      // Components.Items shifts every dimension below.
      IPolyLine2D topFlangeLeft = crossSection.Components.Items[0].Geometry.Outline;
      IPolyLine2D leftFlangeLeft = crossSection.Components.Items[1].Geometry.Outline;
      IPolyLine2D botFlangeLeft = crossSection.Components.Items[2].Geometry.Outline;
      IPolyLine2D rightFlangeLeft = crossSection.Components.Items[3].Geometry.Outline;
      
      // Every x taken from the plate outlines is moved onto the bottom edge, so the chain measures
      // only horizontal offsets between plate edges.
      double y = bounds.Bottom;
      Point[] pointsB = new Point[] { new Point(leftFlangeLeft.StartPoint.X, y),
      new Point(botFlangeLeft.Segments[2].EndPoint.X, y),
      new Point(botFlangeLeft.StartPoint.X, y), 
      new Point(rightFlangeLeft.Segments[2].EndPoint.X, y),
      new Point(rightFlangeLeft.StartPoint.X, y), 
      new Point(leftFlangeLeft.Segments[0].EndPoint.X, y)};
      // The false flag and the later true flag for the top chain select which side of the baseline
      // each chain is drawn on.
      DimensionPresenterHelpers.AddDimH(pointsB, false, scene, dimensionPresenterSetup, null, lengthMax);

      // The top chain only spans the top plate, from its start point to the end of its second
      // segment.
      y = bounds.Top;
      Point[] pointsA = new Point[] { new Point(topFlangeLeft.StartPoint.X, y), new Point(topFlangeLeft.Segments[1].EndPoint.X, y)};
      DimensionPresenterHelpers.AddDimH(pointsA, true, scene, dimensionPresenterSetup, null, lengthMax);
      
      // The vertical chain pairs the left plate's extent with the top plate's extent, all moved
      // onto the left edge.
      double x = bounds.Left;
      Point[] pointsV = new Point[] { new Point(x, leftFlangeLeft.StartPoint.Y), 
        new Point(x, leftFlangeLeft.Segments[1].EndPoint.Y),
      new Point(x, topFlangeLeft.StartPoint.Y), 
      new Point(x, topFlangeLeft.Segments[1].EndPoint.Y)};
      DimensionPresenterHelpers.AddDimV(pointsV, false, scene, dimensionPresenterSetup, null, lengthMax);
    }

    /// <summary>
    /// Same layout as the flange variant, but the bottom chain is bounded by the top plate's two x
    /// values instead of the left plate's. The vertical chain gets an extra first point at the
    /// bottom plate, and no top chain is drawn.
    /// </summary>
    private static void PresentCrossSectionBoxWeb(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {

      Rect2D bounds = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);

      CrossSectionBoxWeb crossSectionBoxWeb = crossSection as CrossSectionBoxWeb;
      // Uses the same formula as the flange variant, so the cross section must be a
      // CrossSectionBoxWeb for this cast to succeed.
      double lengthMax = System.Math.Max(crossSectionBoxWeb.WebHeight + crossSectionBoxWeb.UpperFlangeThickness + crossSectionBoxWeb.BottomFlangeThickness, System.Math.Max(crossSectionBoxWeb.BottomFlangeWidth, crossSectionBoxWeb.UpperFlangeWidth));

      IPolyLine2D topFlangeLeft = crossSection.Components.Items[0].Geometry.Outline;
      IPolyLine2D leftFlangeLeft = crossSection.Components.Items[1].Geometry.Outline;
      IPolyLine2D botFlangeLeft = crossSection.Components.Items[2].Geometry.Outline;
      IPolyLine2D rightFlangeLeft = crossSection.Components.Items[3].Geometry.Outline;

      double y = bounds.Bottom;
      Point[] pointsB = new Point[] { new Point(topFlangeLeft.Segments[1].EndPoint.X, y),
            new Point(botFlangeLeft.Segments[2].EndPoint.X, y),
            new Point(botFlangeLeft.StartPoint.X, y), 
            new Point(rightFlangeLeft.Segments[2].EndPoint.X, y),
            new Point(rightFlangeLeft.StartPoint.X, y), 
            new Point(topFlangeLeft.StartPoint.X, y)};
      DimensionPresenterHelpers.AddDimH(pointsB, false, scene, dimensionPresenterSetup, null, lengthMax);

      double x = bounds.Left;
      // The first point adds the bottom plate's level below the left plate's two ends, so the
      // chain runs from the bottom plate up through the top plate.
      Point[] pointsV = new Point[] { new Point(x, botFlangeLeft.Segments[2].EndPoint.Y), new Point(x, leftFlangeLeft.StartPoint.Y), 
        new Point(x, leftFlangeLeft.Segments[1].EndPoint.Y),
      new Point(x, topFlangeLeft.StartPoint.Y), 
      new Point(x, topFlangeLeft.Segments[1].EndPoint.Y)};
      DimensionPresenterHelpers.AddDimV(pointsV, false, scene, dimensionPresenterSetup, null, lengthMax);
    }

    private static void PresentCrossSectionBox2I(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {
      // Component 0 must also be a CssSteelShapeIrec, because its FlangeThickness is read through
      // an as-cast further down.
      IRegion2D profile1 = crossSection.Components.Items[0].Geometry;
      IRegion2D profile2 = crossSection.Components.Items[1].Geometry;

      // Three points along the top of the first profile: the second profile's start x, then the
      // first profile's start x and the end of its segment 18.
      Point[] pointsH = new Point[3];
      double y = profile1.Outline.Bounds.Top;
      pointsH[0] = new Point(profile2.Outline.StartPoint.X, y);
      pointsH[1] = new Point(profile1.Outline.StartPoint.X, y);
      pointsH[2] = new Point(profile1.Outline.Segments[18].EndPoint.X, y);

      Point[] pointsV = new Point[4];
      // These x values are negated, which places the vertical chain on the opposite side of the
      // origin from segments 18 and 9 of the first profile.
      pointsV[0] = new Point(-profile1.Outline.Segments[18].EndPoint.X, profile1.Outline.Segments[18].EndPoint.Y);
      // The inner flange faces are found by stepping one flange thickness in from the segment
      // ends: down from segment 18 and up from segment 9.
      pointsV[1] = new Point(-profile1.Outline.Segments[18].EndPoint.X, profile1.Outline.Segments[18].EndPoint.Y - (profile1 as CssSteelShapeIrec).FlangeThickness);
      pointsV[2] = new Point(-profile1.Outline.Segments[9].EndPoint.X,profile1.Outline.Segments[9].EndPoint.Y + (profile1 as CssSteelShapeIrec).FlangeThickness);
      pointsV[3] = new Point(-profile1.Outline.Segments[9].EndPoint.X, profile1.Outline.Segments[9].EndPoint.Y );

      // The inner width is measured halfway between the y of segments 14 and 5, so its dimension
      // line crosses the opening rather than sitting on a flange.
      double tempY = (profile1.Outline.Segments[14].EndPoint.Y + profile1.Outline.Segments[5].EndPoint.Y) / 2;
      Point[] pointsH2 = new Point[2];
      pointsH2[0] = new Point(profile1.Outline.Segments[4].EndPoint.X, tempY);
      pointsH2[1] = new Point(profile1.Outline.Segments[14].EndPoint.X, tempY);


      // A single largest length is shared by all three dimensions: the greatest of the overall
      // width, the full vertical extent and the inner width.
      double lenHMax = pointsH[0].Distance(pointsH[2]);
      lenHMax = System.Math.Max(lenHMax, pointsV[0].Distance(pointsV[3]));
      lenHMax = System.Math.Max(lenHMax, pointsH2[0].Distance(pointsH2[1]));

      DimensionPresenterHelpers.AddDimH(pointsH, false, scene, dimensionPresenterSetup, null, lenHMax);
      DimensionPresenterHelpers.AddDimV(pointsV, false, scene, dimensionPresenterSetup, null, lenHMax);
      // This overload takes the two end points directly and aligns the dimension text to the
      // bottom.
      DimensionPresenterHelpers.AddDimH(pointsH2[0], pointsH2[1], false, scene, dimensionPresenterSetup, null, lenHMax, Scene2D.DimAlign.Bottom);

    }

    /// <summary>
    /// Dimensions a section of two channels: the widths along the second channel's start level and
    /// the vertical chain down its start edge. Both components must be CssSteelChannel, or the
    /// reads below throw.
    /// </summary>
    private static void PresentCrossSectionBox2U(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {
      CssSteelChannel profile1 = crossSection.Components.Items[0].Geometry as CssSteelChannel;
      CssSteelChannel profile2 = crossSection.Components.Items[1].Geometry as CssSteelChannel;
      
      var crossSecBox2U = crossSection as CrossSectionBox2U;
      // The largest length comes from the first channel only, the greater of its depth and width.
      double maxLength = System.Math.Max((crossSecBox2U.Components.Items[0].Geometry as CssSteelChannel).Depth, (crossSecBox2U.Components.Items[0].Geometry as CssSteelChannel).Width);
      
      Point[] pointsV = new Point[4];
      // All four vertical points share the second channel's start x and take the y of segments 0,
      // 3, 6 and 9.
      double x = profile2.Outline.StartPoint.X;
      pointsV[0] = new Point(x, profile2.Outline.Segments[0].EndPoint.Y);
      pointsV[1] = new Point(x, profile2.Outline.Segments[3].EndPoint.Y);
      pointsV[2] = new Point(x, profile2.Outline.Segments[6].EndPoint.Y);
      pointsV[3] = new Point(x, profile2.Outline.Segments[9].EndPoint.Y);
      double tempY = (profile2.Outline.Segments[8].EndPoint.Y + profile2.Outline.StartPoint.Y) / 2;
      Point[] pointsH = new Point[2];
      pointsH[0] = new Point(profile2.Outline.Segments[8].EndPoint.X, tempY);
      pointsH[1] = new Point(profile2.Outline.Segments[3].EndPoint.X, tempY);


      // Although named as vertical, this chain is horizontal: it joins the second channel's start
      // and first-segment end to the first channel's start, all at the second channel's start y.
      Point[] pointsGlobalV = new Point[3];
      double y = profile2.Outline.StartPoint.Y;
      pointsGlobalV[0] = new Point(profile2.Outline.StartPoint.X, y);
      pointsGlobalV[1] = new Point(profile2.Outline.Segments[0].EndPoint.X, y);
      pointsGlobalV[2] = new Point(profile1.Outline.StartPoint.X, y);


      DimensionPresenterHelpers.AddDimH(pointsGlobalV, false, scene, dimensionPresenterSetup, null, maxLength);
      DimensionPresenterHelpers.AddDimV(pointsV, false, scene, dimensionPresenterSetup, null, maxLength);
    }

    /// <summary>
    /// Dimensions two channels joined by two plates: a four-point horizontal chain below the
    /// section and a three-level vertical stack to the left of it. Positions come from the
    /// channel's depth and width and the section's Distance, PlateThickness and PlateLength, not
    /// from outlines.
    /// </summary>
    private static void PresentCrossSectionBox2U2PI(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {
      CrossSectionBox2U2PI crossSection2P2UI = crossSection as CrossSectionBox2U2PI;

      // The width part includes half the Distance, because each channel sits Distance/2 from the
      // axis.
      double maxLength = System.Math.Max((crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Depth, (crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width + crossSection2P2UI.Distance/2);
      
      // The four x values mark the outer plate face, the channel depth edge, the opposite depth
      // edge and the opposite outer plate face. All lie at y = -(Width + Distance/2).
      Point[] pointsH = new Point[4];
      pointsH[0] = new Point(-((crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Depth / 2 + crossSection2P2UI.PlateThickness), -(crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width - crossSection2P2UI.Distance/2);
      pointsH[1] = new Point(-(crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Depth / 2, -(crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width - crossSection2P2UI.Distance/2);
      pointsH[2] = new Point((crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Depth / 2, -(crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width - crossSection2P2UI.Distance / 2);
      pointsH[3] = new Point((crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Depth / 2 + crossSection2P2UI.PlateThickness, -(crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width - crossSection2P2UI.Distance/2);
      DimensionPresenterHelpers.AddDimH(pointsH, false, scene, dimensionPresenterSetup, null, maxLength);

      // The vertical stack is placed one further plate thickness beyond the outer plate face.
      // Example: depth 200, plate 10 gives factor -100 - 10 - 10 = -120.
      double factor = -(crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Depth / 2 - crossSection2P2UI.PlateThickness;
      factor -= crossSection2P2UI.PlateThickness;

      // Level 0 spans the plate length, level 1 chains the channel width, the gap and the second
      // width, and level 2 spans both channels overall.
      Point[][] pointsV = new Point[3][];
      pointsV[0] = new Point[2];
      pointsV[0][0] = new Point(factor, -crossSection2P2UI.PlateLength / 2);
      pointsV[0][1] = new Point(factor, crossSection2P2UI.PlateLength / 2);
      pointsV[1] = new Point[4];
      pointsV[1][0] = new Point(factor, (crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width + crossSection2P2UI.Distance / 2);
      pointsV[1][1] = new Point(factor, crossSection2P2UI.Distance / 2);
      pointsV[1][2] = new Point(factor, -crossSection2P2UI.Distance / 2);
      pointsV[1][3] = new Point(factor, -((crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width + crossSection2P2UI.Distance / 2));
      pointsV[2] = new Point[2];
      pointsV[2][0] = new Point(factor, (crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width + crossSection2P2UI.Distance / 2);
      pointsV[2][1] = new Point(factor, -(crossSection2P2UI.Components.Items[0].Geometry as CssSteelChannel).Width - crossSection2P2UI.Distance / 2);
      
      // The stack is anchored at the first plate-length point and given the angle 270 together
      // with the shared largest length.
      DimensionPresenterHelpers.AddDimMultiLevel(scene, pointsV, pointsV[0][0], 270, dimensionPresenterSetup, maxLength, null);

    }

    /// <summary>
    /// Dimensions a four-angle box symmetric about the origin, with one horizontal span of 2 x
    /// Width along y = -Depth and one vertical span of 2 x Depth along x = -Width.
    /// </summary>
    private static void PresentCrossSectionBox4L(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {
      CrossSectionBox4L crossSectionBox4L = crossSection as CrossSectionBox4L;

      // Twice the larger of the first angle's depth and width, which matches the full spans drawn
      // below.
      double maxLength = System.Math.Max((crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Depth * 2, (crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Width * 2);
      
      Point[] pointsH = new Point[2];
      pointsH[0] = new Point(-(crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Width, -(crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Depth);
      pointsH[1] = new Point((crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Width, -(crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Depth);

      Point[] pointsV = new Point[2];
      pointsV[0] = new Point(-(crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Width, -(crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Depth);
      pointsV[1] = new Point(-(crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Width, (crossSectionBox4L.Components.Items[0].Geometry as CssSteelAngle).Depth);

      DimensionPresenterHelpers.AddDimH(pointsH, false, scene, dimensionPresenterSetup, null, maxLength);
      DimensionPresenterHelpers.AddDimV(pointsV, false, scene, dimensionPresenterSetup, null, maxLength);
    }

    /// <summary>
    /// Dimensions a triangular box section: its full bottom width split at the two points where the
    /// webs meet the flange, and heights on the left edge. Positions come from the first
    /// component's outline and the section's Width, Height, WebDistance and FlangeThickness.
    /// </summary>
    private static void PresentCrossSectionBoxTriangle(ICrossSection crossSection, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {
      CrossSectionBoxTriangle crossBoxTriangle = crossSection as CrossSectionBoxTriangle;

      double maxLength = System.Math.Max(crossBoxTriangle.Height, crossBoxTriangle.Width);

      // The bottom and left edges of the unrotated boundary serve as baselines for the horizontal
      // and vertical chains.
      Rect2D bounds = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);

      double y  = bounds.Bottom;
      double x = bounds.Left;

      Point[] pointsH = new Point[4];
      IPolyLine2D compOutline = crossSection.Components.Items[0].Geometry.Outline;

      // This is the fraction of the flange edge that lies outside each web. Example: width 300,
      // web distance 100 gives 0.5 x 200 / 300 = 1/3.
      double triangle = 0.5 * (crossBoxTriangle.Width - crossBoxTriangle.WebDistance) / crossBoxTriangle.Width;
      double yNT;
      // With MirrorY the apex level lies above the flange, otherwise below it, in both cases
      // Height minus one flange thickness from the start point.
      if (crossBoxTriangle.MirrorY)
        yNT = compOutline.StartPoint.Y + crossBoxTriangle.Height - crossBoxTriangle.FlangeThickness;
      else
        yNT = compOutline.StartPoint.Y - crossBoxTriangle.Height + crossBoxTriangle.FlangeThickness;
      // The first web point is found by interpolating that fraction of the way from the outline's
      // start point to the end of segment 0. The second uses 1 minus the fraction, measured from
      // the same start point.
      Point pointNfTriangle = new Point(compOutline.StartPoint.X + triangle * (compOutline.Segments[0].EndPoint.X - compOutline.StartPoint.X),
                                        compOutline.StartPoint.Y + triangle * (compOutline.Segments[0].EndPoint.Y - compOutline.StartPoint.Y));
      // Only the y of this point is used below, as the top level of the vertical chain.
      Point nektPoint = new Point(0.5 * (compOutline.Segments[0].EndPoint.X + compOutline.StartPoint.X), yNT);

      Point pointNtTriangle = new Point(compOutline.StartPoint.X + (1 - triangle) * (compOutline.Segments[0].EndPoint.X - compOutline.StartPoint.X),
                                  compOutline.StartPoint.Y + (1 - triangle) * (compOutline.Segments[0].EndPoint.Y - compOutline.StartPoint.Y));

      // Left end, first web point, second web point and right end of the flange edge, all
      // projected onto the bottom edge.
      pointsH[0] = new Point(compOutline.StartPoint.X, y);
      pointsH[1] = new Point(pointNfTriangle.X, y);
      pointsH[2] = new Point(pointNtTriangle.X, y);
      pointsH[3] = new Point(compOutline.Segments[0].EndPoint.X, y);

      Point[] pointsV = new Point[3];

      // The vertical chain runs from the end of segment 2, through the flange's web-point level,
      // to the apex level.
      pointsV[0] = new Point(x, compOutline.Segments[2].EndPoint.Y);
      pointsV[1] = new Point(x, pointNfTriangle.Y);
      pointsV[2] = new Point(x, nektPoint.Y);
      
      DimensionPresenterHelpers.AddDimH(pointsH, false, scene, dimensionPresenterSetup, null, maxLength);
      DimensionPresenterHelpers.AddDimV(pointsV, false, scene, dimensionPresenterSetup, null, maxLength);

    }


    /// <summary>
    /// A non-default DimLineType sends the cell to the general Region2D overload and ends here.
    /// Otherwise the outer heights are drawn first, then a stack of inset widths, then inner
    /// vertical dimensions, then point labels.
    /// </summary>
    private static void PresentRegionDim(CellOne region, object comp, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {
      bool allDim = (dimensionPresenterSetup.DimLineType != default(CrossSection.CssDimLineType));
      if (allDim)
      {
        PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
        return;
      }
      // Общий высчет размеров 
      double yOut = region.Outline.Bounds.Top;
      // 1.) Общие высоты
      PresentCellBaseOuterDim(region, comp, scene, dimensionPresenterSetup);

      // 2.) Расчетные всего отзтупа
      List<double> dims = new List<double>();
      // Widths are collected in a fixed order and added only if they are non-zero and not already
      // present within tolerance, so an earlier equal width wins. BIn1 and BIn3 are always
      // considered, while the others also need their JI flag. Example: JI1 set, BIn11 = 50, BIn1 =
      // 50, BIn3 = 120 gives [50, 120].
      if (region.JI1 && !Extension.IsZero(region.BIn11))
        dims.Add(region.BIn11);
      if (region.JI2 && !Extension.IsZero(region.BIn12) && !dims.Any(d => Extension.IsEqual(d, region.BIn12)))
        dims.Add(region.BIn12);
      if (!Extension.IsZero(region.BIn1) && !dims.Any(d => Extension.IsEqual(d, region.BIn1)))
        dims.Add(region.BIn1);
      if (region.JI3 && !Extension.IsZero(region.BIn21) && !dims.Any(d => Extension.IsEqual(d, region.BIn21)))
        dims.Add(region.BIn21);
      if (!Extension.IsZero(region.BIn3) && !dims.Any(d => Extension.IsEqual(d, region.BIn3)))
        dims.Add(region.BIn3);
      if (region.JI4 && !Extension.IsZero(region.BIn32) && !dims.Any(d => Extension.IsEqual(d, region.BIn32)))
        dims.Add(region.BIn32);
      if (region.JI5 && !Extension.IsZero(region.BIn31) && !dims.Any(d => Extension.IsEqual(d, region.BIn31)))
        dims.Add(region.BIn31);
      // The inset widths are drawn at the top of the outline plus the three inner heights.
      double yIn = yOut + region.HIn1 + region.HIn2 + region.HIn3;
      // Each distinct width becomes one level running from x = -width to the axis at x = 0, so an
      // empty list gives no levels.
      Point[][] points = new Point[dims.Count][];
      for (int i = 0; i < dims.Count; i++)
        points[i] = new Point[] { new Point(-dims[i], yIn), new Point(0, yIn) };

      // The stack is drawn into its own scene and then inserted into the main scene as a block at
      // the origin.
      Scene2D scene2 = new Scene2D();
      // Only BIn1 and BIn3 set the largest length here, even when a flagged width is larger.
      double maxLenth = System.Math.Max(region.BIn1, region.BIn3);
      Point pointIntersection = new Point(0, yIn);
      DimensionPresenterHelpers.AddDimMultiLevel(points, pointIntersection, 0.0, scene2, dimensionPresenterSetup, comp, maxLenth);
      scene.AddBlockInsert(scene2, 1, 0, new Point(0, 0));

      // 4.) Axis
      PresentCellBaseInnerVertDim(region, comp, scene, dimensionPresenterSetup);

      // 5.) Lab
      LabelCellBasePoints(region, scene, dimensionPresenterSetup);
    }

    /// <summary>
    /// Same sequence as the CellOne overload. The only difference in the width stack is BIn4, which
    /// is considered right after BIn1 with no flag required.
    /// </summary>
    private static void PresentRegionDim(CellTwo region, object comp, Scene2D scene, CrossSection.DimensionPresenterSetup dimensionPresenterSetup)
    {
      bool allDim = (dimensionPresenterSetup.DimLineType != default(CrossSection.CssDimLineType));
      if (allDim)
      {
        PresentRegionDim((Region2D)region, comp, scene, dimensionPresenterSetup);
        return;
      }
      // Общий высчет размеров 
      double yOut = region.Outline.Bounds.Top;
      // 1.) Общие высоты
      PresentCellBaseOuterDim(region, comp, scene, dimensionPresenterSetup);

      // 2.) Расчетные всего отзтупа
      List<double> dims = new List<double>();
      if (region.JI1 && !Extension.IsZero(region.BIn11))
        dims.Add(region.BIn11);
      if (region.JI2 && !Extension.IsZero(region.BIn12) && !dims.Any(d => Extension.IsEqual(d, region.BIn12)))
        dims.Add(region.BIn12);
      if (!Extension.IsZero(region.BIn1) && !dims.Any(d => Extension.IsEqual(d, region.BIn1)))
        dims.Add(region.BIn1);
      // BIn4 is placed between BIn1 and BIn21, so if they are equal within tolerance only the
      // earlier one is kept.
      if (!Extension.IsZero(region.BIn4) && !dims.Any(d => Extension.IsEqual(d, region.BIn4)))
        dims.Add(region.BIn4);
      if (region.JI3 && !Extension.IsZero(region.BIn21) && !dims.Any(d => Extension.IsEqual(d, region.BIn21)))
        dims.Add(region.BIn21);
      if (!Extension.IsZero(region.BIn3) && !dims.Any(d => Extension.IsEqual(d, region.BIn3)))
        dims.Add(region.BIn3);
      if (region.JI4 && !Extension.IsZero(region.BIn32) && !dims.Any(d => Extension.IsEqual(d, region.BIn32)))
        dims.Add(region.BIn32);
      if (region.JI5 && !Extension.IsZero(region.BIn31) && !dims.Any(d => Extension.IsEqual(d, region.BIn31)))
        dims.Add(region.BIn31);
      double yIn = yOut + region.HIn1 + region.HIn2 + region.HIn3;
      Point[][] points = new Point[dims.Count][];
      for (int i = 0; i < dims.Count; i++)
        points[i] = new Point[] { new Point(-dims[i], yIn), new Point(0, yIn) };

      Scene2D scene2 = new Scene2D();
      double maxLenth = System.Math.Max(region.BIn1, region.BIn3);
      Point pointIntersection = new Point(0, yIn);
      DimensionPresenterHelpers.AddDimMultiLevel(points, pointIntersection, 0.0, scene2, dimensionPresenterSetup, comp, maxLenth);
      scene.AddBlockInsert(scene2, 1, 0, new Point(0, 0));

      // 4.) Axis
      PresentCellBaseInnerVertDim(region, comp, scene, dimensionPresenterSetup);

      // 5.) Lab
      LabelCellBasePoints(region, scene, dimensionPresenterSetup);
    }
  }
}
