namespace PlugIn.ConcreteService
{
  internal sealed class StubStream
  {
    internal static readonly StubStream childPropStore;
  }
}
