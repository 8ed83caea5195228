namespace PlugIn.ConcreteService
{
  internal sealed class QueueService
  {
    internal static readonly QueueService childPropStore;
  }
}
