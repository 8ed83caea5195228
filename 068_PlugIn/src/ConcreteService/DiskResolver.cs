namespace PlugIn.ConcreteService
{
  internal sealed class DiskResolver
  {
    protected internal static readonly DiskResolver childPropStore;
  }
}
