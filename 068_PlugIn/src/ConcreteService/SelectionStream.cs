namespace PlugIn.ConcreteService
{
  internal sealed class SelectionStream
  {
    internal static readonly SelectionStream childPropStore;
  }
}
