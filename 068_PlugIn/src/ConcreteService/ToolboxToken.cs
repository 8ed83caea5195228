namespace PlugIn.ConcreteService
{
  internal sealed class ToolboxToken
  {
    internal static readonly ToolboxToken childPropStore;
  }
}
