/*
 * Draws the shear-reinforcement results of a reinforced section into a 2D scene. DrawShearDiagram
 * measures the shear section's extent along the longitudinal direction, draws a dashed blue line
 * across it and then hands off to DrawShearEndValues. DrawShearEndValues scales the asw and sumAsw
 * values into arrows sized from the section's bounding box and attaches them with formatted
 * labels. DrawShearHatching separately hatches an offset outline and joins two given points to it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using CI.Geometry2D;
using CI.GiCL2D;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.SceneDrw2D;
using GALVENO.UI.Geometry.Presentation;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using GALVENO.Services.Concrete.ReinfSectResults;
using CI.Common.UnitConverters;
using CI.Presentation2D;
using App.Metadata;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  /// <summary>
  /// This class is used to present the concrete design results graphically on the structure. 
  /// </summary>
  public static partial class ShearPresenter
  {
    private static void DrawShearDiagram(IReinforcedSection re, double y, double angleLongitudinal, Scene2D s, ICrossSection cs, double asw, double sumAsw, Point start, Point end)
    {
      if (asw.ApproximateEquals(0.1))
        if (sumAsw.ApproximateEquals(0.1)) return;
      // rt turns points into the longitudinal frame, so extents can be read off the X axis; rt2 is
      // its inverse and turns the result back.
      Matrix rt=new System.Windows.Media.Matrix(); ; rt.RotateAt(-angleLongitudinal * 180 / System.Math.PI, 0, 0);
      Matrix rt2 = new System.Windows.Media.Matrix(); ; rt2.RotateAt(angleLongitudinal * 180 / System.Math.PI, 0, 0);
      if (!asw.ApproximateEquals(0.1) && !sumAsw.ApproximateEquals(0.1))
      {
        // If the shear section is null or yields no polygons, both ends stay at the origin and the
        // line has zero length.
        Point t1 = new Point(0, 0); Point t2 = new Point(0, 0);

        var ss1 = cs.ShearSection(-1);
        if (ss1 != null)
        {
          double? min = null, max = null;
          foreach (var polygon in ss1)
          {
            // Each polygon is sorted by its rotated X, so minX and maxX are the extreme vertices
            // along the longitudinal axis.
            var minX = polygon.OrderBy(p => rt.Transform(p).X).FirstOrDefault();
            var maxX = polygon.OrderBy(p => rt.Transform(p).X).LastOrDefault();
            double x;
            // min and max start empty and are widened polygon by polygon, so they cover every
            // polygon in the shear section.
            if (min.HasValue)
            {
              x = System.Math.Min(min.Value, rt.Transform(minX).X);
            }
            else
              x = rt.Transform(minX).X;
            min = x;
            if (max.HasValue)
            {
              x = System.Math.Max(max.Value, rt.Transform(maxX).X);
            }
            else
              x = rt.Transform(maxX).X;
            max = x;
          }
          if (min.HasValue)
            if (max.HasValue)
            {
              // The extent is scaled by 1.2 to extend the line past the section on both sides. For
              // example, a rotated range of -0.5 to 0.4 gives a line from -0.6 to 0.48 along the
              // axis.
              t1 = rt2.Transform(new Point(min.Value * 1.2, 0));
              t2 = rt2.Transform(new Point(max.Value * 1.2, 0));
            }
        }
        Scene2D.Pen pen = new Scene2D.Pen(Colors.Blue, 0.0);
        pen.SetDash(-0.003, 0.5);
        s.AddLine(t1, t2, pen);
      }
      DrawShearEndValues(re, y, s, new Point(), asw, sumAsw);
    }

    private static void DrawShearHatching(double y, double angleLongitudinal, Scene2D s, IPolyLine2D outline, Point start, Point end, bool isPrimary)
    {
      Color color = isPrimary ? Colors.Blue : Colors.Red;
      Scene2D.Pen pa = new Scene2D.Pen(color, 0.0);
      // The hatch lines run 45 degrees off the longitudinal angle, converted from radians to
      // degrees.
      Scene2D.HatchingBrush ha = new Scene2D.HatchingBrush(angleLongitudinal * 180 / System.Math.PI + 45, -0.001, Colors.Transparent, pa);
      IRegion2D region = new Polygon2D(outline).Offset(y);
      s.AddGeometry(region.ToGeometry(false), pa, ha, null);

      IPolygon2D o = new Polygon2D();
      PolyLine2DDiscretizator d=new PolyLine2DDiscretizator();
      // With ChordLimit at its maximum, only the angular settings control how finely curved parts
      // of the offset outline become polygon vertices.
      d.AngularLength=1; d.ChordLimit=double.MaxValue;d.MinAngleIncrement=5.0;
      d.Discretize(region.Outline, ref o, null);

      Scene2D.Pen pen = new Scene2D.Pen(color, 0.0);
      pen.Width = -0.0015;
      // The two connecting lines end at the discretized vertices nearest to start and end, not at
      // exact points on the outline.
      Point tl = o.MinBy(el => (el - start).Length);

      s.AddLine(start, tl, pen);

      Point tl2 = o.MinBy(el => (el - end).Length);
      s.AddLine(end, tl2, pen);
    }

    private static void DrawShearEndValues(IReinforcedSection re, double y, Scene2D scene, Point start, double asw, double sumAsw)
    {
      if (double.IsNaN(asw) || double.IsNaN(sumAsw)) return;
      if (asw.ApproximateEquals(1e-05))
        if (sumAsw.ApproximateEquals(1e-05)) return;
      Rect2D r = re.CrossSection.BoundingBoxFunctionOfMesh(y, -1);
      double flangeThicknessTop = 0.7;
      Nullable<double> length = null;
      //for asw
      if (!asw.ApproximateEquals(0.1))
      {
        // The arrow length is chosen so that asw times length comes to 0.7 of the bounding-box
        // extent on asw's side. For example, MaxX 0.5 and asw 2 give length 0.175, so the arrow
        // ends at x 0.35.
        length = asw.IsGreater(0, 1e-10)
          ? System.Math.Abs(r.MaxX) * flangeThicknessTop / System.Math.Abs(asw)
         : System.Math.Abs(r.MinX) * flangeThicknessTop / System.Math.Abs(asw);
      }
      //for sumAsw
      if (!sumAsw.ApproximateEquals(0.1))
      {

        double lengthSumAsw = sumAsw.IsGreater(0, 1e-10)
          ? System.Math.Abs(r.MaxY) * flangeThicknessTop / System.Math.Abs(sumAsw)
          : System.Math.Abs(r.MinY) * flangeThicknessTop / System.Math.Abs(sumAsw);
        // When both values are drawn, the smaller length is shared, so both arrows use one scale
        // and neither goes past its 0.7 limit.
        length = (!length.HasValue)
          ? lengthSumAsw
          : System.Math.Min(length.Value, lengthSumAsw);
      }
      if (!length.HasValue) return;

      Scene2D.Pen pen = new Scene2D.Pen(Colors.Blue, -0.0004);
      const double arrowSize = -0.005;
      ForceConverter formatConverter2 = ForceConverter.Singleton;
      // The same unit label text is appended to both arrow labels.
      string label = string.Format(StringResolver.ReadString(609), (string)formatConverter2.Convert(1.0, typeof(string), StringResolver.ReadString(69), null));
      if (!asw.ApproximateEquals(0.1))
      {
        Scene2D shear = new Scene2D();
        shear.AddArrow(start, new Point(start.X + asw * length.Value, start.Y), null, Scene2D.CommonShape.TriangleWithLine, arrowSize, pen);
        string labelASw = string.Format(StringResolver.ReadString(1028), (string)formatConverter2.Convert(asw, typeof(double), StringResolver.ReadString(593), null), label);
        scene.AddSubsceneToPlaneForContainer(shear, 1, 0, new Point(), labelASw, null, "");
      }

      //for sumASw
      if (!sumAsw.ApproximateEquals(0.1))
      {
        Scene2D shearSum = new Scene2D();
        shearSum.AddArrow(start, new Point(start.X, start.Y + sumAsw * length.Value), null, Scene2D.CommonShape.TriangleWithLine, arrowSize, pen);
        string labelSum = string.Format(StringResolver.ReadString(1039), (string)formatConverter2.Convert(sumAsw, typeof(double), StringResolver.ReadString(598), null), label);
        scene.AddSubsceneToPlaneForContainer(shearSum, 1, 0, new Point(), labelSum, null, "");
      }
    }
  }
}
