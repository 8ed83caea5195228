namespace PlugIn.ConcreteService
{
  internal sealed class NodeScope
  {
    internal static readonly NodeScope childPropStore;
  }
}
