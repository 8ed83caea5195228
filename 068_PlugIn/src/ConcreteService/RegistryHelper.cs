namespace PlugIn.ConcreteService
{
  internal sealed class RegistryHelper
  {
    internal static readonly RegistryHelper childPropStore;
  }
}
