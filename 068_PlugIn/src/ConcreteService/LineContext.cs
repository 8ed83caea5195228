namespace PlugIn.ConcreteService
{
  internal sealed class LineContext
  {
    internal static readonly LineContext childPropStore;
  }
}
