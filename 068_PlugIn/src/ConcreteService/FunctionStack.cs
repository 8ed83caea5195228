namespace PlugIn.ConcreteService
{
  internal sealed class FunctionStack
  {
    protected internal static readonly FunctionStack childPropStore;
  }
}
