namespace PlugIn.ConcreteService
{
  internal sealed class WindowCollection
  {
    protected internal static readonly WindowCollection childPropStore;
  }
}
