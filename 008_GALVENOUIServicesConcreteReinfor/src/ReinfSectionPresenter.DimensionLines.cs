/*
 * Builds the tendon dimension-line scenes for a reinforced cross-section. Tendon properties from
 * every reinforcement line and offset go into one list. The section's composite regions are
 * rotated and bounded, and DrawBarsDimLines then splits the list by side and draws each side into
 * its own Scene2D, returned through out parameters. A side stays null when its point helper
 * returns null, when a non-composite section yields no regions, or, on the left, when it mirrors
 * the right. The single LeftSideLines setting picks snapped, continuous or unsnapped drawing for
 * all four sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using GALVENO.StructModel.Libraries.CrossSection;

using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.Services.Concrete.ReinforcedSection;


namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
  public static partial class ReinfSectionPresenter
  {

    #region Private methods

    #region Tendons dimension lines
    /// <summary>
    /// The four out scenes are only ever assigned inside DrawBarsDimLines, so any of them may come
    /// back null.
    /// </summary>
    private static void DrawTendonDimensionLines(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, Double rotation, out Scene2D sceneDimLeft, out Scene2D sceneDimRight, out Scene2D sceneDimTop, out Scene2D sceneDimBottom)
    {
      // One list collects both loops' tendons; AddBarDimProperty receives it by ref together with
      // the rotation, so every entry is built for the same final orientation.
      IList<ReinfBarsProperty> dimList = new List<ReinfBarsProperty>();

      foreach (var reinfSectLines in reinfSection.ReinfLines)
      {
        var tendonList = reinfSectLines.TendonProperties.Select(d => d.Value).ToList();

        for (int index = 0; index < tendonList.Count(); index++)
          AddBarDimProperty(tendonList[index], ref dimList, rotation);

      }
 
      // Offset tendons are appended after the line tendons into the same list.
      foreach (var reinfSectOffsets in reinfSection.ReinfOffsets)
      {
        var tendonList = reinfSectOffsets.TendonProperties.Select(d => d.Value).ToList();

        for (int index = 0; index < tendonList.Count(); index++)
          AddBarDimProperty(tendonList[index], ref dimList, rotation);

      }

      Rect rect;
      // For a non-composite section the regions come back null, which makes DrawBarsDimLines
      // return early with all four scenes null.
      var regions = TransformCrossSectionRegions(reinfSection.CrosSection, rotation, out rect);
      DrawBarsDimLines(regions, rect, reinfSection.Shape, scene, mySetupPresenter.DimensionSetup, dimList, tendonDimLineSetting,
          out sceneDimLeft, out sceneDimRight, out sceneDimTop, out sceneDimBottom);
 
    }
    #endregion

    #region Shared helper

    /// <summary>
    /// Rotates each component region of a composite cross-section and returns them, with the union
    /// of their rotated outline bounds in regionsBound; any other section type yields null and a
    /// default Rect.
    /// </summary>
    private static IList<IRegion2D> TransformCrossSectionRegions(ICrossSection crossSection, Double rotation, out Rect regionsBound)
    {
      regionsBound = new Rect();
      ICssComposite crssCompos;
      if ((crssCompos = crossSection as ICssComposite) != null)
      {
        var rgnList = new List<IRegion2D>();
        // Starting from Rect.Empty lets the first Union return that region's bound unchanged, so
        // the result covers only real regions and not the origin.
        regionsBound = Rect.Empty;
        foreach (var rgn in crssCompos.Components)
        {
          // Transform regions to final rotation
          var transfRgn = CI.SceneDrw2D.Tools.Transform(rgn.Region, rotation);
          // Update bound
          regionsBound = Rect.Union(transfRgn.Outline.Bound, regionsBound);
          // Add region to list
          rgnList.Add(transfRgn);
        }
        return rgnList;
      }
      return null;
    }

    /// <summary>
    /// Turns each region outline into a polygon with one shared discretizator; null input gives
    /// null output.
    /// </summary>
    private static IList<IPolygon2D> DiscretizeRegions(IList<IRegion2D> regions)
    {
      if (regions == null)
        return null;
      var plys = new List<IPolygon2D>();
      var discretizator = new CI.Geometry2D.PolyLine2DDiscretizator();
      foreach (var rgn in regions)
      {
        // Discretize region
        IPolygon2D reg = new Polygon2D();
        discretizator.Discretize(rgn.Outline, ref reg); // Discretize
        // A null result is skipped, so the polygon list can be shorter than the region list.
        if (reg != null)
        {
          // Add region discretized as polygon
          plys.Add(reg);
        }
      }
      return plys;
    }

    /// <summary>
    /// Draws dimension lines for the left, right, bottom and top sides, each into a fresh scene
    /// with empty bounds, using regionsBound for positions and the discretized polygons for
    /// snapping.
    /// </summary>
    private static void DrawBarsDimLines(IList<IRegion2D> regions, Rect regionsBound, ShapeType reinfSectType,
          Scene2D scene, DimensionPresenterSetup dimensionSetup, IList<ReinfBarsProperty> dimList, IDimLinesSetting dimSetting,
          out Scene2D sceneDimLeft, out Scene2D sceneDimRight, out Scene2D sceneDimTop, out Scene2D sceneDimBottom)
    {
      // Every out scene is null first so every early return and every skipped branch leaves a
      // defined value.
      sceneDimLeft = sceneDimRight = sceneDimTop = sceneDimBottom = null;

      if (dimList.Count < 1 || dimSetting == null || regions == null)
        return;

      var sceneBounds = scene.Bounds;
      var plys = DiscretizeRegions(regions);
      // The larger side of the rotated bound is passed to DrawDimension as reference size; a 400
      // wide, 600 high section gives 600.
      var refDim = System.Math.Max(regionsBound.Height, regionsBound.Width);

      var barColor = Colors.Red;
      var pen = new Scene2D.Pen(barColor, 0.0);

      var zeroY = reinfSectType == ShapeType.Section ? (regionsBound.Left + regionsBound.Right) / 2 : 0;
      double posX = regionsBound.Left - dimensionSetup.LOffsetFirst;

      // Both sides are sorted by DimRef descending so the left and right sequences run in the same
      // order.
      var leftSideTendons = dimList.Where(d => d.LeftSide).OrderByDescending(d => d.DimRef);
      var rightSideProps = dimList.Where(d => d.RightSide).OrderByDescending(d => d.DimRef);
      var dxEquals = false;

      // dxEquals is true only when every left tendon has a right one with the same DimRef, swapped
      // X and Y distances, and DimXl2 equal to |DimOffset|; e.g. left Xl1=30, Xl2=50, offset -50
      // matches right Xl1=50, Xl2=30.
      if (leftSideTendons.Count() == rightSideProps.Count())
      {
        dxEquals = true;
        foreach (var itemL in leftSideTendons)
        {
          if (rightSideProps.Count(d => d.DimRef == itemL.DimRef && itemL.DimXl2 == d.DimXl1 && itemL.DimXl1 == d.DimXl2 &&
                 itemL.DimYl2 == d.DimYl1 && itemL.DimYl1 == d.DimYl2 && itemL.DimXl2 == System.Math.Abs(itemL.DimOffset)) == 0)
            dxEquals = false;
        }
      }
        
      
      // The left-side setting selects the drawing mode for right, bottom and top as well.
      switch (dimSetting.LeftSideLines)
      {
        case DimLineBarsTypes.WithSnap:
        case DimLineBarsTypes.Continuous:    // leftSide
          // The last argument tells DrawBarsDS1 whether to build a continuous chain instead of
          // snapped lines.
          var pL1 = DrawBarsDS1(leftSideTendons.ToList(), plys, posX, dimSetting.LeftSideLines == DimLineBarsTypes.Continuous);
          if (pL1 != null && dxEquals == false)
          {
            sceneDimLeft = new Scene2D();
            sceneDimLeft.SetBounds(Rect.Empty);
            // The first point of the first group is the reference point; 270 degrees turns the
            // dimension to run vertically on the left.
            DrawDimension(pL1, pL1[0][0], 270.0, sceneDimLeft, dimensionSetup, null, refDim, pen, false);
          }
          // The right line sits two first-offsets beyond the region's right edge, further out than
          // the left one.
          posX = regionsBound.Right + 2 * dimensionSetup.LOffsetFirst;
          var pR1 = DrawBarsDS1(rightSideProps.ToList(), plys, posX, dimSetting.LeftSideLines == DimLineBarsTypes.Continuous);
          if (pR1 != null)
          {
            sceneDimRight = new Scene2D();
            sceneDimRight.SetBounds(Rect.Empty);
            DrawDimension(pR1, pR1[0][0], 90.0, sceneDimRight, dimensionSetup, null, refDim, pen, false);
          }
          break;
        case DimLineBarsTypes.WithoutSnap:    // leftSide
          // When the sides mirror each other only the right dimension is drawn, avoiding a
          // duplicate.
          if (!dxEquals)
          {
            // Unsnapped lines are placed from the scene bounds rather than the region bounds.
            posX = sceneBounds.Left - dimensionSetup.LOffsetFirst;
            var pL2 = DrawBarsDS2(leftSideTendons.ToList(), regionsBound.Left, regionsBound.Height);
            if (pL2 != null)
            {
              sceneDimLeft = new Scene2D();
              sceneDimLeft.SetBounds(Rect.Empty);
              Tools.DrawDimHorizontal(sceneDimLeft, pL2, new Point(posX, 0), 270, Scene2D.DimAlign.Left, barColor,
                          dimensionSetup, null);
            }
          }

          posX = sceneBounds.Right + 2 * dimensionSetup.LOffsetFirst;
          var pR2 = DrawBarsDS2(rightSideProps.ToList(), regionsBound.Right, regionsBound.Height);
          if (pR2 != null)
          {
            sceneDimRight = new Scene2D();
            sceneDimRight.SetBounds(Rect.Empty);
            Tools.DrawDimHorizontal(sceneDimRight, pR2, new Point(posX, 0), 90, Scene2D.DimAlign.Left, barColor,
                        dimensionSetup, null);
          }
          break;
      }

      // bottom
      posX = sceneBounds.Bottom - dimensionSetup.LOffsetFirst;
      var zeroZ = reinfSectType == ShapeType.Section ? (regionsBound.Top + regionsBound.Bottom) / 2 : 0;
      // posX now holds a Y coordinate, the scene bottom less the first offset, and is used as the
      // Y of the dimension origin below.
      var bottomSideTendons = dimList.Where(d => d.BottomSide).OrderByDescending(d => d.DimRef);
      switch (dimSetting.LeftSideLines)
      {
        case DimLineBarsTypes.Continuous:
        case DimLineBarsTypes.WithSnap:
          // WithSnap and Continuous share the case but call different horizontal builders.
          var pB1 = dimSetting.LeftSideLines == DimLineBarsTypes.WithSnap
                      ? DrawBarsHorizontalWithSnap(bottomSideTendons, plys, posX)
                      : DrawBarsHorizontalContinuous(bottomSideTendons, plys, posX);
          if (pB1 != null)
          {
            sceneDimBottom = new Scene2D();
            sceneDimBottom.SetBounds(Rect.Empty);
            // Angle 0 and the final true mark this as a horizontal dimension, unlike the vertical
            // side calls.
            DrawDimension(pB1, pB1[0][0], 0.0, sceneDimBottom, dimensionSetup, null, refDim, pen, true);
          }
          break;
        case DimLineBarsTypes.WithoutSnap:
          // The unsnapped variant needs only the region's bottom edge and width, not the polygons.
          var pB2 = DrawBarsDS2Horizontal(bottomSideTendons, regionsBound.Bottom, regionsBound.Width);
          if (pB2 != null)
          {
            var dimAlign = Scene2D.DimAlign.Left;
            
            sceneDimBottom = new Scene2D();
            sceneDimBottom.SetBounds(Rect.Empty);
            Tools.DrawDimHorizontal(sceneDimBottom, pB2, new Point(0, posX), 0, dimAlign, barColor,
                        dimensionSetup, null);
          }
          break; 
      }


      // top
      posX = sceneBounds.Top + dimensionSetup.LOffsetFirst;
      // Top tendons are ordered by DimRef ascending, the reverse of the bottom order.
      var topSideTendons = dimList.Where(d => d.TopSide).OrderBy(d => d.DimRef);
      switch (dimSetting.LeftSideLines)
      {
        case DimLineBarsTypes.Continuous:
        case DimLineBarsTypes.WithSnap:
          var pT1 = dimSetting.LeftSideLines == DimLineBarsTypes.WithSnap
                        ? DrawBarsHorizontalWithSnap(topSideTendons, plys, posX)
                        : DrawBarsHorizontalContinuous(topSideTendons, plys, posX);
          if (pT1 != null)
          {
            sceneDimTop = new Scene2D();
            sceneDimTop.SetBounds(Rect.Empty);
            // 180 degrees lays the top dimension opposite to the bottom one.
            DrawDimension(pT1, pT1[0][0], 180.0, sceneDimTop, dimensionSetup, null, refDim, pen, true);
          }
          break;
        case DimLineBarsTypes.WithoutSnap:
          // As at the bottom, the region's top edge and width place the unsnapped chain.
          var pT2 = DrawBarsDS2Horizontal(topSideTendons, regionsBound.Top, regionsBound.Width);
          if (pT2 != null)
          {
            var dimAlign = Scene2D.DimAlign.Left; 
            
            sceneDimTop = new Scene2D();
            sceneDimTop.SetBounds(Rect.Empty);
            Tools.DrawDimHorizontal(sceneDimTop, pT2, new Point(0, posX), 180, dimAlign, barColor,
                        dimensionSetup, null);
          }
          break; 
       }

    }

    #endregion

    #endregion

  }
}
