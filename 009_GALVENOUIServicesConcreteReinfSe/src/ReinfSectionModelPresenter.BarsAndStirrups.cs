/*
 * Draws a reinforced section's reinforcement into a Scene2D: longitudinal bars become horizontal
 * lines and stirrups become repeated rectangles. DrawSectionBars keeps only the bars whose Uid
 * appears among the model's section components. For each distinct bar it draws two thin edge lines
 * out to the section outline, found by InterpolateY, and a thick line as wide as the bar's
 * diameter beyond that. DrawStirrups derives one stirrup outline from all matching stirrups,
 * builds it once with BuildStirrupShape, places copies at a fixed spacing across the width cy, and
 * adds a spacing dimension.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.DesignInput;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.SectionResult;
using GALVENO.Services.Concrete.SectionResult.ULS;

using CI.SceneDrw2D;
using CI.Geometry2D;
using CI.GiCL2D;

using GALVENO.UI.Services.Concrete.General;
using GALVENO.UI.Services.Concrete.ReinforcedSection;


namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
  {
  public static partial class ReinfSectionModelPresenter
    {
    #region Static methods

    #region Local helper methods

    /// <summary>
    /// cx and cy are passed to DiscretizeCurve together with the section's horizontal extent, and
    /// cy also sets a minimum length of 1.2 * cy for the thick bar lines.
    /// </summary>
    static void DrawSectionBars(IReinforcedSectModel sectModel, IReinforcedSection geometry, Scene2D scene2D, SetupPresenter setup, double cy, double cx)
      {
      IList<BarLayoutBase> polygonOffsets = new List<BarLayoutBase>();
      Scene2D.Pen pen;
      Rect2D region;
      double width;
      IList<Point> boundingBox;
      double maxDim2;

      foreach (IReinfBarsGroupBase barsGroup in geometry.ReinfData.ReinfBarsGroups)
        {
        foreach (IReinfBarBase bar in barsGroup.ReinfBars)
          {
          IReinfBarBase bb = bar;
          // Bars missing from sectModel.SectComp are skipped. Each kept bar becomes a layout built
          // from its Uid and Coord.Y, and a layout that IsEqual one already collected is dropped,
          // so one set of lines is drawn per distinct layout.
          if (sectModel.SectComp.FirstOrDefault(l => l.CompUid == bb.Uid) != null)
            {
            BarLayoutBase tt = new BarLayoutBase(bar.Uid, string.Empty, 1, bar.Coord.Y, 0d);
            if (polygonOffsets.FirstOrDefault(x => x.IsEqual(tt)) == null) polygonOffsets.Add(tt);
            }
          }
        }

      pen = Scene2DUtil.Pen(Colors.Black, 0);
      pen.SetColorLine(-0.001);
      region = GALVENO.GeometryUtil.Rect2D.Region(geometry.CrossSection, 0d, -1);
      width = GALVENO.GeometryUtil.Rect2D.Right(ref region) - GALVENO.GeometryUtil.Rect2D.Left(ref region);
      boundingBox = DiscretizeCurve(GALVENO.GeometryUtil.Rect2D.Left(ref region), GALVENO.GeometryUtil.Rect2D.Right(ref region), width, width, cx, cy);
      double leg = 1.2 * cy;

      // The thick lines run to the outline's rightmost X, or to 1.2 * cy if that is larger. On an
      // empty outline LastOrDefault yields (0,0), so only 1.2 * cy counts.
      Point item3 = boundingBox.OrderBy(x => x.X).LastOrDefault();
      maxDim2 = Math.Max(leg, item3.X);
      foreach (BarLayoutBase po in polygonOffsets)
        {
        // The edge lines sit at the bar's upper and lower faces, and each runs from x = 0 to where
        // its height crosses the outline. The thick line starts at the lower face's crossing
        // because offX is reused.
        double bcsCY = po.ZElevation + po.Diameter / 2d;
        double offX = (boundingBox != null) ? InterpolateY(boundingBox, bcsCY, cy) : cy;
        scene2D.Line(new Point(0, bcsCY), new Point(offX, bcsCY), pen, null);
        bcsCY = po.ZElevation - po.Diameter / 2d;
        offX = (boundingBox != null) ? InterpolateY(boundingBox, bcsCY, cy) : cy;
        scene2D.Line(new Point(0, bcsCY), new Point(offX, bcsCY), pen, null);

        scene2D.Line(new Point(offX, po.ZElevation), new Point(maxDim2, po.ZElevation), Scene2DUtil.Pen(
        Colors.Black, po.Diameter), null);
        }

      }

    static void DrawStirrups(IReinforcedSectModel sectModel, IReinforcedSection geometry, Scene2D scene2D, SetupPresenter setup, double cy)
      {
      // NaN marks a value that no matching stirrup has set yet.
      double yBttm = Double.NaN;
      double yTop = Double.NaN;
      double maxXBttm = Double.NaN;
      double maxXTop = Double.NaN;

      foreach (IOneStirrup osComp in geometry.StructuralElement.ReinfAsymStirrup)
        {
        if (HasStirrupComponent(osComp, sectModel))
          {
          IPolyLine2D bs = geometry.StructuralElement.OneStirrupArea2DGeom(osComp, true);
          if (bs != null)
            {
            double maxXBttmL, bttmYL, topYL;
            Rect region;
            // Across stirrups the lowest region.Top - Dg/2 and the highest region.Bottom + Dg/2
            // are kept, so the single drawn outline encloses every matching stirrup.
            if (Double.IsNaN(maxXBttm))
              {
              region = bs.Region();
              maxXBttmL = region.Top - osComp.Dg / 2d;
              }
            else
              {
              region = bs.Region();
              maxXBttmL = Math.Min(maxXBttm, region.Top - osComp.Dg / 2d);
              }

            maxXBttm = maxXBttmL;
            if (Double.IsNaN(maxXTop))
              {
              region = bs.Region();
              topYL = region.Bottom + osComp.Dg / 2d;
              }
            else
              {
              region = bs.Region();
              topYL = Math.Max(maxXTop, region.Bottom + osComp.Dg / 2d);
              }

            maxXTop = topYL;
            // The diameter and spacing come from the first matching stirrup only, and later
            // stirrups leave them unchanged.
            bttmYL = Double.IsNaN(yBttm) ? osComp.Dg : yBttm;

            yBttm = bttmYL;
            topYL = Double.IsNaN(yTop) ? osComp.Spacing : yTop;

            yTop = topYL;

            }
          }
        }

      // Nothing is drawn if no stirrup matched or if the spacing is not above 1e-9; otherwise the
      // loops below could not advance.
      if (Double.IsNaN(maxXBttm) || (Double.IsNaN(maxXTop) || (Double.IsNaN(yTop) || (Double.IsNaN(yBttm) || DoubleUtil.LE(yTop, 1e-9))))) return;
      Scene2D side = BuildStirrupShape(maxXBttm, maxXTop, yBttm);
      // For example, with cy = 1.0, spacing 0.3 and Dg 0.01: nSide = 3 and 0.9 is not 1.0, so the
      // leftward walk places stirrups at 0.35 and 0.05. The rightward walk places them at 0.65 and
      // 0.95, which is below 0.995.
      int nSide = (int)(cy / yTop);
      double startSideP = DoubleUtil.Eq(nSide * yTop, cy, 1e-10) ? cy / 2d : cy / 2d - yTop / 2d;
      double val = startSideP;
      while (DoubleUtil.GT(startSideP, yBttm / 2d, 1e-10))
        {
        scene2D.AddScene(side, 1d, 0d, new Point(startSideP, 0), "", null, "");
        startSideP -= yTop;
        }
      startSideP = DoubleUtil.Eq(nSide * yTop, cy, 1e-10) ? cy / 2d : cy / 2d + yTop / 2d;
      double n = cy - yBttm / 2d;
      while (DoubleUtil.LT(startSideP, n, 1e-10))
        {
        val = Math.Max(val, startSideP);
        scene2D.AddScene(side, 1d, 0d, new Point(startSideP, 0), "", null, "");
        startSideP += yTop;
        }

      // The dimension spans the last two rightward positions, so it shows one spacing. It is only
      // drawn when more than one spacing fits in cy.
      if (nSide > 1) Scene2DUtil.Dimension(new Point(val - yTop, maxXBttm), new Point(val, maxXBttm), false, scene2D, setup.SetupData.TxtDimGeometry, Math.Max(cy, maxXTop - maxXBttm), 0d, Scene2D.DimAlign.Horizontal);

      }

    /// <summary>
    /// Builds a closed hairline rectangle centred on x = 0, so AddScene can translate it to each
    /// stirrup position.
    /// </summary>
    static Scene2D BuildStirrupShape(double bottom, double top, double width)
      {
      Scene2D shape = new Scene2D();
      Scene2D.Pen pen = Scene2DUtil.Pen(Colors.Black, 0);
      pen.SetColorLine(-0.001);
      shape.Line(new Point(-width / 2d, top), new Point(-width / 2d, bottom), pen, null);
      shape.Line(new Point(-width / 2d, bottom), new Point(width / 2d, bottom), pen, null);
      shape.Line(new Point(width / 2d, bottom), new Point(width / 2d, top), pen, null);
      shape.Line(new Point(width / 2d, top), new Point(-width / 2d, top), pen, null);
      return shape;
      }

    static double InterpolateY(IList<Point> boundingBox, double centerShear, double sWidth)
      {
      CoordinateFilter filter = new CoordinateFilter();
      filter.Fallback = sWidth;
      // Casts a horizontal ray from x = 0 at the given height toward +X and intersects it with the
      // outline polyline. A null or empty result falls back to sWidth.
      List<Point> intersections = GeometryUtilPoint.Intersections(GeometryUtilPoint.PolyLine(boundingBox as List<Point>), false, new Point(0d, centerShear), new Vector(1d, 0d));
      if (intersections != null)
        {
        if (intersections.Count > 0)
          {
          // This takes the first intersection accepted by the filter. If none is found, the
          // fallback width is used.
          int idx = intersections.FindIndex(filter.IsAtCoordinate);
          if (idx >= 0) return intersections[idx].X;
          }
        }
      return filter.Fallback;
      }
    #endregion

    #endregion
    }
  }
