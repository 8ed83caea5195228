namespace PlugIn.ConcreteService
{
  internal sealed class StreamEventArgs
  {
    internal static readonly StreamEventArgs childPropStore;
  }
}
