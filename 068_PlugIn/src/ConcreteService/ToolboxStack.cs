namespace PlugIn.ConcreteService
{
  internal sealed class ToolboxStack
  {
    internal static readonly ToolboxStack childPropStore;
  }
}
