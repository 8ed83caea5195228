namespace PlugIn.ConcreteService
{
  internal sealed class ResourceProvider
  {
    protected internal static readonly ResourceProvider childPropStore;
  }
}
