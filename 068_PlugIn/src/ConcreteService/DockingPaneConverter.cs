namespace PlugIn.ConcreteService
{
  internal sealed class DockingPaneConverter
  {
    internal static readonly DockingPaneConverter childPropStore;
  }
}
