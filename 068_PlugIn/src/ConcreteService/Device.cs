namespace PlugIn.ConcreteService
{
  internal sealed class Device
  {
    protected internal static readonly Device childPropStore;
  }
}
