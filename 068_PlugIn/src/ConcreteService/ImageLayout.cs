namespace PlugIn.ConcreteService
{
  internal sealed class ImageLayout
  {
    internal static readonly ImageLayout childPropStore;
  }
}
