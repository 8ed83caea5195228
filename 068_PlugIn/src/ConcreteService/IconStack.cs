namespace PlugIn.ConcreteService
{
  internal sealed class IconStack
  {
    internal static readonly IconStack childPropStore;
  }
}
