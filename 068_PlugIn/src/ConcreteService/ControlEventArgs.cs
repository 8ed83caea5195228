namespace PlugIn.ConcreteService
{
  internal sealed class ControlEventArgs
  {
    protected internal static readonly ControlEventArgs childPropStore;
  }
}
