namespace PlugIn.ConcreteService
{
  internal sealed class ControlToken
  {
    protected internal static readonly ControlToken childPropStore;
  }
}
