namespace PlugIn.ConcreteService
{
  internal sealed class GroupStack
  {
    protected internal static readonly GroupStack childPropStore;
  }
}
