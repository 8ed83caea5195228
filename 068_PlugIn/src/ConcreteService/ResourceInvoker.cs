namespace PlugIn.ConcreteService
{
  internal sealed class ResourceInvoker
  {
    protected internal static readonly ResourceInvoker childPropStore;
  }
}
