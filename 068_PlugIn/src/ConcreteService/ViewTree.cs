namespace PlugIn.ConcreteService
{
  internal sealed class ViewTree
  {
    protected internal static readonly ViewTree childPropStore;
  }
}
