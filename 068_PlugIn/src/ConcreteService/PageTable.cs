namespace PlugIn.ConcreteService
{
  internal sealed class PageTable
  {
    protected internal static readonly PageTable childPropStore;
  }
}
