namespace PlugIn.ConcreteService
{
  internal sealed class BitmapOptions
  {
    internal static readonly BitmapOptions childPropStore;
  }
}
