namespace PlugIn.ConcreteService
{
  internal sealed class EmulatorInfo
  {
    protected internal static readonly EmulatorInfo childPropStore;
  }
}
