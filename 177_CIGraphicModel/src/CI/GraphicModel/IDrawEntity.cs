// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using System.Windows.Media;
using CI.GraphicModel.GraphicEntities;

namespace CI.GraphicModel
{
  /// <summary>
  /// An entity the renderer drew for one data element.
  /// </summary>
  public interface IDrawEntity
  {
    object DataElement { get; set; }
    object Source { get; }
    object Element_Id { get; }
    /// <summary>The renderer's entities the draw entity is shown by.</summary>
    IList<IEntity> Entities { get; }
    bool Visible { get; set; }
    bool EntitySelected { get; set; }
    bool EntitySelectable { get; set; }
    bool EntityHighlighted { get; set; }
    bool CanFlick { get; set; }
    Color Color3DMode { get; set; }
    void MakeEntityColorMode();
  }
}
