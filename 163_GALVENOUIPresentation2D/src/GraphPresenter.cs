/*
 * Builds 2D graph drawings in a Scene2D: axes with arrowheads and unit labels, a labelled grid,
 * one or two polylines or a set of Line2D segments, dashed reference lines from points to both
 * axes with value texts, highlight crosses, and labelled points of type PointFd and PointFu. The
 * public PresentGraph overloads pass their arguments to one private PresentGraph, which fixes the
 * signs of ScaleDraw, draws the axes, then the curves and the depicted points. PresentLineGraph
 * follows its own path: grid, axes sized from the finished grid, segments, then point labels.
 * GraphSetting is shared mutable state: ScaleDraw signs, GraphName and the arrow flags are written
 * into it and stay changed after the call. Every drawn coordinate is the data value times
 * ScaleDraw for its axis, and a null scene passed by ref is replaced by a new one.
 */
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Presentation2D
{
   /// <summary>
   /// Implement presentation for graphs
   /// </summary>
   public static class GraphPresenter
   {
      /// <summary>
      /// Factor for secondary text heights, applied to axis labels, grid values, point value texts
      /// and Fu labels, and also used to shrink the circle mark drawn under Fd crosses.
      /// </summary>
      private const double ReducedTextHeight = 0.75;

      /// <summary>
      /// Fraction of the data range by which each axis runs past the data; for X data from -2 to 8
      /// the range is 10, so the axis extends 1 beyond each end.
      /// </summary>
      private const double AxisExtend = 0.1;

      /// <summary>
      /// Angle passed to AddText for labels that belong to the X axis, so they are written along
      /// the vertical; the grid's X values use the same literal 90.
      /// </summary>
      private const double AngleVert = 90;

      /// <summary>
      /// Presentation of 2d graph
      /// </summary>
      /// <param name="graphSetting">Graph setting, color for string, etc.</param>
      /// <param name="setup">CrossSectionPresenterSetup</param>
      /// <param name="pointsGraph">Points in graph</param>
      /// <param name="pointsDepict">Points, on that are drawn </param>
      /// <param name="pointsCurved">Additional point, on that are drawn (not marked) </param>
      /// <param name="addDepictPoint">Additional point</param>
      /// <param name="pen">Pen</param>
      /// <param name="textH">Height of text</param>
      /// <param name="graphScene">Output diagram in scene</param>
      public static void PresentGraph(GraphSetting graphSetting, 
         CrossSectionPresenterSetup setup,
         IList<Point> pointsGraph,
         IList<Point> pointsDepict,
         IList<Point> pointsCurved,
         Point addDepictPoint,
         Scene2D.Pen pen,
         double textH, 
         ref Scene2D graphScene)
      {
         // Single-curve call: no second graph, no text dictionary, no highlights and no names, and
         // the one pen serves as both curve pens.
         PresentGraph(
            graphSetting,
            setup,
            pointsGraph,
            null,
            pointsDepict,
            null,
            pointsCurved,
            null,
            addDepictPoint,
            pen,
            pen,
            textH,
            null,
            null,
            ref graphScene);
      }

      /// <summary>
      /// Present graph
      /// </summary>
      /// <param name="graphSetting">Graph setting, color for string, etc.</param>
      /// <param name="setup">CrossSectionPresenterSetup</param>
      /// <param name="pointsGraph">Points in graph</param>
      /// <param name="pointsDepict">Points, on that are drawn </param>
      /// <param name="pointsCurved">Additional point, on that are drawn (not marked) </param>
      /// <param name="highLightPointsInx">Indexes of graph points to highlight</param>
      /// <param name="addDepictPoint">Additional point</param>
      /// <param name="pen">Pen</param>
      /// <param name="textH">Height of text</param>
      /// <param name="graphScene">Output diagram in scene</param>
      public static void PresentGraph(GraphSetting graphSetting,
         CrossSectionPresenterSetup setup,
         IList<Point> pointsGraph,
         IList<Point> pointsDepict,
         IList<Point> pointsCurved,
         IList<int> highLightPointsInx,
         Point addDepictPoint,
         Scene2D.Pen pen,
         double textH,
         ref Scene2D graphScene)
      {
         // Same as the first overload, but passes highlight indices through to HighLightPoints.
         PresentGraph(
            graphSetting,
            setup,
            pointsGraph,
            null,
            pointsDepict,
            null,
            pointsCurved,
            highLightPointsInx,
            addDepictPoint,
            pen,
            pen,
            textH,
            null,
            null,
            ref graphScene);
      }

      /// <summary>
      /// Present graph
      /// </summary>
      /// <param name="graphSetting">Graph setting, color for string, etc.</param>
      /// <param name="setup">CrossSectionPresenterSetup</param>
      /// <param name="pointsGraph">Points in graph</param>
      /// <param name="pointsGraph2">Points in second graph</param>
      /// <param name="textPointsDepict">Points with text, on that are drawn </param>
      /// <param name="pen">Pen</param>
      /// <param name="penGraph2">Pen for second graph</param>
      /// <param name="textH">Height of text</param>
      /// <param name="graphName">Graph name</param>
      /// <param name="graph2Name">Second graph name</param>
      /// <param name="graphScene">Output diagram in scene</param>
      public static void PresentGraph(GraphSetting graphSetting,
         CrossSectionPresenterSetup setup,
         IList<Point> pointsGraph,
         IList<Point> pointsGraph2,
         IDictionary<Point, Tuple<string, string>> textPointsDepict,
         Scene2D.Pen pen,
         Scene2D.Pen penGraph2,
         double textH,
         string graphName,
         string graph2Name,
         ref Scene2D graphScene)
      {
         // The empty Point given as the additional depicted point puts the origin into the axis
         // range, and it draws nothing later because DepictDiagramPoints skips both coordinates
         // when they are zero; pointsDepict and pointsCurved are null, so only the text dictionary
         // produces point labels.
         PresentGraph(
            graphSetting,
            setup,
            pointsGraph,
            pointsGraph2,
            null,
            textPointsDepict,
            null,
            null,
            new Point(),
            pen,
            penGraph2,
            textH,
            graphName,
            graph2Name,
            ref graphScene);
      }

      /// <summary>
      /// Presentation of Line graph
      /// </summary>
      /// <param name="graphSetting">Graph setting, color for string, etc.</param>
      /// <param name="setup">CrossSectionPresenterSetup</param>
      /// <param name="linesGraph">Calculation points in graph</param>
      /// <param name="labelPoints">Label points</param>
      /// <param name="pen">Pen</param>
      /// <param name="textH">Height of text</param>
      /// <param name="graphScene">Output diagram in scene</param>
      public static void PresentLineGraph(GraphSetting graphSetting, 
         CrossSectionPresenterSetup setup,
         IList<Line2D> linesGraph,         
         IList<InterDiagramLabelPoints> labelPoints,
         Scene2D.Pen pen,
         double textH, 
         ref Scene2D graphScene)
      {
         // An empty segment list returns before a scene is created, so a null graphScene stays
         // null for the caller.
         if (linesGraph.Count < 1)
         {
            return;
         }

         if (graphScene == null)
         {
            graphScene = new Scene2D();
         }

         // The sign of each ScaleDraw component is forced to match the sign of VectAxis, so a
         // negative axis direction mirrors the drawing; for VectAxis.X = -1 and ScaleDraw.X = 2
         // the scale becomes -2. A zero VectAxis component counts as non-negative. This writes
         // into the caller's GraphSetting.
         graphSetting.ScaleDraw.X = graphSetting.VectAxis.X.IsGreaterOrEqual(0, 1e-10) ? Math.Abs(graphSetting.ScaleDraw.X) : -Math.Abs(graphSetting.ScaleDraw.X);
         graphSetting.ScaleDraw.Y = graphSetting.VectAxis.Y.IsGreaterOrEqual(0, 1e-10) ? Math.Abs(graphSetting.ScaleDraw.Y) : -Math.Abs(graphSetting.ScaleDraw.Y);
        
         // The grid needs plain points, so every segment contributes both its begin and end point;
         // shared endpoints appear twice, which does not change the min/max result.
         List<Point> pointsGraph = new List<Point>();
         foreach (var line in linesGraph)
         {
            pointsGraph.Add(line.Begin);
            pointsGraph.Add(line.End);
         }

         // Grid and axes are drawn only for the All and Grid modes.
         if (graphSetting.GraphItems == GraphPresentationItems.All || graphSetting.GraphItems == GraphPresentationItems.Grid)
         {
            PresentGraphGrid(graphSetting, setup, pointsGraph, graphScene, textH);
            if (graphSetting.PresentAxis)
            {
               // The axes take their extents from the scene bounds after the grid was added, so
               // they span the grid rather than the raw data; those bounds are already in scaled
               // coordinates, which is what the axis method expects. If the grid returned early,
               // the bounds come from whatever the scene already held.
               PresentAxises(graphSetting, setup, textH * ReducedTextHeight, graphScene, graphScene.Bounds.Left, graphScene.Bounds.Right, graphScene.Bounds.Top, graphScene.Bounds.Bottom);
            }
         }

         if (graphSetting.GraphItems == GraphPresentationItems.All || graphSetting.GraphItems == GraphPresentationItems.Graph)
         {
            // Segments first, then the PointFd/PointFu marks and texts, so the labels are added
            // after the lines.
            PresentDiagram(graphSetting, linesGraph, pen, ref graphScene);
            LabelDiagramPoints(graphSetting, setup, graphScene, labelPoints, pen, textH);
         }
      }

      /// <summary>
      /// Common path of all PresentGraph overloads; any of the point lists, the dictionary, the
      /// highlight list and the names may be null.
      /// </summary>
      private static void PresentGraph(GraphSetting graphSetting,
                                      CrossSectionPresenterSetup setup,
                                      IList<Point> pointsGraph,
                                      IList<Point> pointsGraph2,
                                      IList<Point> pointsDepict,
                                      IDictionary<Point, Tuple<string, string>> textPointsDepict,
                                      IList<Point> pointsCurved,
                                      IList<int> highLightPointsInx,
                                      Point addDepictPoint,
                                      Scene2D.Pen pen, 
                                      Scene2D.Pen penGraph2,
                                      double textH,
                                      string graphName,
                                      string graph2Name,
                                      ref Scene2D graphScene)
      {
         if (graphScene == null)
         {
            graphScene = new Scene2D();
         }

         // Same sign normalisation as in PresentLineGraph; it must run before PresentAxises
         // because the axis range is measured in scaled coordinates.
         graphSetting.ScaleDraw.X = graphSetting.VectAxis.X.IsGreaterOrEqual(0, 1e-10) ? Math.Abs(graphSetting.ScaleDraw.X) : -Math.Abs(graphSetting.ScaleDraw.X);
         graphSetting.ScaleDraw.Y = graphSetting.VectAxis.Y.IsGreaterOrEqual(0, 1e-10) ? Math.Abs(graphSetting.ScaleDraw.Y) : -Math.Abs(graphSetting.ScaleDraw.Y);

         // Axes are drawn before the curves; the called method itself returns unless GraphItems is
         // All or Grid.
         PresentAxises(
            graphSetting,
            setup,
            pointsGraph, 
            addDepictPoint, 
            textH * ReducedTextHeight,
            ref graphScene);

         if (graphSetting.GraphItems == GraphPresentationItems.All || graphSetting.GraphItems == GraphPresentationItems.Graph)
         {
            // The name is stored in the settings because PresentStressStrainDiagram reads it from
            // there to label the curve's end; a null or empty name means no label.
            graphSetting.GraphName = graphName;
            PresentStressStrainDiagram(graphSetting, pointsGraph, pen, textH, ref graphScene);

            // Highlight indices refer to pointsGraph only, never to the second curve.
            HighLightPoints(graphSetting, pointsGraph, highLightPointsInx, ref graphScene);

            if (pointsGraph2 != null && pointsGraph2.Any())
            {
               // The second curve's arrow flags overwrite the first curve's flags in the shared
               // settings, and they remain there after this call returns.
               graphSetting.ArrowDiagramLeft = graphSetting.ArrowDiagram2Left;
               graphSetting.ArrowDiagramRight = graphSetting.ArrowDiagram2Right;
               graphSetting.GraphName = graph2Name;
               PresentStressStrainDiagram(graphSetting, pointsGraph2, penGraph2, textH, ref graphScene);
            }

            // Draws curved-point labels, then the depicted points, then the additional point,
            // using the first curve's pen for the additional point.
            DepictStressStrainDiagram(graphSetting, setup, pointsDepict, pointsCurved, addDepictPoint, textH, pen, ref graphScene);

            // Adds the dictionary points, whose label texts are supplied ready-made; nothing is
            // drawn when the dictionary is null or empty.
            DepictStressStrainDiagram(graphSetting, setup, textPointsDepict, textH, pen, ref graphScene);
         }
      }

      /// <summary>
      /// Works out the axis extents from the graph points plus the additional depicted point, all
      /// in scaled coordinates, and passes them on.
      /// </summary>
      private static void PresentAxises(GraphSetting graphSetting,
         CrossSectionPresenterSetup setup,
         IList<Point> pointsGraph,
         Point addDepictPoint,
         double textH,
         ref Scene2D graphScene)
      {
         if (graphSetting.GraphItems != GraphPresentationItems.All && graphSetting.GraphItems != GraphPresentationItems.Grid)
         {
            return;
         }

         // The points are copied so that adding addDepictPoint does not change the caller's list;
         // because that point is always added, the list is never empty and First/Last cannot
         // throw.
         IList<Point> pointsScale = new List<Point>();
         foreach (Point point in pointsGraph)
         {
            pointsScale.Add(point);
         }

         pointsScale.Add(addDepictPoint);
         // Ordering by the scaled value keeps min below max under a negative scale; for
         // ScaleDraw.X = -2 and data X of 1 and 3 the scaled values are -2 and -6, so minX = -6
         // and maxX = -2.
         double minX = pointsScale.Cast<Point>().OrderBy(p => p.X * graphSetting.ScaleDraw.X).First().X * graphSetting.ScaleDraw.X;
         double maxX = pointsScale.Cast<Point>().OrderBy(p => p.X * graphSetting.ScaleDraw.X).Last().X * graphSetting.ScaleDraw.X;
         double minY = pointsScale.Cast<Point>().OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).First().Y * graphSetting.ScaleDraw.Y;
         double maxY = pointsScale.Cast<Point>().OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).Last().Y * graphSetting.ScaleDraw.Y;

         PresentAxises(graphSetting, setup, textH, graphScene, minX, maxX, minY, maxY);
      }

      /// <summary>
      /// Maps "My", "Mz" and "N" to themselves and every other name, null included, to "default";
      /// the result is the parameter handed to the value converters.
      /// </summary>
      private static string GetConstancs(string depictPointGraph)
      {
         if (depictPointGraph == "My")
         {
            return "My";
         }

         if (depictPointGraph == "Mz")
         {
            return "Mz";
         }

         if (depictPointGraph == "N")
         {
            return "N";
         }

         return "default";
      }

      /// <summary>
      /// Returns the InternalForcesConvention coefficient for "My", "Mz" or "N" and 1 for any other
      /// name; its sign flips which end of an axis gets the arrowhead.
      /// </summary>
      private static double GetConstancsCoeff(string depictPointGraph)
      {
         if (depictPointGraph == "My")
         {
            return CI.Common.Units.InternalForcesConvention.Instance.MyCoefficient;
         }

         if (depictPointGraph == "Mz")
         {
            return CI.Common.Units.InternalForcesConvention.Instance.MzCoefficient;
         }

         if (depictPointGraph == "N")
         {
            return CI.Common.Units.InternalForcesConvention.Instance.NCoefficient;
         }

         return 1;
      }

      /// <summary>
      /// Draws both axes through the origin with one arrowhead each, plus an optional unit label at
      /// the arrow end; min and max are scaled coordinates.
      /// </summary>
      private static void PresentAxises(GraphSetting graphSetting,         
         CrossSectionPresenterSetup setup,
         double textH,
         Scene2D graphScene,
         double minX,
         double maxX,
         double minY,
         double maxY)
      {
         // Each axis overshoots by 10 % of its range and the arrow size is half the smaller
         // overshoot; for X from -2 to 8 and Y from 0 to 4, extendX = 1, extendY = 0.4 and
         // lineWidth = 0.2. A zero range gives zero overshoot and zero arrow size.
         var extendX = Math.Abs(maxX - minX) * AxisExtend;
         var extendY = Math.Abs(maxY - minY) * AxisExtend;
         var lineWidth = Math.Min(extendX, extendY) / 2;
         // When the axis direction times the name's coefficient is non-negative, Arrow2 goes in
         // the second shape argument; otherwise it goes in the first, so the arrowhead moves to
         // the other end and the label follows it.
         if ((graphSetting.VectAxis.X * GetConstancsCoeff(graphSetting.DepictAxisX)).IsGreaterOrEqual(0, 1e-10))
         {
            // The axis starts at the smaller of minX and 0, so the origin always lies on it, and
            // it ends extendX past maxX.
            graphScene.AddLineMarked(
                 new Point((-extendX + Math.Min(minX, 0)), 0),
                 new Point((extendX + maxX), 0),
                 null,
                 Scene2D.CommonShape.Arrow2,
                 lineWidth,
                 new Scene2D.Pen(),
                 null);

            if (graphSetting.DepictAxisX != null)
            {
               // The label is the axis name followed by the converter's output for 1.0 with the
               // "signOnly" parameter in square brackets, so ConvertorX must be set whenever
               // DepictAxisX is.
               string temp = graphSetting.DepictAxisX + " [" + (string)graphSetting.ConvertorX.Convert(1.0, typeof(string), "signOnly", null) + "]";
               BaseObjectPresenter.AddText(graphScene, temp, textH, new Point(extendX + maxX, 0), AngleVert, Scene2D.TextAlign.BottomRight);
            }
         }
         else
         {
            graphScene.AddLineMarked(
                 new Point((-extendX + Math.Min(minX, 0)), 0),
                 new Point((extendX + maxX), 0),
                 Scene2D.CommonShape.Arrow2,
                 null,
                 lineWidth,
                 new Scene2D.Pen(),
                 null);

            if (graphSetting.DepictAxisX != null)
            {
               string temp = graphSetting.DepictAxisX + " [" + (string)graphSetting.ConvertorX.Convert(1.0, typeof(string), "signOnly", null) + "]";
               // In the mirrored case the label sits at the start of the axis, the end that now
               // carries the arrowhead.
               BaseObjectPresenter.AddText(graphScene, temp, textH, new Point(-extendX + Math.Min(minX, 0), 0), AngleVert, Scene2D.TextAlign.TopRight);
            }
         }

         // The Y axis follows the same rule with VectAxis.Y and the coefficient of DepictAxisY;
         // its label is not rotated.
         if ((graphSetting.VectAxis.Y * GetConstancsCoeff(graphSetting.DepictAxisY)).IsGreaterOrEqual(0, 1e-10))
         {
            graphScene.AddLineMarked(
                 new Point(0, (-extendY + Math.Min(minY, 0))),
                 new Point(0, (extendY + maxY)),
                 null,
                 Scene2D.CommonShape.Arrow2,
                 lineWidth,
                 new Scene2D.Pen(),
                 null);

            if (graphSetting.DepictAxisY != null)
            {
               string temp = graphSetting.DepictAxisY + " [" + (string)graphSetting.ConvertorY.Convert(1.0, typeof(string), "signOnly", null) + "]";
               BaseObjectPresenter.AddText(graphScene, temp, textH, new Point(0, extendY + maxY), 0, Scene2D.TextAlign.TopRight);
               return;
            }
         }
         else
         {
            graphScene.AddLineMarked(
                 new Point(0, (-extendY + Math.Min(minY, 0))),
                 new Point(0, (extendY + maxY)),
                 Scene2D.CommonShape.Arrow2,
                 null,
                 lineWidth,
                 new Scene2D.Pen(),
                 null);

            if (graphSetting.DepictAxisY != null)
            {
               string temp = graphSetting.DepictAxisY + " [" + (string)graphSetting.ConvertorY.Convert(1.0, typeof(string), "signOnly", null) + "]";
               BaseObjectPresenter.AddText(graphScene, temp, textH, new Point(0, -extendY + Math.Min(minY, 0)), 0, Scene2D.TextAlign.BottomRight);
            }
         }
      }

      /// <summary>
      /// Joins consecutive points in list order into one polyline, so fewer than two points draw no
      /// segment; the optional end arrows and the name are placed afterwards.
      /// </summary>
      private static void PresentStressStrainDiagram(GraphSetting graphSetting, IList<Point> pointsGraph, Scene2D.Pen pen, double textH, ref Scene2D graphScene)
      {
         for (int i = 0; i < pointsGraph.Count - 1; i++)
         {
            graphScene.AddLine(
                 new Point(pointsGraph[i].X * graphSetting.ScaleDraw.X, pointsGraph[i].Y * graphSetting.ScaleDraw.Y),
                 new Point(pointsGraph[i + 1].X * graphSetting.ScaleDraw.X, pointsGraph[i + 1].Y * graphSetting.ScaleDraw.Y),
                 pen);
         }

         if (graphSetting.ArrowDiagramLeft)
         {
            // The left arrow runs from the point with the smallest X toward the next point whose X
            // is larger by more than 1e-05, pointing at the outer end. With an empty list, or if
            // no point lies further right, the default Point at the origin stands in.
            var outerPoint = pointsGraph.OrderBy(p => p.X).FirstOrDefault();
            var innerPoint = pointsGraph.Where(p => p.X.IsGreater(outerPoint.X, 1e-05)).OrderBy(p => p.X).FirstOrDefault();
            graphScene.AddLineMarked(
                 new Point(outerPoint.X * graphSetting.ScaleDraw.X, outerPoint.Y * graphSetting.ScaleDraw.Y),
                 new Point(innerPoint.X * graphSetting.ScaleDraw.X, innerPoint.Y * graphSetting.ScaleDraw.Y),
                 Scene2D.CommonShape.Arrow2,
                 null,
                 -0.005,
                 pen);
         }

         if (graphSetting.ArrowDiagramRight)
         {
            // Mirror image for the right end: from the largest X back toward the nearest point
            // clearly to its left.
            var outerPoint = pointsGraph.OrderBy(p => p.X).LastOrDefault();
            var innerPoint = pointsGraph.Where(p => p.X.IsLesser(outerPoint.X, 1e-05)).OrderBy(p => p.X).LastOrDefault();

            graphScene.AddLineMarked(
                 new Point(outerPoint.X * graphSetting.ScaleDraw.X, outerPoint.Y * graphSetting.ScaleDraw.Y),
                 new Point(innerPoint.X * graphSetting.ScaleDraw.X, innerPoint.Y * graphSetting.ScaleDraw.Y),
                 Scene2D.CommonShape.Arrow2,
                 null,
                 -0.005,
                 pen);
         }

         if (!string.IsNullOrEmpty(graphSetting.GraphName))
         {
            // The name is placed at the last point in list order, not at the largest X, and its Y
            // is scaled by 0.98 to pull it slightly toward the X axis; a scaled Y of 100 puts the
            // text at 98. The font uses a white background.
            var outerPoint = pointsGraph.LastOrDefault();
            var fontStrainTag = new Scene2D.FontPattern(string.Empty, pen.Color, Scene2D.FontStyle.Normal, System.Windows.Media.Colors.White);
            graphScene.AddText(graphSetting.GraphName, textH * ReducedTextHeight, new Point(outerPoint.X * graphSetting.ScaleDraw.X, outerPoint.Y * graphSetting.ScaleDraw.Y * 0.98), 0, Scene2D.TextAlign.AlignDownCenter, fontStrainTag);
         }
      }

      private static void HighLightPoints(GraphSetting graphSetting, IList<Point> pointsGraph, IList<int> highLightPointsInx, ref Scene2D graphScene)
      {
         // Null or empty index lists draw nothing.
         if (highLightPointsInx == null || !highLightPointsInx.Any())
         {
            return;
         }

         foreach (var highLightPointIndex in highLightPointsInx)
         {
            // Indices outside the list are skipped without error, and a repeated index draws the
            // same red cross again.
            if (highLightPointIndex >= 0 && highLightPointIndex < pointsGraph.Count)
            {
               Point highLightPoint = pointsGraph.ElementAt(highLightPointIndex);

               graphScene.AddMark(
                  new Point(highLightPoint.X * graphSetting.ScaleDraw.X, highLightPoint.Y * graphSetting.ScaleDraw.Y),
                  Scene2D.MarkShape.Cross,
                  -0.003,
                  System.Windows.Media.Colors.Red);
            }
         }
      }

      /// <summary>
      /// Draws the Line2D segments; when line labelling is on and the call is not from a document,
      /// each segment is split into short pieces, and each piece becomes a block that carries the
      /// coordinate text of its midpoint.
      /// </summary>
      private static void PresentDiagram(GraphSetting graphSetting, IList<Line2D> linesGraph, Scene2D.Pen pen, ref Scene2D graphScene)
      {
         // Extents run over both ends of every segment; the caller ensures the list is not empty,
         // so Max and Min do not throw.
         double maxValX = Math.Max(linesGraph.Max(p => p.Begin.X), linesGraph.Max(p => p.End.X));
         double minValX = Math.Min(linesGraph.Min(p => p.Begin.X), linesGraph.Min(p => p.End.X));

         double maxValY = Math.Max(linesGraph.Max(p => p.Begin.Y), linesGraph.Max(p => p.End.Y));
         double minValY = Math.Min(linesGraph.Min(p => p.Begin.Y), linesGraph.Min(p => p.End.Y));

         // Draw parameters
         var numOfIntervalsX = 200;
         // Length of one two-hundredth of the X range in data units; for X from 0 to 100 it is
         // 0.5. The same is done for Y.
         var maxValueX = Math.Abs(maxValX - minValX) / numOfIntervalsX;

         var numOfIntervalsY = 200;
         var maxValueY = Math.Abs(maxValY - minValY) / numOfIntervalsY;

         if (graphSetting.LabelGraphLine && !graphSetting.CalledFromDocument)
         {
            foreach (var line in linesGraph)
            {
               int lineCut = 1;
               if (!maxValueX.IsZero(1e-09) && !maxValueY.IsZero(1e-09))
               {
                  // A segment gets enough pieces that no piece exceeds one two-hundredth of the
                  // range along either axis, plus one; a segment spanning 2 in X with maxValueX
                  // 0.5 gives 2 / 0.5 + 1 = 5 pieces. A zero range keeps one piece, and a
                  // zero-length segment also gives one.
                  lineCut = (int)Math.Max(Math.Abs(line.End.X - line.Begin.X) / maxValueX, Math.Abs(line.End.Y - line.Begin.Y) / maxValueY) + 1;
               }
               // Exclude more than ten points on line
               lineCut = Math.Min(10, lineCut);
               // Step from one piece end to the next, in data units; scaling is applied only when
               // drawing.
               Point cutLine = new Point((line.End.X - line.Begin.X) / lineCut, (line.End.Y - line.Begin.Y) / lineCut);
               for (int ii = 0; ii < lineCut; ii++)
               {
                  // Each piece gets its own small scene so it can be inserted as a block carrying
                  // its own text.
                  var pointTextA = new Scene2D();
                  pointTextA.AddLine(
                      new Point((line.Begin.X + ii * cutLine.X) * graphSetting.ScaleDraw.X, (line.Begin.Y + ii * cutLine.Y) * graphSetting.ScaleDraw.Y),
                      new Point((line.Begin.X + (ii + 1) * cutLine.X) * graphSetting.ScaleDraw.X, (line.Begin.Y + (ii + 1) * cutLine.Y) * graphSetting.ScaleDraw.Y),
                        pen);

                  // The text describes the piece midpoint, begin plus (ii + 0.5) steps, so it
                  // matches the middle of the drawn piece.
                  string insertText = GetPointString(
                        graphSetting,
                        line.Begin.X + (ii + 0.5) * cutLine.X,
                        line.Begin.Y + (ii + 0.5) * cutLine.Y,
                        graphSetting.DepictAxisX,
                        graphSetting.DepictAxisY,
                        graphSetting.DepictAxisZ,
                        graphSetting.DepictZValueInGraphPoint);

                  graphScene.AddBlockInsert(
                     pointTextA,
                     1.0,
                     0.0,
                     new Point(),
                     insertText);
               }
            }
         }
         else
         {
            // Without labelling, each segment is one plain scaled line.
            foreach (var line in linesGraph)
            {
               graphScene.AddLine(
                     new Point(line.Begin.X * graphSetting.ScaleDraw.X, line.Begin.Y * graphSetting.ScaleDraw.Y),
                     new Point(line.End.X * graphSetting.ScaleDraw.X, line.End.Y * graphSetting.ScaleDraw.Y),
                     pen);
            }
         }
      }

      /// <summary>
      /// Draws one segment as blocks with midpoint coordinate texts into the given scene, taking
      /// the piece lengths as parameters; the splitting rule matches PresentDiagram, and when
      /// labelling is off or the call is from a document a single block covers the whole segment.
      /// </summary>
      private static void PresentGraphLine(
       Point begin,
       Point end,
       double maxValueX,
       double maxValueY,
       GraphSetting graphSetting, Scene2D scene,
       Scene2D.Pen pen)
      {
         int lineCut = 1;
         if (!graphSetting.CalledFromDocument && graphSetting.LabelGraphLine
           )
         {
            if (!maxValueX.IsZero(1e-09) && !maxValueY.IsZero(1e-09))
            {
               lineCut = (int)Math.Max(Math.Abs(end.X - begin.X) / maxValueX, Math.Abs(end.Y - begin.Y) / maxValueY) + 1;
            }
            // Exclude more than ten points on line
            lineCut = Math.Min(10, lineCut);
         }

         // With lineCut = 1 the step equals the whole segment, so the loop makes exactly one
         // block.
         Point cutLine = new Point((end.X - begin.X) / lineCut, (end.Y - begin.Y) / lineCut);
         for (int ii = 0; ii < lineCut; ii++)
         {
            var pointTextA = new Scene2D();
            pointTextA.AddLine(
               new Point((begin.X + ii * cutLine.X) * graphSetting.ScaleDraw.X, (begin.Y + ii * cutLine.Y) * graphSetting.ScaleDraw.Y),
               new Point((begin.X + (ii + 1) * cutLine.X) * graphSetting.ScaleDraw.X, (begin.Y + (ii + 1) * cutLine.Y) * graphSetting.ScaleDraw.Y),
               pen);

            string insertText = GetPointString(
                  graphSetting,
                  begin.X + (ii + 0.5) * cutLine.X,
                  begin.Y + (ii + 0.5) * cutLine.Y,
                  graphSetting.DepictAxisX,
                  graphSetting.DepictAxisY,
                  graphSetting.DepictAxisZ,
                  graphSetting.DepictZValueInGraphPoint);

            scene.AddBlockInsert(
               pointTextA,
               1.0,
               0.0,
               new Point(),
               insertText);
         }
      }

      /// <summary>
      /// Draws a black cross of the given size at the scaled begin and end points; the cross shape
      /// is fixed.
      /// </summary>
      private static void PresenCalcPoints(
         Point begin,
         Point end,
         GraphSetting graphSetting,
         Scene2D scene,
         Scene2D.MarkShape markShape,
         double size)
      {
         Color calcPointColor = System.Windows.Media.Colors.Black;
         scene.AddMark(new Point(
               begin.X * graphSetting.ScaleDraw.X,
               begin.Y * graphSetting.ScaleDraw.Y),
               Scene2D.MarkShape.Cross,
               size,
               calcPointColor);
         scene.AddMark(new Point(
               end.X * graphSetting.ScaleDraw.X,
               end.Y * graphSetting.ScaleDraw.Y),
               Scene2D.MarkShape.Cross,
               size,
               calcPointColor);
      }

      /// <summary>
      /// Draws labels for curved points, then dashed reference lines and value texts for each
      /// depicted point, then for the additional point; the additional point is drawn last, with
      /// full text height and both labels on.
      /// </summary>
      private static void DepictStressStrainDiagram(GraphSetting graphSetting,
         CrossSectionPresenterSetup setup,
         IList<Point> pointsDepict,
         IList<Point> pointsCurved,
         Point addDepictPoint,
         double textH,
         Scene2D.Pen pen,
         ref Scene2D graphScene)
      {
         LabelStressStrainCurvedDiagram(
            graphSetting,
            setup,
            pointsDepict,
            addDepictPoint,
            pointsCurved,
            textH,
            pen,
            ref graphScene);

         if (pointsDepict != null)
         {
            Scene2D.Pen penMat = new Scene2D.Pen(graphSetting.DepictPointColor);
            // Points at the origin are skipped, since they would produce no reference lines.
            foreach (var point in pointsDepict.Where(p => !p.IsEqualWithTolerance(new Point(), 1e-09)))
            {
               // The X label is kept only for the point with the smallest |Y| among points sharing
               // its X. If another such point exists, FirstOrDefault returns it, its X equals
               // point.X, and the negation gives false; if none exists, the default Point is
               // returned, whose X is 0 and differs from point.X. For (2,5) and (2,3), only (2,3)
               // keeps its X label. Exact duplicates are excluded by p != point, so both keep
               // labels. The Y test works the same way with the axes swapped.
               var pointsCommonX = !pointsDepict.Cast<Point>().Where(p => p != point && p.X.IsEqual(point.X, 1e-10) && Math.Abs(p.Y).IsLesser(System.Math.Abs(point.Y), 1e-10)).OrderBy(p => p.X).FirstOrDefault().X.IsEqual(point.X, 1e-10);
               var pointsCommonY = !pointsDepict.Cast<Point>().Where(p => p != point && p.Y.IsEqual(point.Y, 1e-10) && Math.Abs(p.X).IsLesser(System.Math.Abs(point.X), 1e-10)).OrderBy(p => p.Y).FirstOrDefault().Y.IsEqual(point.Y, 1e-10);

               // Labels within textH of the additional point's scaled position are dropped, since
               // that point's own labels occupy that spot; with its scaled X at 10 and textH 0.5,
               // any point with scaled X from 9.5 to 10.5 loses its X label.
               pointsCommonX = (point.X * graphSetting.ScaleDraw.X).IsGreaterOrEqual(addDepictPoint.X * graphSetting.ScaleDraw.X - textH, 1e-10) && (point.X * graphSetting.ScaleDraw.X).IsLesserOrEqual(addDepictPoint.X * graphSetting.ScaleDraw.X + textH, 1e-10) ? false : pointsCommonX;
               pointsCommonY = (point.Y * graphSetting.ScaleDraw.Y).IsGreaterOrEqual(addDepictPoint.Y * graphSetting.ScaleDraw.Y - textH, 1e-10) && (point.Y * graphSetting.ScaleDraw.Y).IsLesserOrEqual(addDepictPoint.Y * graphSetting.ScaleDraw.Y + textH, 1e-10) ? false : pointsCommonY;

               DepictDiagramPoints(graphSetting, setup, point, penMat, textH * ReducedTextHeight, pointsCommonX, pointsCommonY, ref graphScene);
            }
         }

         // The additional point uses the graph pen's colour, while the depicted points use
         // DepictPointColor.
         Scene2D.Pen penAdd = new Scene2D.Pen(pen.Color);
         DepictDiagramPoints(graphSetting, setup, addDepictPoint, penAdd, textH, true, true, ref graphScene);
      }

      /// <summary>
      /// Draws reference lines with the default pen for each curved point, leaving out the labels
      /// that would collide with a depicted point or the additional point.
      /// </summary>
      private static void LabelStressStrainCurvedDiagram(GraphSetting graphSetting,
         CrossSectionPresenterSetup setup,
         IList<Point> pointsDepict,
         Point addDepictPoint,
         IList<Point> pointsCurved,
         double textH,
         Scene2D.Pen pen,
         ref Scene2D graphScene)
      {
         if (pointsCurved == null || pointsCurved.Count < 1)
         {
            return;
         }

         bool labelX = true;
         bool labelY = true;

         foreach (var point in pointsCurved)
         {
            // The flags are reset inside the called method, so each curved point is judged on its
            // own.
            CheckLabelDiagramPoint(graphSetting, pointsDepict, addDepictPoint, point, textH, ref labelX, ref labelY);
            DepictDiagramPoints(graphSetting, setup, point, null, textH * ReducedTextHeight, labelX, labelY, ref graphScene);
         }
      }

      /// <summary>
      /// Starts with both labels allowed and lets every depicted point and the additional point
      /// veto them; once a flag is false it stays false. A null depicted list counts as empty.
      /// </summary>
      private static void CheckLabelDiagramPoint(
          GraphSetting graphSetting,
          IList<Point> pointsDepict,
          Point addDepictPoint,
          Point pointToCheck,
          double textH,
          ref bool labelX,
          ref bool labelY)
      {
         labelX = true;
         labelY = true;
         foreach (var pointMat in pointsDepict ?? Enumerable.Empty<Point>())
         {
            CheckLabelDiagramPoint(graphSetting, pointMat, pointToCheck, textH, ref labelX, ref labelY);
         }

         CheckLabelDiagramPoint(graphSetting, addDepictPoint, pointToCheck, textH, ref labelX, ref labelY);
      }

      /// <summary>
      /// Clears a flag when the checked point lies within textH of the label point on that axis, in
      /// scaled coordinates; the axes are judged separately. With the label point at scaled X 4 and
      /// textH 0.3, a point at X 4.2 loses its X label however far apart the Y values are.
      /// </summary>
      private static void CheckLabelDiagramPoint(
         GraphSetting graphSetting,
         Point labelPoint,
         Point pointToCheck,
         double textH,
         ref bool labelX,
         ref bool labelY)
      {
         labelX = (pointToCheck.X * graphSetting.ScaleDraw.X).IsGreaterOrEqual(labelPoint.X * graphSetting.ScaleDraw.X - textH, 1e-10) && (pointToCheck.X * graphSetting.ScaleDraw.X).IsLesserOrEqual(labelPoint.X * graphSetting.ScaleDraw.X + textH, 1e-10) ? false : labelX;
         labelY = (pointToCheck.Y * graphSetting.ScaleDraw.Y).IsGreaterOrEqual(labelPoint.Y * graphSetting.ScaleDraw.Y - textH, 1e-10) && (pointToCheck.Y * graphSetting.ScaleDraw.Y).IsLesserOrEqual(labelPoint.Y * graphSetting.ScaleDraw.Y + textH, 1e-10) ? false : labelY;
      }

      private static void DepictStressStrainDiagram(GraphSetting graphSetting,         
         CrossSectionPresenterSetup setup,
         IDictionary<Point, Tuple<string, string>> textPointsDepict,
         double textH,
         Scene2D.Pen pen,
         ref Scene2D graphScene)
      {
         // Nothing is drawn for a null or empty dictionary.
         if (textPointsDepict == null || !textPointsDepict.Any())
         {
            return;
         }

         Scene2D.Pen penMat = new Scene2D.Pen(graphSetting.DepictPointColor);

         foreach (var point in textPointsDepict)
         {
            // Item1 is used as the X text and Item2 as the Y text, exactly as supplied, with no
            // converter involved; a null or empty string suppresses that label.
            DepictDiagramPoints(
               graphSetting,
               setup,
               point.Key,
               penMat,
               textH * ReducedTextHeight,
               point.Value.Item1,
               point.Value.Item2,
               ref graphScene);          
         }
      }

      /// <summary>
      /// Turns the boolean label flags into text: each coordinate is formatted by its axis
      /// converter with the GetConstancs parameter, and a false flag yields null, which the string
      /// overload treats as no label.
      /// </summary>
      private static void DepictDiagramPoints(GraphSetting graphSetting,         
         CrossSectionPresenterSetup setup,
         Point point,
         Scene2D.Pen penMat,
         double textHeight,
         bool depictX,
         bool depictY,
         ref Scene2D diagramConcrScene)
      {
         string depictXStr = depictX ? (string)graphSetting.ConvertorX.Convert(point.X, typeof(double), GetConstancs(graphSetting.DepictAxisX), null) : null;
         string depictYStr = depictY ? (string)graphSetting.ConvertorY.Convert(point.Y, typeof(double), GetConstancs(graphSetting.DepictAxisY), null) : null;
                 
         DepictDiagramPoints(graphSetting, setup, point, penMat, textHeight, depictXStr, depictYStr, ref diagramConcrScene);
      }

      /// <summary>
      /// Draws a dashed vertical line from the X axis up to the point and a dashed horizontal line
      /// from the Y axis across to it, each with an optional value text at its foot on the axis.
      /// </summary>
      private static void DepictDiagramPoints(GraphSetting graphSetting,
         CrossSectionPresenterSetup setup,
         Point point,
         Scene2D.Pen penMat,
         double textHeight,
         string depictX,
         string depictY,
         ref Scene2D diagramConcrScene)
      {
         // Curved points arrive with a null pen, so they get a default pen.
         if (penMat == null)
         {
            penMat = new Scene2D.Pen();
         }

         Scene2D.Pen penLine = new Scene2D.Pen(penMat.Color, -0.00015);
         penLine.Dash(-0.0007);
         var fontStrainTag = new Scene2D.FontPattern(string.Empty, penLine.Color, Scene2D.FontStyle.Normal);

         var posX = new Point(point.X * graphSetting.ScaleDraw.X, 0);
         // Whether the point lies below the X axis in drawing space; it chooses the side of the
         // rotated X label.
         bool isDew = (point.Y * graphSetting.ScaleDraw.Y).IsLesser(0, 1e-10);

         // A zero X coordinate means the vertical line would lie on the Y axis, so the line and
         // the X label are left out; the same holds for Y further down.
         if (!point.X.IsZero(1e-09))
         {
            diagramConcrScene.AddLine(posX, new Point(posX.X, point.Y * graphSetting.ScaleDraw.Y), penLine);
            if (!string.IsNullOrEmpty(depictX))
            {
               // The alignment follows isDew and is adjusted further when the point lies close to
               // the Y axis.
               Scene2D.TextAlign textAlign = isDew ? Scene2D.TextAlign.CenterLeft : Scene2D.TextAlign.CenterRight;
               // When the X label's foot is within half a text height of the Y axis, an extra
               // alignment flag is combined in: TopRight for negative X and BottomRight otherwise.
               if (System.Math.Abs(posX.X).IsLesserOrEqual(textHeight / 2, 1e-10))
               {
                  textAlign |= point.X.IsLesser(0, 1e-10) ? Scene2D.TextAlign.TopRight : Scene2D.TextAlign.BottomRight;
               }

               BaseObjectPresenter.AddText(diagramConcrScene, depictX, textHeight, posX, AngleVert, textAlign, fontStrainTag);
            }
         }

         if (!point.Y.IsZero(1e-09))
         {
            Point posY = new Point(0, point.Y * graphSetting.ScaleDraw.Y);
            // The horizontal line runs to posX.X, the scaled X, so it meets the top of the
            // vertical line.
            diagramConcrScene.AddLine(posY, new Point(posX.X, posY.Y), penLine);
            if (!string.IsNullOrEmpty(depictY))
            {
               // The Y label's side follows the sign of the scaled X: CenterLeft when the point
               // lies left of the Y axis, CenterRight otherwise.
               BaseObjectPresenter.AddText(diagramConcrScene, depictY, textHeight, posY, 0, posX.X.IsLesser(0, 1e-10) ? Scene2D.TextAlign.CenterLeft : Scene2D.TextAlign.CenterRight, fontStrainTag);
            }
         }
      }

      /// <summary>
      /// Builds light grey dashed grid lines with value texts in a separate scene and inserts it as
      /// one block; a zero grid step on either axis skips the grid.
      /// </summary>
      private static void PresentGraphGrid(GraphSetting graphSetting, CrossSectionPresenterSetup setup, IList<Point> pointsGraph, Scene2D scene, double textHeight)
      {
         if (graphSetting.ScaleGrid.X.IsZero(1e-09) || graphSetting.ScaleGrid.Y.IsZero(1e-09))
         {
            return;
         }

         Scene2D graphGrid = new Scene2D();

         Scene2D.Pen penLight = new Scene2D.Pen(System.Windows.Media.Colors.LightGray);
         penLight.Dash(0.001);
         var fontStrainTag = new Scene2D.FontPattern(string.Empty, penLight.Color, Scene2D.FontStyle.Normal);

         double smallPointSize = textHeight * ReducedTextHeight;

         double minX = 0, maxX = 0;

         // Needs at least one point, since First and Last throw on an empty list; PresentLineGraph
         // only calls this with at least one segment.
         minX = pointsGraph.Cast<Point>().OrderBy(p => p.X * graphSetting.ScaleDraw.X).First().X * graphSetting.ScaleDraw.X;
         maxX = pointsGraph.Cast<Point>().OrderBy(p => p.X * graphSetting.ScaleDraw.X).Last().X * graphSetting.ScaleDraw.X;

         double minY = 0, maxY = 0;

         minY = pointsGraph.Cast<Point>().OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).First().Y * graphSetting.ScaleDraw.Y;
         maxY = pointsGraph.Cast<Point>().OrderBy(p => p.Y * graphSetting.ScaleDraw.Y).Last().Y * graphSetting.ScaleDraw.Y;

         // The range is widened to include the origin, so the grid always covers the axes.
         minX = Math.Min(minX, 0);
         maxX = Math.Max(maxX, 0);
         minY = Math.Min(minY, 0);
         maxY = Math.Max(maxY, 0);

         double stepScaleGridY = graphSetting.ScaleGrid.Y;

         // Rounds out to whole grid steps in data units: minRound comes from maxY and is where the
         // loop starts, maxRound comes from minY and is where it stops. With ScaleDraw.Y = 2, step
         // 5 and scaled Y from 0 to 23: 23 / 10 = 2.3, truncated to 2, plus 1 gives 3 steps, so
         // minRound = 15 (drawn at 30); 0 / 10 - 1 gives -1 step, so maxRound = -5.
         double minRound = ((int)(maxY / (Math.Abs(stepScaleGridY * graphSetting.ScaleDraw.Y)) + 1)) * stepScaleGridY;
         double maxRound = ((int)(minY / (Math.Abs(stepScaleGridY * graphSetting.ScaleDraw.Y)) - 1)) * stepScaleGridY;

         double stepScaleGridX = graphSetting.ScaleGrid.X;

         // Same rounding for X; here the names match the roles, with maxRoundX taken from maxX and
         // minRoundX from minX.
         double maxRoundX = ((int)(maxX / (Math.Abs(stepScaleGridX * graphSetting.ScaleDraw.X)) + 1)) * stepScaleGridX;
         double minRoundX = ((int)(minX / (Math.Abs(stepScaleGridX * graphSetting.ScaleDraw.X)) - 1)) * stepScaleGridX;

         // x
         var valueXMin = minRound;

         // Each direction draws at most 150 lines, which bounds the loop for very small steps
         // compared with the range.
         const int maxIteration = 150;
         int iteration = 0;
         while (valueXMin.IsGreaterOrEqual(maxRound, 1e-10) && iteration < maxIteration)
         {
            // Positions use the absolute scale, while the label multiplies by VectAxis.Y; with
            // ScaleDraw.Y = -2 and VectAxis.Y = -1, the line drawn at -20 comes from value -10 and
            // is labelled 10, the data value that sits there.
            var valY = valueXMin * Math.Abs(graphSetting.ScaleDraw.Y);
            graphGrid.AddLine(new Point(minRoundX * Math.Abs(graphSetting.ScaleDraw.X), valY), new Point(maxRoundX * Math.Abs(graphSetting.ScaleDraw.X), valY), penLight);
            // Grid values are written at the left end of each horizontal line, at the reduced text
            // height.
            BaseObjectPresenter.AddText(graphGrid, (string)graphSetting.ConvertorY.Convert(valueXMin * graphSetting.VectAxis.Y, typeof(string), GetConstancs(graphSetting.DepictAxisY), null), smallPointSize, new Point(minRoundX * Math.Abs(graphSetting.ScaleDraw.X), valY), 0, Scene2D.TextAlign.CenterRight, fontStrainTag);
            valueXMin = valueXMin - graphSetting.ScaleGrid.Y;
            iteration++;
         }

         // y
         valueXMin = maxRoundX;

         iteration = 0;
         while (valueXMin.IsGreaterOrEqual(minRoundX, 1e-10) && iteration < maxIteration)
         {
            var valX = valueXMin * Math.Abs(graphSetting.ScaleDraw.X);
            graphGrid.AddLine(new Point(valX, maxRound * Math.Abs(graphSetting.ScaleDraw.Y)), new Point(valX, minRound * Math.Abs(graphSetting.ScaleDraw.Y)), penLight);
            // Vertical grid values are rotated 90 and placed at the lower end of each line.
            BaseObjectPresenter.AddText(graphGrid, (string)graphSetting.ConvertorX.Convert(valueXMin * graphSetting.VectAxis.X, typeof(string), GetConstancs(graphSetting.DepictAxisX), null), smallPointSize, new Point(valX, maxRound * Math.Abs(graphSetting.ScaleDraw.Y)), 90, Scene2D.TextAlign.RightCenter, fontStrainTag);
            valueXMin = valueXMin - graphSetting.ScaleGrid.X;
            iteration++;
         }

         // The grid is added as a single block with empty text.
         scene.AddBlockInsert(graphGrid, 1.0, 0.0, new Point(), string.Empty);
      }

      #region LabelDiagramPoints

      /// <summary>
      /// Marks one point with a cross and, on request, a small leader with its index number; the
      /// colour is green or red from CheckResult, unless LabelPointsUseGraphColor selects the graph
      /// pen.
      /// </summary>
      public static void LabelFdPointByIndex(GraphSetting graphSetting, Scene2D scene,
                                            InterDiagramLabelPoints point, int Index,
                                            Scene2D.Pen penIntDiag, bool labelPoint)
      {
         var penCheck = new Scene2D.Pen(graphSetting.CheckResult ? Colors.Green : Colors.Red);
         var penLabel = graphSetting.LabelPointsUseGraphColor ? penIntDiag : penCheck;
         var valuePoint = new Point(point.PointDraw.X * graphSetting.ScaleDraw.X, point.PointDraw.Y * graphSetting.ScaleDraw.Y);
         double sizeOfMark = -0.003;
         scene.AddMark(valuePoint, Scene2D.MarkShape.Cross, sizeOfMark, penLabel.Color);

         if (labelPoint)
         {
            var fontStrainTag = new Scene2D.FontPattern(string.Empty, penLabel.Color, Scene2D.FontStyle.Normal,
                                                         System.Windows.Media.Colors.White);
            var pointText = new Scene2D();
            // The leader is built in fixed local coordinates: a diagonal from the origin to (0.05,
            // 0.09), a horizontal to (0.15, 0.09), and the index text near (0.12, 0.15); the shape
            // insert then places it at the marked point.
            pointText.AddLine(new Point(), new Point(0.05, 0.09), penLabel);
            pointText.AddLine(new Point(0.05, 0.09), new Point(0.15, 0.09), penLabel);
            pointText.AddText(Index.ToString(), 0.13, new Point(0.12, 0.15), 0, Scene2D.TextAlign.Default, fontStrainTag);
            scene.AddShapeInsert(pointText, -0.035, 0, valuePoint);
         }
      }

      /// <summary>
      /// Marks the PointFd points, then places the PointFu points with texts that avoid the last Fd
      /// text, and optionally joins them with dotted lines; everything goes into one block added to
      /// the scene at the end. It needs PresentAndLabelFdFu and at least one label point.
      /// </summary>
      private static void LabelDiagramPoints(
                                  GraphSetting graphSetting,
                                  CrossSectionPresenterSetup setup,
                                  Scene2D scene,
                                  IList<InterDiagramLabelPoints> labelPoints,
                                  Scene2D.Pen penIntDiag,
                                  double textHeight)
      {
         if (labelPoints == null || labelPoints.Count < 1 || !graphSetting.PresentAndLabelFdFu)
         {
            return;
         }

         bool multipleColors = false;

         var penCheck = new Scene2D.Pen(graphSetting.CheckResult ? Colors.Green : Colors.Red);
         var penLabel = new Scene2D.Pen(graphSetting.CheckResult ? Colors.Green : Colors.Red);

         // With the graph colour chosen for labels, a small circle in the check colour is added
         // under each Fd cross, so the check result stays visible.
         if (graphSetting.LabelPointsUseGraphColor)
         {
            penLabel = new Scene2D.Pen(penIntDiag.Color);
            multipleColors = true;
         }

         var fontStrainTag = new Scene2D.FontPattern(string.Empty, penLabel.Color, Scene2D.FontStyle.Normal);
         const double sizeOfMark = -0.004;
         Point pointRCornerFu = new Point();
         Point pointLdCornerFu = new Point();
         var pointFu = new Scene2D();
         Point maxPointFu = new Point();

         // The corners and maxPointFu written in this loop keep only the last Fd point's values;
         // with no Fd point they stay at the origin for the Fu placement below.
         foreach (var point in labelPoints.Where(p => p.TypePoint == LabelPointType.PointFd))
         {
            var valuePoint = new Point(point.PointDraw.X * graphSetting.ScaleDraw.X, point.PointDraw.Y * graphSetting.ScaleDraw.Y);
            if (multipleColors)
            {
               pointFu.AddMark(valuePoint, Scene2D.MarkShape.Circle, sizeOfMark * ReducedTextHeight, penCheck.Color);
            }
            pointFu.AddMark(valuePoint, Scene2D.MarkShape.Cross, sizeOfMark, penLabel.Color);      
            Point pointOffset = new Point(valuePoint.X + sizeOfMark / 2, valuePoint.Y + sizeOfMark / 2);
            var textAlign = Scene2D.TextAlign.LeftDown;
            // For an Fd point in the positive quadrant, when any Fu point exists, the Y offset
            // changes sign and the alignment switches to LeftUp.
            if (valuePoint.X.IsGreater(0, 1e-10) && valuePoint.Y.IsGreater(0, 1e-10))
            {
               if (labelPoints.Count(p => p.TypePoint == LabelPointType.PointFu) > 0)
               {
                  pointOffset = new Point(valuePoint.X + sizeOfMark / 2, valuePoint.Y - sizeOfMark / 2);
                  textAlign = Scene2D.TextAlign.LeftUp;
               }
            }
            // A non-empty LabelPointAdd wraps the text in its own block, which carries that string
            // as its block text.
            if (string.IsNullOrEmpty(point.LabelPointAdd))
            {
               BaseObjectPresenter.AddText(pointFu, point.LabelPoint, textHeight, pointOffset, 0, textAlign, fontStrainTag);
            }
            else
            {
               var g1 = new Scene2D();
               BaseObjectPresenter.AddText(g1, point.LabelPoint, textHeight, new Point(), 0, textAlign, fontStrainTag);
               pointFu.AddBlockInsert(g1, 1, 0, pointOffset, point.LabelPointAdd);
            }

            // Get Min point by offset Point
            GetTextBound(setup, point.LabelPoint, textHeight, new Point(valuePoint.X + sizeOfMark / 2, valuePoint.Y + sizeOfMark / 2), fontStrainTag, textAlign, out pointLdCornerFu, out pointRCornerFu);
            // The unscaled Fd position, used below to decide whether each Fu text goes above or
            // below.
            maxPointFu = new Point(point.PointDraw.X, point.PointDraw.Y);
         }

         // This names the same scene as pointFu, not a copy, so the Fu marks and texts join the Fd
         // block.
         var labelPointsFuSign = pointFu;
         fontStrainTag = new Scene2D.FontPattern(string.Empty, penIntDiag.Color, Scene2D.FontStyle.Normal);

         // add signs
         foreach (var point in labelPoints.Where(p => p.TypePoint == LabelPointType.PointFu))
         {
            var valuePoint = new Point(point.PointDraw.X * graphSetting.ScaleDraw.X, point.PointDraw.Y * graphSetting.ScaleDraw.Y);

            Point newPoint = new Point();
            // First guess for the Fu text: shifted outward in X by the sign of X, and in Y by
            // whether the point lies below the last Fd point; the text is then measured there.
            newPoint.X = point.PointDraw.X.IsLesser(0, 1e-10) ? valuePoint.X - sizeOfMark / 2 : valuePoint.X + sizeOfMark / 2;
            newPoint.Y = point.PointDraw.Y.IsLesser(maxPointFu.Y, 1e-10) ? valuePoint.Y - sizeOfMark / 2 : valuePoint.Y + sizeOfMark / 2;

            Point leftDownPoint = new Point();
            Point rightUpPoint = new Point();

            // Get Min point by offset Point
            GetTextBound(setup, point.LabelPoint, textHeight * ReducedTextHeight, newPoint, fontStrainTag, Scene2D.TextAlign.LeftDown, out leftDownPoint, out rightUpPoint);

            Scene2D.TextAlign textAlign = Scene2D.TextAlign.Default;

            // Because && binds tighter than ||, the text moves left either when its box overlaps
            // the Fd text region, or when its left edge falls below X = 0.
            if (rightUpPoint.X.IsGreater(pointLdCornerFu.X, 1e-10) && leftDownPoint.Y.IsGreater(pointLdCornerFu.Y, 1e-10)
               && leftDownPoint.Y.IsLesserOrEqual(pointRCornerFu.Y, 1e-10) || leftDownPoint.X.IsLesser(0, 1e-10))
            {
               // Shift worksign to left
               textAlign = Scene2D.TextAlign.CenterRight;
               newPoint.X = valuePoint.X - sizeOfMark / 2;
            }
            else
            {
               // Shift worksign to right
               textAlign = Scene2D.TextAlign.CenterLeft;
               newPoint.X = valuePoint.X + sizeOfMark / 2;
            }

            // The text goes downward when its lower edge is at or below the Fd text's lower corner
            // or at or below the X axis; the vertical flag is combined with the horizontal one.
            if (leftDownPoint.Y.IsLesserOrEqual(pointLdCornerFu.Y, 1e-10) || leftDownPoint.Y.IsLesserOrEqual(0, 1e-10))
            {
               // Shift worksign to down
               textAlign |= Scene2D.TextAlign.BottomRight;
               newPoint.Y = valuePoint.Y - sizeOfMark / 2;
            }
            else
            {
               // Shift worksign to up
               textAlign |= Scene2D.TextAlign.TopRight;
               newPoint.Y = valuePoint.Y + sizeOfMark / 2;
            }

            // Draw point and text
            labelPointsFuSign.AddMark(valuePoint, Scene2D.MarkShape.Cross, sizeOfMark, penIntDiag.Color);

            if (string.IsNullOrEmpty(point.LabelPointAdd))
            {
               BaseObjectPresenter.AddText(labelPointsFuSign, point.LabelPoint, textHeight * ReducedTextHeight, newPoint, 0, textAlign, fontStrainTag);
            }
            else
            {
               Scene2D g1 = new Scene2D();
               BaseObjectPresenter.AddText(g1, point.LabelPoint, textHeight * ReducedTextHeight, new Point(), 0, textAlign, fontStrainTag);
               labelPointsFuSign.AddBlockInsert(g1, 1, 0, newPoint, point.LabelPointAdd);
            }
         }

         // The dotted joining lines are drawn only when JoinLabelPoint is set and there are
         // exactly two Fu points.
         if (graphSetting.JoinLabelPoint && labelPoints.Count(p => p.TypePoint == LabelPointType.PointFu).Equals(2))
         {  // draw line between two points Fu
            var valuePointfirstFuw = labelPoints.Where(p => p.TypePoint == LabelPointType.PointFu).FirstOrDefault().PointDraw;
            var valuePointSecondFuw = labelPoints.Where(p => p.TypePoint == LabelPointType.PointFu).LastOrDefault().PointDraw;

            valuePointfirstFuw = new Point(valuePointfirstFuw.X * graphSetting.ScaleDraw.X, valuePointfirstFuw.Y * graphSetting.ScaleDraw.Y);
            valuePointSecondFuw = new Point(valuePointSecondFuw.X * graphSetting.ScaleDraw.X, valuePointSecondFuw.Y * graphSetting.ScaleDraw.Y);

            Scene2D.Pen penDot = new Scene2D.Pen(penIntDiag.Color);
            penDot.Dot(-0.0005);
            labelPointsFuSign.AddLine(valuePointfirstFuw, valuePointSecondFuw, penDot);

            // With exactly one Fd point, it is joined to the nearer Fu point only if it lies
            // outside their span. For Fu at (0,0) and (10,0), an Fd at (15,0) is 15 from the
            // first, more than the span of 10, so it is joined to the second; an Fd at (5,0) gets
            // no extra line.
            if (labelPoints.Count(p => p.TypePoint == LabelPointType.PointFd).Equals(1))
            {
               var valuePointFd = labelPoints.Where(p => p.TypePoint == LabelPointType.PointFd).FirstOrDefault().PointDraw;
               valuePointFd = new Point(valuePointFd.X * graphSetting.ScaleDraw.X, valuePointFd.Y * graphSetting.ScaleDraw.Y);
               if (Funcs2D.Distance(valuePointFd, valuePointSecondFuw).IsGreater(Funcs2D.Distance(valuePointfirstFuw, valuePointSecondFuw), 0.001))
                  labelPointsFuSign.AddLine(valuePointFd, valuePointfirstFuw, penDot);
               else if (Funcs2D.Distance(valuePointFd, valuePointfirstFuw).IsGreater(Funcs2D.Distance(valuePointfirstFuw, valuePointSecondFuw), 0.001))
                  labelPointsFuSign.AddLine(valuePointFd, valuePointSecondFuw, penDot);
            }
         }
         scene.AddBlockInsert(labelPointsFuSign, 1, 0, new Point(), string.Empty);
      }

      /// <summary>
      /// Renders the text into a temporary scene and reads its bounds. The lower-left corner is
      /// (Left, Top); the other corner uses the box's mid X and adds 3 × 1.2 text heights instead
      /// of the measured top, so for height 0.1 it lies 0.36 above.
      /// </summary>
      private static void GetTextBound(CrossSectionPresenterSetup setup, string text, double textHeight, Point point, Scene2D.FontPattern fontStrain, Scene2D.TextAlign textAll, out Point leftDownPoint, out Point rightUpPoint)
      {
         Scene2D temp = new Scene2D();
         BaseObjectPresenter.AddText(temp, text, textHeight, point, 0, textAll, fontStrain);
         var bounds = temp.Bounds;
         leftDownPoint = new Point(bounds.Left, bounds.Top);
         // Point size of textHeight no correct weel
         rightUpPoint = new Point(bounds.Left + (bounds.Right - bounds.Left) / 2, bounds.Top + textHeight * 3 * 1.2);
      }
      #endregion LabelDiagramPoints

      #region HelpFunctionsForDrawingStrain

      /// <summary>
      /// Builds the multi-line coordinate text shown for a graph piece; AxisId must hold exactly
      /// three entries or the result is empty.
      /// </summary>
      private static string GetPointString(GraphSetting graphSetting, double xValue, double yValue,
         string axisX, string axisY, string axisZ, bool depictZvalue = true)
      {
         string pointString = string.Empty;
         // Each AxisId entry chooses the row for X, Y and Z, so the values must be 0, 1 or 2;
         // equal entries let the later value overwrite the earlier one.
         string[] pointStringArray = new string[3];

         if (graphSetting.AxisId == null || graphSetting.AxisId.Count() != 3)
         {
            return pointString;
         }

         pointStringArray[graphSetting.AxisId[0]] = axisX + " = " + (string)graphSetting.ConvertorX.Convert(xValue, typeof(string), GetConstancs(graphSetting.DepictAxisX), null);
         pointStringArray[graphSetting.AxisId[1]] = axisY + " = " + (string)graphSetting.ConvertorY.Convert(yValue, typeof(string), GetConstancs(graphSetting.DepictAxisY), null);
         // The Z row shows the fixed PointAxisZ value, not something taken from the point, and
         // appears only when ConvertorZ is set and depictZvalue is true.
         if (graphSetting.ConvertorZ != null & depictZvalue)
         {
            pointStringArray[graphSetting.AxisId[2]] = axisZ + " = " + (string)graphSetting.ConvertorZ.Convert(graphSetting.PointAxisZ, typeof(string), GetConstancs(graphSetting.DepictAxisZ), null);
         }

         // Rows are joined with "\n" in slot order, skipping empty slots, so leaving out Z leaves
         // no blank line.
         foreach (var pointStr in pointStringArray)
         {
            if (pointStr != null)
            {
               if (!pointString.Equals(string.Empty))
               {
                  pointString += "\n";
               }

               pointString += pointStr;
            }
         }

         return pointString;
      }
      #endregion
   }
}
