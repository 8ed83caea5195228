// The draw strategies of the 3D renderer. The renderer (the 3D viewer) is not rebuilt: a strategy
// turns what a presenter hands it into a draw entity that keeps the presenter's data, so the
// presenters' code runs; nothing is drawn to a screen.
using System.Collections.Generic;
using System.Windows.Media;
using CI.DataModel;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;

namespace GALVENO.PresentationStrategy
{
  /// <summary>
  /// The entity drawn for one presenter's data: it keeps the data, the model item it stands for,
  /// its own colour and the selection state the presenters set.
  /// </summary>
  public class DrawEntity : IDrawEntity, IEntity
  {
    public DrawEntity(object source, IModelItem dataElement, Color color)
    {
      Source = source;
      DataElement = dataElement;
      EntityColor = color;
      Color3DMode = color;
    }

    public object DataElement { get; set; }

    public object Source { get; }

    /// <summary>The model item the entity stands for: the 3D view hands it to the entity information service, which describes a model item.</summary>
    public object Element_Id => DataElement as IModelItem;

    public IList<IEntity> Entities { get; } = new List<IEntity>();

    /// <summary>The stand-in renderer shows the draw entity as one entity: itself.</summary>
    public object EntityData => this;

    public bool Selectable => EntitySelectable;

    public bool Selected { get => EntitySelected; set => EntitySelected = value; }

    public bool Visible { get; set; } = true;

    public bool EntitySelected { get; set; }

    public bool EntitySelectable { get; set; } = true;

    public bool EntityHighlighted { get; set; }

    public bool CanFlick { get; set; }

    /// <summary>The colour the entity is shown in now.</summary>
    public Color Color3DMode { get; set; }

    /// <summary>The entity's own colour, from the data it was built of.</summary>
    public Color EntityColor { get; }

    /// <summary>Shows the entity in its own colour again.</summary>
    public void MakeEntityColorMode() => Color3DMode = EntityColor;
  }
}
