namespace PlugIn.ConcreteService
{
  internal sealed class RegistryContext
  {
    protected internal static readonly RegistryContext childPropStore;
  }
}
