namespace PlugIn.ConcreteService
{
  internal sealed class AssemblyManager
  {
    protected internal static readonly AssemblyManager childPropStore;
  }
}
