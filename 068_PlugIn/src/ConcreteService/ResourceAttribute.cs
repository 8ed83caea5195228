namespace PlugIn.ConcreteService
{
  internal sealed class ResourceAttribute
  {
    protected internal static readonly ResourceAttribute childPropStore;
  }
}
