namespace PlugIn.ConcreteService
{
  internal sealed class QueueContext
  {
    internal static readonly QueueContext childPropStore;
  }
}
