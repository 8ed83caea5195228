namespace PlugIn.ConcreteService
{
  internal sealed class PcitureManager
  {
    internal static readonly PcitureManager childPropStore;
  }
}
