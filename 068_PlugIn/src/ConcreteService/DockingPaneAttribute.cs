namespace PlugIn.ConcreteService
{
  internal sealed class DockingPaneAttribute
  {
    protected internal static readonly DockingPaneAttribute childPropStore;
  }
}
