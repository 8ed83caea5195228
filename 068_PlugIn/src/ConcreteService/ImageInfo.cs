namespace PlugIn.ConcreteService
{
  internal sealed class ImageInfo
  {
    internal static readonly ImageInfo childPropStore;
  }
}
