// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel.GraphicEntities
{
  /// <summary>
  /// An entity that shows a block (a group of entities) placed as one; its data is the object the
  /// block stands for.
  /// </summary>
  public interface IBlockReference : IEntity
  {
  }
}
