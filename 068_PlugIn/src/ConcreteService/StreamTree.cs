namespace PlugIn.ConcreteService
{
  internal sealed class StreamTree
  {
    internal static readonly StreamTree childPropStore;
  }
}
