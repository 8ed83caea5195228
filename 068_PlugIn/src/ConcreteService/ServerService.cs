namespace PlugIn.ConcreteService
{
  internal sealed class ServerService
  {
    protected internal static readonly ServerService childPropStore;
  }
}
