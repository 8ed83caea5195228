// Part of the 2D drawing scene (see ISceneItem.cs).
namespace CI.SceneDrw2D
{
  /// <summary>
  /// What an item's output may depend on when the scene asks <see cref="ItemBase.IsDependToOutput"/>.
  /// </summary>
  [System.Flags]
  public enum DependtToOutputFlags
  {
    None = 0,
    DpdOperationFlag = 1,
  }
}
