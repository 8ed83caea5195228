/*
 * Draws and labels concrete-cover outlines of a reinforced cross-section in a 2D scene. The
 * cover-drawing methods take each component outline (and, in DrawConcreteCover, each opening) and
 * pass it with a set of edge covers to CreatePolyLines. Only the first resulting polyline goes to
 * DrawPolyLineOffset, which discretizes it into a polygon and adds it as a rotated sub-scene.
 * StirrupDetailedLabel walks a stirrup polyline segment by segment and places a length label on
 * each line or arc. Two helpers copy the covers of one component or opening into new primary
 * covers.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
  public static partial class ReinfSectionPresenter
  {
    #region Stirrup Labeling

    /// <summary>
    /// Labels each stirrup segment with its length, turned into text by the length converter's
    /// BackwardConvert. Segments that are neither lines nor circular arcs get no label but still
    /// advance the origin.
    /// </summary>
    private static void StirrupDetailedLabel(IPolyLine2D stirrupShape, Scene2D scene, System.Windows.Media.Color color)
    {
      var labelSize = -0.003;
      var convLength = PLConverter.GetInstance();
      var fontPattern = new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Regular);

      // Segments expose only their end point, so origin tracks the start of the current segment
      // and moves to its end after each iteration.
      var origin = stirrupShape.StartPoint;
      using (var enumer = stirrupShape.Segments.GetEnumerator())
      {
        while (enumer.MoveNext())
        {
          var segment = enumer.Current;
          var segEndPoint = segment.EndPoint;

          if (segment is LineSegment2D)
          {
            var angle = new Direction(origin, segEndPoint).Angle;

            // Direction angles are in degrees; a label at exactly +90 or -90 is flipped once by
            // 180 degrees, so 90 becomes -90 and -90 becomes 90.
            if (Compare.IsEqual(angle, 90.0, 1e-10) || Compare.IsEqual(angle, -90.0, 1e-10))
              if (angle > 0)
                angle -= 180.0;
              else
                angle += 180.0;

            // The shift is 0.005 along the normal of the chord. For angle 0 it is (0, 0.005); for
            // 90, flipped to -90, it is (0.005, 0).
            var shift = new Point(-Math.Sin(angle / 180.0 * Math.PI) * 0.005, 0);
            shift.Y = Math.Cos(angle / 180.0 * Math.PI) * 0.005;
            // Line labels sit at the chord midpoint plus the shift and are rotated to the chord
            // angle.
            var insPoint = new Point((origin.X + segEndPoint.X) / 2.0 + shift.X, (origin.Y + segEndPoint.Y) / 2.0 + shift.Y);


            var txt = scene.AddText(
              (string)convLength.BackwardConvert((origin - segEndPoint).Length, typeof(double), null, null),
              labelSize, insPoint, angle, Scene2D.TextAlign.TopCenter, fontPattern);
          }
          else if (segment is CircularArcSegment2D)
          {
            // Arcs use the angle of the chord from start to end, with the same vertical flip as
            // lines.
            var angle = new Direction(origin, segEndPoint).Angle;

            if (Compare.IsEqual(angle, 90.0, 1e-10) || Compare.IsEqual(angle, -90.0, 1e-10))
              if (angle > 0)
                angle -= 180.0;
              else
                angle += 180.0;

            var shift = new Point(-Math.Sin(angle / 180.0 * Math.PI) * 0.005, 0);
            shift.Y = Math.Cos(angle / 180.0 * Math.PI) * 0.005;

            // Arc labels are anchored at the arc center rather than on the arc itself, moved by
            // the shift.
            var insPoint = (segment as CircularArcSegment2D).Center;
            insPoint.X += shift.X;
            insPoint.Y += shift.Y;
            // GetLength takes the start point by reference, so a local copy is passed and origin
            // is not touched by the call.
            Point point = origin;

            var txt = scene.AddText(
              (string)convLength.BackwardConvert((segment as CircularArcSegment2D).GetLength(ref point), typeof(double), null, null),
              labelSize, insPoint, angle, Scene2D.TextAlign.TopCenter, fontPattern);
          }
          origin = segEndPoint;
        }
      }
    }


    #endregion

    /// <summary>
    /// For each component region, builds a primary cover of value 0.0 on every outline segment,
    /// indexed by segment position, and draws the first resulting polyline.
    /// </summary>
    public static void DrawNotPuredCssConcreteCover(IReinforcedSection reinfSection, ICssCovers allCovers, Scene2D scene, double lcsRotation)
    {
      bool isInBuf;
      var compRegions = reinfSection.GetCssComponentRegions(out isInBuf);
      // A null region map draws nothing.
      if (compRegions == null)
        return;

      foreach (var kvp in compRegions)
      {
        var covers = new CssCovers();
        for (int i = 0; i < kvp.Value.Outline.Segments.Count; i++)
        {
          covers.EdgeCovers.Add(new CssEdgeCover(null, kvp.Key, i, 0.0, EdgeCoverType.Primary));
        }

        var polyLines = CreatePolyLines(kvp.Value.Outline, covers, 0.0, kvp.Key, -1);
        if (polyLines != null)
        {
          if (polyLines.Count > 0)
            ReinfSectionPresenter.DrawPolyLineOffset(polyLines.FirstOrDefault(), scene, lcsRotation);
        }

      }
    }

    /// <summary>
    /// Labels the edges of the same component regions, passing false as the last flag of
    /// LabelConcreteCoverOffsetRegions.
    /// </summary>
    public static void LabelNotPuredCssComponentEdges(IReinforcedSection reinfSection, Scene2D scene, double lcsRotation)
    {
      bool isInBuf;
      var compRegions = reinfSection.GetCssComponentRegions(out isInBuf);
      if (compRegions == null)
        return;

      var compRegion = compRegions.Values.ToList();
      LabelConcreteCoverOffsetRegions(compRegion, lcsRotation, scene, false);
    }

    /// <summary>
    /// Uses each component's real covers for its outline, then each opening's covers for that
    /// opening. Without a topology, nothing is drawn.
    /// </summary>
    public static void DrawConcreteCover(IReinforcedSection reinfSection, ICssCovers allCovers, Scene2D scene, double lcsRotation)
    {
      if (reinfSection.CssTopology != null)
      {

        foreach (var comp in reinfSection.CssTopology.CssComponents.Values)
        {
          var compCovers = allCovers.GetCssCoversForComponent(comp.Id);
          var polyLines = CreatePolyLines(comp.Region.Outline, compCovers, 0.0, comp.Id, -1);
          if (polyLines != null)
          {
            if (polyLines.Count > 0)
              ReinfSectionPresenter.DrawPolyLineOffset(polyLines.FirstOrDefault(), scene, lcsRotation);
          }

          if (comp.Region.Openings != null)
          {
            if (comp.Region.Openings.Count > 0)
            {
              foreach (var open in comp.Region.Openings)
              {
                compCovers = allCovers.GetCssCoversForOpening(comp.Id, open.Id);
                polyLines = CreatePolyLines(open, compCovers, 0.0, comp.Id, open.Id);
                if (polyLines != null)
                {
                  if (polyLines.Count > 0)
                    ReinfSectionPresenter.DrawPolyLineOffset(polyLines.FirstOrDefault(), scene, lcsRotation);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Puts the discretized polygon alone in a new sub-scene, drawn with a solid pen offset by
    /// -2.5E-3. It adds the sub-scene rotated by lcsRotation converted from radians to degrees, so
    /// π/2 becomes 90.
    /// </summary>
    private static void DrawPolyLineOffset(IPolyLine2D polyLine, Scene2D scene, double lcsRotation)
    {
      if (polyLine != null)
      {
        var discretizator = new PolyLine2DDiscretizator();
        // This initial value is replaced through the out parameter.
        IPolygon2D polyGon = new ClosedPolyLine2D();
        discretizator.DiscretizePolyLine(polyLine, out polyGon);
        if (polyGon != null)
        {
          var pen = new Scene2D.Pen(Scene2D.PenPattern.GetSolidContinuousPattern(), 0);
          pen.OffsetConstant = -2.5E-3;

          var heatMapCont = new Scene2D();
          heatMapCont.AddRegion2D(polyGon, pen);

          var angle = lcsRotation * 180.0 / Math.PI;
          scene.AddContainer(heatMapCont, 1, angle);
        }
      }
      return;
    }

    /// <summary>
    /// Keeps a ZOffset taken from the Y of the first point. AddPoint drops any point whose X is
    /// within 0.001 of a stored X, whatever its Y.
    /// </summary>
    private class ReinfBarsProperty
    {
      public ReinfBarsProperty(Point p)
      {
        this.ZOffset = p.Y;
        this.Points = new List<Point>();
        this.Points.Add(p);
      }

      public double ZOffset { get; set; }
      public IList<Point> Points { get; set; }

      public void AddPoint(Point p)
      {
        if (this.Points.Count(point => Compare.IsEqual(point.X, p.X, 0.001)) == 0)
          this.Points.Add(p);
      }
    }

    /// <summary>
    /// Copies the edge id and value of every cover of compId into a new collection as primary
    /// covers. An unknown id yields an empty collection.
    /// </summary>
    private static ICssCovers CreateCoversForComponent(ICssCovers allCovers, int compId)
    {
      var compCovers = new CssCovers();

      var origCovers = allCovers.GetCoversForAllEdgesInformations();
      foreach (var origCover in origCovers.Where(x => x.CompId == compId))
      {
        compCovers.EdgeCovers.Add(
          new CssEdgeCover(null, origCover.CompId, origCover.EdgeId, origCover.Value, EdgeCoverType.Primary));
      }

      return compCovers;
    }


    /// <summary>
    /// Filters like the component version but also matches the edge's opening id, and the new
    /// covers carry the opening id as well.
    /// </summary>
    private static ICssCovers CreateCoversForOpening(ICssCovers allCovers, int compId, int openingId)
    {
      var openCovers = new CssCovers();

      var origCovers = allCovers.GetCoversForAllEdgesInformations();
      foreach (var origCover in origCovers.Where(x => x.CompId == compId && x.Edge.OpnId == openingId))
      {
        openCovers.EdgeCovers.Add(
          new CssEdgeCover(null, origCover.CompId, origCover.OpnId, origCover.EdgeId, origCover.Value, EdgeCoverType.Primary));
      }

      return openCovers;
    }
  }
}
