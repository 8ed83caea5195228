namespace PlugIn.ConcreteService
{
  internal sealed class MemoryAttribute
  {
    internal static readonly MemoryAttribute childPropStore;
  }
}
