namespace PlugIn.ConcreteService
{
  internal sealed class NetworkAttribute
  {
    protected internal static readonly NetworkAttribute childPropStore;
  }
}
