namespace PlugIn.ConcreteService
{
  internal sealed class IconEventArgs
  {
    protected internal static readonly IconEventArgs childPropStore;
  }
}
