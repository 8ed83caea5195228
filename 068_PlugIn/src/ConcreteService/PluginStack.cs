namespace PlugIn.ConcreteService
{
  internal sealed class PluginStack
  {
    protected internal static readonly PluginStack childPropStore;
  }
}
