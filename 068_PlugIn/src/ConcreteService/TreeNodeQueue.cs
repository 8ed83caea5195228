namespace PlugIn.ConcreteService
{
  internal sealed class TreeNodeQueue
  {
    protected internal static readonly TreeNodeQueue childPropStore;
  }
}
