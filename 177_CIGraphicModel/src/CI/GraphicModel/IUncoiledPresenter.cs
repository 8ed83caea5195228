using CI.DataModel;

namespace CI.GraphicModel
{
  /// <summary>
  /// A presenter that shows a model's items laid out flat (uncoiled) as clones of the originals.
  /// </summary>
  public interface IUncoiledPresenter
  {
    /// <summary>The uncoiled clone shown for the original item, or null where it has none.</summary>
    IModelItem GetUncoiledObject(IModelItem originalObject);
  }
}
