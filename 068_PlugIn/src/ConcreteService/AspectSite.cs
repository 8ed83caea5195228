namespace PlugIn.ConcreteService
{
  internal sealed class AspectSite
  {
    protected internal static readonly AspectSite childPropStore;
  }
}
