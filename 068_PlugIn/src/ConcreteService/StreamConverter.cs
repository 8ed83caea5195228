namespace PlugIn.ConcreteService
{
  internal sealed class StreamConverter
  {
    protected internal static readonly StreamConverter childPropStore;
  }
}
