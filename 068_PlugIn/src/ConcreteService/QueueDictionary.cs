namespace PlugIn.ConcreteService
{
  internal sealed class QueueDictionary
  {
    protected internal static readonly QueueDictionary childPropStore;
  }
}
