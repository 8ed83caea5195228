namespace PlugIn.ConcreteService
{
  internal sealed class BitmapInvoker
  {
    protected internal static readonly BitmapInvoker childPropStore;
  }
}
