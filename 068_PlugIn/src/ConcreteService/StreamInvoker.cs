namespace PlugIn.ConcreteService
{
  internal sealed class StreamInvoker
  {
    protected internal static readonly StreamInvoker childPropStore;
  }
}
