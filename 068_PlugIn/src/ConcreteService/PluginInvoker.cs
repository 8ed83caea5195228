namespace PlugIn.ConcreteService
{
  internal sealed class PluginInvoker
  {
    internal static readonly PluginInvoker childPropStore;
  }
}
