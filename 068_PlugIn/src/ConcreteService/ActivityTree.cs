namespace PlugIn.ConcreteService
{
  internal sealed class ActivityTree
  {
    protected internal static readonly ActivityTree childPropStore;
  }
}
