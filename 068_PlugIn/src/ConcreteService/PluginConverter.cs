namespace PlugIn.ConcreteService
{
  internal sealed class PluginConverter
  {
    internal static readonly PluginConverter childPropStore;
  }
}
