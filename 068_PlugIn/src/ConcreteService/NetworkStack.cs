namespace PlugIn.ConcreteService
{
  internal sealed class NetworkStack
  {
    internal static readonly NetworkStack childPropStore;
  }
}
