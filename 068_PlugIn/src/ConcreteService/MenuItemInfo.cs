namespace PlugIn.ConcreteService
{
  internal sealed class MenuItemInfo
  {
    internal static readonly MenuItemInfo childPropStore;
  }
}
