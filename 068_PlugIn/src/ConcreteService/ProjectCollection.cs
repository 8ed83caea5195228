namespace PlugIn.ConcreteService
{
  internal sealed class ProjectCollection
  {
    protected internal static readonly ProjectCollection childPropStore;
  }
}
