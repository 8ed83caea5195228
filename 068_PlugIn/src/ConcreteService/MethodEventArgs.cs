namespace PlugIn.ConcreteService
{
  internal sealed class MethodEventArgs
  {
    protected internal static readonly MethodEventArgs childPropStore;
  }
}
