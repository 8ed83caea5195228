// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using System.Linq;

namespace CI.GraphicModel.GraphicEntities
{
  /// <summary>
  /// The entities a viewport shows, in the order they were added (its scenes' entities and the
  /// previews the program adds).
  /// </summary>
  public class EntityList : List<object>
  {
    /// <summary>Shows none of the entities as selected.</summary>
    public void ClearSelection()
    {
      foreach (IEntity entity in this.OfType<IEntity>())
        entity.Selected = false;
    }
  }
}
