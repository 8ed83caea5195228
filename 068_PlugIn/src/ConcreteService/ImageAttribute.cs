namespace PlugIn.ConcreteService
{
  internal sealed class ImageAttribute
  {
    protected internal static readonly ImageAttribute childPropStore;
  }
}
