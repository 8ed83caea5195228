namespace PlugIn.ConcreteService
{
  internal sealed class MenuScope
  {
    internal static readonly MenuScope childPropStore;
  }
}
