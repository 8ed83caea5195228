// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Collections.Generic;

namespace CI.GraphicModel
{
  /// <summary>
  /// The entities of one 3D scene, each on its layer.
  /// </summary>
  public interface IScene3D
  {
    bool Visible { get; set; }
    void AddEntity(IDrawEntity drawEntity, ILayer layer);
    bool RemoveEntity(object dataElement);
    void DrawEntities();
    void RemoveEntities();
    IList<Tuple<IDrawEntity, ILayer>> GetNewEntityWithLayer();
    IList<IDrawEntity> GetRemovableEntity();
    IList<Tuple<IDrawEntity, ILayer>> GetEntity();
    void Clear();
  }
}
