namespace PlugIn.ConcreteService
{
  internal sealed class AspectEditor
  {
    internal static readonly AspectEditor childPropStore;
  }
}
