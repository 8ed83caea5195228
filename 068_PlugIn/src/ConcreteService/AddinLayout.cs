namespace PlugIn.ConcreteService
{
  internal sealed class AddinLayout
  {
    protected internal static readonly AddinLayout childPropStore;
  }
}
