namespace PlugIn.ConcreteService
{
  internal sealed class ContextType
  {
    protected internal static readonly ContextType childPropStore;
  }
}
