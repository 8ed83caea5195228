namespace PlugIn.ConcreteService
{
  internal sealed class StoreConverter
  {
    internal static readonly StoreConverter childPropStore;
  }
}
