namespace PlugIn.ConcreteService
{
  internal sealed class NetworkConverter
  {
    internal static readonly NetworkConverter childPropStore;
  }
}
