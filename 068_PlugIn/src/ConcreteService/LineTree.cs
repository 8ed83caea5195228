namespace PlugIn.ConcreteService
{
  internal sealed class LineTree
  {
    protected internal static readonly LineTree childPropStore;
  }
}
