namespace PlugIn.ConcreteService
{
  internal sealed class ToolboxScope
  {
    protected internal static readonly ToolboxScope childPropStore;
  }
}
