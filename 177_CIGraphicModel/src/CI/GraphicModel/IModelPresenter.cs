using System.Collections.Generic;
using CI.DataModel;

namespace CI.GraphicModel
{
  /// <summary>
  /// A presenter of a whole model in a viewport: it finds the entities drawn for the model's
  /// items and keeps the selection of them.
  /// </summary>
  public interface IModelPresenter
  {
    /// <summary>The main entity drawn for the item, or null.</summary>
    IDrawEntity GetDrawEntity(IModelItem dataElement);

    /// <summary>The other entities drawn along with the item, or null.</summary>
    IList<IDrawEntity> GetAssociatedDrawEntity(IModelItem elementBase);

    /// <summary>Adds the entities to the selection.</summary>
    void SetToSelection(List<IDrawEntity> drawEntityList);

    /// <summary>Selects the entities that are not selected and unselects the others.</summary>
    void InvertSelection(List<IDrawEntity> drawEntityList);

    /// <summary>Clears the selection.</summary>
    void UnSelectAll();
  }
}
