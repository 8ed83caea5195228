// Part of the 2D drawing scene (see ISceneItem.cs).
using System.Collections.Generic;
using System.Windows;
using CI.GiCL2D;

namespace CI.SceneDrw2D
{
  /// <summary>
  /// The drawing context of one item, opened by <see cref="ISceneDC.OpenSceneItemDC"/>.
  /// </summary>
  public interface ISceneItemDC
  {
    void DrawRegion(IEnumerable<Path2D.Polyline> polylines, Scene2D.Pen pen, Scene2D.Brush brush);

    void DrawPolyLine(IList<Point> points, Scene2D.Pen pen);

    void DrawMark(Point position, Scene2D.MarkShape shape, double size, System.Windows.Media.Color color, System.Windows.Media.Color fillColor);

    void DrawText(string text, double height, Point position, double angle, Point offset, Scene2D.TextAlign align, Scene2D.FontPattern font);
  }
}
