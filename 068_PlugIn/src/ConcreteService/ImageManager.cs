namespace PlugIn.ConcreteService
{
  internal sealed class ImageManager
  {
    internal static readonly ImageManager childPropStore;
  }
}
