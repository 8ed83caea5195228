namespace PlugIn.ConcreteService
{
  internal sealed class PartitionTree
  {
    protected internal static readonly PartitionTree childPropStore;
  }
}
