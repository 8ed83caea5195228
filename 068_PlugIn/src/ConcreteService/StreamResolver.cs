namespace PlugIn.ConcreteService
{
  internal sealed class StreamResolver
  {
    internal static readonly StreamResolver childPropStore;
  }
}
