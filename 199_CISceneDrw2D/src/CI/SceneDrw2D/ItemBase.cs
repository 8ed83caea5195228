// Part of the 2D drawing scene (see ISceneItem.cs).
using System.Windows;
using CI.GiCL2D;

namespace CI.SceneDrw2D
{
  /// <summary>
  /// A scene item that draws itself into a drawing context.
  /// </summary>
  public abstract class ItemBase : ISceneItem
  {
    public object Tag { get; set; }

    public object Data { get; set; }

    public string Info { get; set; }

    public bool Selectable { get; set; }

    public Rect Bounds => Boundary;

    public abstract Rect2D Boundary { get; }

    Rect ISceneItem.Boundary => Boundary;

    public abstract bool Draw(ISceneDC context);

    public virtual bool IsDependToOutput(ISceneDC context, DependtToOutputFlags flags) => false;
  }
}
