namespace PlugIn.ConcreteService
{
  internal sealed class WindowEventArgs
  {
    protected internal static readonly WindowEventArgs childPropStore;
  }
}
