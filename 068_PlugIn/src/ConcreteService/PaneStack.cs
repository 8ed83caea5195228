namespace PlugIn.ConcreteService
{
  internal sealed class PaneStack
  {
    internal static readonly PaneStack childPropStore;
  }
}
