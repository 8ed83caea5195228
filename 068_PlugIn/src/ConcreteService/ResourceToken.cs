namespace PlugIn.ConcreteService
{
  internal sealed class ResourceToken
  {
    protected internal static readonly ResourceToken childPropStore;
  }
}
