namespace PlugIn.ConcreteService
{
  internal sealed class AssemblyScope
  {
    internal static readonly AssemblyScope childPropStore;
  }
}
