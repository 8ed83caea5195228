namespace PlugIn.ConcreteService
{
  internal sealed class StoreType
  {
    protected internal static readonly StoreType childPropStore;
  }
}
