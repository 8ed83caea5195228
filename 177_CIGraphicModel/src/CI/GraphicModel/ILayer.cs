// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel
{
  /// <summary>
  /// A drawing layer.
  /// </summary>
  public interface ILayer
  {
    int Id { get; set; }
    string Name { get; set; }
  }
}
