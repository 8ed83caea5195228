namespace PlugIn.ConcreteService
{
  internal sealed class ActivatorInvoker
  {
    protected internal static readonly ActivatorInvoker childPropStore;
  }
}
