namespace PlugIn.ConcreteService
{
  internal sealed class ResourceSet
  {
    protected internal static readonly ResourceSet childPropStore;
  }
}
