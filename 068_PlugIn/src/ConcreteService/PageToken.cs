namespace PlugIn.ConcreteService
{
  internal sealed class PageToken
  {
    protected internal static readonly PageToken childPropStore;
  }
}
