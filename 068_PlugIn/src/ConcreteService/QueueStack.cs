namespace PlugIn.ConcreteService
{
  internal sealed class QueueStack
  {
    protected internal static readonly QueueStack childPropStore;
  }
}
