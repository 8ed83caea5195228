namespace PlugIn.ConcreteService
{
  internal sealed class LineLoader
  {
    protected internal static readonly LineLoader childPropStore;
  }
}
