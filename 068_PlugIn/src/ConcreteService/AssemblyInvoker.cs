namespace PlugIn.ConcreteService
{
  internal sealed class AssemblyInvoker
  {
    internal static readonly AssemblyInvoker childPropStore;
  }
}
