namespace PlugIn.ConcreteService
{
  internal sealed class DeviceEditor
  {
    internal static readonly DeviceEditor childPropStore;
  }
}
