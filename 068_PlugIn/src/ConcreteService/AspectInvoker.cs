namespace PlugIn.ConcreteService
{
  internal sealed class AspectInvoker
  {
    internal static readonly AspectInvoker childPropStore;
  }
}
