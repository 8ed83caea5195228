namespace PlugIn.ConcreteService
{
  internal sealed class StoreHelper
  {
    internal static readonly StoreHelper childPropStore;
  }
}
