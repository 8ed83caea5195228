namespace PlugIn.ConcreteService
{
  internal sealed class Connection
  {
    internal static readonly Connection childPropStore;
  }
}
