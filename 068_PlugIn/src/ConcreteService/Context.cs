namespace PlugIn.ConcreteService
{
  internal sealed class Context
  {
    protected internal static readonly Context childPropStore;
  }
}
