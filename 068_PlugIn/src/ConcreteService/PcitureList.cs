namespace PlugIn.ConcreteService
{
  internal sealed class PcitureList
  {
    protected internal static readonly PcitureList childPropStore;
  }
}
