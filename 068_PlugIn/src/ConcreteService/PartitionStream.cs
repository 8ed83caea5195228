namespace PlugIn.ConcreteService
{
  internal sealed class PartitionStream
  {
    internal static readonly PartitionStream childPropStore;
  }
}
