namespace PlugIn.ConcreteService
{
  internal sealed class SelectionInfo
  {
    protected internal static readonly SelectionInfo childPropStore;
  }
}
