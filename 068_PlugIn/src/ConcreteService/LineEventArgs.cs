namespace PlugIn.ConcreteService
{
  internal sealed class LineEventArgs
  {
    internal static readonly LineEventArgs childPropStore;
  }
}
