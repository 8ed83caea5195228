namespace PlugIn.ConcreteService
{
  internal sealed class StoreSite
  {
    protected internal static readonly StoreSite childPropStore;
  }
}
