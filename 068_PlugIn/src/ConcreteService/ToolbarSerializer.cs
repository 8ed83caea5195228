namespace PlugIn.ConcreteService
{
  internal sealed class ToolbarSerializer
  {
    protected internal static readonly ToolbarSerializer childPropStore;
  }
}
