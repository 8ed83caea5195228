/*
 * Lays out a stack of line diagrams into a Scene2D, one per SingleDataGraph2D. Prezent stores the
 * data and runs CalcBounds, which finds extremes, gives each diagram a share of the height and
 * collects the sorted distinct X positions. DrawAxeY then builds a shared tick strip placed under
 * the stack. Each diagram is drawn into its own child scene by DrawAxeX and added at a Y offset
 * that grows with each diagram's upper extent and the next one's lower extent. The drawing methods
 * read fields CalcBounds fills (sortYPoints, lengthTick, maxY, maxGraf) and settings it rewrites,
 * so it must run first on every call; data Y maps to scene Y as (Y - BaseValue) * Scale * coenf *
 * AbscissAxeScreenWidth, while X stays unchanged.
 */
using App.Instances;
using CI.GiCL2D;
using CI.Geometry2D;
using CI.Common;
using GALVENO.Results;
using CI.SceneDrw2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;


namespace GALVENO.Graph2D
{
  public class GraphPresenter : GraphPresenterBase
  {
    /// <summary>
    /// Groups the settings shared by the whole figure with the list of diagrams drawn one above
    /// another; the constructor starts with an empty list and default settings.
    /// </summary>
    public class MultipleDataGraph2D
    {
      private SettingsMultipleGraph2D figMSett;
      private List<SingleDataGraph2D> dataGraph2Ds;

      public MultipleDataGraph2D()
      {
        Axes = new List<SingleDataGraph2D>();
        Settings = new SettingsMultipleGraph2D();
      }

      public SettingsMultipleGraph2D Settings
      {
        get
        {
          return figMSett;
        }
        set
        {
          figMSett = value;
        }
      }

      public List<SingleDataGraph2D> Axes
      {
        get
        {
          return dataGraph2Ds;
        }
        set
        {
          dataGraph2Ds = value;
        }
      }

    }
    public class Calc
    {
      public Calc()
      { }

      /// <summary>
      /// Grows rect in place so it contains point, moving the left or top edge outward when the
      /// point lies before it and stretching width or height when it lies past the far edge. For
      /// rect (0,0,10,10) and point (-5,15) the width becomes 15 with X = -5, and the height
      /// becomes 15 while Y stays 0.
      /// </summary>
      internal static void ExpandRect(Point point, ref Rect rect)
      {
        if (point.X < rect.Left)
        {
          // Width grows before X moves, because Left is read here and would already equal point.X
          // if X were moved first.
          rect.Width += (rect.Left - point.X);
          rect.X = point.X;
        }
        else if (point.X > rect.Right)
        {
          rect.Width = point.X - rect.Left;
        }

        if (point.Y < rect.Top)
        {
          rect.Height += (rect.Top - point.Y);
          rect.Y = point.Y;

        }
        else if (point.Y > rect.Bottom)
        {
          rect.Height = point.Y - rect.Top;
        }
      }
    }
    #region Поля
    private MultipleDataGraph2D dataFig2DCommon;
    private double heightCommon;
    private double widthCommon;
    /// <summary>
    /// Height-to-width ratio of the drawing area, applied to every vertical scene coordinate; for a
    /// height of 600 and width of 800 it is 0.75.
    /// </summary>
    private double coenf;
    /// <summary>
    /// Largest distinct X among all points, set by CalcBounds; it is the horizontal extent of the
    /// tick strip and sizes the ticks and left-side offsets.
    /// </summary>
    private double lengthTick;
    /// <summary>
    /// Largest absolute UpperValue or LowerValue over all diagrams, taken before zero extents are
    /// replaced; used as a fallback spacing.
    /// </summary>
    private double maxY;
    /// <summary>
    /// Largest absolute MaxValue or MinValue over all diagrams; used by the equal-scale grid and
    /// title placement.
    /// </summary>
    private double maxGraf;
    /// <summary>
    /// Distinct X positions of every point in every function, in ascending order; only the keys are
    /// read by the drawing code.
    /// </summary>
    private SortedList<Tdouble, int> sortYPoints = new SortedList<Tdouble, int>();
    private Scene2D.Pen penCoord = new Scene2D.Pen(ColorProvider.AxeColor, -0.4e-3);
    private Scene2D.Pen penPoints = new Scene2D.Pen(ColorProvider.Knot0Color, -0.2e-3);
    private Scene2D.Pen penGridCoord = new Scene2D.Pen(ColorProvider.GridColor, -0.2e-3);
    #endregion

