namespace PlugIn.ConcreteService
{
  internal sealed class AddinInvoker
  {
    internal static readonly AddinInvoker childPropStore;
  }
}
