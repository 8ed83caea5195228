namespace PlugIn.ConcreteService
{
  internal sealed class ReferenceInvoker
  {
    internal static readonly ReferenceInvoker childPropStore;
  }
}
