namespace PlugIn.ConcreteService
{
  internal sealed class DeviceLoader
  {
    protected internal static readonly DeviceLoader childPropStore;
  }
}
