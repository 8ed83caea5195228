namespace PlugIn.ConcreteService
{
  internal sealed class NetworkTable
  {
    protected internal static readonly NetworkTable childPropStore;
  }
}
