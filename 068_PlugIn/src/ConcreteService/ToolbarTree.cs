namespace PlugIn.ConcreteService
{
  internal sealed class ToolbarTree
  {
    internal static readonly ToolbarTree childPropStore;
  }
}
