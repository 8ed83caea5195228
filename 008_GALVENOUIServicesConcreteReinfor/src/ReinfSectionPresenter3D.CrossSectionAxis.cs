/*
 * Draws coordinate axis markers for a cross-section into a Scene2D: an X line, plus a horizontal Y
 * line and a vertical Z line sized from the section's bounding rectangle, each with a marker and a
 * letter label. Both methods follow the same order. They compute the bounds and create the pens.
 * They draw the Y and Z lines into Scene2D.DefaultPivot, then add the markers and labels directly
 * to the scene. Last, they add the pivot block at the origin. The public variant scales everything
 * from the scene's pixel rectangle, rotates Y and Z by lcsRotation and can draw every axis in
 * slate gray.
 */
using System;
using System.Windows;
using CrossSecModel = GALVENO.StructModel.Libraries.CrossSection;
using CI.GiCL2D;
using CI.GiCL3D;
using CS = GALVENO.Services.Concrete;
using CI.SceneDrw2D;
using System.Windows.Media.Media3D;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
  public static partial class ReinfSectionPresenter3D
  {
    //===========================================================================================================================
    /// <summary>
    /// Отображение поперечного сечения сечения с осями.
    /// 
    /// 18.07.18
    /// </summary>
    /// <param name="crossSection">поперечное сечение для отображения</param>
    /// <param name="scene">сцена для вывода элемента построения</param>
    private static void PresentCrossSectionAxis(CrossSecModel.ICrossSection crossSection, Scene2D scene)
    {
      // The fixed step pads the Y and Z lines past the section bounds and sizes the dot and
      // arrows. It also sets the shortest positive extent of an axis, 6 * step = 0.15.
      var step = 0.025;
      // Габариты поперечного сечения
      Rect2D rect2D = GALVENO.StructModel.Utils.CrossSection.CrossSectionUtil.CalculCoordCenterCSection_2(crossSection, 0);

      // The Y and Z lines go into this pivot through the static Scene2D.AddLine, not into the
      // scene. The pivot is placed in the scene at the end of the method.
      var pivot = Scene2D.DefaultPivot;
      double textHeight = 0.02;
      // All three line pens are dashed with the same arguments. X uses the default axis colour, Y
      // is blue and Z (pen H) is red. The arrows use new solid pens in the same colours.
      var penAxisX = Scene2D.CreatePen(RsDef.DefAxisColor, 0);
      penAxisX.SetDashStyle(textHeight, 0.5);
      var penAxisY = Scene2D.CreatePen(System.Windows.Media.Brushes.Blue, 0);
      penAxisY.SetDashStyle(textHeight, 0.5);
      var penAxisH = Scene2D.CreatePen(System.Windows.Media.Brushes.Red, 0);
      penAxisH.SetDashStyle(textHeight, 0.5);


      var axisX = scene.AddLine(new Pnt2D(-1.5 * LenX, 0, 0), new Pnt2D(LenX, 0, 0), penAxisX);
      // For example, with Left = -0.1 and Right = 0.05, the line runs from -0.125 to max(0.15,
      // 0.15) = 0.15. So a small section still gets a readable axis.
      Scene2D.AddLine(new Point(rect2D.Left - step, 0), new Point(Math.Max(rect2D.Right + 2 * step, 6 * step), 0), pivot, penAxisY);
      Scene2D.AddLine(new Point(0, rect2D.Bottom - step), new Point(0, Math.Max(rect2D.Top + 2 * step, 6 * step)), pivot, penAxisH);
      scene.AddBlock(Scene2D.CreateDot(step, Scene2D.CreatePen(RsDef.DefAxisColor, 0)), 1, 180, new Pnt2D(-1.5 * LenX, 0, 0), "", null, "");

      scene.AddText("X", Scene2D.DefaultTextStyle.Height, new Pnt2D(-1.5 * LenX, 0, 0), 0, Scene2D.TextAlign.CenterMiddle, Scene2D.CreateTextStyle(string.Empty, penAxisX.Brush, Scene2D.FontStyle.Normal, null), null);
      scene.AddBlock(Scene2D.CreateArrow(step, 0, Scene2D.CreatePen(System.Windows.Media.Brushes.Blue, 0)), 1, 0, new Pnt2D(0, Math.Max(rect2D.Right + 2 * step, 6 * step), 0), "", null, "");

      scene.AddText("Y", Scene2D.DefaultTextStyle.Height, new Pnt2D(0, Math.Max(rect2D.Right + 2 * step, 6 * step), 0), 0, Scene2D.TextAlign.TopLeft, Scene2D.CreateTextStyle(string.Empty, penAxisY.Brush, Scene2D.FontStyle.Normal, null), null);
      scene.AddBlock(Scene2D.CreateArrow(step, 90, Scene2D.CreatePen(System.Windows.Media.Brushes.Red, 0)), 1, 0, new Pnt2D(0, 0, Math.Max(rect2D.Top + 2 * step, 6 * step)), "", null, "");
      scene.AddText("Z", Scene2D.DefaultTextStyle.Height, new Pnt2D(0, 0, Math.Max(rect2D.Top + 2 * step, 6 * step)), 0, Scene2D.TextAlign.BottomLeft, Scene2D.CreateTextStyle(string.Empty, penAxisH.Brush, Scene2D.FontStyle.Normal, null), null);
      
      scene.AddBlock(pivot, 1, 0, default(Point), "", null, "");

    }

    public static void PresentCrossSectionAxis3D(CrossSecModel.ICrossSection cssFromModel, CS.ReinforcedSection.IReinforcedSection reinfSection, CS.SectionModel.IReinforcedSectModel reinfSectModel, Scene2D scene, double lcsRotation, bool differentColor, bool incrSize = false)
    {
      if (cssFromModel == null) return;
      Rect2D rect2D = GALVENO.StructModel.Utils.CrossSection.CrossSectionUtil.CalculCoordCenterCSection_2(cssFromModel, 0);
      var pivot = Scene2D.DefaultPivot;

      // size is the larger of the pixel rectangle's width and height. Text height is size / 12,
      // and step (size / 10) only sets the dash pattern. For example, size = 0.6 gives textHeight
      // = 0.05.
      var rect = scene.GetActualPixelsRect;
      var width = rect.Width;
      rect = scene.GetActualPixelsRect;
      double size = Math.Max(width, rect.Height);
      double textHeight = size / 6 / 2;    //  Высота текста

      Matrix matrix = new Matrix();
      // lcsRotation is in radians, and Matrix.Rotate takes degrees. Only the Y and Z points pass
      // through this matrix, so the X line is never rotated.
      matrix.Rotate(lcsRotation * 180 / Math.PI);

      // With incrSize, each bound keeps its sign but grows to at least size in magnitude. For
      // example, Left = -0.2 and size = 0.5 give l1 = -0.5. A bound of exactly 0 stays 0 because
      // Math.Sign(0) is 0. Note that r2 comes from Top and l2 from Bottom.
      double d = (incrSize == true) ? size : 0;
      double l1 = Math.Sign(rect2D.Left) * Math.Max(Math.Abs(rect2D.Left), d);
      double r1 = Math.Sign(rect2D.Right) * Math.Max(Math.Abs(rect2D.Right), d);
      double r2 = Math.Sign(rect2D.Top) * Math.Max(Math.Abs(rect2D.Top), d);
      double l2 = Math.Sign(rect2D.Bottom) * Math.Max(Math.Abs(rect2D.Bottom), d);
      double step = 0.1 * size;
      var penAxisX = Scene2D.CreatePen((differentColor == true) ? RsDef.DefAxisColor : System.Windows.Media.Brushes.SlateGray, 0);
      var penAxisX1 = Scene2D.CreatePen((differentColor == true) ? RsDef.DefAxisColor : System.Windows.Media.Brushes.SlateGray, 0);
      penAxisX1.SetDashStyle(step, 0.5);
      var penAxisY = Scene2D.CreatePen((differentColor == true) ? System.Windows.Media.Brushes.Blue : System.Windows.Media.Brushes.SlateGray, 0);
      var penAxisY1 = Scene2D.CreatePen((differentColor == true) ? System.Windows.Media.Brushes.Blue : System.Windows.Media.Brushes.SlateGray, 0);
      penAxisY1.SetDashStyle(step, 0.5);
      var penAxisH = Scene2D.CreatePen((differentColor == true) ? System.Windows.Media.Brushes.Red : System.Windows.Media.Brushes.SlateGray, 0);
      var penAxisH1 = Scene2D.CreatePen((differentColor == true) ? System.Windows.Media.Brushes.Red : System.Windows.Media.Brushes.SlateGray, 0);
      penAxisH1.SetDashStyle(step, 0.5);

      // The dashed X line spans -size to size. Its arrow and label are placed at -size.
      var axisX = scene.AddLine(new Pnt2D(-size, 0, 0), new Pnt2D(size, 0, 0), penAxisX1);  //   Ось х

      Point point1 = matrix.Transform(new Point(l1 - textHeight, 0));
      // For example, with textHeight = 0.05 and r1 = 0.1, the Y line ends at max(0.2, 0.3) = 0.3
      // before rotation.
      Point point2 = matrix.Transform(new Point(Math.Max(r1 + 2 * textHeight, 6 * textHeight), 0));
      Scene2D.AddLine(point1, point2, pivot, penAxisY1);  //  Ось y

      point1 = matrix.Transform(new Point(0, l2 - textHeight));
      point2 = matrix.Transform(new Point(0, Math.Max(r2 + 2 * textHeight, 6 * textHeight)));
      Scene2D.AddLine(point1, point2, pivot, penAxisH1);  //  Ось z

      double axisTextHeight = TextHeightAxis;
      scene.AddBlock(Scene2D.CreateArrow3D(textHeight, new Vector3D(-1, 0, 0), penAxisX), 1, 180, new Pnt2D(-size, 0, 0), "", null, "");
      scene.AddText("X", axisTextHeight, new Pnt2D(-size, 0, 0), 0, Scene2D.TextAlign.CenterMiddle, Scene2D.CreateTextStyle(string.Empty, penAxisX.Brush, Scene2D.FontStyle.Normal, null), null);

      point1 = matrix.Transform(new Pnt2D(0, Math.Max(r1 + 2 * textHeight, 6 * textHeight), 0));
      Scene2D.TextAlign aligh = (Math.Abs(Math.Abs(lcsRotation) - Math.PI) < 1e-05) ? Scene2D.TextAlign.TopRight : Scene2D.TextAlign.TopLeft;
      // The marker angles are in degrees. The Y arrow gets 180 plus the rotation and the Z arrow
      // only the rotation, so both follow the rotated axes.
      scene.AddBlock(Scene2D.CreateArrow3D(textHeight, new Vector3D(0, 1, 0), penAxisY), 1, 180 + lcsRotation * 180 / Math.PI, point1, "", null, "");
      scene.AddText("Y", axisTextHeight, point1, 0, aligh, Scene2D.CreateTextStyle(string.Empty, penAxisY.Brush, Scene2D.FontStyle.Normal, null), null);

      Point pointH = matrix.Transform(new Pnt2D(0, 0, Math.Max(r2 + 2 * textHeight, 6 * textHeight)));
      Scene2D.TextAlign align = (Math.Abs(Math.Abs(lcsRotation) - Math.PI) < 1e-05) ? Scene2D.TextAlign.BottomRight : Scene2D.TextAlign.BottomLeft;
      scene.AddBlock(Scene2D.CreateArrow3D(textHeight, new Vector3D(0, 0, -1), penAxisH), 1, lcsRotation * 180 / Math.PI, pointH, "", null, "");
      scene.AddText("Z", axisTextHeight, pointH, 0, align, Scene2D.CreateTextStyle(string.Empty, penAxisH.Brush, Scene2D.FontStyle.Normal, null), null);

      // The pivot holding the rotated Y and Z lines is added at the origin with angle 0, because
      // the matrix has already applied the rotation.
      scene.AddBlock(pivot, 1, 0, default(Point), "", null, "");

    }
  }
}
