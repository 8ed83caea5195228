namespace PlugIn.ConcreteService
{
  internal sealed class Assembly
  {
    internal static readonly Assembly childPropStore;
  }
}
