namespace PlugIn.ConcreteService
{
  internal sealed class AddinService
  {
    protected internal static readonly AddinService childPropStore;
  }
}
