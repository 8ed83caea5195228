namespace PlugIn.ConcreteService
{
  internal sealed class MethodTable
  {
    protected internal static readonly MethodTable childPropStore;
  }
}
