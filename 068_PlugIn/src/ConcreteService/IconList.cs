namespace PlugIn.ConcreteService
{
  internal sealed class IconList
  {
    protected internal static readonly IconList childPropStore;
  }
}
