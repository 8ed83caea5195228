namespace PlugIn.ConcreteService
{
  internal sealed class IconDictionary
  {
    protected internal static readonly IconDictionary childPropStore;
  }
}
