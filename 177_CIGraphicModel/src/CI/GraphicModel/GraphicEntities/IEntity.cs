// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
namespace CI.GraphicModel.GraphicEntities
{
  /// <summary>
  /// An entity of the renderer: what a viewport shows and picks. Its data is the draw entity (or
  /// other object) it was made for.
  /// </summary>
  public interface IEntity
  {
    /// <summary>The object the entity was made for (a draw entity, a handle, ...).</summary>
    object EntityData { get; }

    /// <summary>Whether the user may pick the entity.</summary>
    bool Selectable { get; }

    /// <summary>Whether the entity is shown as selected.</summary>
    bool Selected { get; set; }
  }
}
