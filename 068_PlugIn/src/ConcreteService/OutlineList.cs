namespace PlugIn.ConcreteService
{
  internal sealed class OutlineList
  {
    protected internal static readonly OutlineList childPropStore;
  }
}
