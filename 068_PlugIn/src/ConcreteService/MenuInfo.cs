namespace PlugIn.ConcreteService
{
  internal sealed class MenuInfo
  {
    protected internal static readonly MenuInfo childPropStore;
  }
}
