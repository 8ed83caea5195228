namespace PlugIn.ConcreteService
{
  internal sealed class ConnectionStack
  {
    internal static readonly ConnectionStack childPropStore;
  }
}
