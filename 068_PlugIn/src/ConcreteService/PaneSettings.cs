namespace PlugIn.ConcreteService
{
  internal sealed class PaneSettings
  {
    internal static readonly PaneSettings childPropStore;
  }
}
