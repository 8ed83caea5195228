namespace PlugIn.ConcreteService
{
  internal sealed class Client
  {
    internal static readonly Client childPropStore;
  }
}
