namespace PlugIn.ConcreteService
{
  internal sealed class DiskAttribute
  {
    internal static readonly DiskAttribute childPropStore;
  }
}
