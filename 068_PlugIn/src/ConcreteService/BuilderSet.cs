namespace PlugIn.ConcreteService
{
  internal sealed class BuilderSet
  {
    protected internal static readonly BuilderSet childPropStore;
  }
}
