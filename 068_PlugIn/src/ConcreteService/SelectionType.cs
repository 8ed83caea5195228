namespace PlugIn.ConcreteService
{
  internal sealed class SelectionType
  {
    internal static readonly SelectionType childPropStore;
  }
}
