namespace PlugIn.ConcreteService
{
  internal sealed class BitmapSerializer
  {
    internal static readonly BitmapSerializer childPropStore;
  }
}
