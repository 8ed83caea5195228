namespace PlugIn.ConcreteService
{
  internal sealed class AspectDictionary
  {
    internal static readonly AspectDictionary childPropStore;
  }
}
