// Part of the 2D drawing scene (see ISceneItem.cs).
namespace CI.SceneDrw2D
{
  /// <summary>
  /// A drawing context that items of their own kind (<see cref="ItemBase"/>) draw into.
  /// </summary>
  public interface ISceneDC
  {
    ISceneItemDC OpenSceneItemDC(ISceneItem item);

    void CloseSceneItemDC(ISceneItemDC itemDC);

    Scene2D.Pen FindDefaultPen();

    double DependLength(double length);
  }
}
