namespace PlugIn.ConcreteService
{
  internal sealed class FunctionTree
  {
    internal static readonly FunctionTree childPropStore;
  }
}
