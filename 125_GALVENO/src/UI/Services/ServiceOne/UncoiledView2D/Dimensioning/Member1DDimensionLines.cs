/*
 * Collects the positions along a 1D member where its lateral-torsional-buckling restraints sit and
 * passes them to UncoiledDimensionPresenter as dimension chains. DrawDimensions starts an upper
 * and a bottom list with the bounding box's left X. ProcessLTBPoints and ProcessLTBLines then
 * append restraint positions by orientation, and each list is closed with the right X. Both side
 * chains are drawn, plus one stationing chain built from both lists. A restraint with BOTH
 * orientation lands in both lists, and positions are kept in the order found with no sorting here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using CI.DataModel;
using static GALVENO.Extension;
using CI.Geometry3D;
using GALVENO.Graph2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.ServiceOne.UncoiledView2D.Dimensioning
{
  internal class Member1DDimensionLines
  {
    public static void DrawDimensions(IMember1D member, Scene2D scene, UncoiledView2DSetup setup, Rect boundingBox)
    {
      // Each side list always holds at least the two box edges, so a side with no restraints has
      // exactly two entries; the presenter then skips the upper chain and draws the bottom one
      // without joining.
      IList<double> upperSide = new List<double>
      {
        boundingBox.TopLeft.X
      };
      IList<double> bottomSide = new List<double>
      {
        boundingBox.BottomLeft.X
      };
      var lstPnt = (member as IMemberAttributes).GetAttributesOfType<ILTBRestraintPoint>();
      var lstLines = (member as IMemberAttributes).GetAttributesOfType<ILTBRestraintLine>();
      ProcessLTBPoints(lstPnt, ref upperSide, ref bottomSide);
      ProcessLTBLines(lstLines, ref upperSide, ref bottomSide);
      upperSide.Add(boundingBox.TopRight.X);
      bottomSide.Add(boundingBox.BottomRight.X);

      // The stationing list is the upper positions followed by the bottom ones, so both box edges
      // appear in it twice and it always has at least four entries.
      var joined = new List<double>(upperSide.Count + bottomSide.Count + 1);

      foreach (var item in upperSide)
      {
        joined.Add(item);
      }

      foreach (var item in bottomSide)
      {
        joined.Add(item);
      }

      UncoiledDimensionPresenter.DrawUpperSideChainDimension(scene, upperSide, setup, boundingBox);
      UncoiledDimensionPresenter.DrawBottomSideChainDimension(scene, bottomSide, setup, boundingBox);

      UncoiledDimensionPresenter.DrawStationingDimension(scene, joined, setup, boundingBox);
    }

    private static void ProcessLTBPoints(IEnumerable<ILTBRestraintPoint> lstPoints, ref IList<double> upperSide, ref IList<double> bottomSide)
    {
      foreach (var point in lstPoints)
      {
        if (point.RestraintOrientation == LTBRestraintOrientation.UPPER || point.RestraintOrientation == LTBRestraintOrientation.BOTH)
        {
          // Only a repeated restraint with more than one repeat and a spacing above 1e-5 is expanded
          // into a series; a zero spacing would never advance the loop.
          if (point.RestraintType == LTBRestraintType.SPRING_RESTRAINT && point.RepeatN > 1 && point.Distance > 1e-5)
          {
            double polyLen = GeomOperation.GetLength(point.Point.PolyLine);
            double from = point.Point.AbsolutePositionFromStart;
            double to = polyLen;
            // Example: start 2, spacing 1.5 and three repeats on a polyline of length 10 give to =
            // 2 + 1.5 * 2 = 5 and positions 2, 3.5, 5; a distributed restraint ignores the repeat
            // count and runs to the polyline length, giving 2, 3.5, 5, 6.5, 8, 9.5.
            if (!point.IsDistributed)
            {
              to = from + point.Distance * (point.RepeatN - 1);
              to = Math.Min(to, polyLen);
            }
            double step= point.Distance;
            for (double i = from; i.IsLesserOrEqual(to, 1e-10); i += step)
            {
              upperSide.Add(i);
            }

          }
          else
          {
            upperSide.Add(point.Point.AbsolutePositionFromStart);
          }
        }

        // The lower side repeats the same expansion on its own, so a BOTH restraint contributes an
        // identical series to each list.
        if (point.RestraintOrientation == LTBRestraintOrientation.LOWER || point.RestraintOrientation == LTBRestraintOrientation.BOTH)
        {
          if (point.RestraintType == LTBRestraintType.SPRING_RESTRAINT && point.RepeatN > 1 && point.Distance > 1e-5)
          {
            double polyLen = GeomOperation.GetLength(point.Point.PolyLine);
            double from = point.Point.AbsolutePositionFromStart;
            double to = polyLen;
            if (!point.IsDistributed)
            {
              to = from + point.Distance * (point.RepeatN - 1);
              to = Math.Min(to, polyLen);
            }
            double step = point.Distance;
            for (double i = from; i.IsLesserOrEqual(to, 1e-10); i += step)
            {
              bottomSide.Add(i);
            }

          }
          else
          {
            bottomSide.Add(point.Point.AbsolutePositionFromStart);
          }
        }
      }
    }

    /// <summary>
    /// A restraint line adds only its begin and end positions, with nothing in between, to each
    /// side its orientation selects.
    /// </summary>
    private static void ProcessLTBLines(IEnumerable<ILTBRestraintLine> lstLines, ref IList<double> upperSide, ref IList<double> bottomSide)
    {
      foreach (var line in lstLines)
      {
        if (line.RestraintOrientation == LTBRestraintOrientation.UPPER || line.RestraintOrientation == LTBRestraintOrientation.BOTH)
        {
          upperSide.Add(line.BeginPoint.AbsolutePositionFromStart);
          upperSide.Add(line.EndPoint.AbsolutePositionFromStart);
        }

        if (line.RestraintOrientation == LTBRestraintOrientation.LOWER || line.RestraintOrientation == LTBRestraintOrientation.BOTH)
        {
          bottomSide.Add(line.BeginPoint.AbsolutePositionFromStart);
          bottomSide.Add(line.EndPoint.AbsolutePositionFromStart);
        }
      }
    }
  }
}
