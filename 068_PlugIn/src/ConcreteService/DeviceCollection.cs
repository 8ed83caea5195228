namespace PlugIn.ConcreteService
{
  internal sealed class DeviceCollection
  {
    protected internal static readonly DeviceCollection childPropStore;
  }
}
