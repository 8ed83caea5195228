namespace PlugIn.ConcreteService
{
  internal sealed class DockingPaneInvoker
  {
    protected internal static readonly DockingPaneInvoker childPropStore;
  }
}
