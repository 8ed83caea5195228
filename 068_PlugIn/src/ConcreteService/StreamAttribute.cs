namespace PlugIn.ConcreteService
{
  internal sealed class StreamAttribute
  {
    internal static readonly StreamAttribute childPropStore;
  }
}
