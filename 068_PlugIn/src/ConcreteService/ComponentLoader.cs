namespace PlugIn.ConcreteService
{
  internal sealed class ComponentLoader
  {
    protected internal static readonly ComponentLoader childPropStore;
  }
}
