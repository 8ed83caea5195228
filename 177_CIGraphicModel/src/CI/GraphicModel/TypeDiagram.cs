// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel
{
  /// <summary>
  /// How the renderer draws a diagram along a member.
  /// </summary>
  public enum TypeDiagram
  {
    ColoredContur,
  }
}
