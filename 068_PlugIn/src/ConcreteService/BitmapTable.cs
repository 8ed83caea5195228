namespace PlugIn.ConcreteService
{
  internal sealed class BitmapTable
  {
    internal static readonly BitmapTable childPropStore;
  }
}
