namespace PlugIn.ConcreteService
{
  internal sealed class PluginList
  {
    protected internal static readonly PluginList childPropStore;
  }
}
