namespace PlugIn.ConcreteService
{
  internal sealed class ConnectionConverter
  {
    protected internal static readonly ConnectionConverter childPropStore;
  }
}
