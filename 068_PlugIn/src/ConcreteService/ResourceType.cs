namespace PlugIn.ConcreteService
{
  internal sealed class ResourceType
  {
    protected internal static readonly ResourceType childPropStore;
  }
}
