namespace PlugIn.ConcreteService
{
  internal sealed class Control
  {
    protected internal static readonly Control childPropStore;
  }
}
