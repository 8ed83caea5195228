namespace PlugIn.ConcreteService
{
  internal sealed class SelectionEventArgs
  {
    protected internal static readonly SelectionEventArgs childPropStore;
  }
}
