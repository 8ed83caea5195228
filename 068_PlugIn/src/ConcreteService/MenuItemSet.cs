namespace PlugIn.ConcreteService
{
  internal sealed class MenuItemSet
  {
    internal static readonly MenuItemSet childPropStore;
  }
}
