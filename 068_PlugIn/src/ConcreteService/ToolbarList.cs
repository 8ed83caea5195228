namespace PlugIn.ConcreteService
{
  internal sealed class ToolbarList
  {
    internal static readonly ToolbarList childPropStore;
  }
}
