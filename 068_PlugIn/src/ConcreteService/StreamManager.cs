namespace PlugIn.ConcreteService
{
  internal sealed class StreamManager
  {
    protected internal static readonly StreamManager childPropStore;
  }
}
