namespace PlugIn.ConcreteService
{
  internal sealed class MenuItem
  {
    internal static readonly MenuItem childPropStore;
  }
}
