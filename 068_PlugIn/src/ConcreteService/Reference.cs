namespace PlugIn.ConcreteService
{
  internal sealed class Reference
  {
    internal static readonly Reference childPropStore;
  }
}
