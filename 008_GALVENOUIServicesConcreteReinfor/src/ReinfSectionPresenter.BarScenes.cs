/*
 * Builds 2D scenes for the reinforcement of a cross-section: bent-up bar markers, bar ID labels,
 * longitudinal bar discs, stirrups and plain text messages. A bent-up bar finds its end by casting
 * a ray from the bar through every cross-section component, rotated by the LCS rotation, and
 * shortening the segment to the farthest hit. Bar, label and stirrup scenes each start a layer
 * whose name depends on the bar, group or stirrup type. Label and stirrup scenes are built one by
 * one and inserted as blocks into a parent scene.
 */
using System;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.Services;
using GALVENO.StructModel.Libraries.CrossSection;
using System.Collections.Generic;
using GALVENO.UI.ServicesPresentType;
using System.Windows.Media;
using System.Windows;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.PtRegColor;
using CI.GiCL2D;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.UI.Presentation2D;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
  public static partial class ReinfSectionPresenter
  {
    //---------------------------------------
    public static Scene2D BentUpBarScene(IReinforcedSection reinfSection, IReinfBarBase bar,
      double inclYZ, double lcsRotation, Scene2D.Pen pen, Scene2D.Brush brush, object tag)
    {
      // When no end point can be found (no section, no components or no hit ahead of the bar), the
      // end falls back to 0.5 above the bar in Y, so a marker is still drawn.
      Point end;
      if(!BentUpBarEnd(reinfSection, bar.Point(), inclYZ, lcsRotation,
        out end))
        end = new Point(bar.Point().X, bar.Point().Y + 0.5);

      return BentUpBarScene(bar.Point(), end,  bar.Diameter(), pen, brush, tag);
    }
    //---------------------------------------
    private static Scene2D BentUpBarScene(Point centre, Point end,
      double diameter, Scene2D.Pen pen, Scene2D.Brush brush, object tag)
    {
      // The square and the circle are drawn at this depth, and the line at 1.2 times it (-0.003),
      // so the line sits at a different depth from the other marks.
      double draw3DzCoord = -0.0025;
      Scene2D scene = new Scene2D();
      scene.DrawSquare(centre, Scene2D.MarkShape.Square, draw3DzCoord, 
        pen.Copy(), tag);
      // The line uses a copy of the pen with a thickness of -0.001, so the caller's pen is not
      // changed; the square also gets its own copy.
      Scene2D.Pen pen_10_Update = pen.Copy(0).SetThickness(-0.001);
      scene.DrawLine(centre, end, null, Scene2D.CommonShape.Start, draw3DzCoord * 1.2, pen_10_Update, tag);
      // The filled disc is centred halfway between the bar and the end point, with its radius
      // equal to half the bar diameter.
      scene.DrawCircleFilled(new Point[] { new Point((centre.X + end.X) / 2,
        (centre.Y + end.Y) / 2) }, diameter / 2, pen, tag);
      return scene;
    }
    //---------------------------------------
    private static bool BentUpBarEnd(IReinforcedSection reinfsection, Point point,
      double angle, double lcsRotation, out Point endPoint)
    {
      BentUpEndState bentUpPoint = new BentUpEndState();
      bentUpPoint.point = point;
      endPoint = new Point();
      // Without a cross-section or its component list there is nothing to intersect, and the
      // caller uses its fallback end.
      if(reinfsection.CsCss() is null)
        return false;
      else if((reinfsection.CsCss().CrossSection().Component) is null)
        return false;
      else
      {
        var endPoints = new List<Point>();
        IntersectionLocator2D location = new IntersectionLocator2D();
        using(var enumerator = reinfsection.CsCss().CrossSection().Component.GetEnumerator())
        {
          while(enumerator.MoveNext())
          {
            IRegion2D regTransformed = enumerator.Current.Region().Transform(
              lcsRotation);
            if(regTransformed != null)
            {
              Point start = bentUpPoint.point;
              // The base angle is one of two constants, picked by the test on the bar's Y against
              // 0 with tolerance 1e-6. The angle argument is then added in radians, which tilts
              // the ray.
              double directionAsRadians = (MathUtils.AberrRight(bentUpPoint.point.Y, 0, 1e-6) ?
                4.71238898038469 : 1.5707963267948966) + angle;
              Vector direction = Geometry2DUtils.UnitVector(directionAsRadians);
              // The start point and the direction are passed by ref, but both are rebuilt on every
              // pass through the loop, so each component is cast from the bar point.
              List<IntersectionData> intersections = location.Lines(regTransformed.AllCurves(),
                ref start, ref direction);
              if(intersections != null)
              {
                foreach(IntersectionData intersection in intersections)
                {
                  Direction dpnPoint = new Direction(bentUpPoint.point, intersection.IntersectionPoint);
                  // Only hits whose direction from the bar matches the ray within 1e-3 are kept,
                  // so intersections behind the bar are dropped.
                  if(MathUtils.AberrZero(Vector.AngleBetween(direction, dpnPoint.AsVector()), 1e-3))
                    endPoints.Add(intersection.IntersectionPoint);
                }
              }
            }
          }
        }
        if(endPoints.Count() > 0)
        {
          // The hits are sorted by distance from the bar, and the last one is the farthest across
          // all components.
          Point end = endPoints.OrderBy(bentUpPoint.DistanceTo).LastOrDefault();
          double lengheOfArrow = 2.0 / 3.0;
          // The end point is taken along the segment from the bar to the farthest hit, with a
          // factor of 2/3 passed to LineEndPnt.
          endPoint = Geometry2DUtils.LineEndPnt(bentUpPoint.point, end, lengheOfArrow);
          return true;
        }
        else
          return false;
      }
    }
    //---------------------------------------
    private static string GetGroupLayerName(IReinfBarsGroupBase group)
    {
      // The type checks run in order, so a group that matches more than one interface gets the
      // first name. An unknown group type gets an empty layer name.
      if(group is IReinfBarsRebarsGroup)
        return ReinfSectionSceneNames.Rebars();
      else if(group is IReinfBarsPrestrBarsGroup)
        return ReinfSectionSceneNames.EomposedGrpsTendons();
      else if(group is IReinfBarsRebarsInDuctsGroup)
        return ReinfSectionSceneNames.RebarsInDucts();
      else
        return string.Empty;
    }
    //---------------------------------------
    private static string GetBarLayerName(IReinfBarBase bar)
    {
      // Tendons are checked before rebars in ducts, and any other non-null bar counts as a plain
      // rebar. Only a null bar gives an empty name.
      if(bar is ITendonBar)
        return ReinfSectionSceneNames.EomposedGrpsTendons();
      else if(bar is IRebarInDuctData)
        return ReinfSectionSceneNames.RebarsInDucts();
      else if(bar != null)
        return ReinfSectionSceneNames.Rebars();
      else
        return string.Empty;
    }
    //---------------------------------------
    public static Scene2D LabelReinfBarsId(IReinfBarsGroupBase group, ReinfSectDrawingSetup setup,
      Color color, bool tagObject)
    {
      Scene2D scene = new Scene2D();
      scene.StartLayer(ReinfSectionPresenter.GetGroupLayerName(group));
      Scene2D layer = scene;
      Scene2D.FontPattern fontData = Scene2DStyles.LabellingOnReinfItems((string)string.Empty, color, 
        (Scene2D.FontStyle)0, new Color?());
      foreach(IReinfBarBase reinfBarBase1 in (IEnumerable<IReinfBarBase>)group.AllBarsInSection())
      {
        IReinfBarBase bar = reinfBarBase1;
        object tag = null;
        if(tagObject)
        {
          // When bars are drawn as lines, every label is tagged with the whole group, so picking
          // one label refers to the group. Otherwise each label is tagged with its own bar.
          switch (setup.ReinforcingBarsAsLine)
          {
            case true:
              tag = group;
              break;
            default:
              tag = bar;
              break;
          }
        }
        Scene2D scene2D = ReinfSectionPresenter.LabelReinfBarId(bar, setup, color, tag);
        if ((Scene2D) scene2D != null)
        {
          // Each bar's label scene is inserted as a block at the origin into the group layer.
          ISceneItem sceneItem1 = layer.BlockInsert(scene2D, 1.0, 0.0, new Point(), string.Empty, (ISceneItemStyle) null, string.Empty);
        }
      }
      return layer;
    }
    //---------------------------------------
    public static Scene2D LabelReinfBarId(IReinfBarBase bar, ReinfSectDrawingSetup setup,
      Color color, object tag)
    {
      Scene2D layer = new Scene2D();
      Scene2D.FontPattern fontData = Scene2DStyles.LabellingOnReinfItems((string)string.Empty, color, 
        (Scene2D.FontStyle)0, new Color?());
      // The bar point is first moved to match the cross-section alignment set in the setup.
      Point point = Scene2DUtils.BarToCssAlignment(bar.Point(), setup.CssAlignment);
      // When the test on Y (0.0, tolerance 1e-10) holds, the label moves up by the bar radius and
      // is left-aligned; otherwise it moves down and is right-aligned. For example, a bar at Y =
      // 0.1 with diameter 0.02 that fails the test is labelled at Y = 0.09 with MiddleRight.
      Point mcsPoint = new Point(point.X,
        UiPresentationUtils.AberrZero(point.Y, 0.0, 1e-10) ? point.Y + bar.Diameter() / 2.0 :
        point.Y - bar.Diameter() / 2.0);
      Scene2D.TextAlign alignment = UiPresentationUtils.AberrZero(point.Y, 0.0, 1e-10) ? 
        Scene2D.TextAlign.MiddleLeft : Scene2D.TextAlign.MiddleRight;
      var memberID = bar.ID;
      layer.Text(memberID.ToString(), CrossSectionPresenterSetup.Default().LabelFontHeight,
        mcsPoint, 0.0, alignment, fontData, tag);
      return layer;
    }
    //---------------------------------------
    public static Scene2D PresentLongReinfBar(IReinforcedSection reinfSection, IReinfBarBase bar, 
      ReinfSectDrawingSetup setup, Color color, bool tagObject, out string sceneName)
    {
      // The same color is used for both the outline and the fill.
      return ReinfSectionPresenter.PresentLongReinfBar(reinfSection, bar, setup, color, color, tagObject, out sceneName);
    }

    public static Scene2D PresentLongReinfBar(IReinforcedSection reinfSection, IReinfBarBase bar, 
      ReinfSectDrawingSetup setup, Color color, Color colorBrush, bool tagObject, out string sceneName)
    {
      // sceneName is always returned empty.
      sceneName = string.Empty;
      Scene2D scene = new Scene2D();
      scene.StartLayer(ReinfSectionPresenter.GetBarLayerName(bar));
      Scene2D layer = scene;
      layer.SetPen(color.AsPen(0.0));
      layer.SetBrush((Scene2D.Brush) colorBrush.AsBrush());
      Scene2D.Pen pen = color.AsPen(0.0);
      pen.SetPenThickness(0.0001);
      // A 45° hatching with spacing 0.003 and a thin pen of the bar color is used for bars that
      // are not ideal.
      Scene2D.HatchingBrush brush = new Scene2D.HatchingBrush(45.0, 0.003, Scene2DStyles.HatchingBackground(), pen);
      object crossSectionTag = (object) null;
      if (tagObject)
        crossSectionTag = (object) bar;
      // Ideal bars use the layer's plain pen and solid brush. Other bars get the thin pen and the
      // hatching, so the two kinds can be told apart.
      bool isIdeal = reinfSection.CsCss().IsIdeal(bar);
      ISceneItem lm = layer.RebarCssVisualization(new Point[1]
      {
        bar.Point().CoordinateSystem()
      }, bar.Diameter() / 2.0, isIdeal ? layer.CurrentPen() : (Scene2D.Pen) pen, 
      isIdeal ? layer.CurrentBrush() : (Scene2D.Brush) brush, crossSectionTag);
      return layer;
    }
    //---------------------------------------
    public static void PresentNoSectionExpl(Scene2D scene, bool addHint = false)
    {
      string textLine = MessageUi.NoCss();
      if (addHint)
        textLine = (string) Scene2DStyles.TextHint(Foem.Get(345), textLine, Strings.HtmlNewLine());
      ISceneItem sceneItem = scene.Text(textLine, CrossSectionPresenterSetup.Default().NormalFontHeight, new Point(), 0.0, Scene2D.TextAlign.MiddleCenter, (ISceneItemStyle) null, (IReferenceData) null);
    }
    //---------------------------------------
    public static void PresentOnyString(Scene2D scene, string[] texts)
    {
      // A null or empty array draws nothing.
      if (texts == null || texts.Length < 1)
        return;
      // Each line is written as its own layer, with a negative font height and a negative offset
      // of -0.003 between stacked layers.
      double fontHeight = -0.005;
      IList<Scene2D> layers = (IList<Scene2D>) DrawingsUtils.New<Scene2D>();
      // The texts are walked from last to first, so the layer list holds them in reverse order.
      // Empty strings are skipped.
      for (int index = texts.Length - 1; index >= 0; --index)
      {
        string text = texts[index];
        if (!StringUtils.StrEqual(text, string.Empty))
        {
          Scene2D layer = new Scene2D();
          ISceneItem sceneItem = layer.Text(text, fontHeight, new Point(), 0.0, Scene2D.TextAlign.BaseLeft, (ISceneItemStyle) null, (IReferenceData) null);
          layers.Add(layer);
        }
      }
      double yOffset = -0.003;
      // If every string was empty, nothing is inserted.
      if (layers.Count<Scene2D>() <= 0)
        return;
      ISceneItem sceneItem1 = scene.MultiLayerOrNamedBlockInsert(layers, 0.0, new Point(), yOffset, Scene2D.BlockInsertStack.Orientation.Vertical, (string) null);
    }
    //---------------------------------------
    public static bool CheckTagObject(string actTagObject, string desiredTagObject)
    {
      // The first argument must be longer than one character and equal to the desired tag to
      // give true.
      return actTagObject.Length > 1 && StringUtils.StrEqual(actTagObject, desiredTagObject);
    }
    //---------------------------------------
    public static void PresentReinfSectionInDlg(IReinforcedSection reinfSection, 
      CrossSectionPresenterSetup setup, Scene2D scene, int inxVertBegCoord = -1, 
      bool drawCssAxis = true, bool drawStirrup = false)
    {
      // The cross-section components are drawn first, and stirrups are added on top only when
      // asked for.
      reinfSection.CsCss().PresentCssComponentsInDlg(scene, setup, inxVertBegCoord, drawCssAxis);
      if(drawStirrup)
      {
        // The stirrup angle is converted from radians to degrees for the block rotation, so π/6
        // becomes 30. Each stirrup is inserted untagged, in the prestrand color, at the origin
        // with that rotation.
        double inclination = setup.StirrupAngle() * 180.0 / Math.PI;
        using (var enumerator = reinfSection.CssShearReinf().Stirrup().GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            IOneStirrup current = enumerator.Current;
            Scene2D scene2D = ReinfSectionPresenter.PresentOneStirrup(reinfSection.CssShearReinf(),
              current,
              PtRegColorPresenterUtils.Colors().OwnPrestrandColor, false);
            if ((Scene2D) scene2D != null)
            {
              ISceneItem sceneItem = scene.BlockInsert(scene2D, 1.0, inclination, new Point(), "", (ISceneItemStyle) null, "");
            }
          }
        }
      }

    }
    //---------------------------------------
    public static Scene2D PresentOneStirrup(ICssShearReinf shearReinf, IOneStirrup stirrup, 
      Color color, bool tagObject)
    {
      // The pen thickness equals the stirrup diameter.
      Scene2D.Pen pen = color.AsPen(stirrup.Diameter());
      Scene2D scene = new Scene2D();
      scene.StartLayer(ReinfSectionSceneNames.Stirrups());
      Scene2D layer = scene;
      IPolyLine2D polyLine2D = shearReinf.Location(stirrup, true);
      // Without a location polyline, only the empty stirrup layer is returned.
      if(polyLine2D != null)
      {
        // The polyline is offset by SymmLegWidth times the diameter. For example, 0.5 × 0.01 gives
        // 0.005. The stirrup is used as the tag only when tagObject is set.
        layer.Curve2DVisualisation(polyLine2D.Circumscribe(stirrup.SymmLegWidth() * stirrup.Diameter(), 
          false), pen, tagObject ? (object) stirrup : (object) null);
      }
      return layer;
    }
    //---------------------------------------
  }
}
