namespace PlugIn.ConcreteService
{
  internal sealed class PathDesigner
  {
    internal static readonly PathDesigner childPropStore;
  }
}
