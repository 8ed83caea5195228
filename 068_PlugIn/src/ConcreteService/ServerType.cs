namespace PlugIn.ConcreteService
{
  internal sealed class ServerType
  {
    internal static readonly ServerType childPropStore;
  }
}
