// Part of the 2D drawing scene. The renderer that paints a scene on screen is not rebuilt: a scene
// keeps what the parts give it (items, pens, brushes, fonts, blocks) and computes their bounds.
using System.Windows;

namespace CI.SceneDrw2D
{
  /// <summary>
  /// One item of a 2D scene: a line, text, mark, dimension or inserted block.
  /// </summary>
  public interface ISceneItem
  {
    object Tag { get; set; }
    string Info { get; set; }
    bool Selectable { get; set; }
    Rect Bounds { get; }
  }
}
