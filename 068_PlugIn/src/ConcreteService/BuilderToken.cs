namespace PlugIn.ConcreteService
{
  internal sealed class BuilderToken
  {
    protected internal static readonly BuilderToken childPropStore;
  }
}
