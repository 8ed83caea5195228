namespace PlugIn.ConcreteService
{
  internal sealed class QueueSettings
  {
    protected internal static readonly QueueSettings childPropStore;
  }
}
