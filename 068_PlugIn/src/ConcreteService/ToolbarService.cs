namespace PlugIn.ConcreteService
{
  internal sealed class ToolbarService
  {
    protected internal static readonly ToolbarService childPropStore;
  }
}
