namespace PlugIn.ConcreteService
{
  internal sealed class QueueProvider
  {
    internal static readonly QueueProvider childPropStore;
  }
}
