namespace PlugIn.ConcreteService
{
  internal sealed class PartitionFactory
  {
    protected internal static readonly PartitionFactory childPropStore;
  }
}