    public GraphPresenter(double height, double width)
    {
      heightCommon = height;
      widthCommon = width;
      coenf = heightCommon / widthCommon;
    }
    /// <summary>
    /// Adds the tick strip, every diagram and the optional axis name to scene; nothing is added
    /// when there are no diagrams.
    /// </summary>
    public void Prezent(MultipleDataGraph2D locDataGraph2D, Scene2D scene)
    {
      dataFig2DCommon = locDataGraph2D;
      Rect MenuForm = new Rect(new Point(0, 0), new Size(widthCommon, heightCommon));
      if (dataFig2DCommon.Axes.Count() < 1) return;
      List<Scene2D> list;
      // CalcBounds must come before any drawing: it fills the shared fields, rewrites each
      // diagram's Scale, UpperValue, LowerValue and AbscissAxeScreenWidth, and returns one empty
      // child scene per diagram in the same order as Axes.
      CalcBounds(MenuForm, out list);
      double xx = 0;
      Scene2D scene2D;
      DrawAxeY(out scene2D);
      Point pY = new Point();
      // The tick strip sits at Y = -1.3·coenf times the first diagram's lower extent, or a third
      // of its upper extent when the lower one is practically zero.
      double defaultCoef = Math.Abs(dataFig2DCommon.Axes[0].Settings.LowerValue);
      if (Math.Abs(defaultCoef) < 1e-8)
      {
        defaultCoef = Math.Abs(dataFig2DCommon.Axes[0].Settings.UpperValue) / 3;
      }
      pY.Offset(0, -defaultCoef * coenf * 1.3);
      ISceneItem NY = scene.Add(scene2D, 1, 0, pY, "", null, "");
      int nSingleAxe = dataFig2DCommon.Axes.Count();
      // xx is the baseline Y of the current diagram. After placing diagram i it advances by
      // 1.2·coenf times diagram i's upper extent plus diagram i+1's lower extent, each replaced by
      // maxY/6 when near zero. With coenf 0.5, an upper of 4 and a next lower of 2, the next
      // baseline is 2.4 + 1.2 = 3.6 higher.
      for (int i = 0; i < nSingleAxe; i++)
      {
        DrawAxeX(list[i], dataFig2DCommon.Axes[i]);
        Point sN = new Point();
        sN.Offset(0, xx);
        ISceneItem NX = scene.Add(list[i], 1, 0, sN, "", null, "");
        double defaultCoefy = Math.Abs(dataFig2DCommon.Axes[i].Settings.UpperValue);
        if (Math.Abs(defaultCoefy) < 1e-8)
        {
          defaultCoefy = Math.Abs(maxY / 6);
        }
        xx += defaultCoefy * coenf * 1.2;
        if (nSingleAxe > i + 1)
        {
          double defaultCoefx = Math.Abs(dataFig2DCommon.Axes[i + 1].Settings.LowerValue);
          if (Math.Abs(defaultCoefx) < 1e-8)
          {
            defaultCoefx = Math.Abs(maxY / 6);
          }
          xx += defaultCoefx * coenf * 1.2;
        }
      }
      Point point01 = new Point();
      point01.Offset(0, 0);
      // The axis name is centred on half the largest X and raised by lengthTick·coenf/20 above the
      // top of the stack; it is skipped when there are no points or the name is blank.
      int c = sortYPoints.Count();
      if (c < 1) return;
      IList<Tdouble> koord = sortYPoints.Keys;
      point01.X = (double)koord[c - 1] / 2;
      if (xx < 1e-5)
      {
        xx = maxY / 6;
      }
      point01.Y = xx + lengthTick * coenf / 20;
      Scene2D.TextAlign textAlign0 = Scene2D.TextAlign.Center;
      if (!string.IsNullOrWhiteSpace(dataFig2DCommon.Settings.AxisName))
      {
        scene.Add(dataFig2DCommon.Settings.AxisName, -7e-3, point01, 0, textAlign0, null, null);
      }
    }
    #region
    /// <summary>
    /// Builds the shared strip: a line along Y = 0 from X = 0 to the largest X, and at each
    /// distinct X a vertical tick of height lengthTick/150 with its value printed rotated by 90
    /// degrees. With no points the returned scene stays empty.
    /// </summary>
    private void DrawAxeY(out Scene2D scene)
    {
      scene = new Scene2D();
      int countUn = sortYPoints.Count();
      if (countUn < 1) return;
      Point p2 = new Point();
      p2.Offset(0, 0);
      Point p3 = new Point();
      IList<double> dummy = null;
      IList<Tdouble> koord = sortYPoints.Keys;
      p3.X = (double)koord[countUn - 1];
      Scene2D.Pen p = new Scene2D.Pen(ColorProvider.GridColor, -0.2e-3);
      ISceneItem one1 = scene.Add(p2, p3, p, null);
      Point pointText = new Point();
      for (int i = 0; i < countUn; i++)
      {
        p2.X = (double)koord[i];
        p3.X = (double)koord[i];
        p2.Y = lengthTick / 150;
        p3.Y = 0;
        ISceneItem tick = scene.Add(p2, p3, p, null);
        Scene2D.TextAlign textAlign = Scene2D.TextAlign.Left;
        pointText = new Point(p2.X, p2.Y);
        string str = string.Format(KeyNames.ReadString(1), p2.X);
        ISceneItem text = scene.Add(str, -0.002, pointText, 90, textAlign, null, null);
      }
    }
    /// <summary>
    /// Prepares the layout state for one Prezent call and returns one empty child scene per
    /// diagram.
    /// </summary>
    private void CalcBounds(Rect rect, out List<Scene2D> diagrams2D)
    {
      diagrams2D = new List<Scene2D>();
      if (dataFig2DCommon.Axes.Count() < 1) return;
      int count = dataFig2DCommon.Axes.Count();
      dataFig2DCommon.Axes[0].CalcExtremums();
      for (int i = 1; i < count; i++)
      {
        dataFig2DCommon.Axes[i].CalcExtremums();
      }
      // Each diagram gets a share of the height: with EqualScale every diagram counts as one,
      // otherwise one whose PlotBounds reach away from zero counts as one and a flat one as 0.2.
      // With at least one diagram the sum is at least 0.2, so the division below never divides by
      // zero.
      double preCoef = 0;
      if (dataFig2DCommon.Settings.EqualScale)
      {
        preCoef = count;
      }
      else
      {
        for (int i = 0; i < count; i++)
        {
          if (dataFig2DCommon.Axes[i].Settings.PlotBounds.Bottom > 1e-8 || dataFig2DCommon.Axes[i].Settings.PlotBounds.Y < -1e-8)
          {
            preCoef++;
          }
          else
          {
            preCoef += 0.2;
          }
        }

      }

      // AbscissAxeScreenWidth is the diagram's share as a fraction of the full height; with a
      // height of 300 and one full plus one flat diagram, preCoef is 1.2, dH is 225 and the
      // fraction is 0.75.
      double dH = rect.Height / preCoef * 0.9;
      dataFig2DCommon.Axes[0].AbscissAxeScreenWidth = dH / heightCommon;
      Scene2D scene = new Scene2D();
      diagrams2D.Add(scene);
      for (int i = 1; i < count; i++)
      {
        Scene2D hh = new Scene2D();
        diagrams2D.Add(hh);
        dataFig2DCommon.Axes[i].AbscissAxeScreenWidth = dH / heightCommon;
      }
      // Points are walked from the last index down and only the first occurrence of each X is
      // stored, so the value is the highest index of that X in the first function holding it;
      // equal X values from different diagrams collapse to one key.
      sortYPoints.Clear();
      for (int i = 0; i < count; i++)
      {
        int numberPoint = 0;
        while (numberPoint < dataFig2DCommon.Axes[i].Functions.Count())
        {
          for (int j = dataFig2DCommon.Axes[i].Functions[numberPoint].Points.Count() - 1; j >= 0; j--)
          {
            Point point = dataFig2DCommon.Axes[i].Functions[numberPoint].Points[j].Point;
            Tdouble pointX = (Tdouble)point.X;
            if (!sortYPoints.ContainsKey(pointX))
            {
              sortYPoints.Add(pointX, j);
            }
          }
          numberPoint++;
        }
      }
      int count1 = sortYPoints.Count();
      if (count1 < 1) return;
      IList<Tdouble> koord = sortYPoints.Keys;
      lengthTick = (double)koord[count1 - 1];
      // Both maxima are taken before the loop below replaces zero extents, so the maxY/6 used
      // there comes from the extents as given.
      maxY = Enumerable.OfType<SingleDataGraph2D>(dataFig2DCommon.Axes).Max(gr1 => Math.Max(Math.Abs(gr1.Settings.UpperValue), Math.Abs(gr1.Settings.LowerValue)));
      maxGraf = Enumerable.OfType<SingleDataGraph2D>(dataFig2DCommon.Axes).Max(gr1 => Math.Max(Math.Abs(gr1.Settings.MaxValue), Math.Abs(gr1.Settings.MinValue)));
      double upper = 1;
      double lower = 1;
      double magnitude = 1;
      double scale = 1;
      // With EqualScale the diagram with the largest absolute MaxValue or MinValue wins and its
      // Scale, UpperValue and LowerValue are copied to all diagrams below; on a tie the earlier
      // diagram is kept.
      if (dataFig2DCommon.Settings.EqualScale)
      {
        SettingsSingleGraph2D settings0 = dataFig2DCommon.Axes[0].Settings;
        magnitude = Math.Max(Math.Abs(settings0.MaxValue), Math.Abs(settings0.MinValue));
        upper = settings0.UpperValue;
        lower = settings0.LowerValue;
        scale = settings0.Scale;
        for (int i = 1; i < count; i++)
        {
          SettingsSingleGraph2D settings = dataFig2DCommon.Axes[i].Settings;
          double t = Math.Max(Math.Abs(settings.MaxValue), Math.Abs(settings.MinValue));
          if (t > magnitude)
          {
            magnitude = t;
            scale = settings.Scale;
            upper = settings.UpperValue;
            lower = settings.LowerValue;
          }
        }
      }
      for (int i = 0; i < count; i++)
      {
        SettingsSingleGraph2D settings = dataFig2DCommon.Axes[i].Settings;
        // A diagram whose extents are both practically zero gets maxY/6 for both so it still takes
        // vertical room.
        if (Math.Abs(settings.UpperValue) < 1e-6 && Math.Abs(settings.LowerValue) < 1e-6)
        {
          settings.UpperValue = maxY / 6;
          settings.LowerValue = maxY / 6;
        }
        if (dataFig2DCommon.Settings.EqualScale)
        {
          settings.Scale = scale;
          // Under EqualScale the extent with the larger magnitude is written to both: UpperValue
          // receives its absolute value and LowerValue receives it with its sign.
          if (Math.Abs(upper) > Math.Abs(lower))
          {
            settings.UpperValue = Math.Abs(upper);
            settings.LowerValue = upper;
          }
          else
          {
            settings.UpperValue = Math.Abs(lower);
            settings.LowerValue = lower;
          }
        }
      }
    }
    /// <summary>
    /// Draws one diagram into diagram2D: each pair of consecutive points becomes a line, then the
    /// zero line, value labels, knot lines, title and, when ShowScale is set, the value scale.
    /// Nothing is drawn when the diagram has no functions or its first function has no points.
    /// </summary>
    private void DrawAxeX(Scene2D diagram2D, SingleDataGraph2D gr)
    {
      if (gr.Functions.Count() < 1) return;
      if (gr.GetOrCreateFunction(0).Points.Count() < 1) return;
      // The union of the functions' untransformed bounds only supplies the X range of the zero
      // line, and X is not transformed, so the two agree.
      Rect bounds;
      gr.GetOrCreateFunction(0).CalcBounds(out bounds);
      foreach (FunctionGraph2D function in gr.Functions)
      {
        int m = 0;
        while (m < function.Points.Count() - 1)
        {
          Point pointStart = function.Points[m].Point;
          pointStart.Y = (pointStart.Y - gr.Settings.BaseValue) * (gr.Settings.Scale * coenf * gr.Settings.AbscissAxeScreenWidth);
          Point pointEnd = function.Points[m + 1].Point;
          pointEnd.Y = (pointEnd.Y - gr.Settings.BaseValue) * (gr.Settings.Scale * coenf * gr.Settings.AbscissAxeScreenWidth);
          // The fill is added before the line of the same segment, so the line follows it in the
          // scene.
          if (function.IsHatched)
          {
            DrawHatch(pointStart, pointEnd, diagram2D, gr, function.HatchBrush);
          }
          ISceneItem line = diagram2D.Add(pointStart, pointEnd, function.Pen, null);
          m++;
        }
        Rect functionBounds;
        function.CalcBounds(out functionBounds);
        bounds.Union(functionBounds);
      }
      Point p11_0 = new Point(bounds.X, 0);
      Point p12 = new Point(bounds.Right, 0);
      diagram2D.Add(p11_0, p12, penCoord, null);
      List<IPointGraph2D> upperPoints = new List<IPointGraph2D>();
      List<IPointGraph2D> lowerPoints = new List<IPointGraph2D>();
      // The two lists come back as the per-X highest and lowest points over all functions, and
      // both knot passes use them.
      DrawExtremeValues(diagram2D, gr, ref upperPoints, ref lowerPoints);
      DrawKnots(diagram2D, gr, upperPoints);
      DrawKnots(diagram2D, gr, lowerPoints);
      DrawTitle(diagram2D, gr);
      if (dataFig2DCommon.Settings.ShowScale)
      {
        CalculatingGraphs(diagram2D, gr);
      }
    }
    /// <summary>
    /// Adds a closed polygon between the segment and Y = 0: the foot at the start, the start point,
    /// the end point, the foot at the end. A vertex that would coincide with its foot is left out,
    /// so a segment from (0,0) to (2,3) yields the triangle (0,0), (2,3), (2,0).
    /// </summary>
    private void FillArea(Point pointStart, Point pointEnd, Scene2D diagram2D, Scene2D.Brush brush)
    {
      Path2D path = new Path2D();
      Path2D.Polyline polyline = path.AddPolyline(new Point(pointStart.X, 0), null);
      if (!DoubleOperation.EqualsZero(pointStart.Y, 1e-9))
      {
        polyline.AddLine(new Point(pointStart.X, pointStart.Y), null);
      }
      polyline.AddLine(new Point(pointEnd.X, pointEnd.Y), null);
      if (!DoubleOperation.EqualsZero(pointEnd.Y, 1e-9))
      {
        polyline.AddLine(new Point(pointEnd.X, 0), null);
      }
      polyline.Close(null);
      diagram2D.Add(path, brush, null);
    }
    /// <summary>
    /// Fills the area between a segment, already in scene coordinates, and the zero line, with one
    /// brush below zero and another above. A given brush serves both sides; without one the
    /// negative and positive colours are used, swapped when AbscissAxeScreenWidth is negative
    /// because that flips the sign of every scene Y.
    /// </summary>
    private void DrawHatch(Point pointStart, Point pointEnd, Scene2D diagram2D, SingleDataGraph2D gr, Scene2D.Brush brush)
    {
      Scene2D.Brush brushNegative = brush;
      Scene2D.Brush brushPositive = brush;
      if (ReferenceEquals(brush, null))
      {
        Color colorNegative = ColorProvider.NegativeColor;
        Color colorPositive = ColorProvider.PositiveColor;
        if (gr.Settings.AbscissAxeScreenWidth < 0)
        {
          colorNegative = ColorProvider.PositiveColor;
          colorPositive = ColorProvider.NegativeColor;
        }
        brushNegative = new Scene2D.Brush(colorNegative);
        brushPositive = new Scene2D.Brush(colorPositive);
      }
      // A segment that touches zero without crossing it falls into one of the first two cases and
      // is filled once.
      if (pointStart.Y <= 0 && pointEnd.Y <= 0)
      {
        FillArea(pointStart, pointEnd, diagram2D, brushNegative);
        return;
      }
      if (pointStart.Y >= 0 && pointEnd.Y >= 0)
      {
        FillArea(pointStart, pointEnd, diagram2D, brushPositive);
        return;
      }
      // For a crossing segment the zero point is found by linear interpolation and each part gets
      // its own brush. From (0,-1) to (4,3): dx = 4, cross.X = 0 + 4 - 3·4/4 = 1.
      if (pointStart.Y < 0 && pointEnd.Y > 0)
      {
        double dx = pointEnd.X - pointStart.X;
        Point cross = new Point(0, 0);
        cross.X = pointStart.X + dx - pointEnd.Y * dx / Math.Abs(pointEnd.Y - pointStart.Y);
        FillArea(pointStart, cross, diagram2D, brushNegative);
        FillArea(cross, pointEnd, diagram2D, brushPositive);
      }
      if (pointStart.Y > 0 && pointEnd.Y < 0)
      {
        double dx = pointEnd.X - pointStart.X;
        Point cross = new Point(0, 0);
        // From (0,2) to (4,-2): cross.X = 0 + 2·4/4 = 2.
        cross.X = pointStart.X + pointStart.Y * dx / Math.Abs(pointStart.Y - pointEnd.Y);
        FillArea(pointStart, cross, diagram2D, brushPositive);
        FillArea(cross, pointEnd, diagram2D, brushNegative);
      }
    }
    /// <summary>
    /// Merges the points of all functions into two lists indexed alike: upperPoints keeps the
    /// highest and lowerPoints the lowest point for each X, judged on raw data Y. The first
    /// function's points are taken in their given order; a later point joins an entry whose X
    /// matches within 1e-6, is inserted before the first entry with a larger X, or is appended.
    /// DrawAxeX has checked that the first function has a point, so index 0 below exists.
    /// </summary>
    private void DrawExtremeValues(Scene2D diagram2D, SingleDataGraph2D gr, ref List<IPointGraph2D> upperPoints, ref List<IPointGraph2D> lowerPoints)
    {
      for (int i = 0; i < gr.Functions.Count(); i++)
      {
        FunctionGraph2D function = gr.Functions[i];
        for (int k = 0; k < function.Points.Count(); k++)
        {
          IPointGraph2D point = function.Points[k];
          if (i == 0)
          {
            upperPoints.Add(point);
            lowerPoints.Add(point);
          }
          else
          {
            int index = -1;
            for (int m = 0; m < upperPoints.Count(); m++)
            {
              if (DoubleOperation.IsEqual(point.Point.X, upperPoints[m].Point.X, 1e-6))
              {
                index = m;
                break;
              }
              if (DoubleOperation.IsLess(point.Point.X, upperPoints[m].Point.X, 1e-6))
              {
                upperPoints.Insert(m, point);
                lowerPoints.Insert(m, point);
                index = m;
                break;
              }
            }
            if (index == -1)
            {
              upperPoints.Add(point);
              lowerPoints.Add(point);
            }
            else
            {
              if (upperPoints[index].Point.Y < point.Point.Y)
              {
                upperPoints[index] = point;
              }
              if (lowerPoints[index].Point.Y > point.Point.Y)
              {
                lowerPoints[index] = point;
              }
            }
          }
        }
      }
      int maxIndex = 0;
      int minIndex = 0;
      double maxValue = upperPoints[0].Point.Y;
      double minValue = lowerPoints[0].Point.Y;
      for (int o = 1; o < upperPoints.Count(); o++)
      {
        if (upperPoints[o].Point.Y > maxValue)
        {
          maxValue = upperPoints[o].Point.Y;
          maxIndex = o;
        }
      }
      for (int p = 1; p < lowerPoints.Count(); p++)
      {
        if (lowerPoints[p].Point.Y < minValue)
        {
          minValue = lowerPoints[p].Point.Y;
          minIndex = p;
        }
      }
      ResultsExtreme extreme = dataFig2DCommon.Settings.ExtremeType;
      // For MaxAndMin and Extreme only the single highest and single lowest point get a label,
      // otherwise every envelope point may. Upper labels need Y above 1e-6 and lower ones Y below
      // -1e-7, both on raw Y without BaseValue, so a zero value gets no label.
      bool onlyExtremes = extreme == ResultsExtreme.MaxAndMin || extreme == ResultsExtreme.Extreme;
      int first = 0;
      int last = upperPoints.Count();
      if (onlyExtremes)
      {
        first = maxIndex;
        last = maxIndex + 1;
      }
      for (int q = first; q < last; q++)
      {
        if (upperPoints[q].Point.Y > 1e-6)
        {
          Scene2D.TextAlign textAlign = GetTextAlign(gr.Settings, upperPoints, true, q);
          string value1 = upperPoints[q].ToString(gr.Settings.Converter, gr.Settings.ConverterParameter);
          Point position = upperPoints[q].Point;
          position.Y = (position.Y - gr.Settings.BaseValue) * (gr.Settings.Scale * coenf * gr.Settings.AbscissAxeScreenWidth);
          ISceneItem text = diagram2D.Add(value1, -0.002, position, 0, textAlign, null, null);
        }
      }
      last = lowerPoints.Count();
      if (onlyExtremes)
      {
        first = minIndex;
        last = minIndex + 1;
      }
      for (int u = first; u < last; u++)
      {
        if (lowerPoints[u].Point.Y < -1e-7)
        {
          Scene2D.TextAlign textAlign = GetTextAlign(gr.Settings, lowerPoints, false, u);
          string value1 = lowerPoints[u].ToString(gr.Settings.Converter, gr.Settings.ConverterParameter);
          Point position = lowerPoints[u].Point;
          position.Y = (position.Y - gr.Settings.BaseValue) * (gr.Settings.Scale * coenf * gr.Settings.AbscissAxeScreenWidth);
          ISceneItem text = diagram2D.Add(value1, -0.002, position, 0, textAlign, null, null);
        }
      }
    }
    #endregion
    #region
    /// <summary>
    /// Draws the value scale at X = -lengthTick/30: a vertical line spanning 0.7 of each mapped
    /// extent, or ±0.05·maxY·coenf for an extent near zero, plus labelled ticks at a rounded step.
    /// </summary>
    private void CalculatingGraphs(Scene2D diagram2D, SingleDataGraph2D gr)
    {
      Point pMax = new Point();
      if (Math.Abs(gr.Settings.UpperValue) > 1e-5)
      {
        pMax = new Point(-lengthTick / 30, 0.7 * gr.Settings.UpperValue * coenf * gr.Settings.AbscissAxeScreenWidth);
      }
      else
      {
        pMax = new Point(-lengthTick / 30, maxY * coenf * 0.05);
      }
      Point pMin = new Point();
      if (Math.Abs(gr.Settings.LowerValue) > 1e-5)
      {
        pMin = new Point(-lengthTick / 30, 0.7 * gr.Settings.LowerValue * coenf * gr.Settings.AbscissAxeScreenWidth);
      }
      else
      {
        pMin = new Point(-lengthTick / 30, -maxY * coenf * 0.05);
      }
      diagram2D.Add(pMax, pMin, penGridCoord, null);
      double xMax = 0;
      double value = 0;
      if (dataFig2DCommon.Settings.EqualScale)
      {
        value = maxGraf;
      }
      else
      {
        value = Math.Max(Math.Abs(gr.Settings.MaxValue), Math.Abs(gr.Settings.MinValue));
      }
      // The range from BaseValue to the largest magnitude is brought into [10, 100] by powers of
      // ten counted in ii; a range at or below zero draws no ticks.
      int ii = 0;
      xMax = value - gr.Settings.BaseValue;
      bool changed = true;
      if (xMax > 100)
      {
        do
        {
          xMax = xMax / 10;
          ii++;
        }
        while (!(xMax < 100));
      }
      else if (xMax > 0 && !DoubleOperation.EqualsZero(xMax, 1e-9))
      {
        if (xMax < 10)
        {
          do
          {
            xMax = xMax * 10;
            ii--;
          }
          while (!(xMax > 10));
        }
      }
      else
      {
        changed = false;
      }
      if (changed == true)
      {
        // IEEERemainder rounds to the nearest multiple of 10, so sss is xMax/10 rounded, from 1 to
        // 10, and picks a step of 0.5, 1, 2 or 5 times 10^ii·10. For a range of 370: xMax becomes
        // 37 with ii = 1, the remainder is -3, sss is 4, and the step is 10·1·10 = 100.
        int sss = (int)((xMax - Math.IEEERemainder(xMax, 10)) / 10);
        double value1;
        switch (sss)
        {
          case 1:
          case 2:
            value1 = 0.5;
            break;
          case 3:
          case 4:
            value1 = 1;
            break;
          case 5:
          case 6:
          case 7:
            value1 = 2;
            break;
          case 8:
          default:
            value1 = 5;
            break;
        }
        double BwL = Math.Pow(10, ii) * value1 * 10;

        DrawVerticalGrid(diagram2D, gr, true, BwL);
        DrawVerticalGrid(diagram2D, gr, false, BwL);
      }

    }
    /// <summary>
    /// Places labelled ticks on one side of the scale: counting from BaseValue in steps of
    /// rasstvertic below the magnitude of that side's limit, each tick sits at the mapped Y of the
    /// count, mirrored for the negative side, with a right-aligned label of the count passed
    /// through the diagram's Converter and prefixed by '-' or a space.
    /// </summary>
    private void DrawVerticalGrid(Scene2D diagram2D, SingleDataGraph2D gr, bool positiv, double rasstvertic)
    {
      Point ps = new Point(-lengthTick / 30, gr.Settings.UpperValue * coenf * gr.Settings.AbscissAxeScreenWidth);
      double aCounter = gr.Settings.BaseValue;
      Scene2D.TextAlign textAlign = Scene2D.TextAlign.Right;
      double widthA = 0;
      if (dataFig2DCommon.Settings.EqualScale)
      {
        if (positiv)
        {
          widthA = maxGraf;
        }
        else
        {
          widthA = -maxGraf;
        }
      }
      else if (positiv)
      {
        widthA = gr.Settings.MaxValue;
      }
      else
      {
        widthA = gr.Settings.MinValue;
      }

      // A side that needs 1000 or more steps gets no ticks, which bounds the loop when the step is
      // tiny.
      if (Math.Abs(widthA - gr.Settings.BaseValue) / rasstvertic < 1000)
      {
        while (aCounter < Math.Abs(widthA))
        {
          Point ps0 = new Point();
          ps0.X = -lengthTick / 100 + ps.X;
          if (positiv)
          {
            ps0.Y = (aCounter - gr.Settings.BaseValue) * gr.Settings.Scale * coenf * gr.Settings.AbscissAxeScreenWidth;
          }
          else
          {
            ps0.Y = (-aCounter - gr.Settings.BaseValue) * gr.Settings.Scale * coenf * gr.Settings.AbscissAxeScreenWidth;
          }
          char sign = '-';
          if (positiv)
          {
            sign = ' ';
          }

          string counstAsStr = sign.ToString() + (string)gr.Settings.Converter.Convert(aCounter, typeof(double), gr.Settings.ConverterParameter, null);
          ISceneItem text = diagram2D.Add(counstAsStr, -0.002, ps0, 0, textAlign, null, null);

          Point pLn = new Point(-lengthTick / 30 - lengthTick / 150, ps0.Y);
          Point pLn0 = new Point(-lengthTick / 30, ps0.Y);
          diagram2D.Add(pLn, pLn0, penGridCoord, null);
          aCounter += rasstvertic;
        }
      }
    }
    #endregion
    /// <summary>
    /// Places the title left of the diagram with Bottom and Left alignment, 1.2 times an extent up:
    /// maxGraf under EqualScale, maxY/8 when GetAbsoluteUp is near zero, otherwise |MaxValue| or
    /// |MinValue| by the sign of AbscissAxeScreenWidth; scaled by Scale·coenf except in the maxY/8
    /// case. A blank title draws nothing.
    /// </summary>
    private void DrawTitle(Scene2D diagram2D, SingleDataGraph2D gr)
    {
      if (string.IsNullOrWhiteSpace(gr.Settings.Title)) return;
      Scene2D.TextAlign textAlign = Scene2D.TextAlign.Bottom | Scene2D.TextAlign.Left;
      Point point = new Point(0, 0);
      point.X = -lengthTick / 15;
      if (dataFig2DCommon.Settings.EqualScale)
      {
        point.Y = maxGraf * gr.Settings.Scale * coenf * 1.2;
      }
      else if (gr.Settings.GetAbsoluteUp() < 1e-7)
      {
        point.Y = maxY / 8;
      }
      else if (gr.Settings.AbscissAxeScreenWidth > 0)
      {
        point.Y = Math.Abs(gr.Settings.MaxValue) * gr.Settings.Scale * coenf * 1.2;
      }
      else
      {
        point.Y = Math.Abs(gr.Settings.MinValue) * gr.Settings.Scale * coenf * 1.2;
      }
      ISceneItem title = diagram2D.Add(gr.Settings.Title, -0.0035, point, 0, textAlign, null, null);
    }
    /// <summary>
    /// Draws a vertical line from each envelope point, mapped to scene Y, down to the zero line;
    /// unless HatchStyle is AllHatch or ExtremeHatch only the first and last points get one.
    /// </summary>
    private void DrawKnots(Scene2D diagram2D, SingleDataGraph2D gr, List<IPointGraph2D> points)
    {
      for (int b = 0; b < points.Count(); b++)
      {
        TypeHatch hatch = dataFig2DCommon.Settings.HatchStyle;
        if (hatch != TypeHatch.AllHatch && hatch != TypeHatch.ExtremeHatch && b != 0 && b != points.Count() - 1)
        {
          continue;
        }
        Point pointTop = points[b].Point;
        pointTop.Y = (pointTop.Y - gr.Settings.BaseValue) * (gr.Settings.Scale * coenf * gr.Settings.AbscissAxeScreenWidth);
        Point pointBottom = points[b].Point;
        pointBottom.Y = 0;
        ISceneItem line = diagram2D.Add(pointTop, pointBottom, penPoints, null);
      }
    }
    /// <summary>
    /// Chooses a label anchor: Bottom when an upper point sits on a diagram with positive
    /// AbscissAxeScreenWidth or a lower point on a negative one, Top otherwise. Horizontally it
    /// follows the slope to the next point, or from the previous one for the last point; falling
    /// upper points get Left and rising ones Right, lower points the reverse. Upper Y of 5 then 3
    /// at index 0 on a positive diagram gives Bottom | Left; with one point only the vertical part
    /// is set.
    /// </summary>
    private Scene2D.TextAlign GetTextAlign(SettingsSingleGraph2D settings, List<IPointGraph2D> points, bool upper, int index)
    {
      bool positive = settings.AbscissAxeScreenWidth > 0;
      Scene2D.TextAlign textAlign;
      if (upper == positive)
      {
        textAlign = Scene2D.TextAlign.Bottom;
      }
      else
      {
        textAlign = Scene2D.TextAlign.Top;
      }
      if (points.Count() < 2) return textAlign;
      int first = index;
      int second = index + 1;
      if (second == points.Count())
      {
        first = index - 1;
        second = index;
      }
      bool descending = points[first].Point.Y > points[second].Point.Y;
      if (upper)
      {
        textAlign |= descending ? Scene2D.TextAlign.Left : Scene2D.TextAlign.Right;
      }
      else
      {
        textAlign |= descending ? Scene2D.TextAlign.Right : Scene2D.TextAlign.Left;
      }
      return textAlign;
    }
  }
}
