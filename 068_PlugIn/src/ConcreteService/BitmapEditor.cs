namespace PlugIn.ConcreteService
{
  internal sealed class BitmapEditor
  {
    protected internal static readonly BitmapEditor childPropStore;
  }
}
